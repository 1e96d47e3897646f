using PGNucleo;
using System;
using System.Drawing;
using System.Windows.Forms;
using BD = global::BD;	 // PARA PODER UTILIZAR LOS DATOS DE LAS CLASES DE DATOS SIN USAR EL ESPACIO DE NOMBRES
using PAComun;
using Modulo_Contratas;
using Modulo_GestionRecursos;

namespace Modulo_GestionVisitas
{
    /// <summary>Pantalla de edición de un vehículo</summary>
    public partial class FEntidad_Vehiculo : PGVentanaEntidad, PGIFormularioEntidad
	{
        /// <summary>Obtiene la entidad a modificar por el mantenimiento</summary>
        private Entidad_Vehiculo MiEntidad
        {
            // Entidad must hold an Entidad_Vehiculo; any other type throws InvalidCastException
            // here.
            get { return (Entidad_Vehiculo)Entidad; }
        }
		/// <summary>Constructor de la ventana</summary>
		public FEntidad_Vehiculo()
		{
			// Esta llamada es necesaria para el Diseñador.
			if (PGVentana.InicializarComponentes)
                InitializeComponent();

		}		
		/// <summary>Devuelve el nombre de la De Clase de datos que contendrá al valores seleccionados por la hayuda gráfica</summary>
		public Type ClaseEntidad
		{
			get { return typeof(Entidad_Vehiculo); }
		}
		/// <summary>Rellena los controles del formulario con los valores de la entidad</summary>
		public void EscribirDatosEnControles()
		{
            // Rellenamos los controles del panel
           _GCFicha.OrigenDatos = new GestorClase.OrigenDatos_Objeto(MiEntidad.BDVehiculo);
           _GCFicha.Objeto = MiEntidad.BDVehiculo;
           _GCFicha.EscribirDatosEnControles();

            // Runs after the panel write, so this text is the last value set on the read-only
            // Conductor field.
            EscribirConductor();
		}		
		/// <summary>Actualiza los datos de la entidad a partir de lo que hay en los controles</summary>
		public void LeerDatosDeControles()
		{
            _GCFicha.LeerDatosDeControles();
		}		
		/// <summary>Valida los controles del formulario. 
		/// No hay que validar los controles de la cabeceera, ni los del pie de página (datos de auditoria)</summary>
		/// <remarks>Devuelve false en caso de que no pase la validacion</remarks>
		public bool ValidarControles()
		{
            return true;
		}
        /// <summary>Refresca los controles que muestran datos del conductor</summary>
        internal void ActualizarConductor(int? idPersona)
        {
            Actualizar();
        }
        /// <summary>Escribe los datos de conductor</summary>
        private void EscribirConductor()
        {
            if (MiEntidad.BDVehiculo.PAC_Persona == null)
                _GCFicha["Conductor"].Valor = "(" + Properties.Resources.FEntidad_Vehiculo_SinConductorActual + ")";
            else
                _GCFicha["Conductor"].Valor = MiEntidad.BDVehiculo.PAC_Persona.NombreCompleto;
        }
        public override bool HayDatosModificados()
        {
            // Only new records (ID 0) take this path. Controls are read into the entity first, so
            // the check sees what was typed rather than the entity as loaded.
            if (MiEntidad.ID == 0)
            {
                // Nuevo registro
                LeerDatosDeControles();
                // A new record whose four editable fields are all empty counts as unchanged, so a
                // blank new form closes without asking to save. Conductor is not checked because
                // it is read-only.
                if (String.IsNullOrEmpty(MiEntidad.BDVehiculo.Matricula) && String.IsNullOrEmpty(MiEntidad.BDVehiculo.Modelo) && String.IsNullOrEmpty(MiEntidad.BDVehiculo.Observaciones) && String.IsNullOrEmpty(MiEntidad.BDVehiculo.Color))
                    return false;
            }
            return base.HayDatosModificados();
        }
	}
}
