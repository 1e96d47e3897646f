/*
 * Drives the vehicle window, which section 14002 opens as FEntidad_Vehiculo, through the test
 * host. The tests cover saving with and without a plate, editing, deleting a vehicle that has
 * history and a linked resource, assigning and removing a driver, showing driver history, and
 * warning when the loaded vehicle has gone. Rows a test needs are written straight to the database
 * with a fresh BDDataContext, and results are read back with another context, so the checks see
 * what was committed rather than the window's own objects. Dialogs that an action opens are
 * answered by callbacks registered through AlAbrirse before the action runs.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BD;
using PGNucleo;
using Xunit;

namespace Modulo_GestionVisitas.Tests
{
    public class VehiculosTests
    {
        /// <summary>
        /// Inserts a vehicle of model Turismo and returns the ID that SubmitChanges fills in. The
        /// driver stays null unless one is passed.
        /// </summary>
        private static int NuevoVehiculo(string matricula, int? idConductor = null)
        {
            using (var dc = new BDDataContext())
            {
                var vehiculo = new VIS_Vehiculo { Matricula = matricula, Modelo = "Turismo", IDPersonaConductor = idConductor };
                dc.VIS_Vehiculos.InsertOnSubmit(vehiculo);
                dc.SubmitChanges();
                return vehiculo.ID;
            }
        }

        [Fact]
        public void Vehiculo_sin_matricula_avisa_y_con_ella_se_guarda_edita_y_elimina()
        {
            // A plate built from a random document, so repeated runs do not collide on the same
            // plate.
            string matricula = "M" + Usuario.Documento();
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Vehiculo)a.Contenedor.AbrirApartado(14002);
                Usuario.PulsarEnBarra(v, "Nuevo");
                GestorClase g = Anfitrion.Todos<GestorClase>(v).Single();
                g["Modelo"].Valor = "Berlina";
                // With only the model filled, saving fails and the status message names the
                // missing Matrícula field.
                Assert.False(v.GuardarCambios());
                Assert.Equal("El campo «Matrícula» es obligatorio", v.MensajeEstado);

                g["Matricula"].Valor = matricula;
                g["Color"].Valor = "Verde";
                g["Observaciones"].Valor = "Sin conductor";
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                int id = v.Entidad.ID.Value;
                // With no driver set, the Conductor field shows a placeholder text rather than a
                // name.
                Assert.Equal("(Sin conductor actual)", g["Conductor"].Valor);

                g["Color"].Valor = "Negro";
                Assert.True(v.GuardarCambios(), v.MensajeEstado);
                // Read back in a new context, to confirm that the second save wrote Negro over
                // Verde and kept the other values.
                using (var dc = new BDDataContext())
                {
                    VIS_Vehiculo vehiculo = dc.VIS_Vehiculos.Single(x => x.ID == id);
                    Assert.Equal(new[] { matricula, "Berlina", "Negro", "Sin conductor" },
                        new[] { vehiculo.Matricula, vehiculo.Modelo, vehiculo.Color, vehiculo.Observaciones });
                }

                // A vehicle that had a driver and holds a UCR can go: its history goes with it, the UCR is freed.
                var ucr = new REC_Recurso { Nombre = "UCR " + matricula, IDTipoRecurso = -3, IDVehiculo = id };
                using (var dc = new BDDataContext())
                {
                    dc.VIS_HistoricoConductors.InsertOnSubmit(new VIS_HistoricoConductor { IDVehiculo = id, IDPersona = 1, Fecha = System.DateTime.Now });
                    dc.REC_Recursos.InsertOnSubmit(ucr);
                    dc.SubmitChanges();
                }
                // Set up before Eliminar is pressed, because the confirmation appears during that
                // click. After deleting, the window is back in list mode.
                a.Pulsar("Sí", "Yes");
                Usuario.PulsarEnBarra(v, "Eliminar");
                Assert.True(v.ModoLista, v.MensajeEstado);
                using (var dc = new BDDataContext())
                {
                    Assert.False(dc.VIS_Vehiculos.Any(x => x.ID == id));
                    // The resource row itself remains; only its IDVehiculo link is cleared.
                    Assert.Null(dc.REC_Recursos.Single(r => r.ID == ucr.ID).IDVehiculo);
                }
            }
        }

        [Fact]
        public void Conductor_del_vehiculo_se_asigna_y_se_quita_con_su_historico()
        {
            // The driver is created as a client contact (the second argument is true).
            PAC_Persona conductor = Usuario.NuevaPersona("Conductor", true);
            int id = NuevoVehiculo("M" + Usuario.Documento());
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Vehiculo)a.Contenedor.AbrirApartado(14002);
                // The new vehicle is selected in the list, so the action applies to it.
                Assert.True(v.SeleccionarEnLista(id));
                var accion = a.Contenedor.AccionesDeApartado(14002).OfType<Accion_GestionConductorVehiculo>().Single();
                // With no driver the only option is to assign one.
                int opciones = 0;
                // The first callback answers the option dialog and records how many radio buttons
                // it had. The second picks the new person in the search dialog that follows.
                a.AlAbrirse(f => { opciones = Anfitrion.Todos<RadioButton>(f).Count(); return Usuario.Pulsar(f, "Aceptar"); });
                a.AlAbrirse(f => Usuario.ElegirEnBuscador(f, conductor.ID));
                a.Contenedor.EjecutarAccion(accion);
                Assert.Equal(1, opciones);
                Assert.Equal(conductor.NombreCompleto, Anfitrion.Todos<GestorClase>(v).Single()["Conductor"].Valor);

                // On the second run, the callback checks the second radio button, which the first
                // run did not have. It returns false until that button exists.
                a.AlAbrirse(f =>
                {
                    RadioButton quitar = Anfitrion.Todos<RadioButton>(f).ElementAtOrDefault(1);
                    if (quitar == null)
                        return false;
                    quitar.Checked = true;
                    return Usuario.Pulsar(f, "Aceptar");
                });
                a.Contenedor.EjecutarAccion(accion);
                using (var dc = new BDDataContext())
                {
                    VIS_Vehiculo vehiculo = dc.VIS_Vehiculos.Single(x => x.ID == id);
                    Assert.Null(vehiculo.IDPersonaConductor);
                    // Ordered by ID, the history holds the assignment with the driver's ID,
                    // followed by a row with a null person for the removal.
                    Assert.Equal(new int?[] { conductor.ID, null }, vehiculo.VIS_HistoricoConductors.OrderBy(h => h.ID).Select(h => h.IDPersona).ToArray());
                }
            }
        }

        [Fact]
        public void Historico_de_conductores_muestra_solo_el_vehiculo_abierto()
        {
            PAC_Persona conductor = Usuario.NuevaPersona("Historico");
            string matricula = "M" + Usuario.Documento();
            // Two vehicles share one driver, so the history action has to filter by the vehicle
            // that is open.
            int id = NuevoVehiculo(matricula, conductor.ID);
            NuevoVehiculo("M" + Usuario.Documento(), conductor.ID);
            using (var dc = new BDDataContext())
            {
                // Adds one history row to each vehicle of this new driver, which here means the
                // two just created.
                foreach (VIS_Vehiculo vehiculo in dc.VIS_Vehiculos.Where(x => x.IDPersonaConductor == conductor.ID).ToList())
                    vehiculo.VIS_HistoricoConductors.Add(new VIS_HistoricoConductor { IDPersona = conductor.ID, Fecha = System.DateTime.Now });
                dc.SubmitChanges();
            }
            DataTable filas = null;
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Vehiculo)a.Contenedor.AbrirApartado(14002);
                v.Cargar(id);
                // Captures the DataTable behind the dialog's first grid and closes the dialog. It
                // returns false while the grid is not yet bound.
                a.AlAbrirse(f =>
                {
                    filas = Anfitrion.Todos<DataGridView>(f).FirstOrDefault()?.DataSource as DataTable;
                    if (filas == null)
                        return false;
                    f.Close();
                    return true;
                });
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14002).OfType<Accion_HistoricoConductorVehiculo>().Single());
            }
            // A single row, because the second vehicle's history is left out.
            DataRow fila = filas.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { matricula, conductor.NombreCompleto }, new[] { fila["Matrícula"], fila["Conductor"] });
        }

        [Fact]
        public void Acciones_de_conductor_avisan_si_el_vehiculo_ya_no_existe()
        {
            int id = NuevoVehiculo("M" + Usuario.Documento());
            using (var a = new Anfitrion())
            {
                var v = (FEntidad_Vehiculo)a.Contenedor.AbrirApartado(14002);
                v.Cargar(id);
                using (var dc = new BDDataContext())
                {
                    // The vehicle is deleted in a separate context after the window loaded it, so
                    // the window still holds a row that no longer exists.
                    dc.VIS_Vehiculos.DeleteOnSubmit(dc.VIS_Vehiculos.Single(x => x.ID == id));
                    dc.SubmitChanges();
                }
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14002).OfType<Accion_GestionConductorVehiculo>().Single());
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14002).OfType<Accion_HistoricoConductorVehiculo>().Single());
                // Each action shows one dialog titled Aviso, and no other dialog is recorded.
                Assert.Equal(new[] { "Aviso", "Aviso" }, a.Dialogos);
            }
        }
    }
}
