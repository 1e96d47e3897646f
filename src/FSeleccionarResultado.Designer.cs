namespace Modulo_GestionVisitas
{
    partial class FSeleccionarResultado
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSeleccionarResultado));
            this._DGVSeleccionar = new PGNucleo.Controles.PGDataGridEnPanel();
            this.Col_Doc = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Nombre = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Empresa = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.Col_Tipo = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._DGVSeleccionar)).BeginInit();
            this.SuspendLayout();
            // 
            // _DGVSeleccionar
            // 
            this._DGVSeleccionar.AllowUserToAddRows = false;
            this._DGVSeleccionar.AllowUserToDeleteRows = false;
            this._DGVSeleccionar.AllowUserToResizeRows = false;
            this._DGVSeleccionar.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DGVSeleccionar.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Col_Doc,
            this.Col_Nombre,
            this.Col_Empresa,
            this.Col_Tipo});
            resources.ApplyResources(this._DGVSeleccionar, "_DGVSeleccionar");
            this._DGVSeleccionar.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            this._DGVSeleccionar.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            this._DGVSeleccionar.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSeleccionar.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSeleccionar.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            this._DGVSeleccionar.MultiSelect = false;
            this._DGVSeleccionar.Name = "_DGVSeleccionar";
            this._DGVSeleccionar.ReadOnly = true;
            this._DGVSeleccionar.RowHeadersVisible = false;
            this._DGVSeleccionar.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._DGVSeleccionar.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DGVSeleccionar.SuspenderRepintado = false;
            this._DGVSeleccionar.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._DGVSeleccionar_CellContentDoubleClick);
            // 
            // Col_Doc
            // 
            resources.ApplyResources(this.Col_Doc, "Col_Doc");
            this.Col_Doc.Name = "Col_Doc";
            this.Col_Doc.ReadOnly = true;
            this.Col_Doc.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_Nombre
            // 
            this.Col_Nombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Col_Nombre, "Col_Nombre");
            this.Col_Nombre.Name = "Col_Nombre";
            this.Col_Nombre.ReadOnly = true;
            this.Col_Nombre.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_Empresa
            // 
            resources.ApplyResources(this.Col_Empresa, "Col_Empresa");
            this.Col_Empresa.Name = "Col_Empresa";
            this.Col_Empresa.ReadOnly = true;
            // 
            // Col_Tipo
            // 
            resources.ApplyResources(this.Col_Tipo, "Col_Tipo");
            this.Col_Tipo.Name = "Col_Tipo";
            this.Col_Tipo.ReadOnly = true;
            this.Col_Tipo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // FSeleccionarResultado
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DGVSeleccionar);
            this.Name = "FSeleccionarResultado";
            this.Load += new System.EventHandler(this.FSeleccionarResultado_Load);
            ((System.ComponentModel.ISupportInitialize)(this._DGVSeleccionar)).EndInit();
            this.ResumeLayout(false);
        }

        private PGNucleo.Controles.PGDataGridEnPanel _DGVSeleccionar;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Doc;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Nombre;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Empresa;
        private ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn Col_Tipo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    }
}
