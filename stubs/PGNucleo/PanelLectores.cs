// Stand-in for the host's card-reader devices: a small window where the user picks a reader, types a card code and passes the card.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PAComun;
using PAComun.ConfiguracionRecursosXML;
using PAComun.ServicioIntegracionMatrix;
using LeerCodigoRFIDTarjeta = Modulo_GestionRecursos.Modulo_GestionRecursos.LeerCodigoRFIDTarjeta;

namespace PGNucleo
{
    /// <summary>
    /// The readers of the site (REC_Recurso readers of the database) and the desktop RFID reader.
    /// Passing a card on a reader sends a PasoTarjeta event through the event server (on a reader that
    /// is not an issue or return desk, after recording the read in ACC_Acceso as the access controller
    /// does); on the desktop reader it feeds LeerCodigoRFIDTarjeta. It is a window of its own, next to
    /// the main one, so that it stays usable while a dialog waits for a card.
    /// </summary>
    public class PGFLectores : Form
    {
        /// <summary>Name of the desktop reader in the list.</summary>
        public const string LectorSobremesa = "Lector RFID de sobremesa";

        private readonly PGFContenedorCliente _Contenedor;
        private readonly ComboBox _Lectores = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 26), Width = 284 };
        private readonly TextBox _Codigo = new TextBox { Location = new Point(8, 74), Width = 180 };
        private readonly Button _Pasar = new Button { Text = "Pasar tarjeta", Location = new Point(196, 72), Width = 96 };
        private readonly Label _Resultado = new Label { Location = new Point(8, 104), Size = new Size(284, 36) };
        private bool _Cerrando;

        public PGFLectores(PGFContenedorCliente contenedor)
        {
            _Contenedor = contenedor;
            Text = "Lectores de tarjetas";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 146);
            var recargar = new LinkLabel { Text = "Recargar", Location = new Point(230, 6), AutoSize = true };
            recargar.LinkClicked += (s, e) => CargarLectores();
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Lector", Location = new Point(8, 8), AutoSize = true }, recargar, _Lectores,
                new Label { Text = "Código de la tarjeta", Location = new Point(8, 56), AutoSize = true }, _Codigo, _Pasar, _Resultado
            });
            AcceptButton = _Pasar;
            _Pasar.Click += (s, e) => PasarTarjeta((_Lectores.SelectedItem as Lector)?.NumeroSerie, _Codigo.Text.Trim());
            // A dialog shown by the module disables the other windows; this one must stay usable
            // because the dialog may be waiting for a card.
            EnabledChanged += (s, e) => { if (!Enabled && IsHandleCreated) BeginInvoke(new Action(() => Enabled = true)); };
            Load += (s, e) => CargarLectores();
        }

        /// <summary>Reads the readers from the database again.</summary>
        public void CargarLectores()
        {
            _Lectores.Items.Clear();
            _Lectores.Items.Add(new Lector { Nombre = LectorSobremesa });
            try
            {
                using (var dc = new BD.BDDataContext())
                {
                    var tiposLector = new HashSet<int>(dc.ACC_TipoRecursoLectors.Select(t => t.IDTipoRecurso).ToList());
                    var enZonas = new HashSet<int>(dc.ACC_Lector_ZonasAccesos.Select(a => a.IDRecurso).ToList());
                    foreach (BD.REC_Recurso recurso in dc.REC_Recursos.ToList()
                        .Where(r => !string.IsNullOrEmpty(r.NSerie) && (tiposLector.Contains(r.IDTipoRecurso) || enZonas.Contains(r.ID)))
                        .OrderBy(r => r.Nombre))
                        _Lectores.Items.Add(new Lector { Nombre = recurso.Nombre, NumeroSerie = recurso.NSerie });
                }
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Lectores", excepcion);
                _Resultado.Text = "No se pudieron leer los lectores: " + excepcion.Message;
            }
            _Lectores.SelectedIndex = 0;
        }

        /// <summary>
        /// Passes a card: on the reader with that serial number it sends PasoTarjeta through the event
        /// server; with no serial number it is read on the desktop reader.
        /// </summary>
        public void PasarTarjeta(string numeroSerie, string codigoTarjeta)
        {
            if (string.IsNullOrEmpty(codigoTarjeta))
            {
                _Resultado.Text = "Escriba el código de la tarjeta";
                return;
            }
            if (numeroSerie == null)
                LeerCodigoRFIDTarjeta.LeerCodigo(codigoTarjeta);
            else
                _Contenedor.EnviarEventoAlServidor(new PasoTarjeta
                {
                    NumeroSerie = numeroSerie,
                    CodigoTarjeta = codigoTarjeta,
                    Resultado = RegistrarAcceso(numeroSerie, codigoTarjeta) ? TipoResultadoPasoTarjeta.Correcto : TipoResultadoPasoTarjeta.Denegado
                });
            _Resultado.Text = string.Format("{0:HH:mm:ss} tarjeta {1} en {2}", DateTime.Now, codigoTarjeta, numeroSerie ?? LectorSobremesa);
        }

        /// <summary>
        /// What the access controller does on a reader that is not an issue or return desk: records
        /// the read for the card's holder as an ACC_Acceso row, allowed when the holder's access
        /// profile holds the reader (ACC_Perfil_Recurso) and is in force. Returns whether the pass is
        /// allowed; desks, unknown and free cards record nothing and pass.
        /// </summary>
        private static bool RegistrarAcceso(string numeroSerie, string codigoTarjeta)
        {
            using (var dc = new BD.BDDataContext())
            {
                BD.REC_Recurso lector = dc.REC_Recursos.FirstOrDefault(r => r.NSerie == numeroSerie);
                BD.REC_Recurso tarjeta = dc.REC_Recursos.FirstOrDefault(r => r.IDTipoRecurso == (int)TipoRecurso.Tarjeta && r.Codigo == codigoTarjeta);
                if (lector == null || (lector.LeerConfiguracion() as NX0120_En_NX0410)?.EsLectorEspecial == true || tarjeta?.IDPersona == null)
                    return true;
                DateTime ahora = DateTime.Now;
                BD.ACC_Persona persona = dc.ACC_Personas.FirstOrDefault(x => x.IDPersona == tarjeta.IDPersona);
                bool permitido = persona?.IDPerfil != null
                    && (persona.FechaInicio == null || persona.FechaInicio <= ahora) && (persona.FechaFin == null || persona.FechaFin > ahora)
                    && dc.ACC_Perfil_Recursos.Any(x => x.IDPerfil == persona.IDPerfil && x.IDRecurso == lector.ID);
                dc.ACC_Accesos.InsertOnSubmit(new BD.ACC_Acceso
                {
                    IDPersona = tarjeta.IDPersona,
                    Permitido = permitido,
                    IDRecurso = lector.ID,
                    IDTipoEstado = permitido ? 1 : 2,
                    IDTipoIdentificacion = 1,
                    Codigo = codigoTarjeta,
                    Fecha = ahora
                });
                dc.SubmitChanges();
                return permitido;
            }
        }

        internal void CerrarDefinitivamente()
        {
            _Cerrando = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing by the user only hides it; the main window's status bar shows it again.
            if (!_Cerrando && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        private class Lector
        {
            public string Nombre;
            public string NumeroSerie;

            public override string ToString() => NumeroSerie == null ? Nombre : Nombre + " (" + NumeroSerie + ")";
        }
    }
}
