/*
 * Handles the contractor side of the gate form: a timer-driven search, card assignment and
 * withdrawal, manual entry and exit, and form cleanup. The contractor timer handler searches
 * contractor employees by name or document and stores the hits in _LContratasBusqueda. The
 * selection button then offers those stored hits in a dialog. Both paths end in
 * MostrarInfoContrata for one entity. The card and entry/exit buttons act on _IDEntidadMostrada.
 * The search and clear handlers stop their timer while they run and start it again before they
 * finish.
 */
using BD;
using PAComun;
using PAComun.Clases;
using PAComun.Clases.Recursos;
using PGNucleo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGNucleo.PGVentanaConfiguracion, PGNucleo.PGIFormularioConfiguracion, PGNucleo.PGIReceptorEventos
    {
        /// <summary>
        /// Polls the contractor search box. Depending on how many distinct documents match, it
        /// hides the panels, shows a match count, or shows the single matching contractor.
        /// </summary>
        private void _TimerCont_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so a slow query cannot overlap the next tick. Each exit
            // path restarts it.
            _TimerCont.Stop();
            try
            {
                string texto = _EBuscar_Contratas.Text.Trim();
                
                // An empty box clears the panels and forgets the last text, so typing the same
                // text again runs a new search. This branch returns before the final Start, so it
                // restarts the timer itself.
                if (string.IsNullOrEmpty(texto))
                {
                    OcultarContratas();
                    OcultarCoincidenciasCont();
                    _UltimoTextoBuscadoCont = "";
                    _TimerCont.Start();
                    return;
                }

                //Testamos si el texto introducido es el mismo que el actual, ya que la consulta es lenta y solo interesa refrescarla cuando hay nuevos datos
                //ya que este Timer est siempre activo
                using (BDDataContext db = new BDDataContext())
                {
                    if (texto != _UltimoTextoBuscadoCont)
                    {
                        // The text is recorded before the query. If the query throws, the catch
                        // block clears it again.
                        _UltimoTextoBuscadoCont = texto;
                        // The list is kept in a field because the select-result button reuses it
                        // without querying again.
                        _LContratasBusqueda = db.VCTT_DatosEntidads.Where(x => x.Tipo == TipoEntidad.ContrataEmpleado && (x.Nombre.Contains(texto) || x.Documento.Contains(texto))).ToList();
                    
                        //coincidencias en personal de empresa
                 
                        if (_LContratasBusqueda.Select(x => x.Documento).Distinct().Count() == 0)
                        {
                            MostrarCoincidenciasCont(0);
                        }
                        else if (_LContratasBusqueda.Select(x => x.Documento).Distinct().Count() > 1)
                        {
                            // Matches are counted by distinct document. For example, three rows
                            // sharing one document count as one match and go to the single-match
                            // branch. Rows with two different documents pass 2 here.
                            MostrarCoincidenciasCont(_LContratasBusqueda.Select(x => x.Documento).Distinct().Count());
                        }
                        else
                        {
                            //poner Foto, Documentacion, Situacion en laboral etc.
                            CTT_Entidad entidad = db.CTT_Entidads.FirstOrDefault(x => x.ID == _LContratasBusqueda.First().ID);
                            // The row came from the view, but the entity is loaded from
                            // CTT_Entidads. If no entity has that ID, nothing is shown.
                            if(entidad != null)
                            {
                                MostrarInfoContrata(entidad, db);
                            }                            
                        }
                    }
                }
            }
            catch
            {
                // The text is forgotten so the next tick runs the same search again.
                _UltimoTextoBuscadoCont = "";
                PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_Error);
            }
            // Runs after success or after a handled error, so polling continues either way.
            _TimerCont.Start();
        }

        /// <summary>
        /// Builds the document list for one entity from a raw SQL query over the
        /// CTT_EntidadTiposDocActuales table function for that ID. The query is joined to the
        /// entity view, state, document type and entity type names.
        /// </summary>
        List<DocumentosEntidad> CargarDocsEntidad(BDDataContext db, int idEntidad)
        {
            // The integer ID is written directly into the SQL text.
            string consulta = $@"
                    select distinct e.*,estado.Nombre, t.Nombre as SituacionDocumento,n.Nombre, de.Nombre 
                    FROM CTT_EntidadTiposDocActuales({idEntidad}) e 
                        JOIN VCTT_DatosEntidad de ON de.ID = e.IDEntidad 
                        join CTT_Estado estado on estado.ID = e.IDEstado 
                        JOIN CTT_TipoDocumento t ON t.id = e.idtipodocumento 
                        JOIN CTT_TipoEntidad n ON n.ID = t.Tipo";

            // Fields are read by column position, not by name. Changing the column order of the
            // table function or of this select list shifts the mapping. The bool at index 7
            // becomes 1 or 0 in Error.
            return db.EjecutarConsultaSQL(consulta).AsEnumerable().Select(row => new DocumentosEntidad()
            {
                IDEntidad = row.Field<int>(0),          
                IDTipoDocumento = row.Field<int>(1),
                IDTipoEntidad = row.Field<int>(2),
                IDEstado = row.Field<int>(5),
                Error = row.Field<bool>(7) ? 1 : 0,
                SituacionDocumento = row.Field<string>(8),
                NombreDoc = row.Field<string>(9),
                NombreTipoEntidad = row.Field<string>(10),
                NombreEntidad = row.Field<string>(11)         
            }).ToList();
        }

        /// <summary>
        /// Lets the operator pick one result from the last search when several documents matched.
        /// The chosen entity is shown using the same data context that filled the dialog.
        /// </summary>
        private void _BSeleccionarCont_Click(object sender, EventArgs e)
        {
            using (BDDataContext db = new BDDataContext())
            {
                PGDialogoModal dialogo = new PGDialogoModal();
                // Results is a copy of the stored search list. The full company list goes to the
                // dialog as well.
                FSeleccionarResultado ventana = new FSeleccionarResultado()
                {
                    CadenaBusqueda = _EBuscar_Contratas.Text.Trim(),
                    Resultados = _LContratasBusqueda.ToList(),
                    Empresas = db.CTT_Empresas.ToList(),
                    Padre = dialogo
                };

                // The handler is attached to a new dialog on each click, so handlers do not pile
                // up.
                dialogo.OnAceptar += dialogo_OnAceptar;
                if (dialogo.Mostrar(Properties.Resources.Apartado_Garitas_SeleccioneResultado, "", ventana))
                {
                    CTT_Entidad entidad = db.CTT_Entidads.FirstOrDefault(x => x.ID == ventana.ResultadoSeleccionado.ID);
                    if(entidad == null)
                    {
                        dialogo.Dispose();
                        return;
                    }
                    MostrarInfoContrata(entidad, db);
                    dialogo.Dispose();
                }
                else
                {
                    dialogo.Dispose();
                }
            }
        }

        /// <summary>
        /// Accept check for the selection dialog. It returns false after a warning when no result
        /// is selected, and true otherwise.
        /// </summary>
        private bool dialogo_OnAceptar(object sender)
        {
            FSeleccionarResultado ventana = (sender as PGDialogoModal).Control as FSeleccionarResultado;
            if (ventana.ResultadoSeleccionado == null)
            {
                PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_DebeSeleccionarResultado);
                return false;
            }
            else
                return true;
        }

        private void _BAsignarTarjeta_Click(object sender, EventArgs e)
        {
            _VentanaAsignarTarjeta = new FLeerTarjeta();
            bool leida = _VentanaAsignarTarjeta.ShowDialog() == DialogResult.OK;
            // The code is read before Dispose, because the window is released right after.
            string codigo = _VentanaAsignarTarjeta.Codigo.Trim();
            // The window is let go before the early returns below, so that later reads at the
            // issue desk are not sent to it.
            _VentanaAsignarTarjeta.Dispose();
            _VentanaAsignarTarjeta = null;
            if (leida)
            {
                using (BDDataContext db = new BDDataContext())
                {
                    CTT_Entidad entidad = db.CTT_Entidads.FirstOrDefault(x => x.ID == _IDEntidadMostrada);
                    // Only contractor employees get a card here. The code expects the shown entity
                    // to exist and to have at least one employee row.
                    if (entidad.Tipo == TipoEntidad.ContrataEmpleado)
                    {
                        // Permissions are checked against the companies of the first employee row.
                        // A failed check can still be overridden after a confirmation.
                        if (!ComprobarPermisos(_IDEntidadMostrada.Value, entidad.CTT_Empleados.First().Empresas().ToList(), db))
                        {
                            if (!PGMessageBox.Preguntar(Properties.Resources.VaAAsignarUnaTarjetaAUnEmpleadoQueNoTieneTodaLaDocumentacionEnReglaDeseaContinuarConLaAsignacion))
                            {
                                return;
                            }
                        }
                        PAC_Persona persona = entidad.CTT_Empleados.First().PAC_Persona;
                        if(persona.ACC_Persona == null || persona.ACC_Persona.ACC_Perfil == null)
                        {
                            PGMessageBox.Informar("No se puede asignar la tarjeta porque el trabjaador externo no tiene perfil de accesos asociado");
                            return;
                        }
                        // SubmitChanges runs before the manual access and the entry are recorded,
                        // so both work with the saved assignment.
                        AsignacionRecurso.AsignarTarjetaOCrear(db, codigo, persona, true, false, false);
                        db.SubmitChanges();
                        PGMessageBox.Informar(Properties.Resources.LaTarjetaSeHaAsignadoCorrectamente);
                        _LTarjetaEmpleado.Text = codigo;
                        // The manual access is booked on the first reader that is both an entry
                        // reader and enabled for card issue.
                        CrearAccesoManualDeTarjeta(persona, db, true, codigo, _Lectores.FirstOrDefault(x => x.EsEntrada && x.AltaBajaTarjetas).IDRecurso);
                        EntradaContrataDesdeLector(codigo, persona, DateTime.Now);
                    }
                }
            }
        }

        private void _BRetirarTarjeta_Click(object sender, EventArgs e)
        {
            // Reads a card at the exit reader and releases it from its holder.
            _VentanaRetirarTarjeta = new FLeerTarjeta();
            _VentanaRetirarTarjeta.Descripcion = Properties.Resources.PaseLaTarjetaPorElLectorDeSalida;
            if (_VentanaRetirarTarjeta.ShowDialog() == DialogResult.OK)
            {
                using (BDDataContext db = new BDDataContext())
                {
                    string codigo = _VentanaRetirarTarjeta.Codigo.Trim();
                    // The card is looked up by its trimmed code in the person-card view.
                    VREC_Persona_Tarjeta tarjBD = db.VREC_Persona_Tarjetas.FirstOrDefault(x => x.Codigo == codigo);

                    if (tarjBD == null)
                    {
                        PGMessageBox.Informar(Properties.Resources.LaTarjetaSeHaRetiradoCorrectamente); //misma notificacion porque no se quiere dar pistas de que no exista en la base
                        _VentanaRetirarTarjeta.Dispose();
                        _VentanaRetirarTarjeta = null;
                        return;
                    }
                    REC_Recurso recurso = db.REC_Recursos.FirstOrDefault(x => x.ID == tarjBD.IDRecurso);
                    if (recurso == null)
                    {
                        PGMessageBox.Informar(Properties.Resources.LaTarjetaNoExisteEnLaBaseDeDatosDeQualeto);
                        _VentanaRetirarTarjeta.Dispose();
                        _VentanaRetirarTarjeta = null;
                        return;
                    }

                    // Passing a null person to AsignarTarjetaOCrear is how the card is released.
                    AsignacionRecurso.AsignarTarjetaOCrear(db, codigo, (PAC_Persona)null, true, false, false);
                    db.SubmitChanges();
                    PGMessageBox.Informar(Properties.Resources.LaTarjetaSeHaRetiradoCorrectamente);
                }
            }
            // Reached after a release or a cancelled read. The early returns above dispose the
            // window themselves because they skip this block. The card label is cleared in both
            // cases.
            _VentanaRetirarTarjeta.Dispose();
            _VentanaRetirarTarjeta = null;
            _LTarjetaEmpleado.Text = "";
        }

        private void _BLimpiarVis_Click(object sender, EventArgs e)
        {
            // The visits timer is paused so a tick cannot run while the filter and list are being
            // reset.
            _TimerVis.Stop();
            _EFiltroVis.Text = "";
            ActualizarInterfazVisitas(null, -1, false, false);
            _TimerVis.Start();
        }

        private void _BLimpiarCont_Click(object sender, EventArgs e)
        {
            // The last searched text is not reset here. The next tick sees the empty box and
            // resets it.
            _TimerCont.Stop();
            _EBuscar_Contratas.Text = "";
            OcultarContratas();
            OcultarCoincidenciasCont();
            _TimerCont.Start();
        }

        private void _BEntrar_Click(object sender, EventArgs e)
        {
            // A hidden allow-access label means the system advises denying entry. Entry then needs
            // two confirmations.
            if(!_LPermitirAcceso.Visible)
            {
                PGMessageBox.Avisar(Properties.Resources.ElSistemaRecomiendaDenegarElAcceso);
                if(!PGMessageBox.Preguntar(Properties.Resources.DeseaContinuarYConcederAcceso))
                {
                    return;
                }
            }
            // Entry is recorded only if an entity is shown.
            if(_IDEntidadMostrada.HasValue)
            {
                EntradaContrataDesdeBoton(_IDEntidadMostrada.Value);
            }
        }

        private void _BSalir_Click(object sender, EventArgs e)
        {
            // The shown ID is passed as it stands, even when it is null.
            SalidaContrataDesdeBoton(_IDEntidadMostrada);
        }

        private static void GuardarLogEspecial(string texto)
        {
        }


        /// <summary>
        /// Ends the client container's event-reception check before the base closing runs. This
        /// assumes ContenedorCliente is a PGFContenedorCliente.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            ((PGFContenedorCliente)ContenedorCliente).FinalizarcomprobacionRecepcionEventos();

            base.OnClosing(e);
        }
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
