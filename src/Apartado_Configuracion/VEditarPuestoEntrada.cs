/*
 * Edits an entry post's name and MAC and moves readers between an assigned list in the left grid
 * and an unassigned list in the right grid. Callers set Nombre and MAC, call
 * EscribirDatosEnControles and pass both lists to SetListas. Afterwards they read Nombre, MAC and
 * the two BindingLists. The buttons only move items between those lists in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using BD;
using ComponentFactory.Krypton.Toolkit;

namespace Modulo_GestionVisitas.Apartado_Configuracion
{
	public partial class VEditarPuestoEntrada : Form, PGIFormularioConfiguracion
	{
		public string Nombre { get; set; }
		public string MAC { get; set; }

		public BindingList<LectorItem> ListaLectoresAsignados;
		public BindingList<LectorItem> ListaLectoresSinAsignar;

		public VEditarPuestoEntrada()
		{
			InitializeComponent();
		}

		public void SetListas(IList<LectorItem> lIzquierda, IList<LectorItem> lDerecha)
		{
			if (lIzquierda != null)
			{
				// BindingList wraps the caller's list, so moves here also change lIzquierda, and
				// the BindingSource lets the grid refresh as items move.
				ListaLectoresAsignados = new BindingList<LectorItem>(lIzquierda);
                var srcIzquierda = new BindingSource { DataSource = ListaLectoresAsignados };
				GridLectores.DataSource = srcIzquierda;

				// The generated columns skip IDLector (Browsable false), so index 0 is NSerie, 1
				// is Nombre and 2 is Descripción; Descripción is hidden and Nombre fills the
				// width.
				GridLectores.Columns[2].Visible = false;
				GridLectores.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}

			if (lDerecha != null)
			{
				ListaLectoresSinAsignar = new BindingList<LectorItem>(lDerecha);
                var srcDerecha = new BindingSource { DataSource = ListaLectoresSinAsignar };
				GridLectoresSinAsignar.DataSource = srcDerecha;

				GridLectoresSinAsignar.Columns[2].Visible = false;
				GridLectoresSinAsignar.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
		}

		public void CargarTrasDescartarCambiosOActualizar()
		{
		}

		public void Cargar()
		{
		}

		public void EscribirDatosEnControles()
		{
			tbNombre.Text = Nombre;
			tbMAC.Text = MAC;
		}

		public void LeerDatosDeControles()
		{
			Nombre = tbNombre.Text;
			// Colon, space and hyphen separators are stripped and the text is upper-cased, e.g.
			// "00:1a-2b 3c:4d:5e" becomes "001A2B3C4D5E", which is written back to the box.
			MAC = tbMAC.Text.Replace(":", "").Replace(" ", "").Replace("-", "").ToUpper();
			tbMAC.Text = MAC;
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

		private void BotonAsignar_Click(object sender, EventArgs e)
		{
			// Both lists must already be set by SetListas; the grids are single-select, so at most
			// one reader moves per click.
			if (GridLectoresSinAsignar.SelectedRows.Count <= 0)
				return;

			foreach (var objItem in GridLectoresSinAsignar.SelectedRows)
			{
				var item = ((DataGridViewRow)objItem).DataBoundItem as LectorItem;
				ListaLectoresAsignados.Add(item);
				ListaLectoresSinAsignar.Remove(item);
			}
		}

		private void BotonQuitar_Click(object sender, EventArgs e)
		{
			// Does the reverse of BotonAsignar_Click: the selected assigned reader goes back to
			// the unassigned list.
			if (GridLectores.SelectedRows.Count <= 0)
				return;

			foreach (var objItem in GridLectores.SelectedRows)
			{
				var item = ((DataGridViewRow)objItem).DataBoundItem as LectorItem;
				ListaLectoresAsignados.Remove(item);
				ListaLectoresSinAsignar.Add(item);
			}
		}
	}
}
