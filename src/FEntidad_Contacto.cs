/*
 * Edit window for a contact. InitializeComponent builds one GestorClase panel with four text
 * fields bound to PAC_Persona properties. EscribirDatosEnControles points that panel at the
 * entity's person and fills it, and LeerDatosDeControles copies the edits back. The panel exists
 * only when PGVentana.InicializarComponentes is true, and every other method uses _GCFicha.
 */
using System;
using System.Windows.Forms;
using PGNucleo;
using Modulo_GestionVisitas.Properties;

namespace Modulo_GestionVisitas
{
    /// <summary>Pantalla de edición de una persona de contacto</summary>
    public class FEntidad_Contacto : PGVentanaEntidad, PGIFormularioEntidad
    {
        private GestorClase _GCFicha;

        /// <summary>Obtiene la entidad a modificar por el mantenimiento</summary>
        private Entidad_Contacto MiEntidad
        {
            get { return (Entidad_Contacto)Entidad; }
        }

        /// <summary>Constructor de la ventana</summary>
        public FEntidad_Contacto()
        {
            if (PGVentana.InicializarComponentes)
                InitializeComponent();
        }

        public Type ClaseEntidad
        {
            get { return typeof(Entidad_Contacto); }
        }

        /// <summary>Rellena los controles; los trabajadores y clientes se muestran en modo solo lectura</summary>
        public void EscribirDatosEnControles()
        {
            // The data source and object are set before the controls are written, so the fields
            // read the current person.
            _GCFicha.OrigenDatos = new GestorClase.OrigenDatos_Objeto(MiEntidad.BDPersona);
            _GCFicha.Objeto = MiEntidad.BDPersona;
            _GCFicha.EscribirDatosEnControles();
            // Workers and clients are read-only here, the same people Entidad_Contacto.Eliminar
            // refuses to delete.
            _GCFicha.SoloLectura = MiEntidad.BDPersona.TRA_Trabajador != null || MiEntidad.BDPersona.CLI_Cliente != null;
            _GCFicha.Text = _GCFicha.SoloLectura ? Resources.FEntidad_Contacto_FichaEnModoSoloLecturaPorqueCorrespondeAUnTrabajadorOAUnCliente : Resources.Entidad_Contacto_Contacto;
        }

        public void LeerDatosDeControles()
        {
            _GCFicha.LeerDatosDeControles();
        }

        public bool ValidarControles()
        {
            return true;
        }

        private void InitializeComponent()
        {
            _GCFicha = new GestorClase { Dock = DockStyle.Fill, MostrarCabecera = true, Text = Resources.Entidad_Contacto_Contacto };
            _GCFicha.Configuracion.Add(new GestorClase.CampoTexto("Nombre", "Nombre", "", true) { EnOrigenDatos = true, Tamano = 50 });
            _GCFicha.Configuracion.Add(new GestorClase.CampoTexto("Primer apellido", "Apellido1", "", false) { EnOrigenDatos = true, Tamano = 50 });
            _GCFicha.Configuracion.Add(new GestorClase.CampoTexto("Segundo apellido", "Apellido2", "", false) { EnOrigenDatos = true, Tamano = 50 });
            _GCFicha.Configuracion.Add(new GestorClase.CampoTexto("Documento", "Documento", "", false) { EnOrigenDatos = true, Tamano = 20 });
            PanelCategoria1.Controls.Add(_GCFicha);
            Categorias.Add(new PGVentana.PGCategoriaVentana { Titulo = Resources.Entidad_Contacto_Contacto, Panel = PanelCategoria1 });
            Name = "FEntidad_Contacto";
        }
    }
}
