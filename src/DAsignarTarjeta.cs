/*
 * Shows a dialog that gets a card code, either typed into the text box or read from an RFID
 * reader. On load it starts the reader and subscribes to GetCodigoRFID. The first code read fills
 * the text box, requests a beep and closes the dialog with OK. Every close path ends reading in
 * FormClosed. The caller reads the result through Codigo.
 */
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using BD;
using Modulo_GestionRecursos;
using PGNucleo;
using PGNucleo.Clases;
using System.Net.Sockets;
using PAComun;
using Modulo_Contratas;
using LeerCodigoRFIDTarjeta = Modulo_GestionRecursos.Modulo_GestionRecursos.LeerCodigoRFIDTarjeta;


namespace Modulo_GestionVisitas
{
    public class DAsignarTarjeta : KryptonForm
    {
        private System.ComponentModel.IContainer components;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonPanel kryptonPanel1;
        private KryptonLabel kryptonLabel1;
        private KryptonTextBox _ECodigo;
        private KryptonPanel kryptonPanel2;
        private KryptonButton _BCancelar;
        private KryptonButton _BAceptar;
        private KryptonButton _BEliminar;
        private PictureBox pictureBox2;




        private BDDataContext _DC = new BDDataContext();
        /// <summary>
        /// Reads and writes the text box directly, so setting it before showing the dialog
        /// pre-fills the code, and reading it afterwards gives whatever was typed, read or cleared.
        /// </summary>
        public string Codigo { get { return _ECodigo.Text; } set { _ECodigo.Text = value; } }
        private static PGLectorTarjeta _LecturaTarjeta = new PGLectorTarjeta();
        public DAsignarTarjeta()
        {
            this.InitializeComponent();
        }

        private void DAsignarTarjeta_Load(object sender, EventArgs e)
        {
            LeerCodigoRFIDTarjeta.IniciarLectura();
            LeerCodigoRFIDTarjeta.GetCodigoRFID += LeerCodigoRFIDTarjeta_GetCodigoRFID;
        }

        /// <summary>
        /// The reader event can arrive on a non-UI thread, so the call is re-posted through Invoke
        /// before any control is touched.
        /// </summary>
        private void LeerCodigoRFIDTarjeta_GetCodigoRFID(string codigoRFID)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(LeerCodigoRFIDTarjeta_GetCodigoRFID), codigoRFID);
                return;
            }
            LeerCodigoRFIDTarjeta.Pitar(true);
            _ECodigo.Text = codigoRFID;
            // Setting DialogResult before Close makes the caller see OK, exactly as if Aceptar had
            // been pressed.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void DAsignarTarjeta_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close path (a card read, Aceptar or Cancel) and hands over the same
            // handler that Load subscribed.
            LeerCodigoRFIDTarjeta.FinalizarLectura(LeerCodigoRFIDTarjeta_GetCodigoRFID);
        }

        private void _BAceptar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void _BEliminar_Click(object sender, EventArgs e)
        {
            // Clearing only empties the box; after Aceptar the caller gets an empty Codigo.
            _ECodigo.Text = "";
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DAsignarTarjeta));
            this.kryptonHeaderGroup1 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this._BEliminar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._ECodigo = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel2 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this._BCancelar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._BAceptar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).BeginInit();
            this.kryptonHeaderGroup1.Panel.SuspendLayout();
            this.kryptonHeaderGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonHeaderGroup1
            // 
            resources.ApplyResources(this.kryptonHeaderGroup1, "kryptonHeaderGroup1");
            this.kryptonHeaderGroup1.HeaderVisibleSecondary = false;
            this.kryptonHeaderGroup1.Name = "kryptonHeaderGroup1";
            // 
            // kryptonHeaderGroup1.Panel
            // 
            this.kryptonHeaderGroup1.Panel.Controls.Add(this.kryptonPanel1);
            this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.LongText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.LongText.MultiLineH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.LongText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.kryptonHeaderGroup1.StateCommon.HeaderPrimary.Content.LongText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonHeaderGroup1.ValuesPrimary.Description = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Description");
            this.kryptonHeaderGroup1.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup1.ValuesPrimary.Heading");
            this.kryptonHeaderGroup1.ValuesPrimary.Image = null;
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.pictureBox2);
            this.kryptonPanel1.Controls.Add(this._BEliminar);
            this.kryptonPanel1.Controls.Add(this._ECodigo);
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Controls.Add(this.kryptonPanel2);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // _BEliminar
            // 
            resources.ApplyResources(this._BEliminar, "_BEliminar");
            this._BEliminar.Name = "_BEliminar";
            this._BEliminar.Values.Text = resources.GetString("_BEliminar.Values.Text");
            this._BEliminar.Click += new System.EventHandler(this._BEliminar_Click);
            // 
            // _ECodigo
            // 
            resources.ApplyResources(this._ECodigo, "_ECodigo");
            this._ECodigo.Name = "_ECodigo";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this._BCancelar);
            this.kryptonPanel2.Controls.Add(this._BAceptar);
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            this.kryptonPanel2.PanelBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            // 
            // _BCancelar
            // 
            this._BCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._BCancelar, "_BCancelar");
            this._BCancelar.Name = "_BCancelar";
            this._BCancelar.Values.Text = resources.GetString("_BCancelar.Values.Text");
            // 
            // _BAceptar
            // 
            resources.ApplyResources(this._BAceptar, "_BAceptar");
            this._BAceptar.Name = "_BAceptar";
            this._BAceptar.Values.Text = resources.GetString("_BAceptar.Values.Text");
            this._BAceptar.Click += new System.EventHandler(this._BAceptar_Click);
            // 
            // DAsignarTarjeta
            // 
            this.AcceptButton = this._BAceptar;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._BCancelar;
            this.Controls.Add(this.kryptonHeaderGroup1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DAsignarTarjeta";
            this.Load += new System.EventHandler(this.DAsignarTarjeta_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DAsignarTarjeta_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1.Panel)).EndInit();
            this.kryptonHeaderGroup1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonHeaderGroup1)).EndInit();
            this.kryptonHeaderGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
