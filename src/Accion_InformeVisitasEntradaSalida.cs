/*
 * Opens a modal report of the entries and exits of visits and external workers, with no selected
 * entity needed. It builds the search configuration, runs it immediately and shows it with
 * editable filters. The viewer is limited to this one report and is disposed when the dialog
 * closes.
 */
using System.Drawing;

using BD;

using PAComun;

using PGNucleo;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace Modulo_GestionVisitas
{
    public class Accion_InformeVisitasEntradaSalida : PGAccionApartado
    {
        public override int IDApartado => 14005;
        public override string Grupo => "Informes";
        /// <summary>
        /// This takes position 3 among the "Informes" actions of section 14005, after the visit
        /// report (1) and the inside-the-site report (2).
        /// </summary>
        public override int Posicion => 3;
        public override string Nombre => "Entrada/Salida";
        public override string Descripcion => "Informe de las entradas y salidas de las visitas y los empleados externos";
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Contactos, PGTipoIcono.Key, new Size(32, 32));
        public override bool RequiereIDEntidad => false;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            // The configuration comes from a factory call, and the settings below change only this
            // instance.
            var BuscadorVisitas = Buscadores.VIS_VisitasContratasEntradaSalida();            
            BuscadorVisitas.BuscarAlIniciar = true;
            BuscadorVisitas.PermitirConfigurarBusqueda = true;
            PGVisorInformes Visor = new PGVisorInformes();
            Visor.MostrarBuscador = true;
            Visor.PermitirCambiarDeInforme = false;
            // The viewer is disposed when the modal dialog returns.
            using (Visor)
            {
                Visor.CargarInforme(BuscadorVisitas, null);
                Visor.EjecutarBusqueda();
                Visor.ShowDialog();
            }
        }

        public override bool ModificaDatos => false;
    }
}
