/*
 * Runs the visits part of the guard-post form. It sorts and styles the grid of today's visits
 * (_DGVVisitas, backed by _ListaVisitasHoy) and switches between that list and a single-visit
 * panel based on the search match count. It fills the visitor grid (_DGVVisitantes) for the chosen
 * visit and handles entries and exits. MostrarInfoVisita sets _IDVisitaSeleccionada, and hiding
 * the detail panel clears it. The entry and exit handlers use that ID to find and redraw the
 * visitor's row, matching the person ID stored in the name cell's Tag. They then refresh every one
 * of today's visits that includes the person and can send a manual-access event to the server.
 */
using BD;
using Eventos;
using Modulo_GestionVisitas.Properties;
using PGNucleo;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion, PGIFormularioConfiguracion, PGIReceptorEventos
	{

        /// <summary>
        /// Rebinds the grid to a new BindingList built from a sorted copy of _ListaVisitasHoy, so
        /// the list itself keeps its own order. A column name not listed in the switch leaves the
        /// grid as it is.
        /// </summary>
        private void SortVisitas(string column, SortOrder sortOrder)
        {
            // Any sortOrder other than Ascending, including None, takes the descending branch.
            switch (column)
            {
                case "VisitaA":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.VisitaA).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.VisitaA).ToList());
                    break;
                case "Visitantes":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.Visitantes).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.Visitantes).ToList());
                    break;
                case "Vehiculo":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.Vehiculo).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.Vehiculo).ToList());
                    break;
                case "FechaPrevista":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.FechaPrevista).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.FechaPrevista).ToList());
                    break;
                case "FechaInicio":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.FechaInicio).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.FechaInicio).ToList());
                    break;
                case "FechaFin":
                    if (sortOrder == SortOrder.Ascending)
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderBy(x => x.FechaFin).ToList());
                    else
                        _DGVVisitas.DataSource = new BindingList<VisitaHoy>(_ListaVisitasHoy.OrderByDescending(x => x.FechaFin).ToList());
                    break;
            }
        }

        /// <summary>
        /// Columns are addressed by position 0 to 8, so this depends on the order of the bound
        /// VisitaHoy properties. Indexing Columns[8] throws if the grid has fewer than nine
        /// columns.
        /// </summary>
        private void ActualizarEstiloDataGridViewVisitas()
        {
            // Aplicar configuraciones de columnas
            DataGridViewColumn estado = _DGVVisitas.Columns[0];
            // The first three columns show icons only, so they have no header text and a narrow
            // fixed width.
            estado.HeaderText = "";
            estado.Width = 30; // Ancho fijo

            DataGridViewColumn tipo = _DGVVisitas.Columns[1];
            tipo.HeaderText = "";
            tipo.Width = 26; // Ancho fijo

            DataGridViewColumn comentario = _DGVVisitas.Columns[2];
            comentario.HeaderText = "";
            comentario.Width = 25; // Ancho fijo

            DataGridViewColumn visitantes = _DGVVisitas.Columns[3];
            visitantes.HeaderText = Resources.Modulo_GestionVisitas_Visitantes;
            // Only this column fills the width left over by the fixed-width columns, so it grows
            // and shrinks with the form.
            visitantes.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill; // Ocupa el espacio restante

            DataGridViewColumn vehiculo = _DGVVisitas.Columns[4];
            vehiculo.HeaderText = Resources.Vehículo;
            vehiculo.Width = 70; // Ancho fijo

            DataGridViewColumn visitaA = _DGVVisitas.Columns[5];
            visitaA.HeaderText = Resources.Apartado_Garitas_VisitaA;
            visitaA.Width = 120; // Ancho fijo

            DataGridViewColumn horaPrevista = _DGVVisitas.Columns[6];
            horaPrevista.HeaderText = Resources.Apartado_Garitas_FechaPrevista;
            horaPrevista.Width = 115; // Ancho fijo

            DataGridViewColumn horaVisita = _DGVVisitas.Columns[7];
            horaVisita.HeaderText = Resources.Apartado_Garitas_FechaInicio;
            horaVisita.Width = 115; // Ancho fijo

            DataGridViewColumn horaSalida = _DGVVisitas.Columns[8];
            horaSalida.HeaderText = Resources.Apartado_Garitas_FechaFin;
            horaSalida.Width = 115; // Ancho fijo

            // Bloquear ordenación automática del datagridview
            foreach (var col in _DGVVisitas.Columns)
            {
                ((DataGridViewColumn)col).SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            // Grid row i is paired with list item i by position. This pairing holds while the grid
            // is bound in the same order as _ListaVisitasHoy. Only rows with a non-empty comment
            // get a tooltip on the comment icon cell.
            for (int i = 0; i < _ListaVisitasHoy.Count; i++)
            {
                if (!String.IsNullOrEmpty(_ListaVisitasHoy[i].Comentario))
                {
                    _DGVVisitas.Rows[i].Cells[2].ToolTipText = _ListaVisitasHoy[i].Comentario;
                }
            }
        }

        /// <summary>
        /// The value of coincidencias picks the layout. A value of -1 hides the match labels and
        /// the detail panel. A value of 1 opens the detail panel for visita. Any other value,
        /// including 0 and counts above 1, shows the match labels and keeps the today list visible.
        /// </summary>
        private void ActualizarInterfazVisitas(VIS_Visita visita, int coincidencias, bool forzarEntrada = false, bool forzarSalida = false)
        {
            switch (coincidencias)
            {
                case -1:
                    {
                        OcultarCoincidenciasVis();
                        MostrarVisitas(false);
                        break;
                    }
                // Only this case reads visita, so callers may pass null in the other cases.
                case 1:
                    {
                        OcultarCoincidenciasVis();
                        MostrarVisitas(true);
                        MostrarInfoVisita(visita, forzarEntrada, forzarSalida);
                        break;
                    }
                default:
                    {
                        MostrarCoincidenciasVis(coincidencias);
                        MostrarVisitas(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// The two panels are always shown in opposite states. Passing false also clears the
        /// selected visit, so later entry and exit handlers skip the visitor-row update.
        /// </summary>
        private void MostrarVisitas(bool mostrar)
        {
            _PanelVisitasHoy.Visible = !mostrar;
            _PanelBusquedaVis.Visible = mostrar;

            if (!mostrar) _IDVisitaSeleccionada = null;
        }

        private void MostrarCoincidenciasVis(int coincidencias)
        {
            // With zero matches there is nothing to choose, so the select button is hidden
            // together with the count label.
            if (coincidencias == 0)
            {
                _LNoHayCoincidenciasVis.Visible = true;
                _LHayCoincidenciasVis.Visible = false;
                _BSeleccionarVis.Visible = false;
            }
            else
            {
                _LNoHayCoincidenciasVis.Visible = false;
                _LHayCoincidenciasVis.Visible = true;
                _BSeleccionarVis.Visible = true;
                // The match count is passed as the format argument to the localized message. For
                // example, 3 matches fills the resource's placeholder with 3.
                _LHayCoincidenciasVis.Text = string.Format(Resources.Apartado_Garitas_HayCoincidencias, coincidencias);
            }
        }

        private void OcultarCoincidenciasVis()
        {
            _LHayCoincidenciasVis.Visible = _LNoHayCoincidenciasVis.Visible = false;
            _BSeleccionarVis.Visible = false;
        }

        /// <summary>
        /// Records the visit ID as the current selection, then fills the header labels and rebuilds
        /// the visitor grid from the visit's VIS_VisitaPersonas.
        /// </summary>
        private void MostrarInfoVisita(VIS_Visita visita, bool forzarDentro, bool forzarFuera)
        {
            _IDVisitaSeleccionada = visita.ID;

            _LHoraPrevistaVis.Text = visita.FechaInicio.ToString();
            // A visit with no real start time or no end time shows an empty label rather than a
            // date.
            _LHoraEntradaVis.Text = visita.FechaInicioRealONull?.ToString() ?? "";
            _LHoraSalidaVis.Text = visita.FechaFin?.ToString() ?? "";
            _LEmpresaVis.Text = visita.Empresa;
            _LVisitaVis.Text = visita.PAC_Persona?.NombreCompleto ?? "";
            _LVehiculoVis.Text = visita.VIS_Vehiculo?.Nombre;
            _LObservacionesVis.Text = visita.Observaciones;

            // Existing rows are removed first so that reopening a visit does not stack duplicate
            // visitors.
            _DGVVisitantes.Rows.Clear();

            //Cargar personas
            foreach (var p in visita.VIS_VisitaPersonas)
            {
                // Rows.Add(1) appends one empty row and returns its index, which is then used to
                // fill its cells.
                int indice = _DGVVisitantes.Rows.Add(1);
                var row = _DGVVisitantes.Rows[indice];
                // The name cell's Tag below holds the person ID. The entry and exit handlers cast
                // that Tag to int to find this row again.
                row.Tag = p.IDVisita;

                if (p.TieneComentario)
                {
                    row.Cells[Col_Vis_Warning.Name].Value = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaWarning, new Size(25, 25));
                    row.Cells[Col_Vis_Warning.Name].Tag = p.GetComentario;
                    row.Cells[Col_Vis_Warning.Name].ToolTipText = p.GetComentario;
                }
                else
                {
                    // A visitor without a comment still gets a bitmap, only 1x1, so the cell shows
                    // effectively nothing instead of the warning icon.
                    row.Cells[Col_Vis_Warning.Name].Value = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaWarning, new Size(1, 1));
                    row.Cells[Col_Vis_Warning.Name].Tag = "";
                    row.Cells[Col_Vis_Warning.Name].Tag = "";
                }

                row.Cells[Col_Vis_Nombre.Name].Value = p.PAC_Persona.NombreCompleto;
                row.Cells[Col_Vis_Nombre.Name].Tag = p.IDPersona;
                row.Cells[Col_Vis_Documento.Name].Value = p.PAC_Persona.Documento ?? "";

                // Counts the person's resources whose type ID is -2 and shows that count in the
                // cards column.
                var cant = p.PAC_Persona.REC_Recursos.Count(x => x.IDTipoRecurso == -2);

                row.Cells[Col_Tarjetas.Name].Value = cant;

                // Each visitor lands in one of four states: no profile yet (not started),
                // finished, currently inside, or outside with a card.
                if (p.ACC_HistoricoPerfilPersona == null)
                {
                    //Visitante sin perfil
                    ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Value = Resources.ControlVisitaPersona_Asignar;

                    ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Style = _CeldaBotonMostrada;

                    // Not started: Asignar and Entrar are shown, while Salir and Finalizar stay
                    // hidden because the visit has not begun.
                    ActualizarEstadoVisitante(row, _ImagenVisitaSinIniciar, false, false, true, false);
                }
                else
                {
                    //Visitante asignado

                    ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Value = Resources.ControlVisitaPersona_Asignar;
                    ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Style = _CeldaBotonOculta;

                    //Visita finalizada
                    if (p.VisitaFinalizada)
                    {
                        // Finished: every button in the row is hidden.
                        ActualizarEstadoVisitante(row, _ImagenVisitaFinalizada, true, true, true, false);
                    }
                    else
                    {
                        // The visitor counts as inside only when the profile has a start date and
                        // PersonaEstaDentro returns a non-null result for that date. This enables
                        // Salir and Finalizar and hides Entrar.
                        if (p.ACC_HistoricoPerfilPersona.FechaInicio!=null && PersonaEstaDentro(p.PAC_Persona, p.ACC_HistoricoPerfilPersona.FechaInicio.Value) != null)
                        {
                            ActualizarEstadoVisitante(row, _ImagenVisitaDentro, false, true, false, true);
                        }
                        else
                        {
                            // Inside this else branch p.VisitaFinalizada is false, so the row
                            // shows Entrar and Finalizar but not Salir.
                            ActualizarEstadoVisitante(row, _ImagenVisitaFueraConTarjeta, p.VisitaFinalizada, true, true, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the state icon and button captions, then uses the shown or hidden cell style to
        /// control which buttons appear. The Asignar style set by the caller is overwritten here:
        /// it is shown whenever visita_finalizada is false and hidden otherwise.
        /// </summary>
        private void ActualizarEstadoVisitante(DataGridViewRow row, Bitmap bmp, bool visita_finalizada, bool visita_iniciada, bool entrar, bool salir = false)
        {
            row.Cells[Col_Estado.Name].Value = PGUtilidades.GenerarBitmapDeImagen(bmp, new Size(25, 25));

            row.Cells[Col_Asignar.Name].Value = Resources.ControlVisitaPersona_Asignar;
            row.Cells[Col_Entrar.Name].Value = (entrar) ? Resources.Entrar : "";
            row.Cells[Col_Salir.Name].Value = (salir) ? Resources.Salir : "";
            row.Cells[Col_Finalizar.Name].Value = Resources.Finalizar;

            if (visita_finalizada)
            {
                ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Style = _CeldaBotonOculta;
                ((DataGridViewButtonCell)row.Cells[Col_Entrar.Name]).Style = _CeldaBotonOculta;
                ((DataGridViewButtonCell)row.Cells[Col_Salir.Name]).Style = _CeldaBotonOculta;
                ((DataGridViewButtonCell)row.Cells[Col_Finalizar.Name]).Style = _CeldaBotonOculta;
            }
            else
            {
                ((DataGridViewButtonCell)row.Cells[Col_Asignar.Name]).Style = _CeldaBotonMostrada;
                ((DataGridViewButtonCell)row.Cells[Col_Entrar.Name]).Style = (entrar) ? _CeldaBotonMostrada : _CeldaBotonOculta;
                ((DataGridViewButtonCell)row.Cells[Col_Salir.Name]).Style = (salir) ? _CeldaBotonMostrada : _CeldaBotonOculta;

                // Finalizar becomes available only once the visit has started.
                if (visita_iniciada)
                {
                    ((DataGridViewButtonCell)row.Cells[Col_Finalizar.Name]).Style = _CeldaBotonMostrada;
                }
                else
                {
                    ((DataGridViewButtonCell)row.Cells[Col_Finalizar.Name]).Style = _CeldaBotonOculta;
                }
            }
        }

        /// <summary>
        /// Builds an in-building record for the person, adds it to the interior list, and redraws
        /// the person's row in the selected visit. It then refreshes today's visits that include
        /// the person. This needs p.ACC_Persona.ACC_Perfil to be non-null, because the record takes
        /// the profile name from it.
        /// </summary>
        private void EntradaVisitaDesdeLector(PAC_Persona p, string codigo, BDDataContext dc, Lector l, int idPuestoSeguridad, bool sendEvento = false)
        {
            EnInterior enInterior = new EnInterior
            {
                ID = p.ID,
                Documento = p.Documento,
                Empresa = "",
                FechaEntrada = DateTime.Now,
                Nombre = p.NombreCompleto,
                Perfil = p.ACC_Persona.ACC_Perfil.Nombre,
                Tarjeta = codigo,
                Tipo = EnInterior.TipoEnInterior.Visita
            };

            // The guard post is chosen in this order: the reader's post, then idPuestoSeguridad if
            // it is a key of _IDPuestoSeguridad, then MiPuestoSeguridad. For example, the button
            // path passes null and 0, so it gets MiPuestoSeguridad unless 0 is a key.
            if (l != null)
            {
                enInterior.IDGarita = l.IDPuestoSeguridad;
            }
            else
            {
                if (_IDPuestoSeguridad.ContainsKey(idPuestoSeguridad))
                {
                    enInterior.IDGarita = idPuestoSeguridad;
                }
                else
                {
                    enInterior.IDGarita = this.MiPuestoSeguridad;
                }
            }

            CargarFilaInteriorVisitasContratas(enInterior);

            // With a selected visit, the two early returns below also skip the visit-list refresh
            // and the server event that follow.
            if (this._IDVisitaSeleccionada != null)
            {
                var vHoy = _ListaVisitasHoy.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada.Value);

                if (vHoy==null)
                {
                    return;
                }

                var v = dc.VIS_VisitaPersonas.FirstOrDefault(x => x.IDVisita == vHoy.ID && x.IDPersona == p.ID);

                if (v == null)
                {
                    return;
                }
                //Marcar en la ventana si la persona ya está en el interior y activar el botón de salida
                foreach (DataGridViewRow row in this._DGVVisitantes.Rows)
                {
                    // The Tag is cast straight to int, which relies on every row having been built
                    // by MostrarInfoVisita.
                    if (p.ID == (int)row.Cells[Col_Vis_Nombre.Name].Tag)
                    {
                        ActualizarEstadoVisitante(row, _ImagenVisitaDentro, v.VisitaFinalizada, true, false, true);
                        break;
                    }
                }
            }

            //Actualizar lista de visitas
            var listaActualizar = _ListaVisitasHoy.Where(x => x.ListaVisitantes.Contains(p.ID)).Select(x => x.ID).ToList();

            // Reloads, in one query over the collected IDs, each of today's visits that lists this
            // person, and refreshes its entry in the today list.
            foreach (var v in dc.VIS_Visitas.Where(x => listaActualizar.Contains(x.ID)).ToList())
            {
                ActualizarVisitaHoy(v);
            }

            if (sendEvento)
            {
                // The event takes the first key of _IDPuestoSeguridad, not the IDGarita chosen
                // above. First() throws if the dictionary is empty.
                PGEvento_AccesoManual ev = new PGEvento_AccesoManual
                {
                    IDPuestoSeguridad = _IDPuestoSeguridad.Keys.First(),
                    IDPersona = p.ID,
                    EsEntrada = true,
                    Fecha = DateTime.Now
                };

                base.ContenedorCliente.EnviarEventoAlServidor(ev);
            }
        }

        /// <summary>
        /// Entry from the row button. It assigns an access profile if the visitor has none, stamps
        /// the profile start on the first entry, creates the access, and then reuses the reader
        /// path with no reader and sendEvento true.
        /// </summary>
        private void EntradaVisitaDesdeBoton(VIS_VisitaPersona visitante, BDDataContext dc)
        {
            if (visitante.ACC_HistoricoPerfilPersona == null)
            {
                // If the profile cannot be assigned, the entry stops here and nothing is recorded.
                if (!AsignarPerfilAccesosVisita(visitante, dc))
                    return;
            }

            if (visitante.ACC_HistoricoPerfilPersona.FechaInicio == null)
            {
                visitante.ACC_HistoricoPerfilPersona.FechaInicio = DateTime.Now;
                // The start time is saved before the visitor grid is rebuilt, so the rebuilt rows
                // are drawn with the profile start date already set.
                dc.SubmitChanges();

                MostrarInfoVisita(visitante.VIS_Visita, false, false);
            }

            // The access is created before the reader path runs. That path then adds the interior
            // row, refreshes the visits and sends the event.
            CrearAccesoDesdeBoton(visitante.PAC_Persona, dc, true);

            EntradaVisitaDesdeLector(visitante.PAC_Persona, "", dc, null, 0, true);
        }

        /// <summary>
        /// Mirror of the entry path. Unlike entry, the event is sent by default.
        /// </summary>
        private void SalidaVisitaDesdeLector(PAC_Persona p, BDDataContext dc, bool sendEvento = true)
        {
            // The person leaves the interior list whether or not a visit is selected.
            EliminarEntradaListaInterior(p.ID);

            if (this._IDVisitaSeleccionada != null)
            {
                var v = dc.VIS_Visitas.FirstOrDefault(x => x.ID == _IDVisitaSeleccionada.Value);

                // The Any check ensures that vp below is found. Visits that do not include the
                // person leave the visitor grid untouched.
                if (v != null && v.VIS_VisitaPersonas.Any(x=>x.IDPersona==p.ID))
                {
                    var vp = v.VIS_VisitaPersonas.FirstOrDefault(x => x.IDPersona == p.ID);
                    //Marcar en la ventana que la persona está fuera y activar el botón de entrada

                    if (vp != null)
                    {
                        foreach (DataGridViewRow row in this._DGVVisitantes.Rows)
                        {
                            if (p.ID == (int)row.Cells[Col_Vis_Nombre.Name].Tag)
                            {
                                Bitmap img;
                                if (vp.VisitaFinalizada)
                                {
                                    img = _ImagenVisitaFinalizada;
                                }
                                else
                                {
                                    img = _ImagenVisitaFueraConTarjeta;
                                }

                                // Outside: Entrar is shown again and Salir is hidden. If this
                                // visitor's visit is finished, every button is hidden instead.
                                ActualizarEstadoVisitante(row, img, vp.VisitaFinalizada, true, true, false);
                                break;
                            }
                        }
                    }
                }

            }

            //Actualizar lista de visitas

            foreach (var vh in _ListaVisitasHoy.Where(x => x.ListaVisitantes.Contains(p.ID)).ToList())
            {
                // Each matching visit is reloaded with its own query, and a visit no longer found
                // in the database is skipped.
                var v = dc.VIS_Visitas.FirstOrDefault(x => x.ID == vh.ID);
                if (v != null) ActualizarVisitaHoy(v);
            }

            if (sendEvento)
            {
                // As on entry, the event uses the first key of _IDPuestoSeguridad and throws if
                // the dictionary is empty.
                PGEvento_AccesoManual ev = new PGEvento_AccesoManual
                {
                    IDPuestoSeguridad = _IDPuestoSeguridad.Keys.First(),
                    IDPersona = p.ID,
                    EsEntrada = false,
                    Fecha = DateTime.Now
                };

                base.ContenedorCliente.EnviarEventoAlServidor(ev);
            }
        }
    }
}
