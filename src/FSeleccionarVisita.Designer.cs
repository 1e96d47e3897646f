namespace Modulo_GestionVisitas
{
    partial class FSeleccionarVisita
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSeleccionarVisita));
            this._DGVSelec = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_FechaPrevista = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_VisitaA = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Visitantes = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._DGVSelec)).BeginInit();
            this.SuspendLayout();
            // 
            // _DGVSelec
            // 
            this._DGVSelec.AllowUserToAddRows = false;
            this._DGVSelec.AllowUserToDeleteRows = false;
            this._DGVSelec.AllowUserToResizeRows = false;
            this._DGVSelec.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVSelec.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_FechaPrevista,
            this.Col_VisitaA,
            this.Col_Visitantes});
            resources.ApplyResources(this._DGVSelec, "_DGVSelec");
            this._DGVSelec.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVSelec.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            this._DGVSelec.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSelec.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSelec.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSelec.MultiSelect = false;
            this._DGVSelec.Name = "_DGVSelec";
            this._DGVSelec.ReadOnly = true;
            this._DGVSelec.RowHeadersVisible = false;
            this._DGVSelec.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVSelec.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVSelec.SuspenderRepintado = false;
            this._DGVSelec.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._DGVSelec_CellContentDoubleClick);
            // 
            // Col_FechaPrevista
            // 
            resources.ApplyResources(this.Col_FechaPrevista, "Col_FechaPrevista");
            this.Col_FechaPrevista.Name = "Col_FechaPrevista";
            this.Col_FechaPrevista.ReadOnly = true;
            // 
            // Col_VisitaA
            // 
            resources.ApplyResources(this.Col_VisitaA, "Col_VisitaA");
            this.Col_VisitaA.Name = "Col_VisitaA";
            this.Col_VisitaA.ReadOnly = true;
            // 
            // Col_Visitantes
            // 
            this.Col_Visitantes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_Visitantes, "Col_Visitantes");
            this.Col_Visitantes.Name = "Col_Visitantes";
            this.Col_Visitantes.ReadOnly = true;
            // 
            // FSeleccionarVisita
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DGVSelec);
            this.Name = "FSeleccionarVisita";
            this.Load += new System.EventHandler(this.FSeleccionarVisita_Load);
            ((System.ComponentModel.ISupportInitialize)(this._DGVSelec)).EndInit();
            this.ResumeLayout(false);
        }

        private PGNucleo.Controles.PGDataGridEnPanel _DGVSelec;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_FechaPrevista;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_VisitaA;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Visitantes;
    }
}
