/*
 * Lets the user manage entry posts, the readers linked to each post, and one module setting for
 * adding readers. Cargar opens a single data context, kept in _DC, and fills three grids: posts,
 * readers of the selected post, and unassigned readers. Clicking a post rebuilds the assigned
 * list, and the new, edit and delete handlers queue inserts and deletes on _DC. Guardar writes
 * those queued changes and the setting, so Cargar must run before any handler or
 * HayDatosModificados.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using System.ComponentModel;
using System.Collections.Generic;
using BD;
using PAComun;
using PAComun.Clases.ModuloGestionVisitas;
using Modulo_GestionVisitas.Properties;
using R = Modulo_GestionVisitas.Properties.Resources;

namespace Modulo_GestionVisitas.Apartado_Configuracion
{
    public partial class FConfiguracion : PGVentanaConfiguracion, PGIFormularioConfiguracion
	{
		/// <summary>
		/// Context opened by Cargar and shared by every handler and by Guardar until the form is
		/// reloaded.
		/// </summary>
		private BDDataContext _DC;
		private BindingList<VIS_PuestoEntrada> puestos;
		/// <summary>
		/// Every reader row built by Cargar; the two binding lists below hold subsets of these same
		/// row objects.
		/// </summary>
		private List<REC_LectoresRow> lectores;
		private BindingList<REC_LectoresRow> lectoresAsignados;
		private BindingList<REC_LectoresRow> lectoresSinAsignar;
		/// <summary>
		/// Post used by the edit and delete handlers; each row was built with a reference to this
		/// form.
		/// </summary>
		public VIS_PuestoEntrada PuestoSeleccionado = null;
		public FConfiguracion()
		{
			// When this flag is false the designer controls are never created.
			if (!PGVentana.InicializarComponentes)
				return;
			InitializeComponent();
		}
		private void GetConfigModulo(BDDataContext dc)
		{
			// First throws if no module row with that ID exists; a null stored configuration falls
			// back to a default object.
			var c = (Configuracion_ModuloVisitas)dc.PGT_Modulos.First(x => x.ID == 14000).LeerConfiguracion();
			if (c == null) c = new Configuracion_ModuloVisitas();
			_GCConfiguracion["AnadirLectores"].Valor = c.AnadirLectoresInOut;
		}
		private void SetConfigModulo(BDDataContext dc)
		{
			var m = dc.PGT_Modulos.First(x => x.ID == 14000);
			var c = (Configuracion_ModuloVisitas)m.LeerConfiguracion();
			if (c == null) c = new Configuracion_ModuloVisitas();

			// Unboxing cast, so the checkbox value must hold a bool.
			c.AnadirLectoresInOut = (bool)_GCConfiguracion["AnadirLectores"].Valor;

			m.EscribirConfiguracion(c);

			// Commits every pending change on the context passed in, not only the configuration.
			dc.SubmitChanges();
		}
		#region IFormularioConfiguracion
		/// <summary>
        /// Indica si en el formulario hay datos que todavía no se ha
		/// guardado en [_DC]
		/// </summary>
		public bool HayDatosModificados()
		{
			// Throws if Cargar has not yet created _DC.
			return _DC.GetChangeSet().Deletes.Count != 0 ||
				   _DC.GetChangeSet().Inserts.Count != 0 ||
				   _DC.GetChangeSet().Updates.Count != 0;
		}
		/// <summary>
		/// Carga la configuración del módulo en los controles
		/// </summary>
		public void EscribirDatosEnControles()
		{
			// A short-lived context is used here, so only the checkbox is refreshed; the grids
			// come from Cargar's context.
			using (var dc = new BDDataContext())
			{
				GetConfigModulo(dc);
			}
		}

		/// <summary>
		/// The checkbox is read directly in SetConfigModulo, so nothing is copied here.
		/// </summary>
		public void LeerDatosDeControles()
		{
		}

		
		/// <summary>
		/// Indica si todos los datos del formulario son correctos
		/// </summary>		
		public bool ValidarControles()
		{
			// MAC checks are made in the post editor instead.
			return true;
		}
		#endregion
		/// <summary>
		/// Returns the reader's existing link, or creates one with post ID -1 and adds it to the
		/// list so a second lookup returns the same object; the new link is not queued for insert.
		/// </summary>
		VIS_PuestoEntrada_Lector GetEnlaceLector(List<VIS_PuestoEntrada_Lector> enlaces, int IDLector)
		{
			var e = enlaces.FirstOrDefault(x => x.IDLector == IDLector);
			if (e == null)
			{
				e = new VIS_PuestoEntrada_Lector() { IDLector = IDLector, IDPuestoEntrada = -1 };
				enlaces.Add(e);
			}

			return e;
		}
        public void Cargar()
        {
			ContenedorCliente.ComenzarProgresoAccion(R.Apartado_Garitas_CargandoLectores);

            try
            {
				_DC = new BDDataContext();
				_DC.LoadOptions = new DataLoadOptions();
				var enlaces = _DC.VIS_PuestoEntrada_Lectors.ToList();

				ContenedorCliente.ActualizarProgresoAccion(25);

				// Resource IDs that have an access-zone link; a repeated ID only affects the
				// Contains filter, not the row count.
				var idsLectoresAcceso = (from a in _DC.ACC_Lector_ZonasAccesos select a.IDRecurso).ToList();

				ContenedorCliente.ActualizarProgresoAccion(50);


				// One row per resource whose ID is in that list, each paired with its link.
				lectores = (from l in (from r in _DC.REC_Recursos where idsLectoresAcceso.Contains(r.ID) select r)
							 select new REC_LectoresRow(this, GetEnlaceLector(enlaces, l.ID))
							 {
								 NSerie = l.NSerie,
								 Nombre = l.Nombre,
								 Descripción = l.Descripcion
							 }).ToList();

				ContenedorCliente.ActualizarProgresoAccion(75);

				// Stays empty until a post is clicked.
				lectoresAsignados = new BindingList<REC_LectoresRow>();
				lectoresSinAsignar = new BindingList<REC_LectoresRow>(lectores.Where(l => !l.IsAssigned()).ToList());

				var dataSourceLectoresAsignados = new BindingSource() { DataSource = lectoresAsignados };
				GridLectores.DataSource = dataSourceLectoresAsignados;
				GridLectores.ReadOnly = true;
				// The third column takes the remaining width; this depends on the column order
				// generated from the row type.
				GridLectores.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				var dataSourceLectoresSinAsignar = new BindingSource() { DataSource = lectoresSinAsignar };
				GridLectoresSinAsignar.DataSource = dataSourceLectoresSinAsignar;
				GridLectoresSinAsignar.ReadOnly = true;
				GridLectoresSinAsignar.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				ContenedorCliente.ActualizarProgresoAccion(85);

				puestos = new BindingList<VIS_PuestoEntrada>( _DC.VIS_PuestoEntradas.ToList());
				var dataSourcePuestos = new BindingSource() { DataSource = puestos };
				GridPuestos.DataSource = dataSourcePuestos;
				GridPuestos.AutoSize = true;
				GridPuestos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
				GridPuestos.ReadOnly = true;
				GridPuestos.AllowUserToAddRows = false;
				GridPuestos.Columns[0].ReadOnly = true;
				// The first post column is hidden.
				GridPuestos.Columns[0].Visible = false;
				GridPuestos.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				GridPuestos.ClearSelection();
				GridLectores.ClearSelection();
			}
            catch (Exception ex)
            {
				// Any failure is only shown; fields assigned before it keep their values.
				PGMessageBox.Avisar(ex.Message, R.Apartado_Garitas_Error);
            }

			// Ends the progress display after success or failure alike.
			ContenedorCliente.FinalizarProgresoAccion(); 
        }
		public void Guardar()
		{
			try
			{
				// Only changed rows linked to a positive post ID are considered, and NeedInsert
				// decides whether their link is queued as new.
				foreach (var l in lectores)
					if(l.Changed && l.lector.IDPuestoEntrada>0)
					{
						if (l.lector.IDPuestoEntrada < 0)
							l.lector.IDPuestoEntrada = 0;

						if (l.NeedInsert)
							_DC.VIS_PuestoEntrada_Lectors.InsertOnSubmit(l.lector);

					}

				// SetConfigModulo calls SubmitChanges on this same context, so the queued link and
				// post changes are written together with the setting.
				SetConfigModulo(_DC);

				_DC.SubmitChanges();
			}
			catch (Exception)
			{
				// Exception details are dropped, and the unsaved changes stay pending in _DC.
				PGMessageBox.Avisar(Properties.Resources.FConfiguracion_ErrorActualizandoLaInformacionEnLaBaseDeDatosC_Etc);
			}
		}

		void PGNucleo.PGIFormularioConfiguracion.CargarTrasDescartarCambiosOActualizar()
		{
		}
		public void Validar()
		{
		}
		private void GridLectores_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			
		}

		private void pgControlPanelGestion1_BotonNuevoPulsado(object sender)
		{
			// A new post has no readers, so the assigned grid is emptied.
			lectoresAsignados.Clear();
			// The new post is queued for insert at once and then opened in the editor. Cancelling
			// that dialog takes it out again.
			var newPuesto = new VIS_PuestoEntrada() { MAC = FGarita.GetMAC() };
			_DC.VIS_PuestoEntradas.InsertOnSubmit(newPuesto);
			// Added to the grid list and selected so the edit handler below works on it.
			puestos.Add(newPuesto);
			GridPuestos.Update();
			PuestoSeleccionado = newPuesto;

			pgControlPanelGestion1_BotonEditarPulsado(null);
		}

		private void pgControlPanelGestion1_BotonEliminarPulsado(object sender)
		{
			if (PuestoSeleccionado == null) return;

			lectoresAsignados.Clear();
			foreach (var l in lectores)
			{
				// When the reader was linked to this post, its link is queued for delete and
				// replaced by an unlinked one, and the reader moves to the unassigned list.
				if (l.RemovePuesto(PuestoSeleccionado))
				{
					_DC.VIS_PuestoEntrada_Lectors.DeleteOnSubmit(l.lector);
					l.lector= new VIS_PuestoEntrada_Lector() {IDLector = l.lector.IDLector,IDPuestoEntrada=-1 };
					lectoresSinAsignar.Add(l);
				}

				l.UpdateSeleccionado();
			}

			// The post leaves both the context and the grid, and the selection is cleared so no
			// handler uses it again.
			_DC.VIS_PuestoEntradas.DeleteOnSubmit(PuestoSeleccionado);
			puestos.Remove(PuestoSeleccionado);
			PuestoSeleccionado = null; 

			GridPuestos.ClearSelection();

			GridLectores.Refresh();
			GridLectores.Update();

			GridLectoresSinAsignar.Refresh();
			GridLectoresSinAsignar.Update();
		}

		private void GridPuestos_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header clicks give row index -1.
			if(e.RowIndex<0) return;

			// The cast gives null if the row is not bound to a post.
			PuestoSeleccionado = (GridPuestos.Rows[e.RowIndex].DataBoundItem as VIS_PuestoEntrada);

			lectoresAsignados.Clear();
			// Rebuilds the assigned list from every row whose Seleccionado flag is set after
			// refreshing it.
			foreach (var l in lectores)
			{
				l.UpdateSeleccionado(); 
				if (l.Seleccionado)
				{
					lectoresAsignados.Add(l);
				}
			}

			GridLectores.Refresh();
			GridLectores.Update();

			GridLectores.ClearSelection();
		}
		private void GridPuestos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Selects the row first so the editor opens on that post.
			GridPuestos_CellClick(sender, e);
			pgControlPanelGestion1_BotonEditarPulsado(null);
		}

        private void pgControlPanelGestion1_BotonEditarPulsado(object sender)
        {
			if (PuestoSeleccionado == null) return;

			var ventana = new VEditarPuestoEntrada() { Nombre = PuestoSeleccionado.Nombre, MAC = PuestoSeleccionado.MAC};
			// The dialog gets LectorItem copies, so its edits leave the rows untouched until
			// accepted.
			ventana.SetListas(
				lectoresAsignados.Select(l => new LectorItem() { IDLector = l.lector.IDLector, NSerie = l.NSerie,Nombre=l.Nombre,Descripción=l.Descripción }).ToList(),
				lectoresSinAsignar.Select(l => new LectorItem() { IDLector = l.lector.IDLector, NSerie = l.NSerie,Nombre=l.Nombre,Descripción= l.Descripción }).ToList());
			ventana.EscribirDatosEnControles();

				var dg = new PGDialogoModal();
				dg.CancelButton = null;

				bool rechazado = false;
				// The dialog is shown again until the values pass both checks or the user cancels.
				// rechazado is true when the values are rejected.
				do
				{
				if(dg.Mostrar(R.Apartado_Garitas_Informacion,"",ventana))
				{
					ventana.LeerDatosDeControles();

					// Rejects a MAC already used by any other post.
					rechazado = puestos.FirstOrDefault(p => p != PuestoSeleccionado && p.MAC == ventana.MAC) != null;

					if (rechazado) PGMessageBox.Avisar(R.YaExisteUnPuestoConEsaMAC);
					else
					{
						// Letters compare by code, so G to Z and every lowercase letter, a to f
						// included, are above 'F': "0A1B" passes, "0a1b" and "0G" are rejected.
						foreach (char c in ventana.MAC)
							if (char.IsLetter(c) && c > 'F')
							{
								rechazado = true;
								break;
							}

						if (rechazado) PGMessageBox.Avisar(R.LaMACIntroducidaNoEsvalida);
						else
						{
							PuestoSeleccionado.Nombre = ventana.Nombre;
							PuestoSeleccionado.MAC = ventana.MAC;

							lectoresAsignados.Clear();
							// Each reader left in the assigned list is linked to this post and its
							// link is added to the post's collection.
							foreach (var lectorItem in ventana.ListaLectoresAsignados)
							{
								// IDs come from rows passed in, so First finds a match.
								var l = lectores.First(x => x.lector.IDLector == lectorItem.IDLector);
								l.SetPuesto(PuestoSeleccionado);
								l.UpdateSeleccionado();
								PuestoSeleccionado.VIS_PuestoEntrada_Lectors.Add(l.lector);
								lectoresAsignados.Add(l);
							}

							lectoresSinAsignar.Clear();
							foreach (var lectorItem in ventana.ListaLectoresSinAsignar)
							{
								var l = lectores.First(x => x.lector.IDLector == lectorItem.IDLector);

								if(l.RemovePuesto(PuestoSeleccionado))
								{
									// DeleteOnSubmit throws for a link the context does not track;
									// that failure is ignored and the link is still replaced.
									try
									{
										_DC.VIS_PuestoEntrada_Lectors.DeleteOnSubmit(l.lector);
									}
									catch
									{ }

									l.lector = new VIS_PuestoEntrada_Lector() { IDLector = l.lector.IDLector, IDPuestoEntrada = -1 };
								}

								l.UpdateSeleccionado();
								lectoresSinAsignar.Add(l);
							}
						}
					}
				}
				else
				{
					// A new post (not saved yet, so with no ID) is removed, as Eliminar does, when its
					// editor is cancelled.
					if (PuestoSeleccionado.ID == 0)
						pgControlPanelGestion1_BotonEliminarPulsado(null);
					// Cancelling leaves the loop whether or not the values had been rejected.
					rechazado = false;
					break;
				}
			} while (rechazado);

			dg.Dispose();



			// Afterwards nothing is selected and the assigned grid is empty until a post is
			// clicked again.
			GridPuestos.ClearSelection();
			lectoresAsignados.Clear();
		}
	}
}
