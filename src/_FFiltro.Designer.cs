namespace Modulo_GestionVisitas
{
    partial class _FFiltro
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(_FFiltro));
            this._EDiasDentroDe = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._LDiasDentroDe = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._EDiasHace = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._LDiasHace = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._EDiasFinalizadas = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._LDiasFinalizadas = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this._RBVisitasHoy = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this._RBPersonalizarVisitas = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.SuspendLayout();
            // 
            // _EDiasDentroDe
            // 
            resources.ApplyResources(this._EDiasDentroDe, "_EDiasDentroDe");
            this._EDiasDentroDe.Name = "_EDiasDentroDe";
            // 
            // _LDiasDentroDe
            // 
            resources.ApplyResources(this._LDiasDentroDe, "_LDiasDentroDe");
            this._LDiasDentroDe.Name = "_LDiasDentroDe";
            this._LDiasDentroDe.Values.Text = resources.GetString("_LDiasDentroDe.Values.Text");
            // 
            // _EDiasHace
            // 
            resources.ApplyResources(this._EDiasHace, "_EDiasHace");
            this._EDiasHace.Name = "_EDiasHace";
            // 
            // _LDiasHace
            // 
            resources.ApplyResources(this._LDiasHace, "_LDiasHace");
            this._LDiasHace.Name = "_LDiasHace";
            this._LDiasHace.Values.Text = resources.GetString("_LDiasHace.Values.Text");
            // 
            // _EDiasFinalizadas
            // 
            resources.ApplyResources(this._EDiasFinalizadas, "_EDiasFinalizadas");
            this._EDiasFinalizadas.Name = "_EDiasFinalizadas";
            // 
            // _LDiasFinalizadas
            // 
            resources.ApplyResources(this._LDiasFinalizadas, "_LDiasFinalizadas");
            this._LDiasFinalizadas.Name = "_LDiasFinalizadas";
            this._LDiasFinalizadas.Values.Text = resources.GetString("_LDiasFinalizadas.Values.Text");
            // 
            // _RBVisitasHoy
            // 
            resources.ApplyResources(this._RBVisitasHoy, "_RBVisitasHoy");
            this._RBVisitasHoy.Name = "_RBVisitasHoy";
            this._RBVisitasHoy.Values.Text = resources.GetString("_RBVisitasHoy.Values.Text");
            this._RBVisitasHoy.CheckedChanged += new System.EventHandler(this._RBVisitasHoy_CheckedChanged);
            // 
            // _RBPersonalizarVisitas
            // 
            resources.ApplyResources(this._RBPersonalizarVisitas, "_RBPersonalizarVisitas");
            this._RBPersonalizarVisitas.Name = "_RBPersonalizarVisitas";
            this._RBPersonalizarVisitas.Values.Text = resources.GetString("_RBPersonalizarVisitas.Values.Text");
            // 
            // _FFiltro
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._RBPersonalizarVisitas);
            this.Controls.Add(this._RBVisitasHoy);
            this.Controls.Add(this._LDiasFinalizadas);
            this.Controls.Add(this._EDiasDentroDe);
            this.Controls.Add(this._EDiasFinalizadas);
            this.Controls.Add(this._EDiasHace);
            this.Controls.Add(this._LDiasDentroDe);
            this.Controls.Add(this._LDiasHace);
            this.Name = "_FFiltro";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _EDiasDentroDe;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _LDiasDentroDe;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _EDiasHace;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _LDiasHace;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox _EDiasFinalizadas;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel _LDiasFinalizadas;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton _RBVisitasHoy;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton _RBPersonalizarVisitas;
    }
}
