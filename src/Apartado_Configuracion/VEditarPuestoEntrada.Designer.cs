namespace Modulo_GestionVisitas.Apartado_Configuracion
{
    partial class VEditarPuestoEntrada
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VEditarPuestoEntrada));
            this.tbNombre = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMAC = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pgControlPanelGestion2 = new PGNucleo.PGControlPanelGestion();
            this.GridLectores = new PGNucleo.Controles.PGDataGridEnPanel();
            this.pgControlPanelGestion1 = new PGNucleo.PGControlPanelGestion();
            this.GridLectoresSinAsignar = new PGNucleo.Controles.PGDataGridEnPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BotonQuitar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.BotonAsignar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.pgControlPanelGestion2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridLectores)).BeginInit();
            this.pgControlPanelGestion1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridLectoresSinAsignar)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbNombre
            // 
            resources.ApplyResources(this.tbNombre, "tbNombre");
            this.tbNombre.Name = "tbNombre";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbMAC
            // 
            resources.ApplyResources(this.tbMAC, "tbMAC");
            this.tbMAC.Name = "tbMAC";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbNombre);
            this.panel1.Controls.Add(this.tbMAC);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pgControlPanelGestion2);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.pgControlPanelGestion1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // pgControlPanelGestion2
            // 
            this.pgControlPanelGestion2.BackColor = System.Drawing.Color.Transparent;
            this.pgControlPanelGestion2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pgControlPanelGestion2.BotonBajarEnabled = false;
            resources.ApplyResources(this.pgControlPanelGestion2, "pgControlPanelGestion2");
            this.pgControlPanelGestion2.BotonBajarVisible = false;
            this.pgControlPanelGestion2.BotonEditarEnabled = false;
            this.pgControlPanelGestion2.BotonEditarVisible = false;
            this.pgControlPanelGestion2.BotonEliminarEnabled = false;
            this.pgControlPanelGestion2.BotonEliminarVisible = false;
            this.pgControlPanelGestion2.BotonExtra1Enabled = true;
            this.pgControlPanelGestion2.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion2.BotonExtra1Imagen")));
            this.pgControlPanelGestion2.BotonExtra1Visible = false;
            this.pgControlPanelGestion2.BotonExtra2Enabled = true;
            this.pgControlPanelGestion2.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion2.BotonExtra2Imagen")));
            this.pgControlPanelGestion2.BotonExtra2Visible = false;
            this.pgControlPanelGestion2.BotonNuevoEnabled = true;
            this.pgControlPanelGestion2.BotonNuevoVisible = false;
            this.pgControlPanelGestion2.BotonSubirEnabled = false;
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
            this.GridLectores.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Sheet;
            this.GridLectores.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            this.GridLectores.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectores.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectores.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectores.MultiSelect = false;
            this.GridLectores.Name = "GridLectores";
            this.GridLectores.ReadOnly = true;
            this.GridLectores.RowHeadersVisible = false;
            this.GridLectores.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.GridLectores.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridLectores.SuspenderRepintado = false;
            // 
            // pgControlPanelGestion1
            // 
            this.pgControlPanelGestion1.BackColor = System.Drawing.Color.Transparent;
            this.pgControlPanelGestion1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pgControlPanelGestion1.BotonBajarEnabled = false;
            resources.ApplyResources(this.pgControlPanelGestion1, "pgControlPanelGestion1");
            this.pgControlPanelGestion1.BotonBajarVisible = false;
            this.pgControlPanelGestion1.BotonEditarEnabled = false;
            this.pgControlPanelGestion1.BotonEditarVisible = false;
            this.pgControlPanelGestion1.BotonEliminarEnabled = false;
            this.pgControlPanelGestion1.BotonEliminarVisible = false;
            this.pgControlPanelGestion1.BotonExtra1Enabled = true;
            this.pgControlPanelGestion1.BotonExtra1Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion1.BotonExtra1Imagen")));
            this.pgControlPanelGestion1.BotonExtra1Visible = false;
            this.pgControlPanelGestion1.BotonExtra2Enabled = true;
            this.pgControlPanelGestion1.BotonExtra2Imagen = ((System.Drawing.Image)(resources.GetObject("pgControlPanelGestion1.BotonExtra2Imagen")));
            this.pgControlPanelGestion1.BotonExtra2Visible = false;
            this.pgControlPanelGestion1.BotonNuevoEnabled = true;
            this.pgControlPanelGestion1.BotonNuevoVisible = false;
            this.pgControlPanelGestion1.BotonSubirEnabled = false;
            this.pgControlPanelGestion1.BotonSubirVisible = false;
            this.pgControlPanelGestion1.Controls.Add(this.GridLectoresSinAsignar);
            this.pgControlPanelGestion1.Imagen = null;
            this.pgControlPanelGestion1.Name = "pgControlPanelGestion1";
            this.pgControlPanelGestion1.SoloLectura = false;
            // 
            // GridLectoresSinAsignar
            // 
            this.GridLectoresSinAsignar.AllowUserToAddRows = false;
            this.GridLectoresSinAsignar.AllowUserToDeleteRows = false;
            this.GridLectoresSinAsignar.AllowUserToResizeRows = false;
            this.GridLectoresSinAsignar.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            resources.ApplyResources(this.GridLectoresSinAsignar, "GridLectoresSinAsignar");
            this.GridLectoresSinAsignar.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Sheet;
            this.GridLectoresSinAsignar.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundList;
            this.GridLectoresSinAsignar.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectoresSinAsignar.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectoresSinAsignar.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Sheet;
            this.GridLectoresSinAsignar.MultiSelect = false;
            this.GridLectoresSinAsignar.Name = "GridLectoresSinAsignar";
            this.GridLectoresSinAsignar.ReadOnly = true;
            this.GridLectoresSinAsignar.RowHeadersVisible = false;
            this.GridLectoresSinAsignar.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.GridLectoresSinAsignar.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridLectoresSinAsignar.SuspenderRepintado = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.BotonQuitar);
            this.panel2.Controls.Add(this.BotonAsignar);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // BotonQuitar
            // 
            resources.ApplyResources(this.BotonQuitar, "BotonQuitar");
            this.BotonQuitar.Name = "BotonQuitar";
            this.BotonQuitar.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.BotonQuitar.Tag = "";
            this.BotonQuitar.Values.Text = resources.GetString("BotonQuitar.Values.Text");
            this.BotonQuitar.Click += new System.EventHandler(this.BotonQuitar_Click);
            // 
            // BotonAsignar
            // 
            resources.ApplyResources(this.BotonAsignar, "BotonAsignar");
            this.BotonAsignar.Name = "BotonAsignar";
            this.BotonAsignar.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Webdings", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.BotonAsignar.Values.Text = resources.GetString("BotonAsignar.Values.Text");
            this.BotonAsignar.Click += new System.EventHandler(this.BotonAsignar_Click);
            // 
            // VEditarPuestoEntrada
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Name = "VEditarPuestoEntrada";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.pgControlPanelGestion2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridLectores)).EndInit();
            this.pgControlPanelGestion1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridLectoresSinAsignar)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox tbNombre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbMAC;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private PGNucleo.PGControlPanelGestion pgControlPanelGestion2;
        private PGNucleo.Controles.PGDataGridEnPanel GridLectores;
        private PGNucleo.PGControlPanelGestion pgControlPanelGestion1;
        private PGNucleo.Controles.PGDataGridEnPanel GridLectoresSinAsignar;
        private System.Windows.Forms.Panel panel2;
        private ComponentFactory.Krypton.Toolkit.KryptonButton BotonQuitar;
        private ComponentFactory.Krypton.Toolkit.KryptonButton BotonAsignar;
    }
}
