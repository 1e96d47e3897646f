//Opciones del compilador

// 1. Uso de elementos obsoletos
#pragma warning disable 618

//2. Variable asignada pero no usada.
#pragma warning disable 219


using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using ComponentFactory.Krypton.Toolkit;
using System.ComponentModel;
using System.Data.Linq;
using PGNucleo;
using PGNucleo.Controles;
using p = Modulo_GestionVisitas.Properties.Resources;

namespace Modulo_GestionVisitas
{
	#region Modulo Garitas
	public partial class FGarita : PGVentanaConfiguracion
	{
		#region Acceso
		/// <summary>
		/// Returns the access that places the person inside, or null when outside or when that
		/// can't be determined. fechaInicioBusqueda is not used in the body.
		/// </summary>
		private BD.ACC_Acceso PersonaEstaDentro(BD.PAC_Persona p, DateTime fechaInicioBusqueda)
		{
			if (p.ACC_Accesos == null)
			{
				return null;
			}

			if (p.ACC_Accesos.Count(x => x.Permitido) == 0)
			{
				//No entró
				return null;
			}

			// Only accesses through a reader (IDRecurso set) can say whether the person went in or
			// out; manual accesses are ignored here.
			var ultimoPosibleAcceso = p.ACC_Accesos.Where(x => x.Permitido && x.IDRecurso.HasValue).OrderByDescending(x => x.Fecha).FirstOrDefault();
			if (ultimoPosibleAcceso == null)
			{
				//No hay accesos por lectores, por lo que no podemos saber si está dentro.
				return null;
			}

			//Comprobamos que hay lectores de salida
			if (_Lectores.Count(x => !x.EsEntrada) == 0)
			{
				//Si no hay lectores de salida no podemos determinarlo
				return null;
			}

			//comprobamos si ese último acceso es por un lector de salida. Si es así, la persona está fuera
			var lectoresSalida = _Lectores.Where(x => !x.EsEntrada).Select(x => x.IDRecurso);
			// If the latest reader access was at an exit reader, the person counts as outside.
			if (lectoresSalida.Contains(ultimoPosibleAcceso.IDRecurso.Value))
			{
				return null;
			}

			try
			{
				//Buscamos el último acceso por un lector de entrada. Si no lo hay, se devuelve el último acceso
				var ultimoEntrada = p.ACC_Accesos.Where(x => x.Permitido).OrderByDescending(x => x.Fecha).FirstOrDefault(x => _Lectores.Where(l => l.EsEntrada).Select(l => l.IDRecurso).Contains(x.IDRecurso.Value));
				if (ultimoEntrada != null)
				{
					return ultimoEntrada;
				}
			}
			catch { }

			return ultimoPosibleAcceso;
		}

		private BD.ACC_Acceso VisitanteEstaDentro(BD.VIS_VisitaPersona visitante)
		{
			// Only visitors with an assigned access profile are checked against reader records.
			if (visitante.ACC_HistoricoPerfilPersona == null)
			{
				return null;
			}

			return PersonaEstaDentro(visitante.PAC_Persona, visitante.VIS_Visita.FechaInicioReal);
		}
		#endregion

		#region Visitas

		/// <summary>
		/// Obtiene la lista de visitas de hoy y las carga en el DataGridView
		/// </summary>
		/// <param name="dc"></param>
		private void CargarListaVisitasHoy(BD.BDDataContext dc)
		{
			GuardarLogEspecial("Cargando lista de visitas de hoy");

			List<BD.VIS_Visita> visitasHoy = new List<BD.VIS_Visita>();
			if (_VisitasHoy)
			{
				//Obtenemos un listado de las visitas de hoy o que hayan comenzado anteriormente sin finalizar
				var visitasHoyBD = dc.VIS_Visitas.Where(x => x.FechaFin == null && x.FechaInicio.Date < DateTime.Today || x.FechaInicio.Date == DateTime.Today).ToList();
				//1º visitas de antes de hoy que aún no han finalizado
				visitasHoy.AddRange(visitasHoyBD.Where(x => x.FechaInicio.Date < DateTime.Today && !x.FechaFin.HasValue).OrderBy(x => x.FechaInicio));
				//2º visitas de hoy sin finalizar y que están dentro
				visitasHoy.AddRange(visitasHoyBD.Where(x =>
				{
					if (x.FechaInicio.Date == DateTime.Today)
					{
						return !x.FechaFin.HasValue && x.VIS_VisitaPersonas.Any(v => v.ACC_HistoricoPerfilPersona != null);
					}
					return false;
				}).OrderBy(x => x.FechaInicio));
				//3º resto de visitas de hoy
				visitasHoy.AddRange(visitasHoyBD.Where(x => x.FechaInicio.Date == DateTime.Today).OrderByDescending(x => x.FechaInicio));
				//Eliminamos los repetidos
				visitasHoy = visitasHoy.Distinct().ToList();
			}
			else
			{
				int diasImportantes = Math.Max(_DiasAnterioresVisitaSinComenzar, _DiasVisitasFin);
				// This repeats the previous Max with the same value, so diasImportantes is the
				// larger of the two settings; for example 3 days before and 7 finished gives a
				// window starting 7 days ago.
				diasImportantes = Math.Max(diasImportantes, _DiasVisitasFin);

				int diasRangoVisitasSinComenzar = _DiasSiguientesVisitasSinComenzar;
				var visitasRangoImportantes = dc.VIS_Visitas.Where(x => x.FechaInicio.Date >= DateTime.Today.AddDays(-1 * diasImportantes) && x.FechaInicio.Date <= DateTime.Today.AddDays(diasRangoVisitasSinComenzar)).ToList();
				//1º visitas que no han finalizado y están dentro, ordenadas por fecha de inicio
				visitasHoy.AddRange(visitasRangoImportantes.Where(x => !x.FechaFin.HasValue && x.VIS_VisitaPersonas.Any(v => v.ACC_HistoricoPerfilPersona != null)).OrderBy(x => x.FechaInicio));
				//2º visitas que no han finalizado y NO están dentro, ordenadas por fecha de inicio
				visitasHoy.AddRange(visitasRangoImportantes.Where(x => !x.FechaFin.HasValue && !x.VIS_VisitaPersonas.Any(v => v.ACC_HistoricoPerfilPersona != null)).OrderBy(x => x.FechaInicio));
				if (_DiasVisitasFin > 0)
				{
					//3º visitas finalizadas, ordenamos por fecha
					visitasHoy.AddRange(visitasRangoImportantes.Where(x => x.FechaFin.HasValue).OrderBy(x => x.FechaInicio));
				}
			}

			//Aqui se busca el listado de visitas que tienen alguna tarjeta de acceso activa
			var tarjetasPersona = dc.VREC_Persona_Tarjetas.ToList();
			_ListaVisitasHoy.Clear();
			ContenedorCliente.ComenzarProgresoAccion(p.Apartado_Garitas_LeyendoVisitasBD);
			int progreso = 0;
			foreach (BD.VIS_Visita vis in visitasHoy)
			{
				_ListaVisitasHoy.Add(new VisitaHoy(vis, tarjetasPersona.Where(x => x.IDPersona.HasValue).Any(x => vis.VIS_VisitaPersonas.Select(z => z.IDPersona).ToList().Contains(x.IDPersona.Value))));
				// The divisor is Count + 2, so this stage stays below 100; with 10 visits the last
				// step reports 900 / 12 = 75.
				ContenedorCliente.ActualizarProgresoAccion((progreso++ * 100) / (visitasHoy.Count + 2));
			}
			ContenedorCliente.ComenzarProgresoAccion(p.Apartado_Garitas_CargandoVisitas);
			// After the loop progreso equals Count, so this reports Count * 100 / (Count + 1), for
			// example 10 visits give 1000 / 11 = 90; with no visits it is 0.
			ContenedorCliente.ActualizarProgresoAccion((progreso * 100) / (visitasHoy.Count + 1));

			_DGVVisitas.DataSource = _ListaVisitasHoy;

			ContenedorCliente.FinalizarProgresoAccion();

			GuardarLogEspecial("Fin de la carga de la lista de visitas de hoy");
		}
		#endregion

		#region IDPuestoSeguridad

		private void EstablecerIDPuestoSeguridad(BD.BDDataContext dc)
		{
			List<BD.VIS_PuestoEntrada> puestos = dc.VIS_PuestoEntradas.ToList();
			List<string> MACs = GetMACs();

			foreach (BD.VIS_PuestoEntrada c
				in puestos)
			{
				// Stored MACs are compared upper-case without colons, so they must match that form
				// in GetMACs.
				string macPuesto = c.MAC.ToUpper().Replace(":", "");
				if (MACs.Contains(macPuesto))
				{
					MiPuestoSeguridad = c.ID;
					// Key 0 is removed once this host matches a post; entries for every post are
					// still written below.
					_IDPuestoSeguridad.Remove(0);
				}
				_IDPuestoSeguridad[c.ID] = c.Nombre;
			}
		}

		#endregion

		#region DataGridViewVisitasHoy

		/// <summary>
		/// Actualiza un objeto de la lista de visitas de hoy a partir de un objeto de la BD
		/// </summary>
		/// <param name="visita"></param>
		/// <returns></returns>
		private bool ActualizarVisitaHoy(BD.VIS_Visita visita)
		{
			// The list is searched by visit ID; if the visit isn't loaded, nothing is changed and
			// false is returned.
			VisitaHoy visitaActualizar = _ListaVisitasHoy.FirstOrDefault(x => x.ID == visita.ID);
			if (visitaActualizar == null)
			{
				return false;
			}

			int indice = _ListaVisitasHoy.IndexOf(visitaActualizar);
			if (indice == -1)
			{
				return false;
			}

			visitaActualizar.UpdateVisita(visita);
			// Assigning the same object back at its index makes the binding list raise a change,
			// so the grid row refreshes.
			_ListaVisitasHoy[indice] = visitaActualizar;
			return true;
		}

		private void EliminarVisitaHoy(int idVisita)
		{
			VisitaHoy visitaActualizar = _ListaVisitasHoy.FirstOrDefault(x => x.ID == idVisita);
			if (visitaActualizar == null)
			{
				return;
			}
			_ListaVisitasHoy.Remove(visitaActualizar);
		}

		/// <summary>
		/// Edita la visita seleccionada
		/// </summary>
		/// <param name="sender"></param>
		private void _PanelVisitasHoy_BotonEditarPulsado(object sender)
		{
			if (_DGVVisitas.SelectedRows.Count == 0)
			{
				return;
			}
			// Index is -1 when the grid has no items.
			if (_DGVVisitas.SelectedRows[0].Index < 0)//SelectedRows[0].Index == -1 cuando no hay elementos en el DataGridView
			{
				return;
			}

			using (BD.BDDataContext dc = new BD.BDDataContext())
			{
				// The grid's DataSource must be a BindingList<VisitaHoy> with rows in list order,
				// otherwise the cast gives null or the wrong visit.
				BD.VIS_Visita visita = dc.VIS_Visitas.FirstOrDefault(x => x.ID == (_DGVVisitas.DataSource as BindingList<VisitaHoy>)[_DGVVisitas.SelectedRows[0].Index].ID);
				if (visita != null)
				{
					if (visita.VIS_VisitaPersonas.Count > 0)
					{
						// The search timer is stopped while the filter text is set, so writing it
						// doesn't start a new search.
						_TimerVis.Stop();
						//Utilizamos la propiedad del control que guarda el último texto buscado (para que no empieze a buscar y dificultar la edición de la visita)
						_UltimoTextoBuscadoVis = _EFiltroVis.Text = visita.VIS_VisitaPersonas.First().PAC_Persona.NombreCompleto;
						ActualizarInterfazVisitas(visita, 1, false, false);
						_TimerVis.Start();
					}
					else
					{
						PGMessageBox.Avisar("Error al editar la visita. No hay visitantes declarados en esta visita. Debe editarla desde el Apartado de Visitas de Qualeto");
					}
				}
			}
		}

		void _PanelVisitasHoy_BotonExtra1Pulsado(object sender)
		{
			//Filtro
			_FFiltro f = new _FFiltro();
			f.MostrarVisitasHoy = _VisitasHoy;
			f.DiasVisitasFinalizadas = _DiasVisitasFin;
			f.DiasPasadoVisitasSinIniciar = _DiasAnterioresVisitaSinComenzar;
			f.DiasFuturoVisitasSinIniciar = _DiasSiguientesVisitasSinComenzar;
			f.EscribirDatosEnControles();


			PGDialogoModal dialogo = new PGDialogoModal();
			dialogo.OnAceptar += Dialogo_OnAceptarFiltro;
			// The filter settings are applied and the list reloaded only when the dialog is
			// accepted; Dialogo_OnAceptarFiltro blocks acceptance until the form validates.
			if (dialogo.Mostrar(p.Apartado_Garitas_TextoFiltro, "", f))
			{
				f.LeerDatosDeControles();

				_VisitasHoy = f.MostrarVisitasHoy;
				_DiasVisitasFin = f.DiasVisitasFinalizadas;
				_DiasAnterioresVisitaSinComenzar = f.DiasPasadoVisitasSinIniciar;
				_DiasSiguientesVisitasSinComenzar = f.DiasFuturoVisitasSinIniciar;

				using (BD.BDDataContext dc = new BD.BDDataContext())
				{
					dc.LoadOptions = _DloVisitasHoy;
					SetConfigModulo(dc);
					//Si carga las visitas no es necesario actualizarlas....
					CargarListaVisitasHoy(dc);
				}
			}
			dialogo.Dispose();
		}

		private bool Dialogo_OnAceptarFiltro(object sender)
		{
			// The dialog's control must be the _FFiltro passed to Mostrar.
			_FFiltro formulario = ((sender as PGDialogoModal).Control as _FFiltro);
			return formulario.Validar();
		}

		private void _DGVVisitas_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			if(_DGVVisitas.Columns.Count > 0)
			{
				ActualizarEstiloDataGridViewVisitas();
			}
		}

		private void _DGVVisitas_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// The first three columns do not sort from a header click.
			if (e.ColumnIndex < 3)
			{
				return;
			}
			DataGridView dgvSender = (sender as DataGridView);
			SortOrder sortOrder = SortOrder.None;
			// A column that is unsorted or ascending becomes descending; a descending one becomes
			// ascending.
			if (dgvSender.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.None
				|| dgvSender.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
			{
				sortOrder = SortOrder.Descending;
			}
			else
			{
				sortOrder = SortOrder.Ascending;
			}

			SortVisitas(dgvSender.Columns[e.ColumnIndex].Name, sortOrder);

			dgvSender.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;
			return;
		}
		#endregion
	}
	#endregion
}
