/*
 * Checks how the host loads the visit management module when there is no licence: the module's ID
 * and section IDs, the tree of sections, actions and report views it lists, and its refusal to
 * open anything. The test takes the host's single registered module and flattens the single tree
 * node's children into "section: children" strings. It then tries to open a section and a report
 * view, and expects a notice.
 */
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using Xunit;

namespace Modulo_GestionVisitas.Tests
{
    public class ModuloTests
    {
        [Fact]
        public void El_host_registra_el_modulo_y_la_licencia_lo_rechaza()
        {
            using (var a = new Anfitrion())
            {
                PGModulo modulo = a.Contenedor.Modulos.Single();
                Assert.Equal(14000, modulo.ID);
                Assert.Equal(new[] { 14001, 14002, 3003, 14005, 14006 }, modulo.ObtenerApartados().Select(ap => ap.ID));
                // The host's list: the module, its sections with the actions found on each, and its report views.
                TreeNode nodo = Anfitrion.Todos<TreeView>(a.Contenedor).Single().Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Gestión de visitas (sin licencia)", nodo.Text);
                // Each child is shown as its report view's ID and text when the tag is a
                // PGVistaInforme, or else as the tag's type name, sorted as strings. A section
                // with no children, such as Configuración de visitas, ends in ": " with nothing
                // after it.
                Assert.Equal(new[]
                {
                    "Visitas: Accion_RegistrarSalidaVisita",
                    "Vehículos: Accion_GestionConductorVehiculo, Accion_HistoricoConductorVehiculo",
                    "Contactos: Accion_EliminarPasswordContacto, Accion_PasswordContacto",
                    "Control de entrada: Accion_InformeVisitasDentro, Accion_InformeVisitasEntradaSalida, Accion_InformeVisitasGarita",
                    "Configuración de visitas: ",
                    "Informes: 14001 Visitas, 14002 Vehículos, 14003 Histórico de conductores de vehículos, "
                        + "14004 Visitas y contratas en el interior, 14005 Entradas y salidas de visitas y contratas"
                }, nodo.Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>()
                    .Select(h => h.Tag is PGVistaInforme v ? v.ID + " " + h.Text : h.Tag.GetType().Name).OrderBy(s => s))));
                // Without a licence, opening the first section and the first report view both
                // return null, and a notice naming the missing licence is left in Aviso.
                Assert.False(a.Contenedor.TieneLicencia(modulo));
                Assert.Null(a.Contenedor.AbrirDesdeLista(modulo.ObtenerApartados()[0]));
                Assert.Null(a.Contenedor.AbrirDesdeLista(modulo.ObtenerVistasInforme()[0]));
                Assert.Contains("no tiene licencia", a.Contenedor.Aviso);
            }
        }
    }
}
