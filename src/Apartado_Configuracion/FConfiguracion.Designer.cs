namespace Modulo_GestionVisitas.Apartado_Configuracion
{
	partial class FConfiguracion
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfiguracion));
			PGNucleo.GestorClase.CampoCheck campoCheck1 = new PGNucleo.GestorClase.CampoCheck();
			PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
			PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGNucleo.PGVentana.PGCategoriaVentana();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.pgControlPanelGestion1 = new PGNucleo.PGControlPanelGestion();
			this.GridPuestos = new PGNucleo.Controles.PGDataGridEnPanel();
			this.pgControlPanelGestion2 = new PGNucleo.PGControlPanelGestion();
			this.GridLectores = new PGNucleo.Controles.PGDataGridEnPanel();
			this.pgControlPanelGestion3 = new PGNucleo.PGControlPanelGestion();
			this.GridLectoresSinAsignar = new PGNucleo.Controles.PGDataGridEnPanel();
			this._GCConfiguracion = new PGNucleo.GestorClase();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).BeginInit();
			this.PanelCategoria1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).BeginInit();
			this.PanelCategoria2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.pgControlPanelGestion1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridPuestos)).BeginInit();
			this.pgControlPanelGestion2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridLectores)).BeginInit();
			this.pgControlPanelGestion3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridLectoresSinAsignar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._GCConfiguracion)).BeginInit();
			this.SuspendLayout();
			// 
			// PanelCategoria1
			// 
			this.PanelCategoria1.Controls.Add(this.splitContainer1);
			// 
			// PanelCategoria2
			// 
			this.PanelCategoria2.Controls.Add(this._GCConfiguracion);
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.pgControlPanelGestion3);
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			// 
			// splitContainer2
			// 
			resources.ApplyResources(this.splitContainer2, "splitContainer2");
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.pgControlPanelGestion1);
			resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.pgControlPanelGestion2);
			resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
			// 
			// pgControlPanelGestion1
			// 
			this.pgControlPanelGestion1.BackColor = System.Drawing.Color.Transparent;
			this.pgControlPanelGestion1.BotonBajarEnabled = true;
			resources.ApplyResources(this.pgControlPanelGestion1, "pgControlPanelGestion1");
			this.pgControlPanelGestion1.BotonBajarVisible = false;
			this.pgControlPanelGestion1.BotonEditarEnabled = true;
			this.pgControlPanelGestion1.BotonEditarVisible = true;
			this.pgControlPanelGestion1.BotonEliminarEnabled = true;
			this.pgControlPanelGestion1.BotonEliminarVisible = true;
			this.pgControlPanelGestion1.BotonExtra1Enabled = true;
			this.pgControlPanelGestion1.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion1.BotonExtra1Imagen")));
			this.pgControlPanelGestion1.BotonExtra1Visible = false;
			this.pgControlPanelGestion1.BotonExtra2Enabled = true;
			this.pgControlPanelGestion1.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion1.BotonExtra2Imagen")));
			this.pgControlPanelGestion1.BotonExtra2Visible = false;
			this.pgControlPanelGestion1.BotonNuevoEnabled = true;
			this.pgControlPanelGestion1.BotonNuevoVisible = true;
			this.pgControlPanelGestion1.BotonSubirEnabled = true;
			this.pgControlPanelGestion1.BotonSubirVisible = false;
			this.pgControlPanelGestion1.Controls.Add(this.GridPuestos);
			this.pgControlPanelGestion1.Imagen = null;
			this.pgControlPanelGestion1.Name = "pgControlPanelGestion1";
			this.pgControlPanelGestion1.SoloLectura = false;
			this.ToolTipVentana.SetTitulo(this.pgControlPanelGestion1, resources.GetString("pgControlPanelGestion1.Titulo"));
			this.pgControlPanelGestion1.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this.pgControlPanelGestion1_BotonNuevoPulsado);
			this.pgControlPanelGestion1.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this.pgControlPanelGestion1_BotonEliminarPulsado);
			this.pgControlPanelGestion1.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(this.pgControlPanelGestion1_BotonEditarPulsado);
			// 
			// GridPuestos
			// 
			this.GridPuestos.AllowUserToAddRows = false;
			this.GridPuestos.AllowUserToDeleteRows = false;
			this.GridPuestos.AllowUserToResizeRows = false;
			this.GridPuestos.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			resources.ApplyResources(this.GridPuestos, "GridPuestos");
			this.GridPuestos.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
			this.GridPuestos.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
			this.GridPuestos.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridPuestos.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridPuestos.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridPuestos.MultiSelect = false;
			this.GridPuestos.Name = "GridPuestos";
			this.GridPuestos.ReadOnly = true;
			this.GridPuestos.RowHeadersVisible = false;
			this.GridPuestos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.GridPuestos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridPuestos.SuspenderRepintado = false;
			this.GridPuestos.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridPuestos_CellClick);
			this.GridPuestos.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridPuestos_CellDoubleClick);
			// 
			// pgControlPanelGestion2
			// 
			resources.ApplyResources(this.pgControlPanelGestion2, "pgControlPanelGestion2");
			this.pgControlPanelGestion2.BackColor = System.Drawing.Color.Transparent;
			this.pgControlPanelGestion2.BotonBajarEnabled = true;
			this.pgControlPanelGestion2.BotonBajarVisible = false;
			this.pgControlPanelGestion2.BotonEditarEnabled = true;
			this.pgControlPanelGestion2.BotonEditarVisible = false;
			this.pgControlPanelGestion2.BotonEliminarEnabled = true;
			this.pgControlPanelGestion2.BotonEliminarVisible = false;
			this.pgControlPanelGestion2.BotonExtra1Enabled = true;
			this.pgControlPanelGestion2.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion2.BotonExtra1Imagen")));
			this.pgControlPanelGestion2.BotonExtra1Visible = false;
			this.pgControlPanelGestion2.BotonExtra2Enabled = true;
			this.pgControlPanelGestion2.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion2.BotonExtra2Imagen")));
			this.pgControlPanelGestion2.BotonExtra2Visible = false;
			this.pgControlPanelGestion2.BotonNuevoEnabled = true;
			this.pgControlPanelGestion2.BotonNuevoVisible = false;
			this.pgControlPanelGestion2.BotonSubirEnabled = true;
			this.pgControlPanelGestion2.BotonSubirVisible = false;
			this.pgControlPanelGestion2.Controls.Add(this.GridLectores);
			this.pgControlPanelGestion2.Imagen = null;
			this.pgControlPanelGestion2.Name = "pgControlPanelGestion2";
			this.pgControlPanelGestion2.SoloLectura = false;
			// 
			// GridLectores
			// 
			this.GridLectores.AllowUserToAddRows = false;
			this.GridLectores.AllowUserToDeleteRows = false;
			this.GridLectores.AllowUserToResizeRows = false;
			this.GridLectores.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			resources.ApplyResources(this.GridLectores, "GridLectores");
			this.GridLectores.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
			this.GridLectores.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
			this.GridLectores.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectores.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectores.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectores.MultiSelect = false;
			this.GridLectores.Name = "GridLectores";
			this.GridLectores.ReadOnly = true;
			this.GridLectores.RowHeadersVisible = false;
			this.GridLectores.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.GridLectores.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridLectores.SuspenderRepintado = false;
			// 
			// pgControlPanelGestion3
			// 
			this.pgControlPanelGestion3.BackColor = System.Drawing.Color.Transparent;
			this.pgControlPanelGestion3.BotonBajarEnabled = true;
			resources.ApplyResources(this.pgControlPanelGestion3, "pgControlPanelGestion3");
			this.pgControlPanelGestion3.BotonBajarVisible = false;
			this.pgControlPanelGestion3.BotonEditarEnabled = true;
			this.pgControlPanelGestion3.BotonEditarVisible = false;
			this.pgControlPanelGestion3.BotonEliminarEnabled = true;
			this.pgControlPanelGestion3.BotonEliminarVisible = false;
			this.pgControlPanelGestion3.BotonExtra1Enabled = true;
			this.pgControlPanelGestion3.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion3.BotonExtra1Imagen")));
			this.pgControlPanelGestion3.BotonExtra1Visible = false;
			this.pgControlPanelGestion3.BotonExtra2Enabled = true;
			this.pgControlPanelGestion3.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion3.BotonExtra2Imagen")));
			this.pgControlPanelGestion3.BotonExtra2Visible = false;
			this.pgControlPanelGestion3.BotonNuevoEnabled = true;
			this.pgControlPanelGestion3.BotonNuevoVisible = false;
			this.pgControlPanelGestion3.BotonSubirEnabled = true;
			this.pgControlPanelGestion3.BotonSubirVisible = false;
			this.pgControlPanelGestion3.Controls.Add(this.GridLectoresSinAsignar);
			this.pgControlPanelGestion3.Imagen = null;
			this.pgControlPanelGestion3.Name = "pgControlPanelGestion3";
			this.pgControlPanelGestion3.SoloLectura = false;
			// 
			// GridLectoresSinAsignar
			// 
			this.GridLectoresSinAsignar.AllowUserToAddRows = false;
			this.GridLectoresSinAsignar.AllowUserToDeleteRows = false;
			this.GridLectoresSinAsignar.AllowUserToResizeRows = false;
			this.GridLectoresSinAsignar.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			resources.ApplyResources(this.GridLectoresSinAsignar, "GridLectoresSinAsignar");
			this.GridLectoresSinAsignar.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
			this.GridLectoresSinAsignar.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
			this.GridLectoresSinAsignar.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectoresSinAsignar.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectoresSinAsignar.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
			this.GridLectoresSinAsignar.MultiSelect = false;
			this.GridLectoresSinAsignar.Name = "GridLectoresSinAsignar";
			this.GridLectoresSinAsignar.ReadOnly = true;
			this.GridLectoresSinAsignar.RowHeadersVisible = false;
			this.GridLectoresSinAsignar.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.GridLectoresSinAsignar.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.GridLectoresSinAsignar.SuspenderRepintado = false;
			// 
			// _GCConfiguracion
			// 
			resources.ApplyResources(this._GCConfiguracion, "_GCConfiguracion");
			this._GCConfiguracion.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this._GCConfiguracion.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(campoCheck1, "campoCheck1");
			campoCheck1.Nombre = "AnadirLectores";
			campoCheck1.SeparacionVertical = 3;
			campoCheck1.Tag = null;
			campoCheck1.ValorInicial = true;
			this._GCConfiguracion.Configuracion.Add(campoCheck1);
			this._GCConfiguracion.ImagenCabecera = null;
			this._GCConfiguracion.MostrarCabecera = true;
			this._GCConfiguracion.MostrarColumnaChecks = false;
			this._GCConfiguracion.Name = "_GCConfiguracion";
			this._GCConfiguracion.OrigenDatos = null;
			this._GCConfiguracion.SeparacionCabecera = 13;
			this._GCConfiguracion.SeparacionVertical = 3;
			this._GCConfiguracion.SoloLectura = false;
			// 
			// FConfiguracion
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
			pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana1.NumPanel = 1;
			pgCategoriaVentana1.Panel = this.PanelCategoria2;
			pgCategoriaVentana1.SoloLectura = false;
			pgCategoriaVentana1.Visible = true;
			resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
			pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
			pgCategoriaVentana2.NumPanel = 0;
			pgCategoriaVentana2.Panel = this.PanelCategoria1;
			pgCategoriaVentana2.SoloLectura = false;
			pgCategoriaVentana2.Visible = true;
			this.Categorias.Add(pgCategoriaVentana1);
			this.Categorias.Add(pgCategoriaVentana2);
			this.Name = "FConfiguracion";
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria1)).EndInit();
			this.PanelCategoria1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria2)).EndInit();
			this.PanelCategoria2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PanelCategoria20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._PanelFondo)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.pgControlPanelGestion1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridPuestos)).EndInit();
			this.pgControlPanelGestion2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridLectores)).EndInit();
			this.pgControlPanelGestion3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridLectoresSinAsignar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._GCConfiguracion)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private PGNucleo.PGControlPanelGestion pgControlPanelGestion1;
		private PGNucleo.Controles.PGDataGridEnPanel GridPuestos;
		private PGNucleo.PGControlPanelGestion pgControlPanelGestion2;
		private PGNucleo.Controles.PGDataGridEnPanel GridLectores;
		private PGNucleo.PGControlPanelGestion pgControlPanelGestion3;
		private PGNucleo.Controles.PGDataGridEnPanel GridLectoresSinAsignar;
		private PGNucleo.GestorClase _GCConfiguracion;
	}
}
