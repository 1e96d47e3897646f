/*
 * Handles events that reach the guard-post window. The handler checks the event's runtime type and
 * runs one branch per type. Card passes are matched to a reader in _Lectores and kept only when
 * that reader belongs to this window's post. Readers flagged AltaBajaTarjetas hand out cards to
 * contractors or take cards back, and other readers record entries and exits of contractors and
 * visitors. The remaining events keep the cached day's visits (_ListaVisitasHoy), the reader list
 * and the selected-visit panel in step with changes made elsewhere. Every branch that touches the
 * database opens its own BDDataContext inside a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BD;
using Eventos;
using PAComun;
using PAComun.Clases;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.Clases.Recursos;
using PAComun.ServicioIntegracionMatrix;
using PGNucleo;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion
    {
        #region Eventos

        #region Receptor

        /// <summary>
        /// Event types are tested in the order written and the first match wins. An event of any
        /// other type falls through every branch and is ignored. Many paths end early with a bare
        /// return, so an event can be dropped with only the special log as a trace.
        /// </summary>
        public void ProcesarEvento(PGEvento evento)
        {
            if (evento is PasoTarjeta)
            {
                GuardarLogEspecial("Recibido evento PasoTarjeta");

                #region Lector de la lista

                PasoTarjeta pt = evento as PasoTarjeta;
                // The reader is found by suffix: the event's serial number must end with the
                // reader's NSerie. For example, a serial "00A123" matches a reader whose NSerie is
                // "123". Readers are tried in _Lectores order, so when two NSerie values are both
                // suffixes of one serial, the earlier reader wins.
                Lector lec = _Lectores.FirstOrDefault(x => pt.NumeroSerie.EndsWith(x.NSerie));
                // The field is assigned before the null and post checks. After an unknown reader
                // or a reader from another post, it holds null or that other reader.
                lectorAsignacion = lec;

                if (lec == null)
                {
                    return;
                }

                // Card passes on readers of other security posts stop here, so each post only
                // reacts to its own readers.
                if (!EsMiPuestoEntrada(lec.IDPuestoSeguridad))
                {
                    return;
                }

                #endregion

                // Assignment readers split on EsEntrada. The entry side assigns a card to an
                // external worker, and the other side takes cards back. Ordinary access readers go
                // to the else branch further down.
                if (lec.AltaBajaTarjetas)
                {
                    if (lec.EsEntrada)
                    {
                        GuardarLogEspecial("Evento PasoTarjeta: Tarjeta leída en lector asignación");
                        // While the assign-card window is open, the read code is only passed to
                        // that window. No database work is done and no access is recorded.
                        if (_VentanaAsignarTarjeta != null)
                        {
                            GuardarLogEspecial("Evento PasoTarjeta: Ventana de asignación abierta. Enviando tarjeta");
                            _VentanaAsignarTarjeta.Codigo = pt.CodigoTarjeta;
                            return;
                        }
                        GuardarLogEspecial("Evento PasoTarjeta: Asignando tarjeta a contrata");
                        using (BDDataContext dc = new BDDataContext())
                        {
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 1");
                            // The card must be linked to a person in VREC_Persona_Tarjetas by
                            // exact code. An unknown card ends the handling silently.
                            VREC_Persona_Tarjeta tarjetaBD = dc.VREC_Persona_Tarjetas.FirstOrDefault(x => x.Codigo == pt.CodigoTarjeta);
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 2");
                            if (tarjetaBD == null)
                            {
                                return;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 3");
                            REC_Recurso recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == tarjetaBD.IDRecurso);
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 4");
                            // Only people with a CTT_Empleado record (external workers) go on. A
                            // missing resource or person also returns silently.
                            if (recurso == null || recurso.PAC_Persona == null || recurso.PAC_Persona.CTT_Empleado == null)
                            {
                                return;
                            }
                            // A worker with no access profile gets a message and is stopped before
                            // any permission check runs.
                            if (recurso.PAC_Persona.ACC_Persona == null || !recurso.PAC_Persona.ACC_Persona.IDPerfil.HasValue)
                            {
                                PGMessageBox.Informar("No se puede asignar la tarjeta porque el trabjaador externo no tiene perfil de accesos asociado");
                                return;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 5");
                            bool sinPermisos = false;
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 6");
                            // A failed ComprobarPermisos check does not block on its own. It only
                            // makes the next step ask the operator, who may still let the worker
                            // in.
                            if (!ComprobarPermisos(recurso.PAC_Persona.CTT_Empleado.IDEntidad, recurso.PAC_Persona.CTT_Empleado.Empresas().ToList(), dc))
                            {
                                sinPermisos = true;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 7");
                            if (sinPermisos && !PGMessageBox.Preguntar(string.Format("El empleado externo {0} no tiene toda la documentación en regla y el sistema recomienda denegar su acceso.¿Desea continuar y permitirle el acceso?", recurso.PAC_Persona.NombreCompleto)))
                            {
                                return;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 8");
                            // The manual access record is created first with the entry flag set to
                            // true, for the reader's resource. Then the interior view is updated
                            // with the event's creation time as the entry time.
                            CrearAccesoManualDeTarjeta(recurso.PAC_Persona, dc, true, pt.CodigoTarjeta, lec.IDRecurso);
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 9");
                            EntradaContrataDesdeLector(pt.CodigoTarjeta, recurso.PAC_Persona, pt.FechaCreacion);
                            GuardarLogEspecial("Evento PasoTarjeta: Asignación tarjetas cont 10");
                        }
                    }
                    else
                    {
                        // Card withdrawal has two routes. If the code is no longer linked to a
                        // person in VREC_Persona_Tarjetas, the holder is found through the
                        // assignment history and treated as a visitor. Otherwise the linked person
                        // is used directly.
                        using (BDDataContext dc = new BDDataContext())
                        {
                            GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta");
                            REC_Recurso recurso = null;
                            GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 1");
                            VREC_Persona_Tarjeta tarjetaBD = dc.VREC_Persona_Tarjetas.FirstOrDefault(x => x.Codigo == pt.CodigoTarjeta);
                            GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 2");
                            if (tarjetaBD == null)
                            {
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 3");
                                // The code is looked up in the general code view to find the
                                // physical resource, even though it is no longer bound to a
                                // person.
                                VREC_CodigoRecurso tarjeta = dc.VREC_CodigoRecursos.FirstOrDefault(x => x.Codigo == pt.CodigoTarjeta);
                                if (tarjeta == null)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 4");
                                recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == tarjeta.IDRecurso);
                                if (recurso == null)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 5");
                                // The latest history entry that has a person is taken as the last
                                // holder. For example, entries for person A at 10:00 and person B
                                // at 11:00 give B.
                                REC_HistoricoAsignacionRecurso historicoTarj = recurso.REC_HistoricoAsignacionRecursos
                                    .Where(x => x.PAC_Persona != null)
                                    .OrderByDescending(x => x.Fecha)
                                    .FirstOrDefault();
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 6");
                                if (historicoTarj == null || !historicoTarj.IDPersona.HasValue)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 7");
                                // Only visits in today's cached list that name this person are
                                // considered. With none, nothing is done.
                                List<VisitaHoy> visitasPersona = _ListaVisitasHoy.Where(x => x.ListaVisitantes.Contains(historicoTarj.IDPersona.Value)).ToList();
                                if (visitasPersona.Count == 0)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 8");
                                // An open visit (empty FechaFin) is preferred. If every visit is
                                // closed, the one with the latest parsed FechaFin is used.
                                VisitaHoy visitaHoy = visitasPersona.FirstOrDefault(x => string.IsNullOrEmpty(x.FechaFin));
                                if (visitaHoy == null)
                                {
                                    visitaHoy = visitasPersona.OrderByDescending(x => DateTime.Parse(x.FechaFin)).FirstOrDefault();
                                }
                                if (visitaHoy == null)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 9");
                                VIS_Visita visitaBD = dc.VIS_Visitas.FirstOrDefault(x => x.ID == visitaHoy.ID);
                                if (visitaBD == null)
                                {
                                    return;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 10");
                                // The cached visit entry is refreshed from the database row before
                                // the presence check and the interface update.
                                ActualizarVisitaHoy(visitaBD);
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 11");
                                // An exit access is recorded only when PersonaEstaDentro finds the
                                // person inside right now. The interior list entry is removed
                                // either way.
                                if (PersonaEstaDentro(historicoTarj.PAC_Persona, DateTime.Now) != null)
                                {
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 12");
                                    CrearAccesoManualDeTarjeta(historicoTarj.PAC_Persona, dc, false, pt.CodigoTarjeta, lec.IDRecurso);
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 13");
                                }
                                EliminarEntradaListaInterior(historicoTarj.IDPersona.Value);
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 14");
                                // The detail panel is redrawn only when the affected visit is the
                                // one currently selected.
                                if (_IDVisitaSeleccionada == visitaBD.ID)
                                {
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 15");
                                    ActualizarInterfazVisitas(visitaBD, 1, false, true);
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 16");
                                }
                                // The exit is announced to the server using the first key of
                                // _IDPuestoSeguridad as the post. The return that follows skips
                                // the second exit event at the end of the withdrawal path.
                                PGEvento_AccesoManual evSalidaVisita = new PGEvento_AccesoManual
                                {
                                    IDPuestoSeguridad = _IDPuestoSeguridad.Keys.First(),
                                    IDPersona = historicoTarj.IDPersona ?? 0,
                                    EsEntrada = false,
                                    Fecha = DateTime.Now
                                };
                                ContenedorCliente.EnviarEventoAlServidor(evSalidaVisita);
                                return;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 17");
                            // From here the card is still linked to a person, and that person must
                            // exist on the resource.
                            recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == tarjetaBD.IDRecurso);
                            if (recurso == null || recurso.PAC_Persona == null)
                            {
                                return;
                            }
                            GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 18");
                            // Kept for the exit event, since the card is released below.
                            int idPersonaTarjeta = recurso.PAC_Persona.ID;
                            // For an external worker, the exit access is recorded and the interior
                            // view updated. If the withdrawal window is open, the code is also
                            // handed to it.
                            if (recurso.PAC_Persona.CTT_Empleado != null)
                            {
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 19");
                                CrearAccesoManualDeTarjeta(recurso.PAC_Persona, dc, false, pt.CodigoTarjeta, lec.IDRecurso);
                                SalidaContrata(recurso.PAC_Persona);
                                if (_VentanaRetirarTarjeta != null)
                                {
                                    _VentanaRetirarTarjeta.Codigo = pt.CodigoTarjeta;
                                }
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 20");
                            }
                            else
                            {
                                GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 22");
                                // The first visit-person entry that has an access-profile history
                                // and is not yet finalized stands for the visitor's open visit.
                                VIS_VisitaPersona visitaPer = recurso.PAC_Persona.VIS_VisitaPersonas
                                    .FirstOrDefault(x => x.ACC_HistoricoPerfilPersona != null && !x.VisitaFinalizada);
                                if (visitaPer != null)
                                {
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 23");
                                    // An exit access is created only when the visitor is still
                                    // inside. The interior list entry is removed and the visit
                                    // finalized in either case.
                                    if (VisitanteEstaDentro(visitaPer) != null)
                                    {
                                        CrearAccesoDesdeBoton(visitaPer.PAC_Persona, dc, false);
                                    }
                                    EliminarEntradaListaInterior(visitaPer.IDPersona);
                                    visitaPer.VisitaFinalizada = true;
                                    FinalizarVisitaSiEsPosible(visitaPer.VIS_Visita);
                                    // Passing a null person detaches the card from its holder.
                                    // SubmitChanges then saves both that change and the
                                    // VisitaFinalizada flag, before the cache and the panel are
                                    // refreshed.
                                    AsignacionRecurso.AsignarRecursoPersona(recurso, (PAC_Persona)null, true);
                                    dc.SubmitChanges();
                                    ActualizarVisitaHoy(visitaPer.VIS_Visita);
                                    if (_IDVisitaSeleccionada.HasValue && _IDVisitaSeleccionada == visitaPer.IDVisita)
                                    {
                                        MostrarInfoVisita(visitaPer.VIS_Visita, false, true);
                                    }
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 24");
                                }
                                else
                                {
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 25");
                                    // With no open visit, the card is still released and saved.
                                    // Then the selected visit, if any, is reloaded so its panel
                                    // shows the change.
                                    AsignacionRecurso.AsignarRecursoPersona(recurso, (PAC_Persona)null, true);
                                    dc.SubmitChanges();
                                    if (_IDVisitaSeleccionada.HasValue)
                                    {
                                        VIS_Visita visSel = dc.VIS_Visitas.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada);
                                        if (visSel != null)
                                        {
                                            MostrarInfoVisita(visSel, false, false);
                                        }
                                    }
                                    GuardarLogEspecial("Evento PasoTarjeta: Lector de Retirar tarjeta 26");
                                }
                            }
                            // The exit is sent to the server after either the contractor or the
                            // visitor path, for the person who held the card.
                            PGEvento_AccesoManual evSalida = new PGEvento_AccesoManual
                            {
                                IDPuestoSeguridad = _IDPuestoSeguridad.Keys.First(),
                                IDPersona = idPersonaTarjeta,
                                EsEntrada = false,
                                Fecha = DateTime.Now
                            };
                            ContenedorCliente.EnviarEventoAlServidor(evSalida);
                        }
                    }
                }
                else
                {
                    // On ordinary readers, only passes with a Correcto result are processed.
                    // Denied or failed reads are dropped.
                    if (pt.Resultado != TipoResultadoPasoTarjeta.Correcto)
                    {
                        return;
                    }
                    using (BDDataContext dc = new BDDataContext())
                    {
                        VREC_CodigoRecurso recTar;
                        GuardarLogEspecial("20");
                        PAC_Persona pc = null;
                        // Codes containing "TT" are treated as vehicle TAGs. Their first eight
                        // characters must end a TAG code, so such a code needs at least eight
                        // characters. For example, "12345678TT" matches a TAG code ending in
                        // "12345678".
                        if (pt.CodigoTarjeta.Contains("TT"))
                        {
                            recTar = dc.VREC_CodigoRecursos.FirstOrDefault(x => x.Codigo.EndsWith(pt.CodigoTarjeta.Substring(0, 8)) && x.IDTipoRecurso == (int)TipoRecurso.TAG);
                        }
                        else
                        {
                            GuardarLogEspecial("21");
                            // All other codes are compared by exact equality. The comparison runs
                            // in memory over every resource of type Tarjeta, which is loaded
                            // first.
                            var lstRec = dc.VREC_CodigoRecursos.Where(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta).ToList();
                            GuardarLogEspecial("22");
                            recTar = lstRec.FirstOrDefault(x => x.Codigo == pt.CodigoTarjeta);
                            GuardarLogEspecial("23");
                        }
                        if (recTar != null)
                        {
                            // The code is turned into a person. A card maps to the person on its
                            // resource, and a TAG maps to the person in VREC_Persona_TAGVehiculos.
                            // An exception in the TAG lookup is swallowed and leaves pc null, so
                            // the event is then ignored.
                            switch (recTar.IDTipoRecurso)
                            {
                                case (int)TipoRecurso.Tarjeta:
                                    {
                                        GuardarLogEspecial("24");
                                        pc = dc.REC_Recursos.FirstOrDefault(x => x.ID == recTar.IDRecurso).PAC_Persona;
                                        GuardarLogEspecial("25");
                                        break;
                                    }
                                case (int)TipoRecurso.TAG:
                                    {
                                        try
                                        {
                                            VREC_Persona_TAGVehiculo recVeh = dc.VREC_Persona_TAGVehiculos.FirstOrDefault(x => x.Codigo == recTar.Codigo);
                                            pc = dc.PAC_Personas.FirstOrDefault(x => x.ID == recVeh.IDPersona);
                                        }
                                        catch
                                        {

                                        }
                                        break;
                                    }
                            }
                        }

                        if (pc != null)
                        {
                            // On entry, an external worker always gets an entry. A visitor gets an
                            // entry only if they appear in an open visit in today's list.
                            if (lec.EsEntrada)
                            {
                                if (pc.CTT_Empleado != null)
                                {
                                    EntradaContrataDesdeLector(pt.CodigoTarjeta, pc, pt.FechaCreacion);
                                }
                                else
                                {
                                    if (_ListaVisitasHoy.Any(x => x.ListaVisitantes.Contains(pc.ID) && string.IsNullOrEmpty(x.FechaFin)))
                                    {
                                        EntradaVisitaDesdeLector(pc, pt.CodigoTarjeta, dc, lec, lec.IDPuestoSeguridad, true);
                                    }
                                }
                            }
                            else
                            {
                                // On exit, external workers go through SalidaContrata. Visitors
                                // are checked against their open visit in the database.
                                if (pc.CTT_Empleado != null)
                                {
                                    SalidaContrata(pc);
                                }
                                else
                                {
                                    GuardarLogEspecial("1");
                                    // The open visit for this person is taken from the cache, and
                                    // its row is then read from the database.
                                    VisitaHoy vitHoy = _ListaVisitasHoy.FirstOrDefault(x => x.ListaVisitantes.Contains(pc.ID)
                                    && string.IsNullOrEmpty(x.FechaFin));
                                    VIS_Visita vitBD = null;
                                    if (vitHoy != null)
                                    {
                                        vitBD = dc.VIS_Visitas.FirstOrDefault(x => x.ID == vitHoy.ID);
                                    }
                                    GuardarLogEspecial("2");
                                    // If the database still shows an unfinished visit-person
                                    // entry, the full visitor exit runs and the handler returns.
                                    // Otherwise the person is only removed from the interior list,
                                    // and the cached visit is refreshed when the visit already has
                                    // an end date.
                                    if (vitBD != null && vitBD.VIS_VisitaPersonas.Any(x => x.IDPersona == pc.ID && !x.VisitaFinalizada))
                                    {
                                        GuardarLogEspecial("3");
                                        SalidaVisitaDesdeLector(pc, dc, true);
                                        GuardarLogEspecial("4");
                                        return;
                                    }
                                    else
                                    {
                                        GuardarLogEspecial("5");
                                        EliminarEntradaListaInterior(pc.ID);
                                        GuardarLogEspecial("6");
                                        if (vitBD != null)
                                        {
                                            if (vitBD.FechaFin.HasValue)
                                            {
                                                GuardarLogEspecial("7");
                                                ActualizarVisitaHoy(vitBD);
                                                GuardarLogEspecial("8");
                                            }
                                        }
                                    }
                                    // The selected visit's panel is redrawn only when that visit
                                    // includes the person who left.
                                    if (_IDVisitaSeleccionada != null)
                                    {
                                        GuardarLogEspecial("9");
                                        VIS_Visita visSel = dc.VIS_Visitas.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada);
                                        if (visSel != null)
                                        {
                                            GuardarLogEspecial("10");
                                            if (visSel.VIS_VisitaPersonas.Any(x => x.IDPersona == pc.ID))
                                            {
                                                GuardarLogEspecial("11");
                                                MostrarInfoVisita(visSel, false, true);
                                                GuardarLogEspecial("12");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (evento is PGEvento_ActualizacionVisita)
            {
                // Insertar puts the visit at the front of the cached list. Modificar updates the
                // cached entry, or inserts the visit as new when ActualizarVisitaHoy returns
                // false. The panel is redrawn only for the selected visit.
                PGEvento_ActualizacionVisita actVis = evento as PGEvento_ActualizacionVisita;
                using (BDDataContext dc = new BDDataContext())
                {
                    VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == actVis.IDVisita);
                    if (visita != null)
                    {
                        if (actVis.AccionRealizada == PGEvento_ActualizacionVisita.Accion.Insertar)
                        {
                            _ListaVisitasHoy.Insert(0, new VisitaHoy(visita));
                        }
                        else if (actVis.AccionRealizada == PGEvento_ActualizacionVisita.Accion.Modificar)
                        {
                            if (ActualizarVisitaHoy(visita))
                            {
                                if (actVis.IDVisita == _IDVisitaSeleccionada)
                                {
                                    ActualizarInterfazVisitas(visita, 1, false, false);
                                }
                            }
                            else
                            {
                                _ListaVisitasHoy.Insert(0, new VisitaHoy(visita));
                            }
                        }
                    }
                    else if (actVis.AccionRealizada == PGEvento_ActualizacionVisita.Accion.Eliminar)
                    {
                        // When the removed visit is selected, the search timer is restarted with
                        // the last searched text cleared.
                        if (actVis.IDVisita == _IDVisitaSeleccionada)
                        {
                            _TimerVis.Stop();
                            _UltimoTextoBuscadoVis = "";
                            _TimerVis.Start();
                        }
                        EliminarVisitaHoy(actVis.IDVisita);
                    }
                }
            }
            else if (evento is PGEvento_Timer1m)
            {
                // The visits list is reloaded once the calendar day changes. For example, an
                // update at 23:59 followed by a tick at 00:00 the next day triggers a reload. The
                // load options are set on the context before the query runs.
                if (_FechaUltimaActualizacion.Date != DateTime.Now.Date)
                {
                    using (BDDataContext dc = new BDDataContext())
                    {
                        dc.LoadOptions = _DloVisitasHoy;
                        CargarListaVisitasHoy(dc);
                        _FechaUltimaActualizacion = DateTime.Now;
                    }
                }
            }
            else if (evento is PAEvento_RecursoModificado)
            {
                PAEvento_RecursoModificado pe = evento as PAEvento_RecursoModificado;
                // The reader list is reloaded only for these three resource type IDs. Changes to
                // other resources leave _Lectores as it is.
                if (pe.IDTipoRecurso == -21 || pe.IDTipoRecurso == -22 || pe.IDTipoRecurso == -24)
                {
                    using (BDDataContext dc = new BDDataContext())
                    {
                        CargarListaLectores(dc);
                    }
                }
            }
            else if (evento is PAEvento_RecursoAsignado)
            {
                PAEvento_RecursoAsignado pe = evento as PAEvento_RecursoAsignado;
                // Only card assignments matter here. Both the previous and the new holder's visits
                // are refreshed, so each visit shows who holds the card now.
                if (pe.IDTipoRecurso != (int)TipoRecurso.Tarjeta)
                {
                    return;
                }
                using (BDDataContext dc = new BDDataContext())
                {
                    if (pe.IDPersonaAnterior != null)
                    {
                        // The matching visits are copied with ToList, and the loop runs over that
                        // copy rather than over _ListaVisitasHoy itself.
                        foreach (var item in _ListaVisitasHoy.Where(x => x.ListaVisitantes.Contains(pe.IDPersonaAnterior.Value)).ToList())
                        {
                            VIS_Visita vitbd = dc.VIS_Visitas.FirstOrDefault(x => x.ID == item.ID);
                            if (vitbd != null)
                            {
                                ActualizarVisitaHoy(vitbd);
                            }
                        }
                    }
                    if (pe.IDPersonaActual != null)
                    {
                        foreach (var item in _ListaVisitasHoy.Where(x => x.ListaVisitantes.Contains(pe.IDPersonaActual.Value)).ToList())
                        {
                            VIS_Visita vitbd = dc.VIS_Visitas.FirstOrDefault(x => x.ID == item.ID);
                            if (vitbd != null)
                            {
                                ActualizarVisitaHoy(vitbd);
                            }
                        }
                    }
                }
            }
            else if (evento is PGEvento_AccesoManual)
            {
                PGEvento_AccesoManual evman = evento as PGEvento_AccesoManual;
                GuardarLogEspecial("Evento AccesoManual");
                // Manual accesses sent from this window's own post are skipped, so only accesses
                // recorded at other posts are replayed here.
                if (EsMiPuestoEntrada(evman.IDPuestoSeguridad))
                {
                    GuardarLogEspecial("Evento AccesoManual: Es del mismo puesto, salimos");
                    return;
                }
                GuardarLogEspecial("Evento AccesoManual: Actualizamos la interfaz");
                using (BDDataContext dc = new BDDataContext())
                {
                    // The person's CTT_Empleado record decides between the external-worker route
                    // and the visitor route for both entry and exit.
                    PAC_Persona pe = dc.PAC_Personas.SingleOrDefault(p => p.ID == evman.IDPersona);
                    bool esCont = pe.CTT_Empleado != null;
                    if (evman.EsEntrada)
                    {
                        if (esCont)
                        {
                            // A worker's entry is shown with the name, document, company, event
                            // time and access-profile name. The flag tells whether the worker's
                            // entity is the one currently displayed.
                            EntradaContrata(pe.ID, pe.NombreCompleto, pe.Documento, pe.CTT_Empleado.NombreEmpresa(), evman.Fecha, pe.ACC_Persona.ACC_Perfil.Nombre, "",
                                _IDEntidadMostrada == pe.CTT_Empleado.IDEntidad, EnInterior.TipoEnInterior.EmpleadoExterno);
                        }
                        else
                        {
                            // A visitor's entry is replayed with an empty code and no reader,
                            // using the post from the event and false as the last argument.
                            EntradaVisitaDesdeLector(pe, "", dc, null, evman.IDPuestoSeguridad, false);
                        }
                    }
                    else
                    {
                        if (esCont)
                        {
                            SalidaContrata(pe);
                        }
                        else
                        {
                            SalidaVisitaDesdeLector(pe, dc, false);
                        }
                    }
                }
            }
            else if (evento is PGEvento_FinalizarVisita)
            {
                // A visit finished at another post is applied here as a visitor exit. Events from
                // this window's own post are skipped, as with manual accesses.
                PGEvento_FinalizarVisita evfin = evento as PGEvento_FinalizarVisita;
                GuardarLogEspecial("Evento FinalizarVisita");
                if (EsMiPuestoEntrada(evfin.IDPuestoSeguridad))
                {
                    GuardarLogEspecial("Evento FinalizarVisita: Es del mismo puesto, salimos.");
                    return;
                }
                using (BDDataContext dc = new BDDataContext())
                {
                    PAC_Persona pc = dc.PAC_Personas.SingleOrDefault(p => p.ID == evfin.IDPersona);
                    // The visitor exit is run with true as the last argument, unlike the exit
                    // replayed from a manual access.
                    SalidaVisitaDesdeLector(pc, dc, true);
                }
            }
        }
        #endregion

        #endregion
    }
}
