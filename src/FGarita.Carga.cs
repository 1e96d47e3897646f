/*
 * Loads the gate screen: the module's visit settings, the card readers linked to zone -2, the
 * people currently inside and today's visits. Cargar resets the search texts and sets the security
 * post. EscribirDatosEnControles then fills _Lectores before loading the inside list. That order
 * matters because the inside list and the access-creation methods filter by _Lectores. The inside
 * list is drawn twice, once per grid. Each row in both grids carries the same EnInterior object as
 * its Tag, which is how rows are matched and removed later.
 */
using BD;
using Eventos;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.ConfiguracionRecursosXML;
using PGNucleo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static PAComun.ExtensionBD;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion, PGIFormularioConfiguracion, PGIReceptorEventos
    {
        public bool RequiereConexionConServidor
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Empty body. HayDatosModificados always returns false and ValidarControles always returns
        /// true, so there is never anything to reload, check or save through these interface
        /// members.
        /// </summary>
        public void CargarTrasDescartarCambiosOActualizar()
        {

        }

        /// <summary>
        /// Both last-searched texts are reset to empty so the next search on either list is not
        /// compared with a previous one. The security post is resolved with a short-lived context
        /// of its own.
        /// </summary>
        public void Cargar()
        {
            _UltimoTextoBuscadoCont = "";
            _UltimoTextoBuscadoVis = "";
            using (BDDataContext dc = new BDDataContext())
            {
                EstablecerIDPuestoSeguridad(dc);
            }
        }

        public void EscribirDatosEnControles()
        {
            using (BDDataContext dc = new BDDataContext())
            {
                // LINQ to SQL only accepts LoadOptions before the context runs its first query, so
                // the load options must be set before GetConfigModulo queries.
                dc.LoadOptions = _DloVisitasHoy;
                GetConfigModulo(dc);
                CargarListaLectores(dc);
                // With no readers the warning is shown and the first two categories become
                // read-only, but both lists are still loaded below.
                if (_Lectores.Count == 0)
                {
                    PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_ApartadoDeshabilitado);
                    this.SoloLectura = false;
                    this.Categorias[0].SoloLectura = true;
                    this.Categorias[1].SoloLectura = true;
                }
                // This call opens its own context because it needs different load options
                // (_DloEnInterior) from the one used here.
                CargarListaVisitasContratasEnInterior();
                CargarListaVisitasHoy(dc);
            }
            
        }

        public void LeerDatosDeControles()
        {

        }

        public bool ValidarControles()
        {
            return true;
        }

        public bool HayDatosModificados()
        {
            return false;
        }

        public void Guardar()
        {

        }

        public void Validar()
        {

        }

        /// <summary>
        /// Reads module 14000's configuration into four fields. First throws if that module row is
        /// missing, and the explicit cast throws if the stored configuration is another type. A
        /// null configuration is replaced by a new Configuracion_ModuloVisitas, so the fields take
        /// its default values.
        /// </summary>
        private void GetConfigModulo(BDDataContext dc)
        {
            Configuracion_ModuloVisitas conf = (Configuracion_ModuloVisitas)dc.PGT_Modulos.First(x => x.ID == 14000).LeerConfiguracion();
            if(conf == null)
            {
                conf = new Configuracion_ModuloVisitas();
            }
            _DiasVisitasFin = conf.DiasMostrarVisitasFinalizadas;
            _DiasAnterioresVisitaSinComenzar = conf.DiasAnterioresMostrarVisitasSinIniciar;
            _DiasSiguientesVisitasSinComenzar = conf.DiasPosterioresMostrarVisitasSinIniciar;
            _VisitasHoy = conf.SoloVisitasHoy;
        }

        /// <summary>
        /// Mirror of GetConfigModulo. It reads the stored configuration, overwrites only the four
        /// visit-day settings from the fields, and writes it back. Anything else held in the same
        /// object keeps its stored value. The change is committed here with SubmitChanges.
        /// </summary>
        private void SetConfigModulo(BDDataContext dc)
        {
            BD.PGT_Modulo modulo = dc.PGT_Modulos.First(x => x.ID == 14000);
            Configuracion_ModuloVisitas conf = (Configuracion_ModuloVisitas)modulo.LeerConfiguracion();
            if (conf == null)
            {
                conf = new Configuracion_ModuloVisitas();
            }
            conf.DiasMostrarVisitasFinalizadas = _DiasVisitasFin;
            conf.DiasAnterioresMostrarVisitasSinIniciar = _DiasAnterioresVisitaSinComenzar;
            conf.DiasPosterioresMostrarVisitasSinIniciar = _DiasSiguientesVisitasSinComenzar;
            conf.SoloVisitasHoy = _VisitasHoy;
            modulo.EscribirConfiguracion(conf);
            dc.SubmitChanges();
        }

        /// <summary>
        /// Builds one Lector per reader-zone row whose origin or destination zone is -2. A reader
        /// present in several such rows is added several times. Progress runs as cont*100/Count:
        /// with 4 rows it reports 0, 25, 50 and 75. When there are no rows the loop never runs, so
        /// there is no division by zero.
        /// </summary>
        private void CargarListaLectores(BDDataContext dc)
        {
            _Lectores.Clear();
            ContenedorCliente.ComenzarProgresoAccion(Properties.Resources.Apartado_Garitas_CargandoLectores);
            List<ACC_Lector_ZonasAcceso> ACC_Lectores = dc.ACC_Lector_ZonasAccesos.Where(x => x.IDZonaOrigen == -2 || x.IDZonaDestino == -2).ToList();
            List<VIS_PuestoEntrada_Lector> lector_puesto = dc.VIS_PuestoEntrada_Lectors.ToList();
            int cont = 0;
            foreach (var item in ACC_Lectores)
            {
                ContenedorCliente.ActualizarProgresoAccion((cont++) * 100 / ACC_Lectores.Count);
                Lector l = new Lector();
                REC_Recurso recurso = item.REC_Recurso;
                // AltaBajaTarjetas takes EsLectorEspecial only when the stored configuration is an
                // NX0120_En_NX0410. A null configuration or any other type gives false.
                if(recurso.LeerConfiguracion() is NX0120_En_NX0410 config)
                {
                    l.AltaBajaTarjetas = config.EsLectorEspecial;
                } else
                {
                    l.AltaBajaTarjetas = false;
                }
                l.NSerie = recurso.NSerie;
                if (item.IDZonaOrigen != null)
                {
                    l.EsEntrada = item.IDZonaOrigen == -2;
                }
                l.IDRecurso = item.IDRecurso;
                // This assignment runs unconditionally, so EsEntrada is true only when the origin
                // zone is -2. A row matched through its destination zone, or one with a null
                // origin, yields an exit reader.
                l.EsEntrada = item.IDZonaOrigen == -2;
                var puesto = lector_puesto.Where(p => p.IDLector == l.IDRecurso).FirstOrDefault();
                // The first post-reader link decides the post. A reader with no link gets 0 and so
                // belongs to no gate.
                l.IDPuestoSeguridad = puesto != null ? puesto.IDPuestoEntrada : 0;
                _Lectores.Add(l);
            }
            ContenedorCliente.FinalizarProgresoAccion();
        }

        /// <summary>
        /// Records a manual access (identification type 9, state 1, current time) for p. It uses
        /// the first reader of this post facing the requested direction. If the post has no such
        /// reader, REC_Recurso stays unset. The access is never passed to InsertOnSubmit: it
        /// reaches SubmitChanges through its association with p. The server is told about it
        /// afterwards.
        /// </summary>
        private void CrearAccesoDesdeBoton(PAC_Persona p, BDDataContext dc, bool entrada)
        {
            BD.ACC_Acceso acceso = new BD.ACC_Acceso
            {
                PAC_Persona = p,
                Permitido = true,
                IDTipoEstado = 1,
                IDTipoIdentificacion = 9,
                Fecha = DateTime.Now
            };
            List<Lector> lGarita = _Lectores.Where(x => x.IDPuestoSeguridad == MiPuestoSeguridad).ToList();
            if (entrada)
            {
                if (lGarita.Any(x => x.EsEntrada))
                    acceso.REC_Recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == (lGarita.FirstOrDefault(l => l.EsEntrada)).IDRecurso);
            }
            else
            {
                if (lGarita.Any(x => !x.EsEntrada))
                    acceso.REC_Recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == (lGarita.FirstOrDefault(l => !l.EsEntrada)).IDRecurso);
            }
            dc.SubmitChanges();
            PGEvento_AccesoManual EventoManual = new PGEvento_AccesoManual
            {
                IDPuestoSeguridad = _IDPuestoSeguridad.Keys.First(),
                IDPersona = acceso.PAC_Persona.ID,
                EsEntrada = entrada,
                Fecha = acceso.Fecha
            };
            ContenedorCliente.EnviarEventoAlServidor(EventoManual);
        }

        /// <summary>
        /// Records a card access on the given reader, setting IDRecurso directly as an id with
        /// identification type 1 and the card code. As in CrearAccesoDesdeBoton, the row is tied to
        /// the context only through p before SubmitChanges.
        /// </summary>
        private static void CrearAccesoManualDeTarjeta(PAC_Persona p, BDDataContext dc, bool entrada, string codigo, int idLector)
        {
            BD.ACC_Acceso acceso = new BD.ACC_Acceso
            {
                PAC_Persona = p,
                Permitido = true,
                IDRecurso = idLector,
                IDTipoEstado = 1,
                IDTipoIdentificacion = 1,
                Codigo = codigo,
                Fecha = DateTime.Now
            };

            dc.SubmitChanges();
        }

        /// <summary>
        /// Rebuilds both inside grids from each person's latest access. Progress moves through
        /// fixed bands: 12 and 25 around the query, 50 to 75 while classifying, and 75 to 100 while
        /// drawing rows.
        /// </summary>
        private void CargarListaVisitasContratasEnInterior()
        {
            GuardarLogEspecial("Cargando lista de personal en el interior");
            ContenedorCliente.ComenzarProgresoAccion(Properties.Resources.Apartado_Garitas_CargandoPersonasInterior);
            using (BDDataContext dc = new BDDataContext())
            {
                dc.LoadOptions = _DloEnInterior;
                List<EnInterior> listaInterior = new List<EnInterior>();
                var compa = dc.CTT_Empresas.ToList();
                // ROW_NUMBER, partitioned by person and ordered by date descending, keeps exactly
                // one row per person: the latest access. Rows without a person or a reader are
                // excluded. When two accesses share the latest Fecha, either one may be kept.
                string consulta = @"SELECT IDPersona, IDAcceso, UltimaFecha, IDlector FROM(      SELECT IDPersona, ID AS IDAcceso, Fecha AS UltimaFecha, IDRecurso AS IDlector, 
            ROW_NUMBER() OVER (PARTITION BY IDPersona ORDER BY Fecha DESC) AS rn      FROM ACC_ACCESO      WHERE  idPersona IS NOT NULL AND IDRecurso IS NOT NULL ) AS T WHERE rn = 1 ";
                DataTable dt = dc.EjecutarConsultaSQL(consulta);
                ContenedorCliente.ActualizarProgresoAccion(12);
                // Columns are read by position, and Field<int> would throw on DBNull. The query's
                // IS NOT NULL filters keep the person and reader columns filled.
                List<(int IDPersona, int IDAcceso, DateTime UltimaFecha, int IDLector)> ultimoAcceso = dt.AsEnumerable().Select(row => (IDPersona: row.Field<int>(0), IDAcceso: row.Field<int>(1), UltimaFecha: row.Field<DateTime>(2), IDLector: row.Field<int>(3))).ToList();
                ContenedorCliente.ActualizarProgresoAccion(25);
                // Drops people whose latest access was on an exit reader in _Lectores. A latest
                // access on a reader outside _Lectores is kept. For example, a person last seen on
                // exit reader 7 is removed, while one last seen on reader 99, which is not in the
                // list, stays.
                ultimoAcceso.RemoveAll(x => _Lectores.Where(l => l.EsEntrada == false).Select(l => l.IDRecurso).Contains(x.IDLector));
                // Candidate visitors are the persons of visits with no FechaFin whose own
                // VisitaFinalizada is false.
                var visVis = dc.VIS_Visitas.Where(x => x.FechaFin == null).SelectMany(x => x.VIS_VisitaPersonas).Where(x => x.VisitaFinalizada == false).ToList();
                List<CTT_Empleado> listaEmpleados = dc.CTT_Empleados.ToList();
                ContenedorCliente.ActualizarProgresoAccion(50);
                int cont = 0;
                foreach ((int IDPersona, int IDAcceso, DateTime UltimaFecha, int IDLector) ultAcc in ultimoAcceso)
                {
                    // With 100 accesses this reports 50 + cont*25/100, that is 50 up to 74.
                    ContenedorCliente.ActualizarProgresoAccion(50 + ((cont++) * 25) / ultimoAcceso.Count);
                    // The employee check comes first, so someone who is both an employee and an
                    // open-visit person is listed only as an employee.
                    if (listaEmpleados.Any(lh => lh.IDPersona == ultAcc.IDPersona))
                    {
                        CTT_Empleado emp = listaEmpleados.FirstOrDefault(li => li.IDPersona == ultAcc.IDPersona);
                        ACC_Acceso ultimaEntradaAcceso = null;
                        // If the latest access was on one of our entry readers, that access is the
                        // entry itself. Otherwise DarUltimaEntrada looks the entry up from the
                        // person's ACC_Persona start date.
                        if (_Lectores.Where(x => x.EsEntrada).Select(x => x.IDRecurso).Contains(ultAcc.IDLector))
                        {
                            ultimaEntradaAcceso = dc.ACC_Accesos.FirstOrDefault(x => x.ID == ultAcc.IDAcceso);
                        }
                        else
                        {
                            ultimaEntradaAcceso = DarUltimaEntrada(emp.PAC_Persona);
                        }
                        // A person with no entry found is left off the list.
                        if (ultimaEntradaAcceso != null)
                        {
                            EnInterior personaInterior = new EnInterior
                            {
                                ID = emp.IDPersona,
                                Nombre = emp.PAC_Persona.NombreCompleto,
                                Documento = emp.PAC_Persona.Documento,
                                Empresa = emp.NombreEmpresa(),
                                FechaEntrada = ultimaEntradaAcceso.Fecha
                            };
                            if (emp.PAC_Persona.ACC_Persona?.ACC_Perfil != null)
                            {
                                personaInterior.Perfil = emp.PAC_Persona.ACC_Persona.ACC_Perfil.Nombre;
                            }
                            else
                            {
                                personaInterior.Perfil = "";
                            }
                            personaInterior.Tarjeta = ultimaEntradaAcceso.Codigo ?? "";
                            personaInterior.Tipo = EnInterior.TipoEnInterior.EmpleadoExterno;
                            // -1 marks no gate. DameGaritaEntrada turns it into an empty cell
                            // unless -1 is a key of _IDPuestoSeguridad.
                            personaInterior.IDGarita = -1;
                            listaInterior.Add(personaInterior);
                        }

                    }
                    else if (visVis.Select(x => x.IDPersona).Contains(ultAcc.IDPersona))
                    {
                        // When the person has several open visit rows, the first one supplies the
                        // gate and the profile.
                        VIS_VisitaPersona vis = visVis.FirstOrDefault(x => x.IDPersona == ultAcc.IDPersona);
                        BD.PAC_Persona visita = vis.PAC_Persona;
                        if (visita != null)
                        {
                            ACC_Acceso ultimaAccVis = null;
                            if (_Lectores.Where(x => x.EsEntrada).Select(x => x.IDRecurso).Contains(ultAcc.IDLector))
                            {
                                ultimaAccVis = dc.ACC_Accesos.FirstOrDefault(x => x.ID == ultAcc.IDAcceso);
                            }
                            else
                            {
                                ultimaAccVis = DarUltimaEntrada(visita);
                            }
                            string perfil = "";
                            if (vis.ACC_HistoricoPerfilPersona != null && vis.ACC_HistoricoPerfilPersona.ACC_Perfil != null)
                            {
                                perfil = vis.ACC_HistoricoPerfilPersona.ACC_Perfil.Nombre;
                            }
                            if (ultimaAccVis != null)
                            {
                                EnInterior personaInterior = new EnInterior
                                {
                                    Tipo = EnInterior.TipoEnInterior.Visita,
                                    ID = visita.ID,
                                    Nombre = visita.NombreCompleto,
                                    Documento = visita.Documento,
                                    Empresa = "",
                                    FechaEntrada = ultimaAccVis.Fecha,
                                    Perfil = perfil
                                };
                                personaInterior.Tarjeta = ultimaAccVis.Codigo ?? "";
                                // A visit without IDGarita gets -1, the same no-gate value used
                                // for employees.
                                personaInterior.IDGarita = vis.IDGarita ?? -1;
                                listaInterior.Add(personaInterior);
                            }
                        }

                    }
                }
                ContenedorCliente.ActualizarProgresoAccion(75);
                // Both grids are emptied together so that CargarFilaInteriorVisitasContratas can
                // keep them row-for-row in step.
                _DGVInteriorCont.Rows.Clear();
                _DGVInteriorVis.Rows.Clear();
                cont = 0;
                foreach (EnInterior ei in listaInterior.OrderBy(x => x.FechaEntrada))
                {
                    // The division runs only inside the loop, so an empty list never divides by
                    // zero.
                    ContenedorCliente.ActualizarProgresoAccion(75 + (cont++) * 25 / listaInterior.Count);
                    CargarFilaInteriorVisitasContratas(ei);
                }
                ContenedorCliente.FinalizarProgresoAccion();
            }
            GuardarLogEspecial("Fin de la carga de personal en el interior");
        }

        /// <summary>
        /// Returns the name stored under the gate id in _IDPuestoSeguridad. A null id or a missing
        /// key gives "". For example, id 5 with no key 5 gives "".
        /// </summary>
        public string DameGaritaEntrada(int? id_garita)
        {
            if (id_garita != null)
            {
                if (_IDPuestoSeguridad.ContainsKey(id_garita.Value))
                    return _IDPuestoSeguridad[id_garita.Value];
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// Adds one row to each grid for ei, both sharing the same Tag. The duplicate test looks
        /// only at _DGVInteriorVis, matching Nombre and ID, and returns before either grid is
        /// touched. This keeps the two grids aligned. The icon depends on Tipo: worker, truck, or
        /// the visits image for any other type. Only the visits grid has a gate column.
        /// </summary>
        private void CargarFilaInteriorVisitasContratas(EnInterior ei) 
        {
            foreach (DataGridViewRow dr in _DGVInteriorVis.Rows)
            {
                EnInterior personaInterior = (EnInterior)dr.Tag;
                if (personaInterior.Nombre == ei.Nombre && personaInterior.ID == ei.ID)
                {
                    return;
                }
            }
            Image img;
            int nRow = _DGVInteriorCont.Rows.Add();
            DataGridViewRow r = _DGVInteriorCont.Rows[nRow];
            r.Tag = ei;
            if (ei.Tipo == EnInterior.TipoEnInterior.EmpleadoExterno)
            {
                img = PGNucleo.Properties.Resources.construction_worker;
            } 
            else if (ei.Tipo == EnInterior.TipoEnInterior.Vehiculo)
            {
                img = PGNucleo.Properties.Resources.tanker_truck;
            } 
            else
            {
                img = PAComun.Properties.Resources.Apartado_Visitas;
            }
                
            r.Cells[Col_Cont_Tipo.Name].Value = PGUtilidades.GenerarBitmapDeImagen(img, new System.Drawing.Size(25, 25));
            r.Cells[Col_Cont_Documento.Name].Value = ei.Documento ?? "";
            r.Cells[Col_Cont_Nombre.Name].Value = ei.Nombre;
            r.Cells[Col_Cont_Empresa.Name].Value = ei.Empresa ?? "";
            // FechaEntrada is shown with ToString, so its format follows the current culture.
            r.Cells[Col_Cont_FechaEntrada.Name].Value = ei.FechaEntrada.ToString();
            r.Cells[Col_Cont_Perfil.Name].Value = ei.Perfil ?? "";
            r.Cells[Col_Cont_Tarjeta.Name].Value = ei.Tarjeta ?? "";
            nRow = _DGVInteriorVis.Rows.Add();
            DataGridViewRow r1 = _DGVInteriorVis.Rows[nRow];
            r1.Tag = ei;
            r1.Cells[Col_Vis_Tipo.Name].Value = PGUtilidades.GenerarBitmapDeImagen(img, new System.Drawing.Size(25, 25));
            r1.Cells[Col_Documento.Name].Value = ei.Documento ?? "";
            r1.Cells[Col_Nombre.Name].Value = ei.Nombre;
            r1.Cells[Col_Empresa.Name].Value = ei.Empresa ?? "";
            r1.Cells[Col_FechaEntrada.Name].Value = ei.FechaEntrada.ToString();
            r1.Cells[Col_Perfil.Name].Value = ei.Perfil ?? "";
            r1.Cells[Col_Tarjeta.Name].Value = ei.Tarjeta ?? "";
            r1.Cells[Col_Garita.Name].Value = DameGaritaEntrada(ei.IDGarita);
        }

        /// <summary>
        /// Chooses the reference date: ACC_Persona.FechaInicio when both it and ACC_Persona exist,
        /// otherwise the current time. PersonaEstaDentro's result is returned unchanged and may be
        /// null.
        /// </summary>
        private BD.ACC_Acceso DarUltimaEntrada(BD.PAC_Persona p)
        {
            DateTime fecha;
            if (p.ACC_Persona == null)
            {
                fecha = DateTime.Now;
            }
            else
            {
                if (p.ACC_Persona?.FechaInicio == null)
                {
                    fecha = DateTime.Now;
                }
                else
                {
                    fecha = (DateTime)p.ACC_Persona.FechaInicio;
                }
            }

            return PersonaEstaDentro(p, fecha);
        }

        /// <summary>
        /// Removes the first row with this person id from each grid. The index is saved and removal
        /// happens after the loop, because removing rows while iterating them with foreach would
        /// break the enumeration. A row whose Tag is not an EnInterior makes the as-cast null and
        /// throws. The result is true only when a row was removed from _DGVInteriorVis: a removal
        /// from _DGVInteriorCont alone returns false.
        /// </summary>
        private bool EliminarEntradaListaInterior(int idPersona)
        {
            int index = -1;
            foreach (DataGridViewRow dr in _DGVInteriorCont.Rows)
            {
                if ((dr.Tag as EnInterior).ID == idPersona)
                {
                    index = dr.Index;
                    break;
                }
            }
            if (index != -1)
            {
                _DGVInteriorCont.Rows.RemoveAt(index);
            }
            index = -1;
            foreach (DataGridViewRow dr in _DGVInteriorVis.Rows)
            {
                if ((dr.Tag as EnInterior).ID == idPersona)
                {
                    index = dr.Index;
                    break;
                }
            }
            if (index != -1)
            {
                _DGVInteriorVis.Rows.RemoveAt(index);
                return true;
            }
            return false;
        }
    }
}
