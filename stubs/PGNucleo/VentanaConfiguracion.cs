// Stand-in for the host framework (PGNucleo): configuration windows (PGVentanaConfiguracion, PGIFormularioConfiguracion).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>The form part of a configuration window.</summary>
    public interface PGIFormularioConfiguracion
    {
        /// <summary>Called after the changes were discarded or the window refreshed, before loading again.</summary>
        void CargarTrasDescartarCambiosOActualizar();
        void Cargar();
        void EscribirDatosEnControles();
        void LeerDatosDeControles();
        bool ValidarControles();
        bool HayDatosModificados();
        void Validar();
        void Guardar();
    }

    /// <summary>
    /// Window of a configuration section. When it loads it runs Cargar and EscribirDatosEnControles;
    /// its Guardar button runs ValidarVentana (ValidarControles), LeerDatosDeControles, Validar and
    /// Guardar; Actualizar loads it again.
    /// </summary>
    public class PGVentanaConfiguracion : PGVentanaCliente
    {
        private readonly ToolStrip _Barra = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripLabel _Estado = new ToolStripLabel();

        public PGVentanaConfiguracion()
        {
            var guardar = new ToolStripButton("Guardar");
            var actualizar = new ToolStripButton("Actualizar");
            guardar.Click += (s, e) => GuardarCambios();
            actualizar.Click += (s, e) => Actualizar();
            _Barra.Items.AddRange(new ToolStripItem[] { guardar, actualizar, new ToolStripSeparator(), _Estado });
            Controls.Add(_Barra);
        }

        private PGIFormularioConfiguracion Formulario => (PGIFormularioConfiguracion)this;

        /// <summary>Runs Cargar and EscribirDatosEnControles.</summary>
        public void CargarDatos()
        {
            Formulario.Cargar();
            Formulario.EscribirDatosEnControles();
        }

        /// <summary>
        /// The Guardar button: ValidarVentana, LeerDatosDeControles, Validar, Guardar. On failure the
        /// reason is shown on the tool bar and false returned.
        /// </summary>
        public bool GuardarCambios() => GuardarMostrandoEstado(_Estado, () =>
        {
            Formulario.LeerDatosDeControles();
            Formulario.Validar();
            Formulario.Guardar();
            return true;
        });

        /// <summary>The Actualizar button: after asking to discard unsaved changes, loads the window again.</summary>
        public void Actualizar()
        {
            if (Formulario.HayDatosModificados() && !PGMessageBox.Preguntar("Hay cambios sin guardar. ¿Desea descartarlos?"))
                return;
            Formulario.CargarTrasDescartarCambiosOActualizar();
            CargarDatos();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                CargarDatos();
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Cargar " + GetType().Name, excepcion);
                _Estado.ForeColor = Color.DarkRed;
                _Estado.Text = excepcion.Message;
            }
        }
    }
}
