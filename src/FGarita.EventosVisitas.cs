/*
 * Handles the guard-post window's visitor actions. These are the grid buttons for assigning a
 * card, entering, exiting and finishing a visit; cancelling and adding visitors; editing a
 * visitor's comment; creating a visit; looking up a card's assignment history; and scanning an
 * identity document. Each handler opens its own BDDataContext, finds the visit from the grid row's
 * Tag (a visit ID) and the person from the name cell's Tag (a person ID), and changes the
 * entities. It then submits once and passes the visit to ActualizarInterfazVisitas and
 * ActualizarVisitaHoy. The handlers share _VentanaAsignarTarjeta, lectorAsignacion,
 * _IDVisitaSeleccionada and the _EFiltroVis text.
 */
using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.Controles;
using PGNucleo.Clases;
using PGNucleo.Clases.Areas;
using System.Linq.Expressions;
using BD;
using Eventos;
using Modulo_GestionRecursos;
using PAComun;
using PAComun.Clases;
using PAComun.Clases.Recursos;
using System.Drawing.Text;

namespace Modulo_GestionVisitas
{
	public partial class FGarita : PGVentanaConfiguracion, PGIFormularioConfiguracion, PGIReceptorEventos
	{
        #region Métodos Estandar Ventana Configuración
        /// <summary>
        /// Deletes the profile with the given ID and all its ACC_Perfil_Recurso rows in one submit.
        /// If no profile matches, FirstOrDefault yields null and DeleteOnSubmit throws. The empty
        /// catch swallows that or any other failure, so nothing is removed and the caller is not
        /// told.
        /// </summary>
        public void BorrarTemporales(int idPerfil)
		{
			using (BDDataContext dcBD = new BDDataContext())
			{
				try
				{
                    // Borramos perfil
					dcBD.ACC_Perfils.DeleteOnSubmit(dcBD.ACC_Perfils.FirstOrDefault(x => x.ID == idPerfil));
                    // Borramos elementos acceso temporales
					foreach (ACC_Perfil_Recurso apr in dcBD.ACC_Perfil_Recursos.Where(x => x.IDPerfil == idPerfil).ToList())
					{
						// The rows were copied with ToList first, so the deletes are queued over a
						// fixed list rather than a live query.
						dcBD.ACC_Perfil_Recursos.DeleteOnSubmit(apr);
					}
					// The profile and its resource rows are written together, so either both go or
					// neither does.
					dcBD.SubmitChanges();                    
				}
				catch 
				{

				}
			}
		}
		#endregion

        //------------------------------------------------------------------------------------------------------

        #region Entradas y salidas

        #region Botones

        private void SalidaVisitaDesdeBoton(VIS_VisitaPersona visitante, BDDataContext dc)
        {
            // Both calls share the caller's context, in this order: an access record from the
            // button, then the same exit path a card reader uses.
            CrearAccesoDesdeBoton(visitante.PAC_Persona, dc, false);
            SalidaVisitaDesdeLector(visitante.PAC_Persona, dc, true);
        }

        #endregion

        #region Finalizar visitante

        // Gestiona el aviso de una visita V2
        private void FinalizarVisitaDeOtraGarita(int idVisita, DateTime fecha)
		{
			// Finds the first grid row whose Tag equals the visit ID. If none matches, the grid is
			// left alone but the visit is still reloaded below.
			DataGridViewRow row = null;
			foreach (DataGridViewRow visitaActual in _DGVVisitantes.Rows)
			{
				if ((int)visitaActual.Tag == idVisita)
				{
					row = visitaActual;
					break;
				}
			}

            if (row != null)
            {
                 
                ActualizarEstadoVisitante(row, _ImagenVisitaFinalizada, true, false, true);                
            }

            using (BDDataContext dc = new BDDataContext())
			{ 
				VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == idVisita);
				ActualizarVisitaHoy(visita);
			}
		}

		#endregion

		/// <summary>
		/// Gives the person the visitor's access profile, open-ended from now, creating ACC_Persona
		/// when it is absent. It also queues a history row linked back to the visitor. Nothing is
		/// submitted here, so the caller must call SubmitChanges. With no profile it warns and
		/// returns false before changing anything.
		/// </summary>
		private static bool AsignarPerfilAccesosVisita(VIS_VisitaPersona visitante, BDDataContext dc)
		{
			if (visitante.ACC_Perfil == null)
			{
				PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_VisitanteSinPerfil);
				return false;
			}
			if (visitante.PAC_Persona.ACC_Persona == null)
			{
				visitante.PAC_Persona.ACC_Persona = new ACC_Persona();
			}
			visitante.PAC_Persona.ACC_Persona.ACC_Perfil = visitante.ACC_Perfil;
			visitante.PAC_Persona.ACC_Persona.FechaInicio = DateTime.Now;
			visitante.PAC_Persona.ACC_Persona.FechaFin = null;

			ACC_HistoricoPerfilPersona h = new ACC_HistoricoPerfilPersona();
			h.ACC_Perfil = visitante.ACC_Perfil;
			h.FechaAsignacion = DateTime.Now;
			h.FechaInicio = DateTime.Now;
			h.FechaFin = null;
			h.PAC_Persona = visitante.PAC_Persona;
			dc.ACC_HistoricoPerfilPersonas.InsertOnSubmit(h);
			visitante.ACC_HistoricoPerfilPersona = h;
			return true;
		}

        #region Anular Visita

        /// <summary>
        /// Removes the visitor from its visit. If that leaves the visit empty, the user must
        /// confirm deleting the whole visit. Declining returns before any SubmitChanges, so the
        /// removal is dropped when the caller's context is disposed.
        /// </summary>
        private void AnularVisitante(VIS_VisitaPersona visitante, BDDataContext dc)
        {
            VIS_Visita visita = visitante.VIS_Visita;

            visita.VIS_VisitaPersonas.Remove(visitante);

            if (visita.VIS_VisitaPersonas.Count == 0)
            {
                if (!PGMessageBox.Preguntar(Properties.Resources.Apartado_Garitas_PreguntarEliminarUltimoVisitante))
                    return;
                dc.VIS_Visitas.DeleteOnSubmit(visita);
                dc.SubmitChanges();
                EliminarVisitaHoy(visita.ID);
                // The filter text is cleared after the visit is deleted.
                _EFiltroVis.Text = "";
            }
            else
            {
                // The remaining visitors may all be finished already, in which case the visit gets
                // its end date before the submit.
                FinalizarVisitaSiEsPosible(visita);
                dc.SubmitChanges();
                ActualizarInterfazVisitas(visita, 1);
                ActualizarVisitaHoy(visita);
            }
        }

        #endregion

        /// <summary>
        /// Sets FechaFin to now only when every visitor has VisitaFinalizada. For example, 3
        /// visitors with 2 finished returns false and leaves the visit open. All() is true on an
        /// empty collection, so a visit with no visitors is closed.
        /// </summary>
        private static bool FinalizarVisitaSiEsPosible(VIS_Visita visita)
		{
			if (visita.VIS_VisitaPersonas.All(x => x.VisitaFinalizada))
			{
				visita.FechaFin = DateTime.Now;
				return true;
			}
			return false;
		}
		#endregion

        //------------------------------------------------------------------------------------------------------

        #region Eventos Controles

        #region Buscar Visitas PanelFiltro

        private void _BSeleccionarVis_Click(object sender, EventArgs e)
		{
			// The context stays open while the dialog runs, because the selection window receives
			// it through DC and the chosen ID is looked up on it afterwards.
			using(BDDataContext dc = new BDDataContext())
			{
				PGDialogoModal dialogo = new PGDialogoModal();
				FSeleccionarVisita ventana = new FSeleccionarVisita()
				{
					ListaVisitas = _ListaVisitasBusqueda,
					DC = dc,
					Padre = dialogo
				};
				// Acceptance is vetoed by dialogo_OnAceptarSelecVisitas until a result is chosen.
				dialogo.OnAceptar += dialogo_OnAceptarSelecVisitas;
				if (dialogo.Mostrar(Properties.Resources.Apartado_Garitas_SeleccioneResultado, "", ventana))
				{
					VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == ventana.VisitaSeleccionada);
					ActualizarInterfazVisitas(visita, 1);
				}
				dialogo.Dispose();
			}
		}
		/// <summary>
		/// Returns false and warns when VisitaSeleccionada has no value; otherwise returns true.
		/// </summary>
		private bool dialogo_OnAceptarSelecVisitas(object sender)
		{
			FSeleccionarVisita ventana = (sender as PGDialogoModal).Control as FSeleccionarVisita;
			if(!ventana.VisitaSeleccionada.HasValue)
			{
				PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_DebeSeleccionarResultado);
				return false;
			}
			return true;
		}
		#endregion

        #region Botones

        #region Grid Visitantes

        /// <summary>
        /// Dispatches on the clicked column's name. In every branch, the row Tag is the visit ID
        /// and the name cell Tag is the person ID.
        /// </summary>
        private void _DGVVisitantes_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			int fila = e.RowIndex;
			if (_DGVVisitantes.Columns[e.ColumnIndex].Name == Col_Asignar.Name)
			{
				_VentanaAsignarTarjeta = new FLeerTarjeta();
				bool leida = _VentanaAsignarTarjeta.ShowDialog() == DialogResult.OK;
				// The code is read and trimmed even when the dialog was cancelled; it is only used
				// when leida is true.
				string Token = _VentanaAsignarTarjeta.Codigo.Trim();
				// The field is cleared before the early return below, so no other handler (a later
				// read at the issue desk) uses a reader window that has already been disposed.
				_VentanaAsignarTarjeta.Dispose();
				_VentanaAsignarTarjeta = null;
				if (leida)
				{
					using (BDDataContext dc = new BDDataContext())
					{
						dc.MostrarLog = true;
						dc.LoadOptions = _DloVisitasHoy;

						VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (int)_DGVVisitantes.Rows[fila].Tag);
						if (visita != null)
						{
							VIS_VisitaPersona visitaPersona = visita.VIS_VisitaPersonas.FirstOrDefault(x => x.IDPersona == (int)_DGVVisitantes.Rows[fila].Cells[Col_Vis_Nombre.Name].Tag);
							
							if (visitaPersona != null)
							{
								// The garita comes from the reader that started the assignment, if
								// any. The field is then cleared so it applies to this one
								// assignment only.
								if (lectorAsignacion != null)
									visitaPersona.IDGarita = lectorAsignacion.IDPuestoSeguridad;
								else
									visitaPersona.IDGarita = null;
								lectorAsignacion = null;

								// Links the read card to the person, or creates it, inside this
								// context; nothing is written until the submit below.
								AsignacionRecurso.AsignarTarjetaOCrear(dc, Token, visitaPersona.PAC_Persona, true);

								// A false result returns before SubmitChanges, so the card
								// assignment queued above is also discarded with the context.
								if (!AsignarPerfilAccesosVisita(visitaPersona, dc))
									return;

								dc.SubmitChanges();
								ActualizarInterfazVisitas(visita, 1);
								ActualizarVisitaHoy(visita);
								
							}
							else
							{
								// The visitor is no longer in the stored visit, so the user is
								// warned and the visit is redrawn from the database.
								PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_Error);
								ActualizarInterfazVisitas(visita, 1);
							}
						}
					}
				}
			}
			else if (_DGVVisitantes.Columns[e.ColumnIndex].Name == Col_Entrar.Name)
			{
				using (BDDataContext dc = new BDDataContext())
				{
					dc.LoadOptions = _DloVisitasHoy;

					VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (int)_DGVVisitantes.Rows[fila].Tag);
					if (visita != null)
					{
						VIS_VisitaPersona visitaPersona = visita.VIS_VisitaPersonas.FirstOrDefault(x => x.IDPersona == (int)_DGVVisitantes.Rows[fila].Cells[Col_Vis_Nombre.Name].Tag);
						if (visitaPersona != null)
						{
							// The entry changes made through this context are written by the
							// submit that follows.
							EntradaVisitaDesdeBoton(visitaPersona, dc);
							dc.SubmitChanges();
						}
					}
				}
			}
			else if (_DGVVisitantes.Columns[e.ColumnIndex].Name == Col_Salir.Name)
			{
				using (BDDataContext dc = new BDDataContext())
				{
					dc.MostrarLog = true;
					dc.LoadOptions = _DloVisitasHoy;

					VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (int)_DGVVisitantes.Rows[fila].Tag);
					if (visita != null)
					{
						VIS_VisitaPersona visitaPersona = visita.VIS_VisitaPersonas.FirstOrDefault(x => x.IDPersona == (int)_DGVVisitantes.Rows[fila].Cells[Col_Vis_Nombre.Name].Tag);
						if (visitaPersona != null)
						{
							SalidaVisitaDesdeBoton(visitaPersona, dc);
						}
					}
				}
			}
			else if (_DGVVisitantes.Columns[e.ColumnIndex].Name == Col_Finalizar.Name)
			{
				// Finishing closes the visitor's access, records the exit if needed, releases
				// cards, may close the visit, and notifies the server.
				using (BDDataContext dc = new BDDataContext())
				{
					VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (int)_DGVVisitantes.Rows[fila].Tag);
					if (visita != null)
					{
						VIS_VisitaPersona visitaPersona = visita.VIS_VisitaPersonas.FirstOrDefault(x => x.IDPersona == (int)_DGVVisitantes.Rows[fila].Cells[Col_Vis_Nombre.Name].Tag);
						if (visitaPersona != null)
						{
							// End dates are set one second in the past so the access profile is
							// already expired when it is submitted. The event below reads this same value
							// back, so the server event carries the exact end time that was
							// stored.
							visitaPersona.PAC_Persona.ACC_Persona.FechaFin = DateTime.Now.AddSeconds(-1);
							visitaPersona.ACC_HistoricoPerfilPersona.FechaFin = DateTime.Now.AddSeconds(-1);
							// This flag is what FinalizarVisitaSiEsPosible checks for each
							// visitor.
							visitaPersona.VisitaFinalizada = true;

							// A non-null result from VisitanteEstaDentro takes the full exit path.
							// Otherwise the person is only removed from the inside list and the
							// row is marked finished.
							if (VisitanteEstaDentro(visitaPersona) != null)
							{
								SalidaVisitaDesdeBoton(visitaPersona, dc);
							}
							else
							{
								EliminarEntradaListaInterior(visitaPersona.IDPersona);
								ActualizarEstadoVisitante(_DGVVisitantes.Rows[e.RowIndex], _ImagenVisitaFinalizada, true, true, true);
							}

							// The visit is closed only if this was the last unfinished visitor.
							FinalizarVisitaSiEsPosible(visita);

							// Cards are unassigned one at a time until none of type Tarjeta is
							// left. Each AsignarRecursoPersona call with null must remove one card
							// from REC_Recursos for the loop to end.
							while (visitaPersona.PAC_Persona.REC_Recursos.Count(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta) > 0)
							{
								AsignacionRecurso.AsignarRecursoPersona(visitaPersona.PAC_Persona.REC_Recursos.First(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta), null, true);
							}

							// One submit writes the end dates, the finished flag, the visit end
							// and the card releases together.
							dc.SubmitChanges();
							MostrarInfoVisita(visita, false, false);
							ActualizarVisitaHoy(visita);

							PGEvento_FinalizarVisita ev = new PGEvento_FinalizarVisita();
							// The event is tagged with the first key in _IDPuestoSeguridad.
							ev.IDPuestoSeguridad = _IDPuestoSeguridad.First().Key;
							ev.IDPersona = visitaPersona.IDPersona;
							ev.IDVisita = visitaPersona.IDVisita;
							ev.Fecha = visitaPersona.PAC_Persona.ACC_Persona.FechaFin.Value;
							ContenedorCliente.EnviarEventoAlServidor(ev);
						}
					}
				}
			}
		}
		#endregion

		#region Panel Visitantes
		/// <summary>
		/// Acts only when exactly one valid row is selected. The visit comes from
		/// _IDVisitaSeleccionada, not from the row Tag.
		/// </summary>
		private void _PanelVisitantes_BotonEliminarPulsado(object sender)
		{
			if (_DGVVisitantes.SelectedRows.Count == 0)
				return;
			if (_DGVVisitantes.SelectedRows.Count > 1)
				return;
			if (_DGVVisitantes.SelectedRows[0].Index < 0)
				return;
      
      using (BDDataContext dc = new BDDataContext())
			{
				VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada);
				if (visita != null)
				{
					VIS_VisitaPersona visitante = dc.VIS_VisitaPersonas.FirstOrDefault(x => x.IDVisita == visita.ID && x.IDPersona == (int)_DGVVisitantes.SelectedRows[0].Cells[Col_Vis_Nombre.Name].Tag);
					if (visitante != null)
					{
						// Only a visitor whose history row exists and has neither a start nor an
						// end date can be cancelled. AsignarPerfilAccesosVisita sets FechaInicio,
						// so a visitor who already has a card is rejected here.
						if(visitante.ACC_HistoricoPerfilPersona == null || visitante.ACC_HistoricoPerfilPersona.FechaInicio.HasValue || visitante.ACC_HistoricoPerfilPersona.FechaFin.HasValue)
						{
							PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_AnularSoloVisitasSinIniciar);
							return;
						}

						if (!PGMessageBox.Preguntar(Properties.Resources.Apartado_Garitas_PreguntarAnularVisita))
							return;

						AnularVisitante(visitante, dc);
					}
				}
			}
		}

		/// <summary>
		/// Adds a visitor through the visit entity window, but only while the visit has no end
		/// date.
		/// </summary>
		private void _PanelVisitantes_BotonNuevoPulsado(object sender)
		{
			if (_DGVVisitantes.SelectedRows.Count == 0)
				return;
			if (_DGVVisitantes.SelectedRows.Count > 1)
				return;
			if (_DGVVisitantes.SelectedRows[0].Index < 0)
				return;
			using (BDDataContext dc = new BDDataContext())
			{
				VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada);
				if(visita.FechaFin.HasValue)
				{
					PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_ErrorNuevoVisitanteVisitaFinalizada);
					return;
				}
				// A non-null int result is taken as the window having saved the visit.
				int?id=ContenedorCliente.AbrirEntidadModalStatic(typeof(FEntidad_Visita), _IDVisitaSeleccionada) as int?;
				if (id.HasValue)
				{
					dc.SubmitChanges();
					// Overwrites the cached visit with the stored values so the grid shows what
					// the entity window saved.
					dc.Refresh(RefreshMode.OverwriteCurrentValues, visita);
					ActualizarInterfazVisitas(visita, 1);
				}
			}
		}
		/// <summary>
		/// Edits the comment kept per person. The current text comes from the warning cell's Tag,
		/// and null shows as empty.
		/// </summary>
		private void _PanelVisitantes_BotonEditarPulsado(object sender)
		{
			if (_DGVVisitantes.SelectedRows.Count == 0)
				return;
			if (_DGVVisitantes.SelectedRows.Count > 1)
				return;
			if (_DGVVisitantes.SelectedRows[0].Index < 0)
				return;

			DataGridViewRow row = _DGVVisitantes.SelectedRows[0];
			int IDPersona = (int)_DGVVisitantes.SelectedRows[0].Cells[Col_Vis_Nombre.Name].Tag;

			PGDialogoModal dialogo = new PGDialogoModal();
			GestorClase gestorClase = new GestorClase(); //Gestión de la validación de el textbox
			GestorClase.CampoTexto camtexto = new GestorClase.CampoTexto(
				Properties.Resources.Comentario,
				"Comentario", "", false)
			{
				Altura = 80,
				MultiLinea = true
			};
			if(row.Cells[Col_Vis_Warning.Name].Tag == null)
			{
				camtexto.Valor = "";
			}
			else
			{
				camtexto.Valor = row.Cells[Col_Vis_Warning.Name].Tag.ToString();
			}
			gestorClase.Configuracion.Add(camtexto);
			if (dialogo.Mostrar(Properties.Resources.Apartado_Garitas_EditarComentario + " "+row.Cells[Col_Vis_Nombre.Name].Value.ToString(), "", gestorClase))
			{
				using (BDDataContext dc = new BDDataContext())
				{
					PAC_Persona persona = dc.PAC_Personas.FirstOrDefault(x => x.ID == (int)row.Cells[Col_Vis_Nombre.Name].Tag);
					if (persona != null)
					{
						// A null value or one that is blank after trimming deletes the comment
						// row; any other text creates or updates it.
						string comentario = gestorClase["Comentario"].Valor == null ? "" : gestorClase["Comentario"].Valor.ToString().Trim();
						if (!string.IsNullOrEmpty(comentario))
						{
							if (persona.VIS_Comentario == null)
							{
								persona.VIS_Comentario = new VIS_Comentario();
							}
							persona.VIS_Comentario.Comentario = comentario;
						}
						else
						{
							if (persona.VIS_Comentario != null)
							{
								dc.VIS_Comentarios.DeleteOnSubmit(persona.VIS_Comentario);
								persona.VIS_Comentario = null;
							}
						}
					}
					dc.SubmitChanges();

					VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (int)row.Tag);
					if (visita != null)
					{
						MostrarInfoVisita(visita, false, false);
					}
          // The comment belongs to the person, so each visit of that person is passed to
          // ActualizarVisitaHoy, not only the selected one.
          if (persona != null)
            foreach (VIS_VisitaPersona vp in persona.VIS_VisitaPersonas)
              ActualizarVisitaHoy(vp.VIS_Visita);
				}
			}
			// The dialog is disposed whether it was accepted or not.
			dialogo.Dispose();
		}
		#endregion

		#region Nueva visita
		/// <summary>
		/// Abre la ventana para crear una visita nueva.
		/// </summary>
		private void _PanelBuscarVisitas_BotonNuevoPulsado(object sender)
		{
      using (FEntidad_Visita entidad = new FEntidad_Visita())
      {
        entidad.EsVentanaEstatica = true;
        // Cargar(null) loads the entity window with no existing visit.
        entidad.Cargar(null);
        using (PGDialogoModal dialogo = new PGDialogoModal())
        {
          // The dialog accepts only when ValidarVentana passes.
          dialogo.OnAceptar += Dialogo_OnAceptar;
          if (dialogo.Mostrar("", "", entidad))
          {
            entidad.LeerDatosDeControles();
            // If saving throws, the exception is swallowed after the first temporary profile is
            // removed.
            try
            {
              entidad.Guardar();
            }
            catch (Exception)
            {
              if (entidad.PerfilesTemporales.Count > 0)
              {
                BorrarTemporales(entidad.PerfilesTemporales[0].idPerfil);
              }
            }
          }
          else //si dialogo no se acepta
          {
            // A cancelled dialog also removes the first temporary profile, so it is not left
            // behind in the database.
            if (entidad.PerfilesTemporales.Count > 0)
            {
              BorrarTemporales(entidad.PerfilesTemporales[0].idPerfil);
            }
          }
        }
      }
      //Actualizar Interfaz
      _EFiltroVis.Text = "";
		}

      
		/// <summary>
		/// Returns the entity window's own validation result.
		/// </summary>
		private bool Dialogo_OnAceptar(object sender)
		{
			FEntidad_Visita entidad = (sender as PGDialogoModal).Control as FEntidad_Visita;
			return entidad.ValidarVentana();
		}
		#endregion

		#region Buscar tarjeta
		/// <summary>
		/// Reads a card and shows a report of the people it has been assigned to. It goes from the
		/// code to VREC_CodigoRecurso, then to REC_Recurso, then to the assignment search. An
		/// unknown code shows nothing.
		/// </summary>
		private void _PanelBuscarVisitas_BotonExtra1Pulsado(object sender)
		{
			_VentanaAsignarTarjeta = new FLeerTarjeta();
			if (_VentanaAsignarTarjeta.ShowDialog() == DialogResult.OK)
			{
				string codigo = _VentanaAsignarTarjeta.Codigo.Trim();
				using (BDDataContext dc = new BDDataContext())
				{
					VREC_CodigoRecurso codTarj = dc.VREC_CodigoRecursos.FirstOrDefault(x => x.Codigo == codigo);
					if (codTarj != null)
					{
						REC_Recurso recurso = dc.REC_Recursos.FirstOrDefault(x => x.ID == codTarj.IDRecurso);
						if (recurso != null)
						{
							PGBuscador.PGConfigBuscador pg = BuscadoresRecursos.DarBuscadorAsignacionesPersona(recurso);
							// Both search modes are hidden, so the report can only show this
							// card's assignments.
							pg.BusquedaGlobalVisible = false;
							pg.BusquedaPorCamposVisible = false;
							using (PGVisorInformes v = new PGVisorInformes()
							{
								MostrarTituloInformeEnVentana = true,
								MostrarBuscador = true,
								PermitirCambiarDeInforme = false,
								Titulo = Properties.Resources.Apartado_Garitas_InformeAsignacionTarjetas + " " + codigo,
								Descripcion = pg.Descripcion
							})
							{
								v.CargarInforme(pg);
								v.EjecutarBusqueda();
								v.ShowDialog();
							}
						}
					}
				}
			}
			// The reader window is disposed and the field cleared on every path, including a
			// cancelled read.
			_VentanaAsignarTarjeta.Dispose();
			_VentanaAsignarTarjeta = null;
		}

		#endregion

		#region Escanear Inicio
		private void _BEscanearDoc_Vis_Click(object sender, EventArgs e)
		{
			// ProcesaXmlVis is passed as the callback that receives the scanned document's XML.
			DeltaID.LeeDocumento(ProcesaXmlVis);
		}
		/// <summary>
		/// Fills a new, unsaved PAC_Persona from the XML. The context is disposed right after and
		/// existia is not used; only the document number goes into the filter.
		/// </summary>
		private void ProcesaXmlVis(String xml)
		{
			PAC_Persona nuevaPers = new PAC_Persona();

			using (BDDataContext dc = new BDDataContext())
			{
				DeltaID.DatosXml(dc, ref xml, ref nuevaPers, out bool existia);
			}

			_EFiltroVis.Text = nuevaPers.Documento;
		}
		#endregion

		#endregion
		#endregion
	}
}
