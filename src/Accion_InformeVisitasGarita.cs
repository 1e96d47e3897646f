/*
 * Opens the general visits report, pre-filtered to visits that started today. It finds the
 * FechaInicio field in the visits search configuration and sets its value to a range covering the
 * current day. It then runs the search in a modal viewer where the user can change the filters.
 * The viewer cannot swap to another report.
 */
using System;
using System.Drawing;

using BD;

using PAComun;

using PGNucleo;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace Modulo_GestionVisitas
{
    public class Accion_InformeVisitasGarita : PGAccionApartado
    {
        public override int IDApartado => 14005;
        public override string Grupo => "Informes";
        public override int Posicion => 1;
        public override string Nombre => "Informe de visitas";
        public override string Descripcion => "Informe de las visitas registradas en el sistema";
        public override Image Imagen => ContenedorCliente.CrearIconoCompuesto(PAComun.Properties.Resources.Apartado_Visitas, PGTipoIcono.siluetas, new Size(32, 32));
        public override bool RequiereIDEntidad => false;

        public override void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana)
        {
            var BuscadorVisitas = Buscadores.BuscadorVisitas;
            // The configuration must contain a field named FechaInicio. Find returns null
            // otherwise, and the next line would then throw.
            var FiltroFecha = BuscadorVisitas.CamposBusqueda.Find(x => x.Campo == "FechaInicio");
            // The range covers all of today. For example, midnight plus one day minus one second
            // gives 00:00:00 to 23:59:59 on the same date.
            FiltroFecha.Valor = new PGRangoFecha(DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1));
            BuscadorVisitas.BuscarAlIniciar = true;
            BuscadorVisitas.PermitirConfigurarBusqueda = true;
            PGVisorInformes Visor = new PGVisorInformes();
            Visor.MostrarBuscador = true;
            Visor.PermitirCambiarDeInforme = false;
            using (Visor)
            {
                Visor.CargarInforme(BuscadorVisitas, null);
                Visor.EjecutarBusqueda();
                Visor.ShowDialog();
            }
        }
        public override bool ModificaDatos => true;
    }
}
