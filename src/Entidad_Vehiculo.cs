/*
 * Wraps one VIS_Vehiculo row for the entity framework base class. NuevoBD creates a row and queues
 * its insert in DC. CargarBD loads a row by ID. Eliminar deletes a row and submits at once.
 * NombreElemento builds the display title from the current row.
 */
using System.Linq;
using System.Windows.Forms;
using BD;
using Modulo_GestionVisitas.Properties;
using PGNucleo;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionVisitas
{
    public class Entidad_Vehiculo : PGEntidadBD
    {
        #region Campos
        private VIS_Vehiculo _BDVehiculo = new VIS_Vehiculo();
        #endregion
        public VIS_Vehiculo BDVehiculo
        {
            get { return _BDVehiculo; }
            set { _BDVehiculo = value; }
        }

        public override int? ID { get { return this._BDVehiculo.ID; } }


        public override PGConfigBuscador ConfiguracionBuscador
        {
            get { return PAComun.Buscadores.BuscadorVehiculos; }
        }

        public override string NombreTipo => Resources.Modulo_GestionVisitas_Vehiculo;

        public override void NuevoBD()
        {
            this._BDVehiculo = new VIS_Vehiculo();
            this.DC.VIS_Vehiculos.InsertOnSubmit(this._BDVehiculo);
        }

        public override void CargarBD(int id)
        {
            // FirstOrDefault leaves _BDVehiculo null when no vehicle has that ID.
            this._BDVehiculo = this.DC.VIS_Vehiculos.FirstOrDefault(v => v.ID == id);
        }

        public override bool Eliminar(int id)
        {
            // DeleteOnSubmit and SubmitChanges run together, so the row is removed immediately
            // rather than with the next save, and the method returns true once SubmitChanges has
            // run.
            this.DC.VIS_Vehiculos.DeleteOnSubmit(DC.VIS_Vehiculos.FirstOrDefault(v => v.ID == id));
            this.DC.SubmitChanges();
            return true;

        }

        public override void Validar()
        {

        }

        /// <summary>
        /// A row with ID 0 shows the bracketed new-record text. Any other row shows the type name
        /// plus its Matricula, for example the type name followed by the plate.
        /// </summary>
        public override string NombreElemento => _BDVehiculo.ID == 0 ?
            "(" + Resources.Entidad_Vehiculo_NuevaFichaDeVehiculo + ")" : Resources.Modulo_GestionVisitas_Vehiculo + " " + this._BDVehiculo.Matricula;

        public override void GuardarBD()
        {
            base.GuardarBD();
        }
    }
}
