/*
 * Runs a dialog in which the user picks resources whose type is listed in ACC_TipoRecursoLectors
 * (reader-type resources) from a zone tree, a plan viewer and a candidate grid, and collects their
 * IDs in RecursosSeleccionados. After the form is shown, a one-shot timer caches the reader types,
 * then loads the zones holding such resources and their ancestors, filling pgGridRecursos. When
 * the module setting allows, it also loads the resources of reader rows tied to zone -2. Choosing
 * a resource, by double-clicking its plan icon or clicking an unchecked grid row, adds a row to
 * pgGridAccesos, adds its ID to the list and checks its candidate row; removal undoes all three.
 * Aceptar sets Aceptado only when something is chosen, and Cancelar clears every choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using PAComun;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.Zonas;
using PGNucleo;
using PGNucleo.ArbolGenerico;
using PGNucleo.Controles;
using PGNucleo.SCN;

namespace Modulo_GestionVisitas.ControlesVisitas
{
	public class FSeleccion_Accesos : PGVentana
	{
		/// <summary>
		/// Opened by CargarArbol and kept for the form's lifetime, because the zones, types and
		/// resources it loads are read later by the tree, the plan and the grid handlers; Dispose
		/// releases it together with _ListaImagenes.
		/// </summary>
		private BD.BDDataContext _DC;
		private List<BD.PLA_TipoZona> _ListaTipoZona;
		private List<BD.PLA_Zona> _ListaZonas;
		public bool Aceptado = false;

		/// <summary>
		/// Type IDs from ACC_TipoRecursoLectors, stored as strings, filled by CachearTiposRecurso
		/// and tested by ComprobarID; it must be filled before CargarArbol, or no resource passes
		/// the filter.
		/// </summary>
		List<String> TipoRecursoLector = new List<string>();
		ImageList _ListaImagenes;
		/// <summary>
		/// Maps each zone entity to its index in _ListaImagenes, or -1 when its type has no image;
		/// it is handed to the tree in SetNodos.
		/// </summary>
		Dictionary<object, int> _AsignacionImagenes;

		/// <summary>
		/// Starting icon size for resources drawn on the plan; CargaLectoresEnPlano shrinks a copy
		/// of it for each icon.
		/// </summary>
		private Size _TamImagenRowGrid = new Size(56, 56);
		/// <summary>
		/// Zone IDs whose nodes this form expanded in response to a plan selection; see
		/// EstadoAnteriorNodo.
		/// </summary>
		private Dictionary<int, bool> EstadosNodos = new Dictionary<int, bool>();
		/// <summary>
		/// IDs of the chosen resources, as strings; InsertarFilaGridAccesos, Eliminar_Acceso and
		/// Eliminar_Todos keep it in step with the rows of pgGridAccesos.
		/// </summary>
		public List<String> RecursosSeleccionados = new List<string>();

		private IContainer components;
		private Panel panel1;
		private KryptonSplitContainer kryptonSplitContainer1;
		private KryptonHeaderGroup _HArbolZonas;
		private PGArbolGenerico pgArbolZonas;
		private KryptonHeaderGroup kryptonHeaderGroup1;
		private PGDataGridEnPanel pgGridAccesos;
		private PAVisorPlano paVisordePlanos;
		private KryptonHeaderGroup kryptonHeaderGroup2;
		private PGDataGridEnPanel pgGridRecursos;
		private ContextMenuStrip cMenuAccesos;
		private ToolStripMenuItem eliminarToolStripMenuItem;
		private Timer timer1;
		private DataGridViewCheckBoxColumn Seleccionado;
		private DataGridViewImageColumn ImagenRecurso;
		private PGDataGridViewColumn_Extra Info;
		private DataGridViewTextBoxColumn Zona;
		private DataGridViewTextBoxColumn ID_Recurso;
		private DataGridViewImageColumn ImagenAccesos;
		private PGDataGridViewColumn_Extra InfoAccesos;
		private DataGridViewTextBoxColumn ID_Acceso;
		private ToolStripMenuItem eliminarTodosToolStripMenuItem;
		private KryptonPanel kryptonPanel2;
		private KryptonButton _BCancelar1;
		private KryptonButton _BAceptar1;
		private KryptonPanel kryptonPanel1;
		private KryptonButton _BCancelar;
		private KryptonButton _BAceptar;

		public FSeleccion_Accesos()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds to the chosen list every resource linked to a reader row whose origin or
		/// destination zone is -2, and adds it to the candidate grid too when CargarArbol did not
		/// already list it. It runs after CargarArbol so that Existe_Recurso sees the candidates
		/// loaded there.
		/// </summary>
		public void CargarEntradaSalida()
		{
			DesHabilitaControles();
			try
			{
				using (BD.BDDataContext DC = new BD.BDDataContext())
				{
					foreach (BD.ACC_Lector_ZonasAcceso rec in DC.ACC_Lector_ZonasAccesos.Where(r => r.IDZonaOrigen == -2 || r.IDZonaDestino == -2)
						.ToList())
					{
						// Comparing the IDs as strings works the same whether or not the key types
						// match. A reader row whose resource no longer exists is skipped.
						BD.REC_Recurso recurso = DC.REC_Recursos.Where(r => r.ID.ToString() == rec.IDRecurso.ToString()).ToList().FirstOrDefault();
						if (recurso == null)
						{
							continue;
						}

						PGTextoCompuesto info = new PGTextoCompuesto();
						info.Titulo = $"{recurso.REC_TipoRecurso.Nombre} {recurso.NSerie}";
						info.Descripcion = recurso.Descripcion;
						if (recurso.IDRecursoPadreREC_Recurso != null && !string.IsNullOrEmpty(info.Descripcion))
						{
							info.Descripcion += ". ";
						}

						// Checked first so that a resource already chosen is not added a second
						// time to pgGridAccesos or RecursosSeleccionados.
						if (!Existe_Acceso(recurso))
						{
							InsertarFilaGridAccesos(pgGridAccesos.Rows.Add(1), recurso, info);
						}
						if (!Existe_Recurso(recurso))
						{
							InsertarFilaGridRecursos(pgGridRecursos.Rows.Add(1), recurso);
						}
						// Repeated here because, for a resource not yet in pgGridRecursos, the
						// highlight inside InsertarFilaGridAccesos ran before its candidate row
						// existed and found nothing.
						SeleccionaRecurso(recurso.ID.ToString());
					}

				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("CargarEntradaSalida", ex);
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// Centres the footer buttons: Aceptar ends at the middle of kryptonPanel1 and Cancelar
		/// starts 3 pixels after it. For a panel 400 wide and buttons 90 wide, Aceptar sits at X
		/// 110 and Cancelar at X 203.
		/// </summary>
		private void FSeleccion_Accesos_Load(object sender, EventArgs e)
		{
			try
			{
				_BAceptar.Location = new Point((kryptonPanel1.Width / 2) - _BAceptar.Width, _BAceptar.Location.Y);
				_BCancelar.Location = new Point(_BAceptar.Location.X + _BAceptar.Width + 3, _BCancelar.Location.Y);
				_BAceptar.Values.Image = PGUtilidades.GenerarBitmapDeImagen(PGNucleo.Properties.Resources.Aceptar, new Size(22, 22));
				_BCancelar.Values.Image = PGUtilidades.GenerarBitmapDeImagen(PGNucleo.Properties.Resources.Cancelar, new Size(22, 22));

				// The second pair, in the candidate-grid panel, gets the same icons but keeps its
				// designer position.
				_BAceptar1.Values.Image = PGUtilidades.GenerarBitmapDeImagen(PGNucleo.Properties.Resources.Aceptar, new Size(22, 22));
				_BCancelar1.Values.Image = PGUtilidades.GenerarBitmapDeImagen(PGNucleo.Properties.Resources.Cancelar, new Size(22, 22));
			}
			catch (Exception ex)
			{
				PGLog.LogError("FSeleccion_Accesos_Load", ex);
			}
		}

		/// <summary>
		/// Appends without clearing, so a second call only repeats strings, which does not change
		/// what ComprobarID answers.
		/// </summary>
		public void CachearTiposRecurso()
		{
			try
			{
				DesHabilitaControles();
				using (BD.BDDataContext DC = new BD.BDDataContext())
				{
					foreach (BD.ACC_TipoRecursoLector rl in DC.ACC_TipoRecursoLectors.ToList())
					{
						TipoRecursoLector.Add(rl.IDTipoRecurso.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Cacheando los Tipos de Recurso");
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// Tests membership by string, matching how the list was filled: id 7 is found when "7" was
		/// cached. Any type that was not cached returns false, including every type when the cache
		/// is empty.
		/// </summary>
		public bool ComprobarID(int id)
		{
			try
			{
				if (TipoRecursoLector.IndexOf(id.ToString()) >= 0)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}

		}

		/// <summary>
		/// Shows the wait cursor, blocks both grids and hides the plan viewer; every caller
		/// re-enables them through HabilitaControles in a finally block.
		/// </summary>
		public void DesHabilitaControles()
		{
			Cursor = Cursors.WaitCursor;
			pgGridAccesos.Enabled = false;
			paVisordePlanos.Visible = false;
			pgGridRecursos.Enabled = false;
		}

		public void HabilitaControles()
		{
			Cursor = Cursors.Default;
			pgGridAccesos.Enabled = true;
			paVisordePlanos.Visible = true;
			pgGridRecursos.Enabled = true;
		}

		/// <summary>
		/// Checks and highlights the first candidate row whose ID_Recurso cell text equals ID; when
		/// nothing matches, the grid is left unchanged.
		/// </summary>
		private void SeleccionaRecurso(string ID)
		{
			try
			{
				DesHabilitaControles();
				foreach (DataGridViewRow row in pgGridRecursos.Rows)
				{
					if (row.Cells["ID_Recurso"].Value.ToString() == ID)
					{
						pgGridRecursos.Rows[row.Index].Cells["Seleccionado"].Value = true;
						pgGridRecursos.Rows[row.Index].DefaultCellStyle.BackColor = Color.FromArgb(194, 217, 240);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("SeleccionaRecurso", ex);
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// Inverse of SeleccionaRecurso for one ID: it clears the check and restores the white
		/// background. DesSeleccionaRecursos does the same for every row.
		/// </summary>
		private void DesSeleccionaRecurso(string ID)
		{
			try
			{
				DesHabilitaControles();
				foreach (DataGridViewRow row in pgGridRecursos.Rows)
				{
					if (row.Cells["ID_Recurso"].Value.ToString() == ID)
					{
						pgGridRecursos.Rows[row.Index].Cells["Seleccionado"].Value = false;
						pgGridRecursos.Rows[row.Index].DefaultCellStyle.BackColor = Color.White;
						break;
					}

				}
				pgGridRecursos.Update();
			}
			catch (Exception ex)
			{
				PGLog.LogError("DesSeleccionaRecurso", ex);
			}
			finally
			{
				HabilitaControles();
			}

		}

		private void DesSeleccionaRecursos()
		{
			try
			{
				DesHabilitaControles();
				foreach (DataGridViewRow row in pgGridRecursos.Rows)
				{
					pgGridRecursos.Rows[row.Index].Cells["Seleccionado"].Value = false;
					pgGridRecursos.Rows[row.Index].DefaultCellStyle.BackColor = Color.White;
				}
				pgGridRecursos.Update();

			}
			catch (Exception ex)
			{
				PGLog.LogError("DesSeleccionaRecurso", ex);
			}
			finally
			{
				HabilitaControles();
			}

		}

		/// <summary>
		/// Adds to _ListaZonas the ancestors of listaHijos that are not there yet, so the tree can
		/// link each zone to its parent. Each call looks at each distinct parent ID once, appends
		/// the new parents and recurses on only those, so the climb stops at a level that adds
		/// nothing. For C under B under A with only C loaded, the first call adds B, the second
		/// adds A, and the third finds no parent and stops.
		/// </summary>
		private void CargaPadres(List<BD.PLA_Zona> listaHijos)
		{
			List <BD.PLA_Zona> listaPadres = new List<BD.PLA_Zona>();
			 bool salir = true;
			while (salir)
			{
				var distinctZonas = listaHijos.GroupBy(elem => elem.IDPadre).Select(group => group.First());
				foreach (BD.PLA_Zona zona in distinctZonas)
				{
					if (zona.IDPadre.HasValue && _ListaZonas.Where(f => f.ID == zona.IDPadre).Count() == 0)
					{
						listaPadres.Add(_DC.PLA_Zonas.FirstOrDefault(o => o.ID == zona.IDPadre));
					}

				}
				if (listaPadres.Count == 0)
				{
					salir = false;
				}
				else
				{
					_ListaZonas.AddRange(listaPadres);
					CargaPadres(listaPadres);
					salir = false;
				}
			}
		}

		/// <summary>
		/// Builds everything the dialog selects from: the reader-type zones and their ancestors,
		/// their type images, the candidate grid rows, the plan viewer and the tree.
		/// CachearTiposRecurso must have run first, since CargaRecursosZona filters through
		/// ComprobarID.
		/// </summary>
		public void CargarArbol()
		{
			try
			{
				DesHabilitaControles();
				// Cleared so that a reload does not duplicate candidates; pgGridAccesos and
				// RecursosSeleccionados are left as they are.
				pgGridRecursos.Rows.Clear();

				_DC = new BD.BDDataContext();
				_ListaTipoZona = _DC.PLA_TipoZonas.OrderBy(x => x.Nombre).ToList();

				// Zones are joined to their resources in the database, then, after ToList, joined
				// in memory to the reader types, which keeps a zone once per matching resource.
				// Distinct with ZonasComparer then drops repeats as that comparer defines them.
				_ListaZonas = _DC.PLA_Zonas.Join(_DC.REC_Recursos,
					c => c.ID,
					r => r.IDZona,
					(c, r) => new { c, r })
					.ToList()
					.Join(_DC.ACC_TipoRecursoLectors,
					zonaRecurso => zonaRecurso.r.IDTipoRecurso,
					rl => rl.IDTipoRecurso,
					(zonaRecurso, rl) => zonaRecurso.c)
					.ToList().Distinct(new ZonasComparer()).ToList();

				CargaPadres(_ListaZonas);

				_ListaImagenes = new ImageList();
				_ListaImagenes.ImageSize = new Size(24, 24);
				_ListaImagenes.ColorDepth = ColorDepth.Depth32Bit;

				foreach (BD.PLA_TipoZona tipoZona in _ListaTipoZona)
				{
					try
					{
						// A type with no image (null or 0) gets no entry, so IndexOfKey below
						// returns -1 for its zones.
						if (tipoZona.IDImagen.HasValue && tipoZona.IDImagen != 0)
						{
							_ListaImagenes.Images.Add(tipoZona.Nombre, PGUtilidades.GenerarBitmapDeImagen(tipoZona.PAC_Imagen.LeerImagen(), new System.Drawing.Size(24, 24)));
						}
					}
					catch (Exception ex)
					{
						PGLog.LogError("CargarArbol Bucle tipos zona", ex);
					}
				}

				_AsignacionImagenes = new Dictionary<object, int>();
				foreach (BD.PLA_Zona zona in _ListaZonas)
				{					
					try
					{

						// Each zone also feeds its reader-type resources to the candidate grid
						// here; a zone that fails is logged and skipped without stopping the
						// others.
						_AsignacionImagenes[zona] = _ListaImagenes.Images.IndexOfKey(zona.PLA_TipoZona.Nombre);
						CargaRecursosZona(zona);
					}
					catch (Exception ex)
					{
						PGLog.LogError("CargarArbol Bucle Zonas", ex);
					}
				}

				// The viewer receives the same zone list as the tree, and single-object selection
				// means a click picks one icon or zone at a time.
				paVisordePlanos.Iniciar(_ListaZonas);
				paVisordePlanos.ControlEscena.OnObjetoClick += ControlEscena_OnObjetoClick;
				paVisordePlanos.ControlEscena.OnObjetoDobleClick += ControlEscena_OnObjetoDobleClick;
				paVisordePlanos.ControlEscena.Escena.ModoSeleccion = SCNEscena.TipoModoSeleccionObjetos.Uno;

				// These are field names the tree reads from each PLA_Zona in SetNodos; the parents
				// it links to are the ancestors that CargaPadres added.
				pgArbolZonas.NodoRaizMultiple = false;
				pgArbolZonas.CampoID = "ID";
				pgArbolZonas.CampoObjetoPadre = "IDPadrePLA_Zona";
				pgArbolZonas.CampoTexto = "Nombre";
				pgArbolZonas.CampoDescripcion = "Descripcion";
				pgArbolZonas.CampoPosicion = "Posicion";
				pgArbolZonas.SetNodos(typeof(BD.PLA_Zona), _ListaZonas.Cast<object>().ToList(), _ListaImagenes, _AsignacionImagenes);

				pgArbolZonas.PermitirDragNDrop = true;

				pgArbolZonas.EscribirDatosEnControl();
				pgArbolZonas.ComprimirArbol();

				// The zone with ID -2, the same zone CargarEntradaSalida matches reader rows
				// against, is excluded from drag and drop.
				pgArbolZonas.ListaNodosDragDropProhibido = new List<object>();
				pgArbolZonas.ListaNodosDragDropProhibido.Add(_ListaZonas.FirstOrDefault(x => x.ID == -2));

				if (pgArbolZonas.NodoSeleccionado == null)
				{
					pgArbolZonas.NodoSeleccionado = pgArbolZonas.NodoRaiz;
				}

			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Cargando el Arbol de Zonas");
			}
			finally
			{
				HabilitaControles();
			}
		}

		#region Arbol
		/// <summary>
		/// Pushes the viewer's edits back into the zone of the node being left: the tree's image
		/// and text, and, when the zone has a linked plaza, that plaza's name, description and
		/// type, plus the image name for a plan zone.
		/// </summary>
		private void LeerInfoNodoActual(TreeNode nodoActual)
		{
			try
			{
				if (nodoActual == null)
				{
					return;
				}
				BD.PLA_Zona zona = nodoActual.Tag as BD.PLA_Zona;
				paVisordePlanos.LeerDatos();

				pgArbolZonas.ActualizarImagenObjecto(zona, zona.PLA_TipoZona.Nombre);
				pgArbolZonas.ActualizarObjetoEnArbol(zona);

				if (zona.PLA_Plaza != null)
				{
					zona.PLA_Plaza.Nombre = zona.Nombre;
					zona.PLA_Plaza.Descripcion = zona.Descripcion;
					zona.PLA_Plaza.PLA_TipoPlaza = zona.PLA_TipoZona.PLA_TipoPlaza;
					if (zona.EsPlano)
					{
						zona.PAC_Imagen.Nombre = zona.Nombre;
					}
				}
				paVisordePlanos.Refresh();

			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Leyendo el Nodo");
			}
		}
		#endregion
		/// <summary>
		/// Returns true when the zone or any zone below it has at least one resource. trans is set
		/// to true once the search has to go past the zone itself: for A with no resources and a
		/// child B with two, trans becomes true and the result is true. It is never set back to
		/// false, so callers must pass it in as false.
		/// </summary>
		public bool TieneRecursos(BD.PLA_Zona zona, ref bool trans)
		{
			if (zona.REC_Recursos.Count > 0)
			{
				return true;
			}
			trans = true;
			foreach (BD.PLA_Zona zon in zona.PLA_Zona_PLA_Zonas)
			{
				if (zon.REC_Recursos.Count > 0)
				{
					return true;
				}
				if (TieneRecursos(zon, ref trans))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds an icon for each reader-type resource to every zone object in the current scene,
		/// centred in the zone, and marks a zone selected when it gets at least one icon. Each icon
		/// carries the resource ID, which the click handlers use to find the resource.
		/// </summary>
		private void CargaLectoresEnPlano()
		{
			try
			{
				DesHabilitaControles();
				foreach (SCNObjeto objeto in paVisordePlanos.Escena.Objetos.Where(o => o is SCNObjeto_Zona))
				{
					BD.PLA_Zona zona = objeto.Tag as BD.PLA_Zona;
					if (zona != null)
					{
						foreach (BD.REC_Recurso r in zona.REC_Recursos.ToList())
						{
							try
							{
								if (ComprobarID(r.IDTipoRecurso))
								{
									Image img;
									// A type with image ID 0 falls back to the Alarma resource
									// image.
									if (r.REC_TipoRecurso.IDImagen == 0)
									{
										img = PAComun.Properties.Resources.Alarma;
									}
									else
									{
										img = r.REC_TipoRecurso.PAC_Imagen.LeerImagen();
									}
									SCNObjeto_Imagen icono = new SCNObjeto_Imagen(PGUtilidades.GenerarBitmapDeImagen(img, _TamImagenRowGrid));
									objeto.Seleccionado = true;
									Size tamIcono = _TamImagenRowGrid;
									if (objeto.Ancho <= tamIcono.Width)
									{
										// The icon is shrunk to fit the zone, keeping its
										// proportions and leaving 10 units of margin. For example,
										// 56x56 on a zone 40 wide becomes Height 56*(30/56)=30 and
										// Width 30. Only this icon's copy of the size shrinks; the
										// next icon starts again from _TamImagenRowGrid.
										tamIcono.Height = (int)(tamIcono.Height * ((objeto.Ancho - 10f) / tamIcono.Width));
										tamIcono.Width = (int)objeto.Ancho - 10;
									}
									else if (objeto.Alto <= tamIcono.Height)
									{
										tamIcono.Width = (int)(tamIcono.Width * ((objeto.Alto - 10f) / tamIcono.Height));
										tamIcono.Height = (int)objeto.Alto - 10;
									}
									// Offsets the icon by half the spare space on each axis: in a
									// zone 200 by 100, an unshrunk 56x56 icon sits at (72, 22).
									icono.Area = new RectangleF((objeto.Ancho - tamIcono.Width) / 2f, (objeto.Alto - tamIcono.Height) / 2f, tamIcono.Width, tamIcono.Height);
									icono.ID = r.ID;
									icono.Seleccionable = true;
									objeto.AñadirHijo(icono);
								}
							}
							catch (Exception ex)
							{
								PGLog.LogError("CargaLectoresEnPlano Bucle recursos", ex);
							}
						}
					}
				}
				paVisordePlanos.ControlEscena.ContinuarRepintado();
				paVisordePlanos.ControlEscena.Refresh();
			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Cargando recursos en el plano");
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// Before the tree moves to another node, the node still selected has the viewer's edits
		/// written into its zone.
		/// </summary>
		private void PgArbolZonas_AntesSeleccionNodo(object sender, TreeViewCancelEventArgs e)
		{
			try
			{
				TreeNode nodoActual = pgArbolZonas.NodoSeleccionado;
				if (nodoActual == null)
				{
					return;
				}
				LeerInfoNodoActual(nodoActual);
			}
			catch (Exception ex)
			{
				PGLog.LogError("pgArbolZonas_AntesSeleccionNodo", ex);
			}

		}

		/// <summary>
		/// Shows the new zone's plan first and then places the resource icons, because
		/// CargaLectoresEnPlano walks the viewer's current scene objects.
		/// </summary>
		private void PgArbolZonas_DespuesSeleccionNodo(object sender, TreeViewEventArgs e)
		{
			if (e.Node == null)
			{
				return;
			}
			try
			{
				BD.PLA_Zona zona = e.Node.Tag as BD.PLA_Zona;
				paVisordePlanos.MostrarPlanoAcceso(zona);
				CargaLectoresEnPlano();
			}
			catch (Exception ex)
			{
				PGLog.LogError("pgArbolZonas_DespuesSeleccionNodo", ex);
				return;
			}
		}

		/// <summary>
		/// Adds one candidate row per resource of the zone whose type passes ComprobarID; a failing
		/// resource is logged and the rest still load.
		/// </summary>
		private void CargaRecursosZona(BD.PLA_Zona zona)
		{
			try
			{
				DesHabilitaControles();
				foreach (BD.REC_Recurso recurso in zona.REC_Recursos.ToList())
				{
					try
					{
						if (ComprobarID(recurso.IDTipoRecurso) == true)
						{
							InsertarFilaGridRecursos(pgGridRecursos.Rows.Add(1), recurso);
						}
					}
					catch (Exception ex)
					{
						PGLog.LogError("CargaRecursosZona", ex);
					}
				}
			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Cargando los Recursos");
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// A single click only finds the resource behind the icon and, when it is already chosen,
		/// selects its row in pgGridAccesos through Existe_Acceso; nothing is added. A lookup that
		/// finds nothing also ends as false.
		/// </summary>
		private void ControlEscena_OnObjetoClick(object sender, SCNObjeto objeto, MouseEventArgs e)
		{
			try
			{
				if (objeto is SCNObjeto_Imagen)
				{
					using (BD.BDDataContext BDc = new BD.BDDataContext())
					{
						BD.REC_Recurso recurso = BDc.REC_Recursos.Where(r => r.ID.ToString() == objeto.ID.ToString()).ToList().FirstOrDefault();
						Existe_Acceso(recurso);
					}
				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("ControlEscena_OnObjetoClick", ex);
				return;
			}
		}

		/// <summary>
		/// Fills one candidate row. Tag holds the entity for Existe_Recurso and the click handler,
		/// and ID_Recurso holds the ID that SeleccionaRecurso matches as text. Rows start
		/// unchecked, and a resource with no zone leaves the Zona cell empty.
		/// </summary>
		private void InsertarFilaGridRecursos(int fila, BD.REC_Recurso recurso)
		{
			try
			{
				pgGridRecursos.Rows[fila].Tag = recurso;

				PGTextoCompuesto info = new PGTextoCompuesto();
				info.Titulo = $"{recurso.REC_TipoRecurso.Nombre} {recurso.NSerie}";
				info.Descripcion = recurso.Descripcion;
				if (recurso.IDRecursoPadreREC_Recurso != null && !string.IsNullOrEmpty(info.Descripcion))
				{
					info.Descripcion += ". ";
				}

				Image img;
				Size size;
				// Image ID 0 falls back to Alarma drawn at 1x1, which leaves the cell practically
				// blank; other types are drawn at 40x40.
				if (recurso.REC_TipoRecurso.IDImagen == 0)
				{
					img = PAComun.Properties.Resources.Alarma;
					size = new Size(1, 1);
				}
				else
				{
					img = recurso.REC_TipoRecurso.PAC_Imagen.LeerImagen();
					size = new Size(40, 40);
				}
				pgGridRecursos.Rows[fila].Cells[ImagenRecurso.Name].Value = PGUtilidades.GenerarBitmapDeImagen(img, size);
				pgGridRecursos.Rows[fila].Cells[Info.Name].Value = info;
				if (recurso.PLA_Zona != null)
				{
					pgGridRecursos.Rows[fila].Cells[Zona.Name].Value = recurso.PLA_Zona.Nombre;
				}
				pgGridRecursos.Rows[fila].Cells[Seleccionado.Name].Value = false;
				pgGridRecursos.Rows[fila].Cells[ID_Recurso.Name].Value = recurso.ID;

			}
			catch (Exception ex)
			{
				PGLog.LogError("InsertarFilaGridRecursos", ex);
			}
		}

		/// <summary>
		/// Adds a chosen row, records the ID in RecursosSeleccionados and checks the candidate row.
		/// It does not test for duplicates itself; every caller tests Existe_Acceso first, which
		/// keeps the grid and the list one to one.
		/// </summary>
		private void InsertarFilaGridAccesos(int fila, BD.REC_Recurso recurso, PGTextoCompuesto valor)
		{
			try
			{
				pgGridAccesos.Rows[fila].Tag = recurso;
				Image img;
				Size size;
				if (recurso.REC_TipoRecurso.IDImagen == 0)
				{
					img = PAComun.Properties.Resources.Alarma;
					size = new Size(1, 1);
				}
				else
				{
					img = recurso.REC_TipoRecurso.PAC_Imagen.LeerImagen();
					size = new Size(40, 40);
				}
				pgGridAccesos.Rows[fila].Cells["ImagenAccesos"].Value = PGUtilidades.GenerarBitmapDeImagen(img, size);
				pgGridAccesos.Rows[fila].Cells["InfoAccesos"].Value = valor;
				pgGridAccesos.Rows[fila].Cells["ID_Acceso"].Value = recurso.ID;
				// Selecting the new row makes it the target of the delete menu, since
				// Eliminar_Acceso removes the selected row.
				pgGridAccesos.Rows[fila].Selected = true;
				RecursosSeleccionados.Add(recurso.ID.ToString());
				SeleccionaRecurso(recurso.ID.ToString());
			}

			catch (Exception ex)
			{
				PGLog.LogError("InsertarFilaGridAccesos", ex);
			}
		}

		/// <summary>
		/// Double-clicking a plan icon chooses its resource unless Existe_Acceso finds it already
		/// chosen, in which case that row is selected instead. The early return still passes
		/// through finally, so the controls are re-enabled.
		/// </summary>
		private void ControlEscena_OnObjetoDobleClick(object sender, SCNObjeto objeto, MouseEventArgs e)
		{
			try
			{
				if (objeto is SCNObjeto_Imagen)
				{
					DesHabilitaControles();
					using (BD.BDDataContext BDc = new BD.BDDataContext())
					{
						BD.REC_Recurso recurso = BDc.REC_Recursos.Where(r => r.ID.ToString() == objeto.ID.ToString()).ToList().FirstOrDefault();

						if (Existe_Acceso(recurso))
						{
							return;
						}

						PGTextoCompuesto info = new PGTextoCompuesto();
						info.Titulo = $"{recurso.REC_TipoRecurso.Nombre} {recurso.NSerie}";
						info.Descripcion = recurso.Descripcion;
						if (recurso.IDRecursoPadreREC_Recurso != null && !string.IsNullOrEmpty(info.Descripcion))
						{
							info.Descripcion += ". ";
						}
						InsertarFilaGridAccesos(pgGridAccesos.Rows.Add(1), recurso, info);
					}
				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("ControlEscena_OnObjetoDobleClick", ex);
				return;
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// With no row selected, SelectedRows[0] throws and the catch tells the user to pick one.
		/// </summary>
		private void EliminarToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				string id = "";
				if (pgGridAccesos.Rows[pgGridAccesos.SelectedRows[0].Index].Cells["ID_Acceso"].Value != null)
				{
					id = pgGridAccesos.Rows[pgGridAccesos.SelectedRows[0].Index].Cells["ID_Acceso"].Value.ToString();
				}

				Eliminar_Acceso(id);

			}

			catch (Exception)
			{
				PGMessageBox.Avisar("Seleccione un recurso de la lista", "Error Eliminando");
			}
		}

		/// <summary>
		/// Aceptado is true only when the dialog closes with at least one reader chosen. Callers
		/// then read RecursosSeleccionados.
		/// </summary>
		private void _BAceptar_Click(object sender, EventArgs e)
		{
			try
			{
				if (RecursosSeleccionados.Count > 0)
				{
					Aceptado = true;
					Close();
				}
				else
				{
					PGMessageBox.Avisar("No ha seleccionado nigun recurso", "Aviso");
				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("_BAceptar_Click", ex);
			}
		}

		/// <summary>
		/// Clears every choice before closing, so the caller finds RecursosSeleccionados empty;
		/// both cancel buttons also carry DialogResult.Cancel.
		/// </summary>
		private void _BCancelar_Click(object sender, EventArgs e)
		{
			try
			{
				Eliminar_Todos();
				Close();
			}
			catch (Exception ex)
			{
				PGLog.LogError("_BCancelar_Click", ex);
			}
		}

		/// <summary>
		/// Looks for a chosen row whose Tag entity has the same ID and, as a side effect, selects
		/// that row; the click and delete paths rely on this selection. Any exception, such as a
		/// null resource while rows exist, returns false.
		/// </summary>
		public bool Existe_Acceso(BD.REC_Recurso RecursoSelecionado)
		{
			try
			{
				foreach (DataGridViewRow row in pgGridAccesos.Rows)
				{
					if ((row.Tag as BD.REC_Recurso).ID == RecursoSelecionado.ID)
					{
						row.Selected = true;
						return true;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Same ID test over the candidate grid, without selecting anything.
		/// </summary>
		public bool Existe_Recurso(BD.REC_Recurso RecursoSelecionado)
		{
			try
			{
				foreach (var row in pgGridRecursos.Rows)
				{
					if ((((DataGridViewRow)row).Tag as BD.REC_Recurso).ID == RecursoSelecionado.ID)
					{
						return true;
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		/// <summary>
		/// Keys are the IDs of the nodes' zones. A missing key throws, and the catch returns true,
		/// which allows expanding the node.
		/// </summary>
		private bool EstadoAnteriorNodo(TreeNode node)
		{
			try
			{

				if (EstadosNodos[(node.Tag as BD.PLA_Zona).ID])
				{
					EstadosNodos.Remove((node.Tag as BD.PLA_Zona).ID);
					return false;
				}
				else
				{
					return true;
				}
			}
			catch
			{
				return true;
			}
		}

		private void PAVisordePlanos_OnZonaSeleccionadaCambiada(object sender, BD.PLA_Zona zona)
		{
			try
			{

				if (zona != null)
				{
					// Keeps the tree in step with a zone picked on the plan.
					pgArbolZonas.NodoSeleccionado = pgArbolZonas.BuscarObjetoEnArbol(zona);
					pgArbolZonas.Focus();

					// Expands the node and records its zone once. The next time the same zone is
					// checked, its entry is removed and false is returned.
					if (!pgArbolZonas.NodoSeleccionado.IsExpanded && EstadoAnteriorNodo(pgArbolZonas.NodoSeleccionado))
					{
						EstadosNodos.Add(zona.ID, true);
						pgArbolZonas.NodoSeleccionado.Expand();
					}
				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("paVisordePlanos_OnZonaSeleccionadaCambiada", ex);
			}
		}

		/// <summary>
		/// The chosen grid is emptied, every candidate is unchecked and set back to white, and then
		/// the ID list is cleared, which leaves all three in step.
		/// </summary>
		private void Eliminar_Todos()
		{
			try
			{
				this.pgGridAccesos.Rows.Clear();
				DesSeleccionaRecursos();
				RecursosSeleccionados.Clear();

			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Eliminandon los accesos");
			}
		}

		/// <summary>
		/// Removes id from RecursosSeleccionados and unchecks its candidate, then deletes the
		/// currently selected chosen row rather than searching for id.
		/// </summary>
		private void Eliminar_Acceso(string id)
		{
			try
			{
				// SingleOrDefault would throw on a repeated ID; the one-to-one rule kept by the
				// callers of InsertarFilaGridAccesos prevents that.
				string valor = RecursosSeleccionados.Where(r => r == id).SingleOrDefault();
				if (valor != null)
				{
					RecursosSeleccionados.Remove(valor);
				}
				DesSeleccionaRecurso(id);
				// Callers make that row the one for id: the menu reads id from it, and the grid
				// click calls Existe_Acceso first, which selects it. With nothing selected this
				// throws and the user sees the error message.
				pgGridAccesos.Rows.RemoveAt(pgGridAccesos.SelectedRows[0].Index);
			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Eliminando el Recurso");
			}
		}

		/// <summary>
		/// Decides whether CargarEntradaSalida runs, using the configuration of module 14000. A
		/// null configuration falls back to a new Configuracion_ModuloVisitas and its default flag,
		/// and any exception, including a missing module row, returns true.
		/// </summary>
		public bool LeerConfigLectores()
		{
			try
			{
				using (BD.BDDataContext BDc = new BD.BDDataContext())
				{
					Configuracion_ModuloVisitas claseconfiguracion = (Configuracion_ModuloVisitas)BDc.PGT_Modulos.First(x => x.ID == 14000).LeerConfiguracion();
					if (claseconfiguracion == null)
					{
						claseconfiguracion = new Configuracion_ModuloVisitas();
					}
					if (claseconfiguracion.AnadirLectoresInOut)
					{
						return true;
					}
					return false;
				}
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Loading is deferred to the first timer tick so the form is already on screen; Interval 1
		/// makes that tick come as soon as the message loop runs.
		/// </summary>
		private void FSeleccion_Accesos_Shown(object sender, EventArgs e)
		{
			timer1.Interval = 1;
			timer1.Start();
		}

		/// <summary>
		/// Stopping the timer first makes the load run only once. The order matters: the type cache
		/// feeds CargarArbol's filter, and CargarArbol's candidate rows are what
		/// CargarEntradaSalida checks before adding its own.
		/// </summary>
		private void Timer1_Tick(object sender, EventArgs e)
		{
			timer1.Stop();
			try
			{
				CachearTiposRecurso();
				CargarArbol();
				if (LeerConfigLectores())
				{
					CargarEntradaSalida();
				}
			}
			catch (Exception ex)
			{
				PGMessageBox.Avisar(ex.Message, "Error Cargando eL Formulario");
			}
		}

		private void EliminarTodosToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Eliminar_Todos();
		}

		/// <summary>
		/// Toggles a candidate: a checked row is removed from the chosen list, and an unchecked one
		/// is added unless it is already chosen. The check state is read from the selected row and
		/// the entity from CurrentRow; under the grid's full-row, single-select mode both are the
		/// clicked row.
		/// </summary>
		private void PGGridRecursos_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if ((bool)pgGridRecursos.Rows[pgGridRecursos.SelectedRows[0].Index].Cells["Seleccionado"].Value)
				{
					DesHabilitaControles();
					BD.REC_Recurso recurso = pgGridRecursos.CurrentRow.Tag as BD.REC_Recurso;

					// Existe_Acceso also selects the chosen row, which Eliminar_Acceso then
					// removes.
					if (Existe_Acceso(recurso))
					{
						Eliminar_Acceso(recurso.ID.ToString());
					}
				}
				else
				{
					DesHabilitaControles();
					BD.REC_Recurso recurso = pgGridRecursos.CurrentRow.Tag as BD.REC_Recurso;

					if (Existe_Acceso(recurso))
					{
						return;
					}

					PGTextoCompuesto info = new PGTextoCompuesto();
					info.Titulo = $"{recurso.REC_TipoRecurso.Nombre} {recurso.NSerie}";
					info.Descripcion = recurso.Descripcion;
					if (recurso.IDRecursoPadreREC_Recurso != null && !string.IsNullOrEmpty(info.Descripcion))
					{
						info.Descripcion += ". ";
					}
					InsertarFilaGridAccesos(pgGridAccesos.Rows.Add(1), recurso, info);

				}
			}
			catch (Exception ex)
			{
				PGLog.LogError("pgGridRecursos_CellMouseDoubleClick", ex);
			}
			finally
			{
				HabilitaControles();
			}
		}

		/// <summary>
		/// _ListaImagenes is released only together with _DC; both are created in CargarArbol.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (disposing && _DC != null)
			{
				_DC.Dispose();
				_ListaImagenes?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up two window categories. Panel 0 holds the plan viewer plus the split with the
		/// zone tree and the chosen grid. Panel 1 holds the candidate grid with its own Aceptar and
		/// Cancelar, wired to the same handlers as the footer pair.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FSeleccion_Accesos));
			PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGVentana.PGCategoriaVentana();
			PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGVentana.PGCategoriaVentana();
			this.panel1 = new Panel();
			this.kryptonSplitContainer1 = new KryptonSplitContainer();
			this._HArbolZonas = new KryptonHeaderGroup();
			this.pgArbolZonas = new PGArbolGenerico();
			this.kryptonHeaderGroup1 = new KryptonHeaderGroup();
			this.pgGridAccesos = new PGDataGridEnPanel();
			this.ImagenAccesos = new DataGridViewImageColumn();
			this.InfoAccesos = new PGDataGridViewColumn_Extra();
			this.ID_Acceso = new DataGridViewTextBoxColumn();
			this.cMenuAccesos = new ContextMenuStrip(this.components);
			this.eliminarToolStripMenuItem = new ToolStripMenuItem();
			this.eliminarTodosToolStripMenuItem = new ToolStripMenuItem();
			this.paVisordePlanos = new PAVisorPlano();
			this.kryptonHeaderGroup2 = new KryptonHeaderGroup();
			this.kryptonPanel2 = new KryptonPanel();
			this._BCancelar1 = new KryptonButton();
			this._BAceptar1 = new KryptonButton();
			this.pgGridRecursos = new PGDataGridEnPanel();
			this.Seleccionado = new DataGridViewCheckBoxColumn();
			this.ImagenRecurso = new DataGridViewImageColumn();
			this.Info = new PGDataGridViewColumn_Extra();
			this.Zona = new DataGridViewTextBoxColumn();
			this.ID_Recurso = new DataGridViewTextBoxColumn();
			this.timer1 = new Timer(this.components);
			this.kryptonPanel1 = new KryptonPanel();
			this._BCancelar = new KryptonButton();
			this._BAceptar = new KryptonButton();
			((ISupportInitialize)(this.PanelCategoria1)).BeginInit();
			this.PanelCategoria1.SuspendLayout();
			((ISupportInitialize)(this.PanelCategoria2)).BeginInit();
			this.PanelCategoria2.SuspendLayout();
			((ISupportInitialize)(this.PanelCategoria3)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria4)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria5)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria6)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria7)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria8)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria9)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria10)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria11)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria12)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria13)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria14)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria15)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria16)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria17)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria18)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria19)).BeginInit();
			((ISupportInitialize)(this.PanelCategoria20)).BeginInit();
			((ISupportInitialize)(this._PanelFondo)).BeginInit();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
			((ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
			this.kryptonSplitContainer1.Panel1.SuspendLayout();
			((ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
			this.kryptonSplitContainer1.Panel2.SuspendLayout();
			this.kryptonSplitContainer1.SuspendLayout();
			((ISupportInitialize)(this._HArbolZonas)).BeginInit();
			((ISupportInitialize)(this._HArbolZonas.Panel)).BeginInit();
			this._HArbolZonas.Panel.SuspendLayout();
			this._HArbolZonas.SuspendLayout();
			((ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
			((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
			this.kryptonHeaderGroup1.Panel.SuspendLayout();
			this.kryptonHeaderGroup1.SuspendLayout();
			((ISupportInitialize)(this.pgGridAccesos)).BeginInit();
			this.cMenuAccesos.SuspendLayout();
			((ISupportInitialize)(this.kryptonHeaderGroup2)).BeginInit();
			((ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).BeginInit();
			this.kryptonHeaderGroup2.Panel.SuspendLayout();
			this.kryptonHeaderGroup2.SuspendLayout();
			((ISupportInitialize)(this.kryptonPanel2)).BeginInit();
			this.kryptonPanel2.SuspendLayout();
			((ISupportInitialize)(this.pgGridRecursos)).BeginInit();
			((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
			this.kryptonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelCategoria1
			// 
			this.PanelCategoria1.Controls.Add(this.paVisordePlanos);
			this.PanelCategoria1.Controls.Add(this.panel1);
			// 
			// PanelCategoria2
			// 
			this.PanelCategoria2.Controls.Add(this.kryptonHeaderGroup2);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.kryptonSplitContainer1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// kryptonSplitContainer1
			// 
			this.kryptonSplitContainer1.Cursor = Cursors.Default;
			resources.ApplyResources(this.kryptonSplitContainer1, "kryptonSplitContainer1");
			this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
			this.kryptonSplitContainer1.Panel1.Controls.Add(this._HArbolZonas);
			this.kryptonSplitContainer1.Panel2.Controls.Add(this.kryptonHeaderGroup1);
			// 
			// _HArbolZonas
			// 
			resources.ApplyResources(this._HArbolZonas, "_HArbolZonas");
			this._HArbolZonas.HeaderStylePrimary = HeaderStyle.Custom1;
			this._HArbolZonas.HeaderVisibleSecondary = false;
			this._HArbolZonas.Name = "_HArbolZonas";
			this._HArbolZonas.Panel.Controls.Add(this.pgArbolZonas);
			this._HArbolZonas.StateCommon.HeaderPrimary.Content.Padding = new Padding(7);
			this._HArbolZonas.ValuesPrimary.Heading = resources.GetString("_HArbolZonas.ValuesPrimary.Heading");
			this._HArbolZonas.ValuesPrimary.Image = ((Image)(resources.GetObject("_HArbolZonas.ValuesPrimary.Image")));
			// 
			// pgArbolZonas
			// 
			this.pgArbolZonas.AsignacionImagenes = null;
			this.pgArbolZonas.BackColor = Color.Transparent;
			this.pgArbolZonas.CampoDescripcion = null;
			this.pgArbolZonas.CampoID = null;
			this.pgArbolZonas.CampoObjetoPadre = null;
			this.pgArbolZonas.CampoPosicion = null;
			this.pgArbolZonas.CampoTexto = null;
			resources.ApplyResources(this.pgArbolZonas, "pgArbolZonas");
			this.pgArbolZonas.ListaImagenes = null;
			this.pgArbolZonas.ListaNodos = ((List<object>)(resources.GetObject("pgArbolZonas.ListaNodos")));
			this.pgArbolZonas.ListaNodosDragDropProhibido = null;
			this.pgArbolZonas.Name = "pgArbolZonas";
			this.pgArbolZonas.NodoRaizMultiple = false;
			this.pgArbolZonas.NodoSeleccionado = null;
			this.pgArbolZonas.PermitirDragNDrop = false;
			this.pgArbolZonas.SoloLectura = false;
			this.pgArbolZonas.SuspenderRepintado = false;
			this.pgArbolZonas.TipoNodo = null;
			this.pgArbolZonas.AntesSeleccionNodo += new PGArbolGenerico.Delegate_AntesSeleccionNodo(this.PgArbolZonas_AntesSeleccionNodo);
			this.pgArbolZonas.DespuesSeleccionNodo += new PGArbolGenerico.Delegate_DespuesSeleccionNodo(this.PgArbolZonas_DespuesSeleccionNodo);
			// 
			// kryptonHeaderGroup1
			// 
			resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
			this.kryptonHeaderGroup1.HeaderStylePrimary = HeaderStyle.Custom1;
			this.kryptonHeaderGroup1.HeaderStyleSecondary = HeaderStyle.Custom1;
			this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
			this.kryptonHeaderGroup1.Panel.Controls.Add(this.pgGridAccesos);
			this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.Padding = new Padding(7);
			this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
			this.kryptonHeaderGroup1.ValuesPrimary.Image = ((Image)(resources.GetObject("kryptonHeaderGroup1.ValuesPrimary.Image")));
			// 
			// pgGridAccesos
			// 
			this.pgGridAccesos.AllowUserToAddRows = false;
			this.pgGridAccesos.AllowUserToDeleteRows = false;
			this.pgGridAccesos.AllowUserToResizeRows = false;
			this.pgGridAccesos.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.pgGridAccesos.ColumnHeadersVisible = false;
			this.pgGridAccesos.Columns.AddRange(new DataGridViewColumn[] {
			this.ImagenAccesos,
			this.InfoAccesos,
			this.ID_Acceso});
			this.pgGridAccesos.ContextMenuStrip = this.cMenuAccesos;
			resources.ApplyResources(this.pgGridAccesos, "pgGridAccesos");
			this.pgGridAccesos.GridStyles.Style = DataGridViewStyle.Custom1;
			this.pgGridAccesos.GridStyles.StyleBackground = (PaletteBackStyle)47;
			this.pgGridAccesos.GridStyles.StyleColumn = GridStyle.Custom1;
			this.pgGridAccesos.GridStyles.StyleDataCells = GridStyle.Custom1;
			this.pgGridAccesos.GridStyles.StyleRow = GridStyle.Custom1;
			this.pgGridAccesos.MultiSelect = false;
			this.pgGridAccesos.Name = "pgGridAccesos";
			this.pgGridAccesos.ReadOnly = true;
			this.pgGridAccesos.RowHeadersVisible = false;
			this.pgGridAccesos.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.pgGridAccesos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.pgGridAccesos.SuspenderRepintado = false;
			// 
			// ImagenAccesos
			// 
			resources.ApplyResources(this.ImagenAccesos, "ImagenAccesos");
			this.ImagenAccesos.Name = "ImagenAccesos";
			this.ImagenAccesos.ReadOnly = true;
			// 
			// InfoAccesos
			// 
			this.InfoAccesos.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.InfoAccesos, "InfoAccesos");
			this.InfoAccesos.Name = "InfoAccesos";
			this.InfoAccesos.ReadOnly = true;
			// 
			// ID_Acceso
			// 
			resources.ApplyResources(this.ID_Acceso, "ID_Acceso");
			this.ID_Acceso.Name = "ID_Acceso";
			this.ID_Acceso.ReadOnly = true;
			// 
			// cMenuAccesos
			// 
			resources.ApplyResources(this.cMenuAccesos, "cMenuAccesos");
			this.cMenuAccesos.Items.AddRange(new ToolStripItem[] {
			this.eliminarToolStripMenuItem,
			this.eliminarTodosToolStripMenuItem});
			this.cMenuAccesos.Name = "cMenuAccesos";
			// 
			// eliminarToolStripMenuItem
			// 
			this.eliminarToolStripMenuItem.Name = "eliminarToolStripMenuItem";
			resources.ApplyResources(this.eliminarToolStripMenuItem, "eliminarToolStripMenuItem");
			this.eliminarToolStripMenuItem.Click += new EventHandler(this.EliminarToolStripMenuItem_Click);
			// 
			// eliminarTodosToolStripMenuItem
			// 
			this.eliminarTodosToolStripMenuItem.Name = "eliminarTodosToolStripMenuItem";
			resources.ApplyResources(this.eliminarTodosToolStripMenuItem, "eliminarTodosToolStripMenuItem");
			this.eliminarTodosToolStripMenuItem.Click += new EventHandler(this.EliminarTodosToolStripMenuItem_Click);
			// 
			// paVisordePlanos
			// 
			this.paVisordePlanos.AutoAjustar = true;
			this.paVisordePlanos.BackColor = Color.White;
			this.paVisordePlanos.BDZonaSeleccionada = null;
			resources.ApplyResources(this.paVisordePlanos, "paVisordePlanos");
			this.paVisordePlanos.MostrarBarraControles = true;
			this.paVisordePlanos.Name = "paVisordePlanos";
			this.paVisordePlanos.NoMostrarTitulos = false;
			this.paVisordePlanos.TituloVisor = "Seleccion de Accesos";
			this.paVisordePlanos.OnZonaSeleccionadaCambiada += new PAVisorPlano.Delegate_OnZonaSeleccionadaCambiada(this.PAVisordePlanos_OnZonaSeleccionadaCambiada);
			// 
			// kryptonHeaderGroup2
			// 
			resources.ApplyResources(this.kryptonHeaderGroup2, "kryptonHeaderGroup2");
			this.kryptonHeaderGroup2.HeaderStylePrimary = HeaderStyle.Custom1;
			this.kryptonHeaderGroup2.HeaderStyleSecondary = HeaderStyle.Custom1;
			this.kryptonHeaderGroup2.HeaderVisibleSecondary = false;
			this.kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.kryptonPanel2);
			this.kryptonHeaderGroup2.Panel.Controls.Add(this.pgGridRecursos);
			this.kryptonHeaderGroup2.StateCommon.HeaderPrimary.Content.Padding = new Padding(7);
			this.kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
			this.kryptonHeaderGroup2.ValuesPrimary.Image = ((Image)(resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image")));
			// 
			// kryptonPanel2
			// 
			this.kryptonPanel2.Controls.Add(this._BCancelar1);
			this.kryptonPanel2.Controls.Add(this._BAceptar1);
			resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
			this.kryptonPanel2.Name = "kryptonPanel2";
			this.kryptonPanel2.PanelBackStyle = (PaletteBackStyle)7;
			// 
			// _BCancelar1
			// 
			resources.ApplyResources(this._BCancelar1, "_BCancelar1");
			this._BCancelar1.DialogResult = DialogResult.Cancel;
			this._BCancelar1.Name = "_BCancelar1";
			this._BCancelar1.Values.Text = resources.GetString("_BCancelar1.Values.Text");
			this._BCancelar1.Click += new EventHandler(this._BCancelar_Click);
			// 
			// _BAceptar1
			// 
			resources.ApplyResources(this._BAceptar1, "_BAceptar1");
			this._BAceptar1.Name = "_BAceptar1";
			this._BAceptar1.Values.Text = resources.GetString("_BAceptar1.Values.Text");
			this._BAceptar1.Click += new EventHandler(this._BAceptar_Click);
			// 
			// pgGridRecursos
			// 
			this.pgGridRecursos.AllowUserToAddRows = false;
			this.pgGridRecursos.AllowUserToDeleteRows = false;
			this.pgGridRecursos.AllowUserToResizeRows = false;
			this.pgGridRecursos.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.pgGridRecursos.ColumnHeadersVisible = false;
			this.pgGridRecursos.Columns.AddRange(new DataGridViewColumn[] {
			this.Seleccionado,
			this.ImagenRecurso,
			this.Info,
			this.Zona,
			this.ID_Recurso});
			resources.ApplyResources(this.pgGridRecursos, "pgGridRecursos");
			this.pgGridRecursos.GridStyles.Style = DataGridViewStyle.Custom1;
			this.pgGridRecursos.GridStyles.StyleBackground = (PaletteBackStyle)47;
			this.pgGridRecursos.GridStyles.StyleColumn = GridStyle.Custom1;
			this.pgGridRecursos.GridStyles.StyleDataCells = GridStyle.Custom1;
			this.pgGridRecursos.GridStyles.StyleRow = GridStyle.Custom1;
			this.pgGridRecursos.MultiSelect = false;
			this.pgGridRecursos.Name = "pgGridRecursos";
			this.pgGridRecursos.ReadOnly = true;
			this.pgGridRecursos.RowHeadersVisible = false;
			this.pgGridRecursos.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.pgGridRecursos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.pgGridRecursos.SuspenderRepintado = false;
			this.pgGridRecursos.CellMouseClick += new DataGridViewCellMouseEventHandler(this.PGGridRecursos_CellMouseClick);
			// 
			// Seleccionado
			// 
			resources.ApplyResources(this.Seleccionado, "Seleccionado");
			this.Seleccionado.Name = "Seleccionado";
			this.Seleccionado.ReadOnly = true;
			// 
			// ImagenRecurso
			// 
			resources.ApplyResources(this.ImagenRecurso, "ImagenRecurso");
			this.ImagenRecurso.Name = "ImagenRecurso";
			this.ImagenRecurso.ReadOnly = true;
			// 
			// Info
			// 
			this.Info.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			resources.ApplyResources(this.Info, "Info");
			this.Info.Name = "Info";
			this.Info.ReadOnly = true;
			// 
			// Zona
			// 
			resources.ApplyResources(this.Zona, "Zona");
			this.Zona.Name = "Zona";
			this.Zona.ReadOnly = true;
			// 
			// ID_Recurso
			// 
			resources.ApplyResources(this.ID_Recurso, "ID_Recurso");
			this.ID_Recurso.Name = "ID_Recurso";
			this.ID_Recurso.ReadOnly = true;
			// 
			// timer1
			// 
			this.timer1.Tick += new EventHandler(this.Timer1_Tick);
			// 
			// kryptonPanel1
			// 
			this.kryptonPanel1.Controls.Add(this._BCancelar);
			this.kryptonPanel1.Controls.Add(this._BAceptar);
			resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
			this.kryptonPanel1.Name = "kryptonPanel1";
			this.kryptonPanel1.PanelBackStyle = (PaletteBackStyle)7;
			// 
			// _BCancelar
			// 
			resources.ApplyResources(this._BCancelar, "_BCancelar");
			this._BCancelar.DialogResult = DialogResult.Cancel;
			this._BCancelar.Name = "_BCancelar";
			this._BCancelar.Values.Text = resources.GetString("_BCancelar.Values.Text");
			this._BCancelar.Click += new EventHandler(this._BCancelar_Click);
			// 
			// _BAceptar
			// 
			resources.ApplyResources(this._BAceptar, "_BAceptar");
			this._BAceptar.Name = "_BAceptar";
			this._BAceptar.Values.Text = resources.GetString("_BAceptar.Values.Text");
			this._BAceptar.Click += new EventHandler(this._BAceptar_Click);
			// 
			// FSeleccion_Accesos
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
			pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana1.NumPanel = 0;
			pgCategoriaVentana1.Panel = this.PanelCategoria1;
			pgCategoriaVentana1.SoloLectura = false;
			pgCategoriaVentana1.Visible = true;
			resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
			pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana2.NumPanel = 1;
			pgCategoriaVentana2.Panel = this.PanelCategoria2;
			pgCategoriaVentana2.SoloLectura = false;
			pgCategoriaVentana2.Visible = true;
			this.Categorias.Add(pgCategoriaVentana1);
			this.Categorias.Add(pgCategoriaVentana2);
			this.Controls.Add(this.kryptonPanel1);
			this.Name = "FSeleccion_Accesos";
			this.Load += new EventHandler(this.FSeleccion_Accesos_Load);
			this.Shown += new EventHandler(this.FSeleccion_Accesos_Shown);
			this.Controls.SetChildIndex(this._PanelFondo, 0);
			this.Controls.SetChildIndex(this.kryptonPanel1, 0);
			((ISupportInitialize)(this.PanelCategoria1)).EndInit();
			this.PanelCategoria1.ResumeLayout(false);
			((ISupportInitialize)(this.PanelCategoria2)).EndInit();
			this.PanelCategoria2.ResumeLayout(false);
			((ISupportInitialize)(this.PanelCategoria3)).EndInit();
			((ISupportInitialize)(this.PanelCategoria4)).EndInit();
			((ISupportInitialize)(this.PanelCategoria5)).EndInit();
			((ISupportInitialize)(this.PanelCategoria6)).EndInit();
			((ISupportInitialize)(this.PanelCategoria7)).EndInit();
			((ISupportInitialize)(this.PanelCategoria8)).EndInit();
			((ISupportInitialize)(this.PanelCategoria9)).EndInit();
			((ISupportInitialize)(this.PanelCategoria10)).EndInit();
			((ISupportInitialize)(this.PanelCategoria11)).EndInit();
			((ISupportInitialize)(this.PanelCategoria12)).EndInit();
			((ISupportInitialize)(this.PanelCategoria13)).EndInit();
			((ISupportInitialize)(this.PanelCategoria14)).EndInit();
			((ISupportInitialize)(this.PanelCategoria15)).EndInit();
			((ISupportInitialize)(this.PanelCategoria16)).EndInit();
			((ISupportInitialize)(this.PanelCategoria17)).EndInit();
			((ISupportInitialize)(this.PanelCategoria18)).EndInit();
			((ISupportInitialize)(this.PanelCategoria19)).EndInit();
			((ISupportInitialize)(this.PanelCategoria20)).EndInit();
			((ISupportInitialize)(this._PanelFondo)).EndInit();
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
			this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
			this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
			this.kryptonSplitContainer1.ResumeLayout(false);
			((ISupportInitialize)(this._HArbolZonas.Panel)).EndInit();
			this._HArbolZonas.Panel.ResumeLayout(false);
			((ISupportInitialize)(this._HArbolZonas)).EndInit();
			this._HArbolZonas.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
			this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
			this.kryptonHeaderGroup1.ResumeLayout(false);
			((ISupportInitialize)(this.pgGridAccesos)).EndInit();
			this.cMenuAccesos.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonHeaderGroup2.Panel)).EndInit();
			this.kryptonHeaderGroup2.Panel.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonHeaderGroup2)).EndInit();
			this.kryptonHeaderGroup2.ResumeLayout(false);
			((ISupportInitialize)(this.kryptonPanel2)).EndInit();
			this.kryptonPanel2.ResumeLayout(false);
			((ISupportInitialize)(this.pgGridRecursos)).EndInit();
			((ISupportInitialize)(this.kryptonPanel1)).EndInit();
			this.kryptonPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
