using System.Linq;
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
                Assert.Equal(new[] { 14001, 14002, 14003, 14004, 14005 }, modulo.ObtenerVistasInforme().Select(v => v.ID));
                Assert.Contains(a.Contenedor.AccionesDeApartado(14001), ac => ac is Accion_RegistrarSalidaVisita);
                Assert.False(a.Contenedor.TieneLicencia(modulo));
                Assert.Null(a.Contenedor.AbrirDesdeLista(modulo.ObtenerApartados()[0]));
            }
        }
    }
}
