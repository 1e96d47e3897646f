/*
 * Checks the data-context behaviour, SQL texts and shared library rules that the module's windows
 * rely on. Each test writes rows tagged with a unique Marca value, so it does not collide with
 * other data. It then reads them back, usually through a fresh BDDataContext, so the assertions
 * see what was stored and not cached objects. Two tests run query texts copied from the gate
 * window and read the columns by position, as that window does.
 */
using System;
using System.Data;
using System.Linq;
using BD;
using PAComun;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.Clases.Recursos;
using Xunit;
using Accion = PAComun.Clases.ModuloGestionVisitas.PGEvento_ActualizacionVisita.Accion;

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>The rules of the data model and the common library the jobs rest on.</summary>
    public class DatosTests
    {
        /// <summary>
        /// "T" followed by the first eight hex digits of a new GUID in upper case. It serves as a
        /// unique plate, document or card code.
        /// </summary>
        private static string Marca() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>
        /// Submits straight away, so the returned person already has its database ID.
        /// </summary>
        private static PAC_Persona NuevaPersona(BDDataContext dc, string marca)
        {
            var persona = new PAC_Persona { Nombre = "Prueba", Apellido1 = marca, Documento = marca, IDTipoDocumento = 1 };
            dc.PAC_Personas.InsertOnSubmit(persona);
            // SubmitChanges runs here, so callers can use persona.ID immediately.
            dc.SubmitChanges();
            return persona;
        }

        [Fact]
        public void El_contexto_inserta_con_sus_hijos_lee_una_instancia_por_clave_y_borra()
        {
            string marca = Marca();
            int idVehiculo, idHistorico;
            using (var dc = new BDDataContext())
            {
                var vehiculo = new VIS_Vehiculo { Matricula = marca };
                var historico = new VIS_HistoricoConductor { Fecha = DateTime.Now, IDPersona = 1 };
                vehiculo.VIS_HistoricoConductors.Add(historico);
                dc.VIS_Vehiculos.InsertOnSubmit(vehiculo);
                // One submit inserts parent and child. The child's foreign key is filled from the
                // parent's new ID.
                dc.SubmitChanges();
                idVehiculo = vehiculo.ID;
                idHistorico = historico.ID;
                Assert.True(idVehiculo > 0 && idHistorico > 0);
                Assert.Equal(idVehiculo, historico.IDVehiculo);
            }
            using (var dc = new BDDataContext())
            {
                VIS_Vehiculo vehiculo = dc.VIS_Vehiculos.Single(v => v.ID == idVehiculo);
                // Two queries by different columns return the same object. The context keeps one
                // instance per key.
                Assert.Same(vehiculo, dc.VIS_Vehiculos.Single(v => v.Matricula == marca));
                VIS_HistoricoConductor historico = vehiculo.VIS_HistoricoConductors.Single();
                Assert.Equal(idHistorico, historico.ID);
                Assert.Same(vehiculo, historico.VIS_Vehiculo);
                // A child taken out of its parent's set loses its required key: it is deleted.
                vehiculo.VIS_HistoricoConductors.Remove(historico);
                dc.SubmitChanges();
                // A fresh context is used, so the check reads the database and not this context's
                // cache.
                Assert.Empty(new BDDataContext().VIS_HistoricoConductors.Where(h => h.ID == idHistorico));
                dc.VIS_Vehiculos.DeleteOnSubmit(vehiculo);
                dc.SubmitChanges();
            }
            Assert.Empty(new BDDataContext().VIS_Vehiculos.Where(v => v.ID == idVehiculo));
        }

        [Fact]
        public void La_consulta_de_ultimos_accesos_de_FGarita_da_la_ultima_lectura_con_lector()
        {
            // The base time is 08:00 on the date of three hours ago. The three accesses follow at
            // one-hour steps.
            DateTime hora = DateTime.Now.AddHours(-3).Date.AddHours(8);
            using (var dc = new BDDataContext())
            {
                PAC_Persona persona = NuevaPersona(dc, Marca());
                // Reader 1 at +0h, reader 2 at +1h, no reader at +2h. The query skips rows without
                // a reader, so the 09:00 reading on reader 2 is the expected latest.
                foreach ((int? lector, int horas) in new[] { ((int?)1, 0), (2, 1), (null, 2) })
                    dc.ACC_Accesos.InsertOnSubmit(new ACC_Acceso { IDPersona = persona.ID, IDRecurso = lector, Fecha = hora.AddHours(horas), Permitido = true, IDTipoEstado = 1, IDTipoIdentificacion = 1 });
                dc.SubmitChanges();
                int idUltimo = dc.ACC_Accesos.Single(x => x.IDPersona == persona.ID && x.IDRecurso == 2).ID;

                // The exact text of FGarita.Carga.cs (CargarListaVisitasContratasEnInterior), read by position as it does.
                string consulta = @"SELECT IDPersona, IDAcceso, UltimaFecha, IDlector FROM(      SELECT IDPersona, ID AS IDAcceso, Fecha AS UltimaFecha, IDRecurso AS IDlector, 
            ROW_NUMBER() OVER (PARTITION BY IDPersona ORDER BY Fecha DESC) AS rn      FROM ACC_ACCESO      WHERE  idPersona IS NOT NULL AND IDRecurso IS NOT NULL ) AS T WHERE rn = 1 ";
                // Only this person's row is checked, since the query returns one row per person in
                // the table.
                DataRow fila = Assert.Single(dc.EjecutarConsultaSQL(consulta).AsEnumerable(), r => r.Field<int>(0) == persona.ID);
                // Compares the access ID, date and reader from columns 1 to 3 against the +1h
                // insert.
                Assert.Equal((idUltimo, hora.AddHours(1), 2), (fila.Field<int>(1), fila.Field<DateTime>(2), fila.Field<int>(3)));
            }
        }

        [Fact]
        public void La_funcion_de_documentos_de_FGarita_marca_el_que_falta()
        {
            using (var dc = new BDDataContext())
            {
                // Entity 2 (Javier) has his documents; entity 3 (Sergio) lacks the medical check (type 6).
                foreach ((int idEntidad, string esperado) in new[] { (2, "5:1:False 6:1:False 7:4:False"), (3, "5:1:False 6:4:True 7:4:False") })
                {
                    // The exact text of FGarita.EventosContratas.cs (CargarDocsEntidad).
                    string consulta = $@"
                    select distinct e.*,estado.Nombre, t.Nombre as SituacionDocumento,n.Nombre, de.Nombre 
                    FROM CTT_EntidadTiposDocActuales({idEntidad}) e 
                        JOIN VCTT_DatosEntidad de ON de.ID = e.IDEntidad 
                        join CTT_Estado estado on estado.ID = e.IDEstado 
                        JOIN CTT_TipoDocumento t ON t.id = e.idtipodocumento 
                        JOIN CTT_TipoEntidad n ON n.ID = t.Tipo";
                    // Rows are ordered by the document type in column 1, so the expected string
                    // can be compared in a fixed order.
                    DataRow[] filas = dc.EjecutarConsultaSQL(consulta).AsEnumerable().OrderBy(r => r.Field<int>(1)).ToArray();
                    // Every row must carry the entity, a 3 in column 2, and "Empleado" as the
                    // entity type name.
                    Assert.All(filas, r => Assert.Equal((idEntidad, 3, "Empleado"), (r.Field<int>(0), r.Field<int>(2), r.Field<string>(10))));
                    // Each row is formatted as type:column 5:column 7. The two entities differ
                    // only on type 6: 6:1:False for entity 2 and 6:4:True for entity 3.
                    Assert.Equal(esperado, string.Join(" ", filas.Select(r => $"{r.Field<int>(1)}:{r.Field<int>(5)}:{r.Field<bool>(7)}")));
                    Assert.Equal("Reconocimiento médico", filas[1].Field<string>(9));
                    // Column 8 is the state name, which differs between the two entities for
                    // document type 6.
                    Assert.Equal(idEntidad == 2 ? "Válido" : "No presentado", filas[1].Field<string>(8));
                }
            }
        }

        [Fact]
        public void La_asignacion_de_tarjetas_crea_las_desconocidas_y_al_liberar_cierra_el_historico()
        {
            string existente = Marca(), desconocida = Marca();
            // Only the first code exists as a card beforehand. The second must be created by the
            // assignment.
            int idExistente = CreacionRecursos.CrearRecursoTarjeta(existente).ID;
            int idPersona;
            using (var dc = new BDDataContext())
            {
                PAC_Persona persona = NuevaPersona(dc, existente);
                idPersona = persona.ID;
                // The known code returns its existing resource rather than creating a new one.
                REC_Recurso primera = AsignacionRecurso.AsignarTarjetaOCrear(dc, existente, persona, true);
                Assert.Equal(idExistente, primera.ID);
                dc.SubmitChanges();
                REC_Recurso creada = AsignacionRecurso.AsignarTarjetaOCrear(dc, desconocida, persona, true);
                // Assigning the second card takes the first one away from the person, even before
                // the submit.
                Assert.Null(primera.IDPersona);
                dc.SubmitChanges();
                // The created card has an ID only after the submit.
                Assert.True(creada.ID > 0);
                Assert.Equal(idPersona, creada.IDPersona);
                // Releasing clears the holder on the person's cards. The check below shows each
                // card's history row then gets an end date.
                AsignacionRecurso.DesasignarTodasTarjetas(persona);
                dc.SubmitChanges();
            }
            using (var dc = new BDDataContext())
            {
                // Ordered by ID, so the pre-existing card comes before the one created during the
                // test.
                REC_Recurso[] tarjetas = dc.REC_Recursos.Where(r => r.Codigo == existente || r.Codigo == desconocida).OrderBy(r => r.ID).ToArray();
                Assert.Equal(new[] { existente, desconocida }, tarjetas.Select(t => t.Codigo));
                Assert.All(tarjetas, t =>
                {
                    Assert.Equal((int)TipoRecurso.Tarjeta, t.IDTipoRecurso);
                    Assert.Null(t.IDPersona);
                    // Each card has exactly one history row, and it is closed.
                    Assert.NotNull(Assert.Single(t.REC_HistoricoAsignacionRecursos).FechaFin);
                    // How the gate finds a card's last holder (FGarita.ReceptorEventos.cs, return desk).
                    Assert.Equal(idPersona, t.REC_HistoricoAsignacionRecursos.Where(x => x.PAC_Persona != null).OrderByDescending(x => x.Fecha).First().IDPersona);
                });
            }
        }

        [Fact]
        public void Los_nombres_de_accion_de_los_emisores_llegan_a_la_rama_del_receptor()
        {
            // Entidad_Visita and Accion_RegistrarSalidaVisita send these; FGarita.ReceptorEventos.cs tests Insertar and Modificar.
            Assert.Equal(new[] { Accion.Insertar, Accion.Insertar }, new[] { Accion.Nueva, Accion.Creacion });
            // The four sender names are two names each for the two branches the receiver tests.
            Assert.Equal(new[] { Accion.Modificar, Accion.Modificar }, new[] { Accion.GuardarVisita, Accion.Edicion });
            // If the two values were equal, the receiver could not tell an insert from a
            // modification.
            Assert.NotEqual(Accion.Insertar, Accion.Modificar);
        }

        [Fact]
        public void La_configuracion_del_modulo_se_guarda_y_se_lee_en_su_fila()
        {
            // A random ID from 900000 to 999998, to avoid the real module rows.
            int id = 900000 + new Random().Next(99999);
            using (var dc = new BDDataContext())
            {
                // The existing module row reads back as the visits configuration type.
                Assert.IsType<Configuracion_ModuloVisitas>(dc.PGT_Modulos.First(m => m.ID == 14000).LeerConfiguracion());
                var fila = new PGT_Modulo { ID = id, Nombre = "Prueba" };
                // A row with no stored configuration reads as null.
                Assert.Null(fila.LeerConfiguracion());
                fila.EscribirConfiguracion(new Configuracion_ModuloVisitas
                {
                    DiasMostrarVisitasFinalizadas = 3, DiasAnterioresMostrarVisitasSinIniciar = 4, DiasPosterioresMostrarVisitasSinIniciar = 5,
                    SoloVisitasHoy = false, AnadirLectoresInOut = false
                });
                dc.PGT_Modulos.InsertOnSubmit(fila);
                dc.SubmitChanges();
            }
            using (var dc = new BDDataContext())
            {
                // Read through a fresh context, so the values come from the stored text.
                var c = (Configuracion_ModuloVisitas)dc.PGT_Modulos.First(m => m.ID == id).LeerConfiguracion();
                // All five values survive the write and the read, including the two false flags.
                Assert.Equal((3, 4, 5, false, false), (c.DiasMostrarVisitasFinalizadas, c.DiasAnterioresMostrarVisitasSinIniciar,
                    c.DiasPosterioresMostrarVisitasSinIniciar, c.SoloVisitasHoy, c.AnadirLectoresInOut));
            }
        }
    }
}
