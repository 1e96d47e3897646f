namespace Modulo_GestionVisitas
{
    partial class FDocContrata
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FDocContrata));
            this._DGVDocsContratas = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_Estado_Cont = new System.Windows.Forms.DataGridViewImageColumn();
            this.Col_Nombre_Cont = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Documento_Cont = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Situacion_Cont = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._DGVDocsContratas)).BeginInit();
            this.SuspendLayout();
            // 
            // _DGVDocsContratas
            // 
            this._DGVDocsContratas.AllowUserToAddRows = false;
            this._DGVDocsContratas.AllowUserToDeleteRows = false;
            this._DGVDocsContratas.AllowUserToResizeRows = false;
            this._DGVDocsContratas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVDocsContratas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Estado_Cont,
            this.Col_Nombre_Cont,
            this.Col_Documento_Cont,
            this.Col_Situacion_Cont});
            resources.ApplyResources(this._DGVDocsContratas, "_DGVDocsContratas");
            this._DGVDocsContratas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVDocsContratas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this._DGVDocsContratas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVDocsContratas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVDocsContratas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVDocsContratas.MultiSelect = false;
            this._DGVDocsContratas.Name = "_DGVDocsContratas";
            this._DGVDocsContratas.ReadOnly = true;
            this._DGVDocsContratas.RowHeadersVisible = false;
            this._DGVDocsContratas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVDocsContratas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVDocsContratas.SuspenderRepintado = false;
            // 
            // Col_Estado_Cont
            // 
            resources.ApplyResources(this.Col_Estado_Cont, "Col_Estado_Cont");
            this.Col_Estado_Cont.Name = "Col_Estado_Cont";
            this.Col_Estado_Cont.ReadOnly = true;
            // 
            // Col_Nombre_Cont
            // 
            this.Col_Nombre_Cont.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_Nombre_Cont, "Col_Nombre_Cont");
            this.Col_Nombre_Cont.Name = "Col_Nombre_Cont";
            this.Col_Nombre_Cont.ReadOnly = true;
            this.Col_Nombre_Cont.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_Nombre_Cont.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Documento_Cont
            // 
            resources.ApplyResources(this.Col_Documento_Cont, "Col_Documento_Cont");
            this.Col_Documento_Cont.Name = "Col_Documento_Cont";
            this.Col_Documento_Cont.ReadOnly = true;
            this.Col_Documento_Cont.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Col_Documento_Cont.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Col_Situacion_Cont
            // 
            resources.ApplyResources(this.Col_Situacion_Cont, "Col_Situacion_Cont");
            this.Col_Situacion_Cont.Name = "Col_Situacion_Cont";
            this.Col_Situacion_Cont.ReadOnly = true;
            // 
            // FDocContrata
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DGVDocsContratas);
            this.Name = "FDocContrata";
            this.Load += new System.EventHandler(this.FDocContrata_Load);
            ((System.ComponentModel.ISupportInitialize)(this._DGVDocsContratas)).EndInit();
            this.ResumeLayout(false);
        }

        private PGNucleo.Controles.PGDataGridEnPanel _DGVDocsContratas;
        private System.Windows.Forms.DataGridViewImageColumn Col_Estado_Cont;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Nombre_Cont;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Documento_Cont;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Situacion_Cont;
    }
}
