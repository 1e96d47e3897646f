/*
 * Integration tests that seed rows straight into the database through BDDataContext, then open
 * each report view through the container of an Anfitrion host, drive its date pickers, Buscar
 * button and filter box, and check the rows in its result table. Each test stamps its rows with a
 * fresh random marker, and ranged tests also use a random past day, so filtering by marker or
 * range keeps only that test's rows. Most tests seed and submit in a context disposed before the
 * host opens, so the view reads committed data. A final theory checks the manual file name picked
 * for the current culture.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BD;
using PGNucleo;
using Xunit;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>Job 24: the five report views, opened through the container and run as a user would.</summary>
    public class InformesTests
    {
        /// <summary>
        /// One shared instance, so successive DiaPropio calls draw from a single sequence instead
        /// of each creating its own generator.
        /// </summary>
        private static readonly Random Azar = new Random();
        /// <summary>
        /// The letter T plus the first 8 hex digits of a new GUID in upper case, 9 characters such
        /// as T3F9A0C1B; it goes into surnames, company names and plates, so the filter box matches
        /// only this test's rows.
        /// </summary>
        private static string Marca() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        /// <summary>A day of its own in the past, so a date range holds only this test's rows.</summary>
        private static DateTime DiaPropio() => new DateTime(1990, 1, 1).AddDays(Azar.Next(0, 7000));

        /// <summary>Opens the view, ticks the date range and presses Buscar, then types the text in the filter box.</summary>
        private static DataRow[] Ejecutar(Anfitrion a, int idVista, string marca, DateTime? desde = null, DateTime? hasta = null)
        {
            PGVisorInformes vi = a.Contenedor.AbrirVistaInforme(idVista);
            if (desde.HasValue)
            {
                DateTimePicker[] fechas = Anfitrion.Todos<DateTimePicker>(vi).ToArray();
                fechas[0].Value = desde.Value;
                // Checked is set on both pickers, and only when a range is given; without desde
                // the pickers are left untouched.
                fechas[0].Checked = true;
                fechas[1].Value = hasta.Value;
                fechas[1].Checked = true;
            }
            // Single fails the test if no button, or more than one, carries the text Buscar.
            Button buscar = Anfitrion.Todos<Button>(vi).Single(b => b.Text == "Buscar");
            Assert.True(buscar.Visible);
            buscar.PerformClick();
            // The filter is typed after the search has loaded rows, and Single requires the view
            // to hold exactly one text box.
            Anfitrion.Todos<TextBox>(vi).Single().Text = marca;
            return vi.Resultados.Rows.Cast<DataRow>().ToArray();
        }

        /// <summary>
        /// Documento joins name and marker, e.g. UnoT3F9A0C1B, so each seeded person gets a
        /// distinct document.
        /// </summary>
        private static PAC_Persona Persona(string nombre, string marca) =>
            new PAC_Persona { Nombre = nombre, Apellido1 = marca, Documento = nombre + marca, IDTipoDocumento = 1 };

        private static VIS_Visita Visita(BDDataContext dc, string marca, DateTime inicio, bool finalizada, params PAC_Persona[] visitantes)
        {
            // Every seeded visit uses contact person ID 1, whose full name the visits report is
            // expected to show.
            var visita = new VIS_Visita { FechaInicio = inicio, Empresa = "Empresa " + marca, IDPersonaContacto = 1 };
            // All visitors of one visit share the same finalizada flag; mixing open and finished
            // visitors takes two visits.
            foreach (PAC_Persona p in visitantes)
                visita.VIS_VisitaPersonas.Add(new VIS_VisitaPersona { PAC_Persona = p, VisitaFinalizada = finalizada });
            // Only queued: nothing is written until the caller runs SubmitChanges.
            dc.VIS_Visitas.InsertOnSubmit(visita);
            return visita;
        }

        /// <summary>An employee of the sample contractor company.</summary>
        private static void Contrata(BDDataContext dc, PAC_Persona p) =>
            dc.CTT_Empleados.InsertOnSubmit(new CTT_Empleado { PAC_Persona = p, CTT_Entidad = new CTT_Entidad { Tipo = 3 }, IDEmpresa = 1 });

        /// <summary>A reading on a reader (1 entry turnstile, 2 exit turnstile, 3 issue desk) or, with none, a manual access.</summary>
        private static void Acceso(BDDataContext dc, PAC_Persona p, int? idLector, DateTime fecha) =>
            dc.ACC_Accesos.InsertOnSubmit(new ACC_Acceso
            {
                PAC_Persona = p, IDRecurso = idLector, Fecha = fecha, Permitido = true,
                IDTipoEstado = 1, IDTipoIdentificacion = idLector.HasValue ? 1 : 9
            });

        /// <summary>New vehicle typed in section 14002 and saved.</summary>
        private static PGVentanaEntidad NuevoVehiculo(Anfitrion a, string matricula)
        {
            var v = (PGVentanaEntidad)a.Contenedor.AbrirApartado(14002);
            // Cargar(null) starts the window on a new entity instead of loading an existing one.
            v.Cargar(null);
            GestorClase g = Anfitrion.Todos<GestorClase>(v).Single();
            g["Matricula"].Valor = matricula;
            g["Modelo"].Valor = "Furgoneta";
            g["Color"].Valor = "Azul";
            // MensajeEstado is the failure text, so a rejected save reports the window's own
            // message.
            Assert.True(v.GuardarCambios(), v.MensajeEstado);
            // The window is returned still open; the drivers test then runs an action of this
            // section on the saved vehicle.
            return v;
        }

        [Fact]
        public void Informe_de_visitas_lista_las_del_rango_con_sus_visitantes()
        {
            string marca = Marca();
            DateTime dia = DiaPropio();
            using (var dc = new BDDataContext())
            {
                // Range is [dia, dia+1]: the 10:00 visit falls inside and the one two days later
                // falls outside, so exactly one row is expected.
                Visita(dc, marca, dia.AddHours(10), false, Persona("Uno", marca), Persona("Dos", marca));
                Visita(dc, marca, dia.AddDays(2), false, Persona("Tres", marca));
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                DataRow fila = Assert.Single(Ejecutar(a, 14001, marca, dia, dia.AddDays(1)));
                Assert.Equal("Empresa " + marca, fila["Empresa"]);
                Assert.Equal("Ana García López", fila["Persona de contacto"]);
                // Both visitors of the one visit are expected in a single cell, name then surname,
                // joined by a comma.
                Assert.Equal($"Uno {marca}, Dos {marca}", fila["Visitantes"]);
                Assert.StartsWith("V", (string)fila["Código"]);
            }
        }

        [Fact]
        public void Informe_de_vehiculos_lista_el_vehiculo_guardado()
        {
            string marca = Marca();
            using (var a = new Anfitrion())
            {
                NuevoVehiculo(a, marca);
                DataRow fila = Assert.Single(Ejecutar(a, 14002, marca));
                // Skip(1) passes over the first column; the next four are expected to be plate,
                // model, colour and an empty fourth value.
                Assert.Equal(new object[] { marca, "Furgoneta", "Azul", DBNull.Value }, fila.ItemArray.Skip(1).Take(4));
            }
        }

        [Fact]
        public void Informe_de_conductores_lista_la_asignacion_del_rango()
        {
            string marca = Marca();
            using (var a = new Anfitrion())
            {
                // Taken a minute back so the assignment time lands inside the range even with
                // delay between these steps.
                DateTime antes = DateTime.Now.AddMinutes(-1);
                NuevoVehiculo(a, marca);
                // "Asignar conductor": first option, then Ana (ID 1) from the persons' list.
                a.Pulsar("Aceptar");
                // Registered before the action runs so it answers the persons' list when it opens,
                // choosing the row whose ID cell is 1.
                a.AlAbrirse(f =>
                {
                    DataGridView rejilla = Anfitrion.Todos<DataGridView>(f).Single();
                    DataGridViewRow ana = rejilla.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["ID"].Value, 1));
                    // Setting CurrentCell selects that row, which is what Aceptar then confirms.
                    rejilla.CurrentCell = ana.Cells["Nombre"];
                    return Anfitrion.PulsarBoton(f, "Aceptar");
                });
                a.Contenedor.EjecutarAccion(a.Contenedor.AccionesDeApartado(14002).OfType<Accion_GestionConductorVehiculo>().Single());
                // Empty filter, so assignments made earlier in the range may also appear; the
                // vehicle is singled out by its plate below.
                DataRow[] filas = Ejecutar(a, 14003, "", antes, DateTime.Now.AddMinutes(1));
                // Every row, including any from other vehicles, must respect the range start.
                Assert.All(filas, f => Assert.True((DateTime)f["Fecha"] >= antes));
                DataRow fila = Assert.Single(filas, f => (string)f["Matrícula"] == marca);
                Assert.Equal("Ana García López", fila["Conductor"]);
                Assert.Equal("00000001R", fila["Documento"]);
            }
        }

        [Fact]
        public void Informe_de_dentro_lista_visitas_abiertas_y_contratas_cuya_ultima_lectura_no_es_de_salida()
        {
            string marca = Marca();
            // Two hours back so the readings at hora and hora plus 30 minutes are both in the
            // past.
            DateTime hora = DateTime.Now.AddHours(-2);
            using (var dc = new BDDataContext())
            {
                PAC_Persona dentro = Persona("Dentro", marca), salio = Persona("Salio", marca), finalizada = Persona("Finalizada", marca), contrata = Persona("Contrata", marca);
                Visita(dc, marca, hora, false, dentro, salio);
                Visita(dc, marca, hora, true, finalizada);
                Contrata(dc, contrata);
                // Traced: Dentro has only an entry reading and an open visit, so stays inside;
                // Salio's last reading is on reader 2, the exit; Finalizada's visit is finished;
                // Contrata's last access is manual, so two rows are expected.
                Acceso(dc, dentro, 1, hora);
                Acceso(dc, salio, 1, hora);
                Acceso(dc, salio, 2, hora.AddMinutes(30));
                Acceso(dc, finalizada, 1, hora);
                Acceso(dc, contrata, 3, hora);
                Acceso(dc, contrata, null, hora.AddMinutes(30));
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                DataRow[] filas = Ejecutar(a, 14004, marca);
                Assert.Equal(new[] { "Visita Dentro " + marca, "Contrata Contrata " + marca }.OrderBy(x => x),
                    filas.Select(f => f["Tipo"] + " " + f["Nombre"]).OrderBy(x => x));
                Assert.Equal("Empresa " + marca, filas.Single(f => (string)f["Tipo"] == "Visita")["Empresa"]);
                DataRow deContrata = filas.Single(f => (string)f["Tipo"] == "Contrata");
                // The reader column is expected to name reader 3, the issue desk, even though the
                // manual access is later.
                Assert.Equal(new object[] { "Construcciones Ebro S.A.", "Mesa de entrega" }, new[] { deContrata["Empresa"], deContrata["Lector"] });
            }
        }

        [Fact]
        public void Informe_de_entradas_y_salidas_clasifica_cada_acceso_del_rango()
        {
            string marca = Marca();
            DateTime dia = DiaPropio();
            using (var dc = new BDDataContext())
            {
                PAC_Persona visitante = Persona("Visitante", marca), contrata = Persona("Contrata", marca), otra = Persona("Otra", marca);
                Visita(dc, marca, dia.AddHours(9), false, visitante);
                Contrata(dc, contrata);
                // Range [dia, dia+1] holds the visitor's 9:00 entry and 17:00 exit and the
                // contractor's 12:00 manual and 13:00 reader 5 accesses; the reading three days
                // later is outside and Otra is neither visitor nor contractor, giving four rows.
                Acceso(dc, visitante, 1, dia.AddHours(9));
                Acceso(dc, visitante, 2, dia.AddHours(17));
                Acceso(dc, contrata, null, dia.AddHours(12));
                Acceso(dc, contrata, 5, dia.AddHours(13));
                Acceso(dc, contrata, 1, dia.AddDays(3));
                Acceso(dc, otra, 1, dia.AddHours(10));
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                DataRow[] filas = Ejecutar(a, 14005, marca, dia, dia.AddDays(1));
                Assert.Equal(new[] { "Paso interior Contrata", "Manual Contrata", "Salida Visita", "Entrada Visita" }.OrderBy(x => x),
                    filas.Select(f => f["Movimiento"] + " " + f["Tipo"]).OrderBy(x => x));
                Assert.All(filas.Where(f => (string)f["Tipo"] == "Visita"), f => Assert.Equal("Empresa " + marca, f["Empresa"]));
            }
        }

        [Fact]
        public void Un_torno_registra_la_lectura_del_titular_permitida_o_no_por_su_perfil()
        {
            string marca = Marca();
            PAC_Persona p = Persona("Torno", marca);
            using (var dc = new BDDataContext())
            {
                // Gives the person an access profile already in force, starting a day back.
                p.ACC_Persona = new ACC_Persona { IDPerfil = 2, FechaInicio = DateTime.Now.AddDays(-1) };
                Contrata(dc, p);
                // The card's Codigo is the marker, which both PasarTarjeta calls present as the
                // card read.
                dc.REC_Recursos.InsertOnSubmit(new REC_Recurso { Nombre = "Tarjeta " + marca, Codigo = marca, IDTipoRecurso = -2, PAC_Persona = p });
                dc.SubmitChanges();
            }
            using (var a = new Anfitrion())
            {
                // Entry turnstile (in the Contratas profile), then the facial terminal (not in it).
                a.Contenedor.PanelLectores.PasarTarjeta("NX0120-0001", marca);
                // Checked between the two reads: after the entry turnstile alone the person is
                // expected in the inside report.
                Assert.Equal("Torno de entrada", Assert.Single(Ejecutar(a, 14004, marca))["Lector"]);
                a.Contenedor.PanelLectores.PasarTarjeta("PFX-0001", marca);
                // Each access is rendered as IDRecurso:Permitido:IDTipoEstado:Codigo, e.g.
                // 1:True:1:T3F9A0C1B for the allowed entry, alongside a refused reading on
                // resource 6.
                using (var dc = new BDDataContext())
                    Assert.Equal(new[] { "1:True:1:" + marca, "6:False:2:" + marca },
                        dc.ACC_Accesos.Where(x => x.IDPersona == p.ID).Select(x => $"{x.IDRecurso}:{x.Permitido}:{x.IDTipoEstado}:{x.Codigo}"));
            }
        }

        [Theory]
        [InlineData("fr-CA", "Chapitre.Gestion.Visites.pdf")]
        [InlineData("en-GB", "Chapter.Visits.Management.pdf")]
        [InlineData("de-DE", "Capitulo.Gestion.de.Visitas.pdf")]
        public void El_manual_se_elige_por_la_cultura(string cultura, string fichero)
        {
            // CurrentCulture belongs to the thread, so it is saved here and restored in finally to
            // keep it from carrying into later tests run on that thread.
            var anterior = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(cultura);
                // A fresh module instance reads the culture set just above when
                // NombreFicheroManual is evaluated.
                Assert.Equal(fichero, new Modulo_GestionVisitas().NombreFicheroManual);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = anterior;
            }
        }
    }
}
