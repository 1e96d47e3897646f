/*
 * Opens a modal report of visits and external workers currently inside the site. It is not tied to
 * a selected entity. It builds that search configuration, runs it on open and lets the user see
 * and adjust the filters. The report itself cannot be swapped.
 */
using System.Drawing;

using BD;

using PAComun;

using PGNucleo;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace Modulo_GestionVisitas
{
    public class Accion_InformeVisitasDentro : PGAccionApartado
    {
        public override int IDApartado => 14005;
        public override string Grupo => "Informes";
        /// <summary>
        /// This takes position 2 among the three "Informes" actions of section 14005, which use
        /// positions 1, 2 and 3.
        /// </summary>
        public override int Posicion => 2;
        public override string Nombre => "Dentro del centro";
        public override string Descripcion => "Informe de las visitas y empleados externos ques están actualmente en el interior del centro";
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Contactos, PGTipoIcono.A_añadir, new Size(32, 32));
        public override bool RequiereIDEntidad => false;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            // A fresh configuration is created by calling the factory method, so the settings
            // below apply only to this viewer.
            var BuscadorVisitas = Buscadores.VIS_VisitasContratasDentro();
            BuscadorVisitas.BuscarAlIniciar = true;
            BuscadorVisitas.PermitirConfigurarBusqueda = true;
            PGVisorInformes Visor = new PGVisorInformes();
            Visor.MostrarBuscador = true;
            Visor.PermitirCambiarDeInforme = false;
            using (Visor)
            {
                // The report must be loaded before EjecutarBusqueda runs the search on it, and the
                // results are filled in before the dialog is shown.
                Visor.CargarInforme(BuscadorVisitas, null);
                Visor.EjecutarBusqueda();
                Visor.ShowDialog();
            }
        }

        public override bool ModificaDatos => false;
    }
}
