/*
 * Lays out the form in two category panels, one for visit search with grids of visits and
 * visitors, the other for contractor search, access status and employee details, and wires
 * buttons, grids, two one-second timers and Load to their handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BD;
using PAComun;
using PGNucleo.Controles;
using Modulo_GestionRecursos;
using ComponentFactory.Krypton.Toolkit;
using Modulo_Contratas;
using PGNucleo;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGNucleo.PGVentanaConfiguracion, PGNucleo.PGIFormularioConfiguracion, PGNucleo.PGIReceptorEventos
    {
        #region "Overrides"
        public override string ObtenerDescripcionVentana()
        {
            return Convert.ToString(Text);
        }
        public override Icon ObtenerIconoVentana()
        {
            return Icon;
        }
        #endregion
        #region "Designer"
        /// <summary>
        /// Every control is put in BeginInit or SuspendLayout first and released in EndInit or
        /// ResumeLayout at the end, so layout runs once after the resource-file texts and positions
        /// are applied.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FGarita));
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGNucleo.PGVentana.PGCategoriaVentana();
            PGNucleo.PGVentana.PGCategoriaVentana pgCategoriaVentana2 = new PGNucleo.PGVentana.PGCategoriaVentana();
            _BSeleccionarVis = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _LHayCoincidenciasVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _BEscanearDoc_Vis = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _LNoHayCoincidenciasVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _EFiltroVis = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            _PanelInteriorVis = new PGNucleo.PGControlPanelGestion();
            _DGVInteriorVis = new PGNucleo.Controles.PGDataGridEnPanel();
            Col_Vis_Tipo = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Documento = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Nombre = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Empresa = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Tarjeta = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Perfil = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_FechaEntrada = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Garita = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            pgFlowLayoutPanel1 = new PGNucleo.PGFlowLayoutPanel();
            _PanelBuscarVisitas = new PGNucleo.PGControlPanelGestion();
            _BLimpiarVis = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _PanelBusquedaVis = new PGNucleo.PGFlowLayoutPanel();
            _PanelVisita = new PGNucleo.PGControlPanelGestion();
            _LHoraSalidaVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LHoraEntradaVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel17 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel7 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel16 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LVehiculoVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LObservacionesVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LHoraPrevistaVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LVisitaVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LEmpresaVis = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _PanelVisitantes = new PGNucleo.PGControlPanelGestion();
            _DGVVisitantes = new PGNucleo.Controles.PGDataGridEnPanel();
            Col_Estado = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Vis_Warning = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Vis_Nombre = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Vis_Documento = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Tarjetas = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Asignar = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            Col_Entrar = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            Col_Salir = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            Col_Finalizar = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            _PanelVisitasHoy = new PGNucleo.PGControlPanelGestion();
            _DGVVisitas = new PGNucleo.Controles.PGDataGridEnPanel();
            Col_Vis_Estado = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Vis_Tarjeta = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Warning = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Visitantes = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Vehiculo = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_VisitaA = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_FechaPrevista = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_FechaInicio = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_FechaFin = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            pgFlowLayoutPanel2 = new PGNucleo.PGFlowLayoutPanel();
            _PanelInfoContrata = new PGNucleo.PGControlPanelGestion();
            _BLimpiarCont = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BEscanearDoc_Contratas = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _EBuscar_Contratas = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            _LNoHayCoincidenciasCont = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _BSeleccionarCont = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _LHayCoincidenciasCont = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonHeaderGroup2 = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            _BSalir = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BEntrar = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BHistoricoAccesos = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BRetirarTarjeta = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BAsignarTarjeta = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _GrupoAcceso = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            _LPermitirAcceso = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LDenegarAcceso = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _IAcceso = new System.Windows.Forms.PictureBox();
            _BObra_Cont = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _BDocumentacion_Cont = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            _IEstadoDoc = new System.Windows.Forms.PictureBox();
            _IEstadoObras = new System.Windows.Forms.PictureBox();
            kryptonLabel12 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel13 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _HInfoContratas = new ComponentFactory.Krypton.Toolkit.KryptonHeaderGroup();
            _IFotoEmpleado = new System.Windows.Forms.PictureBox();
            _GrupoEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            _GrupoVehiculo = new ComponentFactory.Krypton.Toolkit.KryptonGroup();
            _LEmpresaVehiculo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelEmpresaVehiculo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LMatricula = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelMatricula = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LModelo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelModelo = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LTarjetaEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel15 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LApellidosEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel14 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LEmpresaEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelEmpresa = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LDocumentoEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelDocumentoEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LNombreEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _LLabelNombreEmpleado = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _PanelInteriorCont = new PGNucleo.PGControlPanelGestion();
            _DGVInteriorCont = new PGNucleo.Controles.PGDataGridEnPanel();
            Col_Cont_Tipo = new System.Windows.Forms.DataGridViewImageColumn();
            Col_Cont_Documento = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_Nombre = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_Empresa = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_Tarjeta = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_Perfil = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_FechaEntrada = new ComponentFactory.Krypton.Toolkit.KryptonDataGridViewTextBoxColumn();
            Col_Cont_Garita = new System.Windows.Forms.DataGridViewTextBoxColumn();
            kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel9 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            _TimerCont = new System.Windows.Forms.Timer(components);
            _TimerVis = new System.Windows.Forms.Timer(components);
            kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria1).BeginInit();
            PanelCategoria1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria2).BeginInit();
            PanelCategoria2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_PanelFondo).BeginInit();
            _PanelInteriorVis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_DGVInteriorVis).BeginInit();
            pgFlowLayoutPanel1.SuspendLayout();
            _PanelBuscarVisitas.SuspendLayout();
            _PanelBusquedaVis.SuspendLayout();
            _PanelVisita.SuspendLayout();
            _PanelVisitantes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_DGVVisitantes).BeginInit();
            _PanelVisitasHoy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_DGVVisitas).BeginInit();
            pgFlowLayoutPanel2.SuspendLayout();
            _PanelInfoContrata.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)kryptonHeaderGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)kryptonHeaderGroup2.Panel).BeginInit();
            kryptonHeaderGroup2.Panel.SuspendLayout();
            kryptonHeaderGroup2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_GrupoAcceso).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_GrupoAcceso.Panel).BeginInit();
            _GrupoAcceso.Panel.SuspendLayout();
            _GrupoAcceso.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_IAcceso).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_IEstadoDoc).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_IEstadoObras).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_HInfoContratas).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_HInfoContratas.Panel).BeginInit();
            _HInfoContratas.Panel.SuspendLayout();
            _HInfoContratas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_IFotoEmpleado).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_GrupoEmpleado).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_GrupoEmpleado.Panel).BeginInit();
            _GrupoEmpleado.Panel.SuspendLayout();
            _GrupoEmpleado.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_GrupoVehiculo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_GrupoVehiculo.Panel).BeginInit();
            _GrupoVehiculo.Panel.SuspendLayout();
            _GrupoVehiculo.SuspendLayout();
            _PanelInteriorCont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_DGVInteriorCont).BeginInit();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // PanelCategoria1
            // 
            PanelCategoria1.Controls.Add(_PanelBusquedaVis);
            PanelCategoria1.Controls.Add(_PanelVisitasHoy);
            PanelCategoria1.Controls.Add(_PanelBuscarVisitas);
            PanelCategoria1.Controls.Add(pgFlowLayoutPanel1);
            // 
            // PanelCategoria2
            // 
            PanelCategoria2.Controls.Add(kryptonPanel1);
            // 
            // _BSeleccionarVis
            // 
            resources.ApplyResources(_BSeleccionarVis, "_BSeleccionarVis");
            _BSeleccionarVis.Name = "_BSeleccionarVis";
            _BSeleccionarVis.Values.Text = resources.GetString("_BSeleccionarVis.Values.Text");
            _BSeleccionarVis.Click += new System.EventHandler(_BSeleccionarVis_Click);
            // 
            // _LHayCoincidenciasVis
            // 
            resources.ApplyResources(_LHayCoincidenciasVis, "_LHayCoincidenciasVis");
            _LHayCoincidenciasVis.Name = "_LHayCoincidenciasVis";
            _LHayCoincidenciasVis.StateCommon.ShortText.Color1 = System.Drawing.Color.Green;
            _LHayCoincidenciasVis.StateCommon.ShortText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LHayCoincidenciasVis.Values.Text = resources.GetString("_LHayCoincidenciasVis.Values.Text");
            // 
            // _BEscanearDoc_Vis
            // 
            resources.ApplyResources(_BEscanearDoc_Vis, "_BEscanearDoc_Vis");
            _BEscanearDoc_Vis.Name = "_BEscanearDoc_Vis";
            _BEscanearDoc_Vis.Values.Text = resources.GetString("_BEscanearDoc_Vis.Values.Text");
            _BEscanearDoc_Vis.Click += new System.EventHandler(_BEscanearDoc_Vis_Click);
            // 
            // _LNoHayCoincidenciasVis
            // 
            resources.ApplyResources(_LNoHayCoincidenciasVis, "_LNoHayCoincidenciasVis");
            _LNoHayCoincidenciasVis.Name = "_LNoHayCoincidenciasVis";
            _LNoHayCoincidenciasVis.StateCommon.ShortText.Color1 = System.Drawing.Color.Red;
            _LNoHayCoincidenciasVis.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _LNoHayCoincidenciasVis.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LNoHayCoincidenciasVis.Values.Text = resources.GetString("_LNoHayCoincidenciasVis.Values.Text");
            // 
            // _EFiltroVis
            // 
            resources.ApplyResources(_EFiltroVis, "_EFiltroVis");
            _EFiltroVis.Name = "_EFiltroVis";
            // 
            // _PanelInteriorVis
            // 
            resources.ApplyResources(_PanelInteriorVis, "_PanelInteriorVis");
            _PanelInteriorVis.BackColor = System.Drawing.Color.Transparent;
            _PanelInteriorVis.BotonBajarEnabled = false;
            _PanelInteriorVis.BotonBajarVisible = false;
            _PanelInteriorVis.BotonEditarEnabled = false;
            _PanelInteriorVis.BotonEditarVisible = false;
            _PanelInteriorVis.BotonEliminarEnabled = false;
            _PanelInteriorVis.BotonEliminarVisible = false;
            _PanelInteriorVis.BotonExtra1Enabled = true;
            _PanelInteriorVis.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelInteriorVis.BotonExtra1Imagen");
            _PanelInteriorVis.BotonExtra1Visible = false;
            _PanelInteriorVis.BotonExtra2Enabled = true;
            _PanelInteriorVis.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelInteriorVis.BotonExtra2Imagen");
            _PanelInteriorVis.BotonExtra2Visible = false;
            _PanelInteriorVis.BotonNuevoEnabled = true;
            _PanelInteriorVis.BotonNuevoVisible = false;
            _PanelInteriorVis.BotonSubirEnabled = false;
            _PanelInteriorVis.BotonSubirVisible = false;
            _PanelInteriorVis.Controls.Add(_DGVInteriorVis);
            _PanelInteriorVis.Imagen = null;
            _PanelInteriorVis.Name = "_PanelInteriorVis";
            _PanelInteriorVis.SoloLectura = false;
            // 
            // _DGVInteriorVis
            // 
            _DGVInteriorVis.AllowUserToAddRows = false;
            _DGVInteriorVis.AllowUserToDeleteRows = false;
            _DGVInteriorVis.AllowUserToResizeRows = false;
            _DGVInteriorVis.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            _DGVInteriorVis.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Col_Vis_Tipo,
            Col_Documento,
            Col_Nombre,
            Col_Empresa,
            Col_Tarjeta,
            Col_Perfil,
            Col_FechaEntrada,
            Col_Garita});
            resources.ApplyResources(_DGVInteriorVis, "_DGVInteriorVis");
            _DGVInteriorVis.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            _DGVInteriorVis.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            _DGVInteriorVis.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorVis.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorVis.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorVis.MultiSelect = false;
            _DGVInteriorVis.Name = "_DGVInteriorVis";
            _DGVInteriorVis.ReadOnly = true;
            _DGVInteriorVis.RowHeadersVisible = false;
            _DGVInteriorVis.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _DGVInteriorVis.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DGVInteriorVis.SuspenderRepintado = false;
            // 
            // Col_Vis_Tipo
            // 
            resources.ApplyResources(Col_Vis_Tipo, "Col_Vis_Tipo");
            Col_Vis_Tipo.Name = "Col_Vis_Tipo";
            Col_Vis_Tipo.ReadOnly = true;
            // 
            // Col_Documento
            // 
            resources.ApplyResources(Col_Documento, "Col_Documento");
            Col_Documento.Name = "Col_Documento";
            Col_Documento.ReadOnly = true;
            // 
            // Col_Nombre
            // 
            Col_Nombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Col_Nombre, "Col_Nombre");
            Col_Nombre.Name = "Col_Nombre";
            Col_Nombre.ReadOnly = true;
            // 
            // Col_Empresa
            // 
            resources.ApplyResources(Col_Empresa, "Col_Empresa");
            Col_Empresa.Name = "Col_Empresa";
            Col_Empresa.ReadOnly = true;
            // 
            // Col_Tarjeta
            // 
            resources.ApplyResources(Col_Tarjeta, "Col_Tarjeta");
            Col_Tarjeta.Name = "Col_Tarjeta";
            Col_Tarjeta.ReadOnly = true;
            // 
            // Col_Perfil
            // 
            resources.ApplyResources(Col_Perfil, "Col_Perfil");
            Col_Perfil.Name = "Col_Perfil";
            Col_Perfil.ReadOnly = true;
            Col_Perfil.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_FechaEntrada
            // 
            resources.ApplyResources(Col_FechaEntrada, "Col_FechaEntrada");
            Col_FechaEntrada.Name = "Col_FechaEntrada";
            Col_FechaEntrada.ReadOnly = true;
            // 
            // Col_Garita
            // 
            resources.ApplyResources(Col_Garita, "Col_Garita");
            Col_Garita.Name = "Col_Garita";
            Col_Garita.ReadOnly = true;
            // 
            // pgFlowLayoutPanel1
            // 
            resources.ApplyResources(pgFlowLayoutPanel1, "pgFlowLayoutPanel1");
            pgFlowLayoutPanel1.Controls.Add(_PanelInteriorVis);
            pgFlowLayoutPanel1.Name = "pgFlowLayoutPanel1";
            // 
            // _PanelBuscarVisitas
            // 
            _PanelBuscarVisitas.BackColor = System.Drawing.Color.Transparent;
            _PanelBuscarVisitas.BotonBajarEnabled = true;
            resources.ApplyResources(_PanelBuscarVisitas, "_PanelBuscarVisitas");
            _PanelBuscarVisitas.BotonBajarVisible = false;
            _PanelBuscarVisitas.BotonEditarEnabled = true;
            _PanelBuscarVisitas.BotonEditarVisible = false;
            _PanelBuscarVisitas.BotonEliminarEnabled = true;
            _PanelBuscarVisitas.BotonEliminarVisible = false;
            _PanelBuscarVisitas.BotonExtra1Enabled = true;
            _PanelBuscarVisitas.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelBuscarVisitas.BotonExtra1Imagen");
            _PanelBuscarVisitas.BotonExtra1Visible = true;
            _PanelBuscarVisitas.BotonExtra2Enabled = true;
            _PanelBuscarVisitas.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelBuscarVisitas.BotonExtra2Imagen");
            _PanelBuscarVisitas.BotonExtra2Visible = false;
            _PanelBuscarVisitas.BotonNuevoEnabled = true;
            _PanelBuscarVisitas.BotonNuevoVisible = true;
            _PanelBuscarVisitas.BotonSubirEnabled = true;
            _PanelBuscarVisitas.BotonSubirVisible = false;
            _PanelBuscarVisitas.Controls.Add(_BLimpiarVis);
            _PanelBuscarVisitas.Controls.Add(_BSeleccionarVis);
            _PanelBuscarVisitas.Controls.Add(_LHayCoincidenciasVis);
            _PanelBuscarVisitas.Controls.Add(_EFiltroVis);
            _PanelBuscarVisitas.Controls.Add(_BEscanearDoc_Vis);
            _PanelBuscarVisitas.Controls.Add(_LNoHayCoincidenciasVis);
            _PanelBuscarVisitas.Imagen = null;
            _PanelBuscarVisitas.Name = "_PanelBuscarVisitas";
            _PanelBuscarVisitas.SoloLectura = false;
            _PanelBuscarVisitas.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelBuscarVisitas_BotonNuevoPulsado);
            _PanelBuscarVisitas.BotonExtra1Pulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelBuscarVisitas_BotonExtra1Pulsado);
            // 
            // _BLimpiarVis
            // 
            resources.ApplyResources(_BLimpiarVis, "_BLimpiarVis");
            _BLimpiarVis.Name = "_BLimpiarVis";
            ToolTipVentana.SetTexto(_BLimpiarVis, resources.GetString("_BLimpiarVis.Texto"));
            ToolTipVentana.SetTitulo(_BLimpiarVis, resources.GetString("_BLimpiarVis.Titulo"));
            _BLimpiarVis.Values.Image = global::Modulo_GestionVisitas.Properties.Resources.Deshacer;
            _BLimpiarVis.Values.Text = resources.GetString("_BLimpiarVis.Values.Text");
            _BLimpiarVis.Click += new System.EventHandler(_BLimpiarVis_Click);
            // 
            // _PanelBusquedaVis
            // 
            _PanelBusquedaVis.Controls.Add(_PanelVisita);
            _PanelBusquedaVis.Controls.Add(_PanelVisitantes);
            resources.ApplyResources(_PanelBusquedaVis, "_PanelBusquedaVis");
            _PanelBusquedaVis.Name = "_PanelBusquedaVis";
            // 
            // _PanelVisita
            // 
            _PanelVisita.BackColor = System.Drawing.Color.Transparent;
            _PanelVisita.BotonBajarEnabled = true;
            resources.ApplyResources(_PanelVisita, "_PanelVisita");
            _PanelVisita.BotonBajarVisible = false;
            _PanelVisita.BotonEditarEnabled = true;
            _PanelVisita.BotonEditarVisible = false;
            _PanelVisita.BotonEliminarEnabled = true;
            _PanelVisita.BotonEliminarVisible = false;
            _PanelVisita.BotonExtra1Enabled = true;
            _PanelVisita.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisita.BotonExtra1Imagen");
            _PanelVisita.BotonExtra1Visible = false;
            _PanelVisita.BotonExtra2Enabled = true;
            _PanelVisita.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisita.BotonExtra2Imagen");
            _PanelVisita.BotonExtra2Visible = false;
            _PanelVisita.BotonNuevoEnabled = true;
            _PanelVisita.BotonNuevoVisible = false;
            _PanelVisita.BotonSubirEnabled = true;
            _PanelVisita.BotonSubirVisible = false;
            _PanelVisita.Controls.Add(_LHoraSalidaVis);
            _PanelVisita.Controls.Add(_LHoraEntradaVis);
            _PanelVisita.Controls.Add(kryptonLabel17);
            _PanelVisita.Controls.Add(kryptonLabel7);
            _PanelVisita.Controls.Add(kryptonLabel16);
            _PanelVisita.Controls.Add(_LVehiculoVis);
            _PanelVisita.Controls.Add(_LObservacionesVis);
            _PanelVisita.Controls.Add(_LHoraPrevistaVis);
            _PanelVisita.Controls.Add(_LVisitaVis);
            _PanelVisita.Controls.Add(kryptonLabel1);
            _PanelVisita.Controls.Add(_LEmpresaVis);
            _PanelVisita.Controls.Add(kryptonLabel2);
            _PanelVisita.Controls.Add(kryptonLabel4);
            _PanelVisita.Controls.Add(kryptonLabel3);
            _PanelVisita.Imagen = null;
            _PanelVisita.Name = "_PanelVisita";
            _PanelVisita.SoloLectura = false;
            // 
            // _LHoraSalidaVis
            // 
            resources.ApplyResources(_LHoraSalidaVis, "_LHoraSalidaVis");
            _LHoraSalidaVis.Name = "_LHoraSalidaVis";
            _LHoraSalidaVis.Values.Text = resources.GetString("_LHoraSalidaVis.Values.Text");
            // 
            // _LHoraEntradaVis
            // 
            resources.ApplyResources(_LHoraEntradaVis, "_LHoraEntradaVis");
            _LHoraEntradaVis.Name = "_LHoraEntradaVis";
            _LHoraEntradaVis.Values.Text = resources.GetString("_LHoraEntradaVis.Values.Text");
            // 
            // kryptonLabel17
            // 
            resources.ApplyResources(kryptonLabel17, "kryptonLabel17");
            kryptonLabel17.Name = "kryptonLabel17";
            kryptonLabel17.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel17.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel17.Values.Text = resources.GetString("kryptonLabel17.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(kryptonLabel7, "kryptonLabel7");
            kryptonLabel7.Name = "kryptonLabel7";
            kryptonLabel7.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel7.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonLabel16
            // 
            resources.ApplyResources(kryptonLabel16, "kryptonLabel16");
            kryptonLabel16.Name = "kryptonLabel16";
            kryptonLabel16.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel16.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel16.Values.Text = resources.GetString("kryptonLabel16.Values.Text");
            // 
            // _LVehiculoVis
            // 
            resources.ApplyResources(_LVehiculoVis, "_LVehiculoVis");
            _LVehiculoVis.Name = "_LVehiculoVis";
            _LVehiculoVis.Values.Text = resources.GetString("_LVehiculoVis.Values.Text");
            // 
            // _LObservacionesVis
            // 
            resources.ApplyResources(_LObservacionesVis, "_LObservacionesVis");
            _LObservacionesVis.Name = "_LObservacionesVis";
            _LObservacionesVis.Values.Text = resources.GetString("_LObservacionesVis.Values.Text");
            // 
            // _LHoraPrevistaVis
            // 
            resources.ApplyResources(_LHoraPrevistaVis, "_LHoraPrevistaVis");
            _LHoraPrevistaVis.Name = "_LHoraPrevistaVis";
            _LHoraPrevistaVis.Values.Text = resources.GetString("_LHoraPrevistaVis.Values.Text");
            // 
            // _LVisitaVis
            // 
            resources.ApplyResources(_LVisitaVis, "_LVisitaVis");
            _LVisitaVis.Name = "_LVisitaVis";
            _LVisitaVis.Values.Text = resources.GetString("_LVisitaVis.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(kryptonLabel1, "kryptonLabel1");
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel1.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // _LEmpresaVis
            // 
            resources.ApplyResources(_LEmpresaVis, "_LEmpresaVis");
            _LEmpresaVis.Name = "_LEmpresaVis";
            _LEmpresaVis.Values.Text = resources.GetString("_LEmpresaVis.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(kryptonLabel2, "kryptonLabel2");
            kryptonLabel2.Name = "kryptonLabel2";
            kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel2.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(kryptonLabel4, "kryptonLabel4");
            kryptonLabel4.Name = "kryptonLabel4";
            kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel4.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(kryptonLabel3, "kryptonLabel3");
            kryptonLabel3.Name = "kryptonLabel3";
            kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel3.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // _PanelVisitantes
            // 
            _PanelVisitantes.BackColor = System.Drawing.Color.Transparent;
            _PanelVisitantes.BotonBajarEnabled = false;
            resources.ApplyResources(_PanelVisitantes, "_PanelVisitantes");
            _PanelVisitantes.BotonBajarVisible = false;
            _PanelVisitantes.BotonEditarEnabled = false;
            _PanelVisitantes.BotonEditarVisible = true;
            _PanelVisitantes.BotonEliminarEnabled = false;
            _PanelVisitantes.BotonEliminarVisible = true;
            _PanelVisitantes.BotonExtra1Enabled = true;
            _PanelVisitantes.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisitantes.BotonExtra1Imagen");
            _PanelVisitantes.BotonExtra1Visible = false;
            _PanelVisitantes.BotonExtra2Enabled = true;
            _PanelVisitantes.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisitantes.BotonExtra2Imagen");
            _PanelVisitantes.BotonExtra2Visible = false;
            _PanelVisitantes.BotonNuevoEnabled = true;
            _PanelVisitantes.BotonNuevoVisible = true;
            _PanelVisitantes.BotonSubirEnabled = false;
            _PanelVisitantes.BotonSubirVisible = false;
            _PanelVisitantes.Controls.Add(_DGVVisitantes);
            _PanelVisitantes.Imagen = null;
            _PanelVisitantes.Name = "_PanelVisitantes";
            _PanelVisitantes.SoloLectura = false;
            _PanelVisitantes.BotonNuevoPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelVisitantes_BotonNuevoPulsado);
            _PanelVisitantes.BotonEliminarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelVisitantes_BotonEliminarPulsado);
            _PanelVisitantes.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelVisitantes_BotonEditarPulsado);
            // 
            // _DGVVisitantes
            // 
            _DGVVisitantes.AllowUserToAddRows = false;
            _DGVVisitantes.AllowUserToDeleteRows = false;
            _DGVVisitantes.AllowUserToResizeRows = false;
            _DGVVisitantes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            _DGVVisitantes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Col_Estado,
            Col_Vis_Warning,
            Col_Vis_Nombre,
            Col_Vis_Documento,
            Col_Tarjetas,
            Col_Asignar,
            Col_Entrar,
            Col_Salir,
            Col_Finalizar});
            resources.ApplyResources(_DGVVisitantes, "_DGVVisitantes");
            _DGVVisitantes.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            _DGVVisitantes.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            _DGVVisitantes.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitantes.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitantes.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitantes.MultiSelect = false;
            _DGVVisitantes.Name = "_DGVVisitantes";
            _DGVVisitantes.ReadOnly = true;
            _DGVVisitantes.RowHeadersVisible = false;
            _DGVVisitantes.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _DGVVisitantes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DGVVisitantes.SuspenderRepintado = false;
            _DGVVisitantes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(_DGVVisitantes_CellContentClick);
            // 
            // Col_Estado
            // 
            resources.ApplyResources(Col_Estado, "Col_Estado");
            Col_Estado.Name = "Col_Estado";
            Col_Estado.ReadOnly = true;
            // 
            // Col_Vis_Warning
            // 
            resources.ApplyResources(Col_Vis_Warning, "Col_Vis_Warning");
            Col_Vis_Warning.Name = "Col_Vis_Warning";
            Col_Vis_Warning.ReadOnly = true;
            // 
            // Col_Vis_Nombre
            // 
            Col_Vis_Nombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Col_Vis_Nombre, "Col_Vis_Nombre");
            Col_Vis_Nombre.Name = "Col_Vis_Nombre";
            Col_Vis_Nombre.ReadOnly = true;
            Col_Vis_Nombre.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_Vis_Documento
            // 
            resources.ApplyResources(Col_Vis_Documento, "Col_Vis_Documento");
            Col_Vis_Documento.Name = "Col_Vis_Documento";
            Col_Vis_Documento.ReadOnly = true;
            // 
            // Col_Tarjetas
            // 
            resources.ApplyResources(Col_Tarjetas, "Col_Tarjetas");
            Col_Tarjetas.Name = "Col_Tarjetas";
            Col_Tarjetas.ReadOnly = true;
            // 
            // Col_Asignar
            // 
            resources.ApplyResources(Col_Asignar, "Col_Asignar");
            Col_Asignar.Name = "Col_Asignar";
            Col_Asignar.ReadOnly = true;
            Col_Asignar.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Col_Entrar
            // 
            resources.ApplyResources(Col_Entrar, "Col_Entrar");
            Col_Entrar.Name = "Col_Entrar";
            Col_Entrar.ReadOnly = true;
            // 
            // Col_Salir
            // 
            resources.ApplyResources(Col_Salir, "Col_Salir");
            Col_Salir.Name = "Col_Salir";
            Col_Salir.ReadOnly = true;
            // 
            // Col_Finalizar
            // 
            resources.ApplyResources(Col_Finalizar, "Col_Finalizar");
            Col_Finalizar.Name = "Col_Finalizar";
            Col_Finalizar.ReadOnly = true;
            // 
            // _PanelVisitasHoy
            // 
            _PanelVisitasHoy.BackColor = System.Drawing.Color.Transparent;
            _PanelVisitasHoy.BotonBajarEnabled = false;
            resources.ApplyResources(_PanelVisitasHoy, "_PanelVisitasHoy");
            _PanelVisitasHoy.BotonBajarVisible = false;
            _PanelVisitasHoy.BotonEditarEnabled = false;
            _PanelVisitasHoy.BotonEditarVisible = true;
            _PanelVisitasHoy.BotonEliminarEnabled = false;
            _PanelVisitasHoy.BotonEliminarVisible = false;
            _PanelVisitasHoy.BotonExtra1Enabled = true;
            _PanelVisitasHoy.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisitasHoy.BotonExtra1Imagen");
            _PanelVisitasHoy.BotonExtra1Visible = true;
            _PanelVisitasHoy.BotonExtra2Enabled = true;
            _PanelVisitasHoy.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelVisitasHoy.BotonExtra2Imagen");
            _PanelVisitasHoy.BotonExtra2Visible = false;
            _PanelVisitasHoy.BotonNuevoEnabled = true;
            _PanelVisitasHoy.BotonNuevoVisible = false;
            _PanelVisitasHoy.BotonSubirEnabled = false;
            _PanelVisitasHoy.BotonSubirVisible = false;
            _PanelVisitasHoy.Controls.Add(_DGVVisitas);
            _PanelVisitasHoy.Imagen = null;
            _PanelVisitasHoy.Name = "_PanelVisitasHoy";
            _PanelVisitasHoy.SoloLectura = false;
            _PanelVisitasHoy.BotonEditarPulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelVisitasHoy_BotonEditarPulsado);
            _PanelVisitasHoy.BotonExtra1Pulsado += new PGNucleo.PGControlPanelGestion.Delegate_BotonPulsado(_PanelVisitasHoy_BotonExtra1Pulsado);
            // 
            // _DGVVisitas
            // 
            _DGVVisitas.AllowUserToAddRows = false;
            _DGVVisitas.AllowUserToDeleteRows = false;
            _DGVVisitas.AllowUserToResizeRows = false;
            _DGVVisitas.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            _DGVVisitas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Col_Vis_Estado,
            Col_Vis_Tarjeta,
            Col_Warning,
            Col_Visitantes,
            Col_Vehiculo,
            Col_VisitaA,
            Col_FechaPrevista,
            Col_FechaInicio,
            Col_FechaFin});
            resources.ApplyResources(_DGVVisitas, "_DGVVisitas");
            _DGVVisitas.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            _DGVVisitas.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            _DGVVisitas.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitas.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitas.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVVisitas.MultiSelect = false;
            _DGVVisitas.Name = "_DGVVisitas";
            _DGVVisitas.ReadOnly = true;
            _DGVVisitas.RowHeadersVisible = false;
            _DGVVisitas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _DGVVisitas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DGVVisitas.SuspenderRepintado = false;
            _DGVVisitas.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(_DGVVisitas_ColumnHeaderMouseClick);
            _DGVVisitas.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(_DGVVisitas_DataBindingComplete);
            // 
            // Col_Vis_Estado
            // 
            resources.ApplyResources(Col_Vis_Estado, "Col_Vis_Estado");
            Col_Vis_Estado.Name = "Col_Vis_Estado";
            Col_Vis_Estado.ReadOnly = true;
            // 
            // Col_Vis_Tarjeta
            // 
            resources.ApplyResources(Col_Vis_Tarjeta, "Col_Vis_Tarjeta");
            Col_Vis_Tarjeta.Name = "Col_Vis_Tarjeta";
            Col_Vis_Tarjeta.ReadOnly = true;
            // 
            // Col_Warning
            // 
            resources.ApplyResources(Col_Warning, "Col_Warning");
            Col_Warning.Name = "Col_Warning";
            Col_Warning.ReadOnly = true;
            // 
            // Col_Visitantes
            // 
            Col_Visitantes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Col_Visitantes, "Col_Visitantes");
            Col_Visitantes.Name = "Col_Visitantes";
            Col_Visitantes.ReadOnly = true;
            // 
            // Col_Vehiculo
            // 
            resources.ApplyResources(Col_Vehiculo, "Col_Vehiculo");
            Col_Vehiculo.Name = "Col_Vehiculo";
            Col_Vehiculo.ReadOnly = true;
            // 
            // Col_VisitaA
            // 
            resources.ApplyResources(Col_VisitaA, "Col_VisitaA");
            Col_VisitaA.Name = "Col_VisitaA";
            Col_VisitaA.ReadOnly = true;
            // 
            // Col_FechaPrevista
            // 
            resources.ApplyResources(Col_FechaPrevista, "Col_FechaPrevista");
            Col_FechaPrevista.Name = "Col_FechaPrevista";
            Col_FechaPrevista.ReadOnly = true;
            // 
            // Col_FechaInicio
            // 
            resources.ApplyResources(Col_FechaInicio, "Col_FechaInicio");
            Col_FechaInicio.Name = "Col_FechaInicio";
            Col_FechaInicio.ReadOnly = true;
            // 
            // Col_FechaFin
            // 
            resources.ApplyResources(Col_FechaFin, "Col_FechaFin");
            Col_FechaFin.Name = "Col_FechaFin";
            Col_FechaFin.ReadOnly = true;
            // 
            // pgFlowLayoutPanel2
            // 
            resources.ApplyResources(pgFlowLayoutPanel2, "pgFlowLayoutPanel2");
            pgFlowLayoutPanel2.Controls.Add(_PanelInfoContrata);
            pgFlowLayoutPanel2.Controls.Add(kryptonHeaderGroup2);
            pgFlowLayoutPanel2.Controls.Add(_PanelInteriorCont);
            pgFlowLayoutPanel2.Name = "pgFlowLayoutPanel2";
            // 
            // _PanelInfoContrata
            // 
            _PanelInfoContrata.BackColor = System.Drawing.Color.Transparent;
            _PanelInfoContrata.BotonBajarEnabled = true;
            resources.ApplyResources(_PanelInfoContrata, "_PanelInfoContrata");
            _PanelInfoContrata.BotonBajarVisible = false;
            _PanelInfoContrata.BotonEditarEnabled = true;
            _PanelInfoContrata.BotonEditarVisible = false;
            _PanelInfoContrata.BotonEliminarEnabled = true;
            _PanelInfoContrata.BotonEliminarVisible = false;
            _PanelInfoContrata.BotonExtra1Enabled = true;
            _PanelInfoContrata.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelInfoContrata.BotonExtra1Imagen");
            _PanelInfoContrata.BotonExtra1Visible = false;
            _PanelInfoContrata.BotonExtra2Enabled = true;
            _PanelInfoContrata.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelInfoContrata.BotonExtra2Imagen");
            _PanelInfoContrata.BotonExtra2Visible = false;
            _PanelInfoContrata.BotonNuevoEnabled = true;
            _PanelInfoContrata.BotonNuevoVisible = false;
            _PanelInfoContrata.BotonSubirEnabled = true;
            _PanelInfoContrata.BotonSubirVisible = false;
            _PanelInfoContrata.Controls.Add(_BLimpiarCont);
            _PanelInfoContrata.Controls.Add(_BEscanearDoc_Contratas);
            _PanelInfoContrata.Controls.Add(_EBuscar_Contratas);
            _PanelInfoContrata.Controls.Add(_LNoHayCoincidenciasCont);
            _PanelInfoContrata.Controls.Add(_BSeleccionarCont);
            _PanelInfoContrata.Controls.Add(_LHayCoincidenciasCont);
            _PanelInfoContrata.Imagen = null;
            _PanelInfoContrata.Name = "_PanelInfoContrata";
            _PanelInfoContrata.SoloLectura = false;
            // 
            // _BLimpiarCont
            // 
            resources.ApplyResources(_BLimpiarCont, "_BLimpiarCont");
            _BLimpiarCont.Name = "_BLimpiarCont";
            ToolTipVentana.SetTexto(_BLimpiarCont, resources.GetString("_BLimpiarCont.Texto"));
            ToolTipVentana.SetTitulo(_BLimpiarCont, resources.GetString("_BLimpiarCont.Titulo"));
            _BLimpiarCont.Values.Image = global::Modulo_GestionVisitas.Properties.Resources.Deshacer;
            _BLimpiarCont.Values.Text = resources.GetString("_BLimpiarCont.Values.Text");
            _BLimpiarCont.Click += new System.EventHandler(_BLimpiarCont_Click);
            // 
            // _BEscanearDoc_Contratas
            // 
            resources.ApplyResources(_BEscanearDoc_Contratas, "_BEscanearDoc_Contratas");
            _BEscanearDoc_Contratas.Name = "_BEscanearDoc_Contratas";
            _BEscanearDoc_Contratas.Values.Text = resources.GetString("_BEscanearDoc_Contratas.Values.Text");
            _BEscanearDoc_Contratas.Click += new System.EventHandler(_BEscanearDoc_Contratas_Click);
            // 
            // _EBuscar_Contratas
            // 
            resources.ApplyResources(_EBuscar_Contratas, "_EBuscar_Contratas");
            _EBuscar_Contratas.Name = "_EBuscar_Contratas";
            // 
            // _LNoHayCoincidenciasCont
            // 
            resources.ApplyResources(_LNoHayCoincidenciasCont, "_LNoHayCoincidenciasCont");
            _LNoHayCoincidenciasCont.Name = "_LNoHayCoincidenciasCont";
            _LNoHayCoincidenciasCont.StateCommon.ShortText.Color1 = System.Drawing.Color.Red;
            _LNoHayCoincidenciasCont.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _LNoHayCoincidenciasCont.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LNoHayCoincidenciasCont.Values.Text = resources.GetString("_LNoHayCoincidenciasCont.Values.Text");
            // 
            // _BSeleccionarCont
            // 
            resources.ApplyResources(_BSeleccionarCont, "_BSeleccionarCont");
            _BSeleccionarCont.Name = "_BSeleccionarCont";
            _BSeleccionarCont.Values.Text = resources.GetString("_BSeleccionarCont.Values.Text");
            _BSeleccionarCont.Click += new System.EventHandler(_BSeleccionarCont_Click);
            // 
            // _LHayCoincidenciasCont
            // 
            resources.ApplyResources(_LHayCoincidenciasCont, "_LHayCoincidenciasCont");
            _LHayCoincidenciasCont.Name = "_LHayCoincidenciasCont";
            _LHayCoincidenciasCont.StateCommon.ShortText.Color1 = System.Drawing.Color.Green;
            _LHayCoincidenciasCont.StateCommon.ShortText.TextV = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LHayCoincidenciasCont.Values.Text = resources.GetString("_LHayCoincidenciasCont.Values.Text");
            // 
            // kryptonHeaderGroup2
            // 
            kryptonHeaderGroup2.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonLowProfile;
            kryptonHeaderGroup2.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom2;
            kryptonHeaderGroup2.HeaderVisiblePrimary = false;
            kryptonHeaderGroup2.HeaderVisibleSecondary = false;
            resources.ApplyResources(kryptonHeaderGroup2, "kryptonHeaderGroup2");
            kryptonHeaderGroup2.Name = "kryptonHeaderGroup2";
            kryptonHeaderGroup2.Panel.Controls.Add(_BSalir);
            kryptonHeaderGroup2.Panel.Controls.Add(_BEntrar);
            kryptonHeaderGroup2.Panel.Controls.Add(_BHistoricoAccesos);
            kryptonHeaderGroup2.Panel.Controls.Add(_BRetirarTarjeta);
            kryptonHeaderGroup2.Panel.Controls.Add(_BAsignarTarjeta);
            kryptonHeaderGroup2.Panel.Controls.Add(_GrupoAcceso);
            kryptonHeaderGroup2.Panel.Controls.Add(_HInfoContratas);
            kryptonHeaderGroup2.ValuesPrimary.Heading = resources.GetString("kryptonHeaderGroup2.ValuesPrimary.Heading");
            kryptonHeaderGroup2.ValuesPrimary.Image = (System.Drawing.Image)resources.GetObject("kryptonHeaderGroup2.ValuesPrimary.Image");
            // 
            // _BSalir
            // 
            resources.ApplyResources(_BSalir, "_BSalir");
            _BSalir.Name = "_BSalir";
            _BSalir.Values.Text = resources.GetString("_BSalir.Values.Text");
            _BSalir.Click += new System.EventHandler(_BSalir_Click);
            // 
            // _BEntrar
            // 
            resources.ApplyResources(_BEntrar, "_BEntrar");
            _BEntrar.Name = "_BEntrar";
            _BEntrar.Values.Text = resources.GetString("_BEntrar.Values.Text");
            _BEntrar.Click += new System.EventHandler(_BEntrar_Click);
            // 
            // _BHistoricoAccesos
            // 
            resources.ApplyResources(_BHistoricoAccesos, "_BHistoricoAccesos");
            _BHistoricoAccesos.Name = "_BHistoricoAccesos";
            _BHistoricoAccesos.Values.Text = resources.GetString("_BHistoricoAccesos.Values.Text");
            // 
            // _BRetirarTarjeta
            // 
            resources.ApplyResources(_BRetirarTarjeta, "_BRetirarTarjeta");
            _BRetirarTarjeta.Name = "_BRetirarTarjeta";
            _BRetirarTarjeta.Values.Text = resources.GetString("_BRetirarTarjeta.Values.Text");
            _BRetirarTarjeta.Click += new System.EventHandler(_BRetirarTarjeta_Click);
            // 
            // _BAsignarTarjeta
            // 
            resources.ApplyResources(_BAsignarTarjeta, "_BAsignarTarjeta");
            _BAsignarTarjeta.Name = "_BAsignarTarjeta";
            _BAsignarTarjeta.Values.Text = resources.GetString("_BAsignarTarjeta.Values.Text");
            _BAsignarTarjeta.Click += new System.EventHandler(_BAsignarTarjeta_Click);
            // 
            // _GrupoAcceso
            // 
            resources.ApplyResources(_GrupoAcceso, "_GrupoAcceso");
            _GrupoAcceso.Name = "_GrupoAcceso";
            _GrupoAcceso.Panel.Controls.Add(_LPermitirAcceso);
            _GrupoAcceso.Panel.Controls.Add(_LDenegarAcceso);
            _GrupoAcceso.Panel.Controls.Add(_IAcceso);
            _GrupoAcceso.Panel.Controls.Add(_BObra_Cont);
            _GrupoAcceso.Panel.Controls.Add(_BDocumentacion_Cont);
            _GrupoAcceso.Panel.Controls.Add(_IEstadoDoc);
            _GrupoAcceso.Panel.Controls.Add(_IEstadoObras);
            _GrupoAcceso.Panel.Controls.Add(kryptonLabel12);
            _GrupoAcceso.Panel.Controls.Add(kryptonLabel13);
            // 
            // _LPermitirAcceso
            // 
            resources.ApplyResources(_LPermitirAcceso, "_LPermitirAcceso");
            _LPermitirAcceso.Name = "_LPermitirAcceso";
            _LPermitirAcceso.StateCommon.ShortText.Color1 = System.Drawing.Color.FromArgb(0, 192, 0);
            _LPermitirAcceso.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LPermitirAcceso.Values.Text = resources.GetString("_LPermitirAcceso.Values.Text");
            // 
            // _LDenegarAcceso
            // 
            resources.ApplyResources(_LDenegarAcceso, "_LDenegarAcceso");
            _LDenegarAcceso.Name = "_LDenegarAcceso";
            _LDenegarAcceso.StateCommon.ShortText.Color1 = System.Drawing.Color.Red;
            _LDenegarAcceso.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LDenegarAcceso.Values.Text = resources.GetString("_LDenegarAcceso.Values.Text");
            // 
            // _IAcceso
            // 
            _IAcceso.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(_IAcceso, "_IAcceso");
            _IAcceso.Name = "_IAcceso";
            _IAcceso.TabStop = false;
            // 
            // _BObra_Cont
            // 
            resources.ApplyResources(_BObra_Cont, "_BObra_Cont");
            _BObra_Cont.Name = "_BObra_Cont";
            _BObra_Cont.Values.Text = resources.GetString("_BObra_Cont.Values.Text");
            _BObra_Cont.Click += new System.EventHandler(_BObra_Cont_Click);
            // 
            // _BDocumentacion_Cont
            // 
            resources.ApplyResources(_BDocumentacion_Cont, "_BDocumentacion_Cont");
            _BDocumentacion_Cont.Name = "_BDocumentacion_Cont";
            _BDocumentacion_Cont.Values.Text = resources.GetString("_BDocumentacion_Cont.Values.Text");
            _BDocumentacion_Cont.Click += new System.EventHandler(_BDocumentacion_Cont_Click);
            // 
            // _IEstadoDoc
            // 
            _IEstadoDoc.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(_IEstadoDoc, "_IEstadoDoc");
            _IEstadoDoc.Name = "_IEstadoDoc";
            _IEstadoDoc.TabStop = false;
            // 
            // _IEstadoObras
            // 
            _IEstadoObras.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(_IEstadoObras, "_IEstadoObras");
            _IEstadoObras.Name = "_IEstadoObras";
            _IEstadoObras.TabStop = false;
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(kryptonLabel12, "kryptonLabel12");
            kryptonLabel12.Name = "kryptonLabel12";
            kryptonLabel12.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // kryptonLabel13
            // 
            resources.ApplyResources(kryptonLabel13, "kryptonLabel13");
            kryptonLabel13.Name = "kryptonLabel13";
            kryptonLabel13.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel13.Values.Text = resources.GetString("kryptonLabel13.Values.Text");
            // 
            // _HInfoContratas
            // 
            _HInfoContratas.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonLowProfile;
            _HInfoContratas.HeaderStylePrimary = ComponentFactory.Krypton.Toolkit.HeaderStyle.Custom2;
            _HInfoContratas.HeaderVisibleSecondary = false;
            resources.ApplyResources(_HInfoContratas, "_HInfoContratas");
            _HInfoContratas.Name = "_HInfoContratas";
            _HInfoContratas.Panel.Controls.Add(_IFotoEmpleado);
            _HInfoContratas.Panel.Controls.Add(_GrupoEmpleado);
            _HInfoContratas.ValuesPrimary.Heading = resources.GetString("_HInfoContratas.ValuesPrimary.Heading");
            _HInfoContratas.ValuesPrimary.Image = (System.Drawing.Image)resources.GetObject("_HInfoContratas.ValuesPrimary.Image");
            // 
            // _IFotoEmpleado
            // 
            _IFotoEmpleado.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(_IFotoEmpleado, "_IFotoEmpleado");
            _IFotoEmpleado.Name = "_IFotoEmpleado";
            _IFotoEmpleado.TabStop = false;
            // 
            // _GrupoEmpleado
            // 
            _GrupoEmpleado.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonLowProfile;
            resources.ApplyResources(_GrupoEmpleado, "_GrupoEmpleado");
            _GrupoEmpleado.Name = "_GrupoEmpleado";
            _GrupoEmpleado.Panel.Controls.Add(_GrupoVehiculo);
            _GrupoEmpleado.Panel.Controls.Add(_LTarjetaEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(kryptonLabel15);
            _GrupoEmpleado.Panel.Controls.Add(_LApellidosEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(kryptonLabel14);
            _GrupoEmpleado.Panel.Controls.Add(_LEmpresaEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(_LLabelEmpresa);
            _GrupoEmpleado.Panel.Controls.Add(_LDocumentoEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(_LLabelDocumentoEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(_LNombreEmpleado);
            _GrupoEmpleado.Panel.Controls.Add(_LLabelNombreEmpleado);
            // 
            // _GrupoVehiculo
            // 
            _GrupoVehiculo.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.ButtonLowProfile;
            resources.ApplyResources(_GrupoVehiculo, "_GrupoVehiculo");
            _GrupoVehiculo.Name = "_GrupoVehiculo";
            _GrupoVehiculo.Panel.Controls.Add(_LEmpresaVehiculo);
            _GrupoVehiculo.Panel.Controls.Add(_LLabelEmpresaVehiculo);
            _GrupoVehiculo.Panel.Controls.Add(_LMatricula);
            _GrupoVehiculo.Panel.Controls.Add(_LLabelMatricula);
            _GrupoVehiculo.Panel.Controls.Add(_LModelo);
            _GrupoVehiculo.Panel.Controls.Add(_LLabelModelo);
            // 
            // _LEmpresaVehiculo
            // 
            resources.ApplyResources(_LEmpresaVehiculo, "_LEmpresaVehiculo");
            _LEmpresaVehiculo.Name = "_LEmpresaVehiculo";
            _LEmpresaVehiculo.Values.Text = resources.GetString("_LEmpresaVehiculo.Values.Text");
            // 
            // _LLabelEmpresaVehiculo
            // 
            resources.ApplyResources(_LLabelEmpresaVehiculo, "_LLabelEmpresaVehiculo");
            _LLabelEmpresaVehiculo.Name = "_LLabelEmpresaVehiculo";
            _LLabelEmpresaVehiculo.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelEmpresaVehiculo.Values.Text = resources.GetString("_LLabelEmpresaVehiculo.Values.Text");
            // 
            // _LMatricula
            // 
            resources.ApplyResources(_LMatricula, "_LMatricula");
            _LMatricula.Name = "_LMatricula";
            _LMatricula.Values.Text = resources.GetString("_LMatricula.Values.Text");
            // 
            // _LLabelMatricula
            // 
            resources.ApplyResources(_LLabelMatricula, "_LLabelMatricula");
            _LLabelMatricula.Name = "_LLabelMatricula";
            _LLabelMatricula.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelMatricula.Values.Text = resources.GetString("_LLabelMatricula.Values.Text");
            // 
            // _LModelo
            // 
            resources.ApplyResources(_LModelo, "_LModelo");
            _LModelo.Name = "_LModelo";
            _LModelo.Values.Text = resources.GetString("_LModelo.Values.Text");
            // 
            // _LLabelModelo
            // 
            resources.ApplyResources(_LLabelModelo, "_LLabelModelo");
            _LLabelModelo.Name = "_LLabelModelo";
            _LLabelModelo.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelModelo.Values.Text = resources.GetString("_LLabelModelo.Values.Text");
            // 
            // _LTarjetaEmpleado
            // 
            resources.ApplyResources(_LTarjetaEmpleado, "_LTarjetaEmpleado");
            _LTarjetaEmpleado.Name = "_LTarjetaEmpleado";
            _LTarjetaEmpleado.Values.Text = resources.GetString("_LTarjetaEmpleado.Values.Text");
            // 
            // kryptonLabel15
            // 
            resources.ApplyResources(kryptonLabel15, "kryptonLabel15");
            kryptonLabel15.Name = "kryptonLabel15";
            kryptonLabel15.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel15.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel15.Values.Text = resources.GetString("kryptonLabel15.Values.Text");
            // 
            // _LApellidosEmpleado
            // 
            resources.ApplyResources(_LApellidosEmpleado, "_LApellidosEmpleado");
            _LApellidosEmpleado.Name = "_LApellidosEmpleado";
            _LApellidosEmpleado.Values.Text = resources.GetString("_LApellidosEmpleado.Values.Text");
            // 
            // kryptonLabel14
            // 
            resources.ApplyResources(kryptonLabel14, "kryptonLabel14");
            kryptonLabel14.Name = "kryptonLabel14";
            kryptonLabel14.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            kryptonLabel14.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            kryptonLabel14.Values.Text = resources.GetString("kryptonLabel14.Values.Text");
            // 
            // _LEmpresaEmpleado
            // 
            resources.ApplyResources(_LEmpresaEmpleado, "_LEmpresaEmpleado");
            _LEmpresaEmpleado.Name = "_LEmpresaEmpleado";
            _LEmpresaEmpleado.Values.Text = resources.GetString("_LEmpresaEmpleado.Values.Text");
            // 
            // _LLabelEmpresa
            // 
            resources.ApplyResources(_LLabelEmpresa, "_LLabelEmpresa");
            _LLabelEmpresa.Name = "_LLabelEmpresa";
            _LLabelEmpresa.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelEmpresa.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LLabelEmpresa.Values.Text = resources.GetString("_LLabelEmpresa.Values.Text");
            // 
            // _LDocumentoEmpleado
            // 
            resources.ApplyResources(_LDocumentoEmpleado, "_LDocumentoEmpleado");
            _LDocumentoEmpleado.Name = "_LDocumentoEmpleado";
            _LDocumentoEmpleado.Values.Text = resources.GetString("_LDocumentoEmpleado.Values.Text");
            // 
            // _LLabelDocumentoEmpleado
            // 
            resources.ApplyResources(_LLabelDocumentoEmpleado, "_LLabelDocumentoEmpleado");
            _LLabelDocumentoEmpleado.Name = "_LLabelDocumentoEmpleado";
            _LLabelDocumentoEmpleado.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelDocumentoEmpleado.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LLabelDocumentoEmpleado.Values.Text = resources.GetString("_LLabelDocumentoEmpleado.Values.Text");
            // 
            // _LNombreEmpleado
            // 
            resources.ApplyResources(_LNombreEmpleado, "_LNombreEmpleado");
            _LNombreEmpleado.Name = "_LNombreEmpleado";
            _LNombreEmpleado.Values.Text = resources.GetString("_LNombreEmpleado.Values.Text");
            // 
            // _LLabelNombreEmpleado
            // 
            resources.ApplyResources(_LLabelNombreEmpleado, "_LLabelNombreEmpleado");
            _LLabelNombreEmpleado.Name = "_LLabelNombreEmpleado";
            _LLabelNombreEmpleado.StateCommon.ShortText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _LLabelNombreEmpleado.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            _LLabelNombreEmpleado.Values.Text = resources.GetString("_LLabelNombreEmpleado.Values.Text");
            // 
            // _PanelInteriorCont
            // 
            resources.ApplyResources(_PanelInteriorCont, "_PanelInteriorCont");
            _PanelInteriorCont.BackColor = System.Drawing.Color.Transparent;
            _PanelInteriorCont.BotonBajarEnabled = false;
            _PanelInteriorCont.BotonBajarVisible = false;
            _PanelInteriorCont.BotonEditarEnabled = false;
            _PanelInteriorCont.BotonEditarVisible = false;
            _PanelInteriorCont.BotonEliminarEnabled = false;
            _PanelInteriorCont.BotonEliminarVisible = false;
            _PanelInteriorCont.BotonExtra1Enabled = true;
            _PanelInteriorCont.BotonExtra1Imagen = (System.Drawing.Image)resources.GetObject("_PanelInteriorCont.BotonExtra1Imagen");
            _PanelInteriorCont.BotonExtra1Visible = false;
            _PanelInteriorCont.BotonExtra2Enabled = true;
            _PanelInteriorCont.BotonExtra2Imagen = (System.Drawing.Image)resources.GetObject("_PanelInteriorCont.BotonExtra2Imagen");
            _PanelInteriorCont.BotonExtra2Visible = false;
            _PanelInteriorCont.BotonNuevoEnabled = true;
            _PanelInteriorCont.BotonNuevoVisible = false;
            _PanelInteriorCont.BotonSubirEnabled = false;
            _PanelInteriorCont.BotonSubirVisible = false;
            _PanelInteriorCont.Controls.Add(_DGVInteriorCont);
            _PanelInteriorCont.Imagen = null;
            _PanelInteriorCont.Name = "_PanelInteriorCont";
            _PanelInteriorCont.SoloLectura = false;
            // 
            // _DGVInteriorCont
            // 
            _DGVInteriorCont.AllowUserToAddRows = false;
            _DGVInteriorCont.AllowUserToDeleteRows = false;
            _DGVInteriorCont.AllowUserToResizeRows = false;
            _DGVInteriorCont.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            _DGVInteriorCont.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Col_Cont_Tipo,
            Col_Cont_Documento,
            Col_Cont_Nombre,
            Col_Cont_Empresa,
            Col_Cont_Tarjeta,
            Col_Cont_Perfil,
            Col_Cont_FechaEntrada,
            Col_Cont_Garita});
            resources.ApplyResources(_DGVInteriorCont, "_DGVInteriorCont");
            _DGVInteriorCont.GridStyles.Style = ComponentFactory.Krypton.Toolkit.DataGridViewStyle.Custom1;
            _DGVInteriorCont.GridStyles.StyleBackground = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.GridBackgroundCustom1;
            _DGVInteriorCont.GridStyles.StyleColumn = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorCont.GridStyles.StyleDataCells = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorCont.GridStyles.StyleRow = ComponentFactory.Krypton.Toolkit.GridStyle.Custom1;
            _DGVInteriorCont.MultiSelect = false;
            _DGVInteriorCont.Name = "_DGVInteriorCont";
            _DGVInteriorCont.ReadOnly = true;
            _DGVInteriorCont.RowHeadersVisible = false;
            _DGVInteriorCont.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _DGVInteriorCont.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            _DGVInteriorCont.SuspenderRepintado = false;
            // 
            // Col_Cont_Tipo
            // 
            resources.ApplyResources(Col_Cont_Tipo, "Col_Cont_Tipo");
            Col_Cont_Tipo.Name = "Col_Cont_Tipo";
            Col_Cont_Tipo.ReadOnly = true;
            // 
            // Col_Cont_Documento
            // 
            resources.ApplyResources(Col_Cont_Documento, "Col_Cont_Documento");
            Col_Cont_Documento.Name = "Col_Cont_Documento";
            Col_Cont_Documento.ReadOnly = true;
            // 
            // Col_Cont_Nombre
            // 
            Col_Cont_Nombre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(Col_Cont_Nombre, "Col_Cont_Nombre");
            Col_Cont_Nombre.Name = "Col_Cont_Nombre";
            Col_Cont_Nombre.ReadOnly = true;
            // 
            // Col_Cont_Empresa
            // 
            resources.ApplyResources(Col_Cont_Empresa, "Col_Cont_Empresa");
            Col_Cont_Empresa.Name = "Col_Cont_Empresa";
            Col_Cont_Empresa.ReadOnly = true;
            // 
            // Col_Cont_Tarjeta
            // 
            resources.ApplyResources(Col_Cont_Tarjeta, "Col_Cont_Tarjeta");
            Col_Cont_Tarjeta.Name = "Col_Cont_Tarjeta";
            Col_Cont_Tarjeta.ReadOnly = true;
            // 
            // Col_Cont_Perfil
            // 
            resources.ApplyResources(Col_Cont_Perfil, "Col_Cont_Perfil");
            Col_Cont_Perfil.Name = "Col_Cont_Perfil";
            Col_Cont_Perfil.ReadOnly = true;
            // 
            // Col_Cont_FechaEntrada
            // 
            resources.ApplyResources(Col_Cont_FechaEntrada, "Col_Cont_FechaEntrada");
            Col_Cont_FechaEntrada.Name = "Col_Cont_FechaEntrada";
            Col_Cont_FechaEntrada.ReadOnly = true;
            // 
            // Col_Cont_Garita
            // 
            resources.ApplyResources(Col_Cont_Garita, "Col_Cont_Garita");
            Col_Cont_Garita.Name = "Col_Cont_Garita";
            Col_Cont_Garita.ReadOnly = true;
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(kryptonLabel5, "kryptonLabel5");
            kryptonLabel5.Name = "kryptonLabel5";
            kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(kryptonLabel6, "kryptonLabel6");
            kryptonLabel6.Name = "kryptonLabel6";
            kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(kryptonLabel8, "kryptonLabel8");
            kryptonLabel8.Name = "kryptonLabel8";
            kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(kryptonLabel9, "kryptonLabel9");
            kryptonLabel9.Name = "kryptonLabel9";
            kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(kryptonLabel10, "kryptonLabel10");
            kryptonLabel10.Name = "kryptonLabel10";
            kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(kryptonLabel11, "kryptonLabel11");
            kryptonLabel11.Name = "kryptonLabel11";
            kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // _TimerCont
            // 
            _TimerCont.Interval = 1000;
            _TimerCont.Tick += new System.EventHandler(_TimerCont_Tick);
            // 
            // _TimerVis
            // 
            _TimerVis.Interval = 1000;
            _TimerVis.Tick += new System.EventHandler(_TimerVis_Tick);
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(pgFlowLayoutPanel2);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            kryptonPanel1.StateCommon.Color1 = System.Drawing.Color.Transparent;
            // 
            // FGarita
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            resources.ApplyResources(pgCategoriaVentana2, "pgCategoriaVentana2");
            pgCategoriaVentana2.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana2.NumPanel = 1;
            pgCategoriaVentana2.Panel = PanelCategoria2;
            pgCategoriaVentana2.SoloLectura = false;
            Categorias.Add(pgCategoriaVentana1);
            Categorias.Add(pgCategoriaVentana2);
            Name = "FGarita";
            Load += new System.EventHandler(FGaritaEvvorio_Load);
            ((System.ComponentModel.ISupportInitialize)PanelCategoria1).EndInit();
            PanelCategoria1.ResumeLayout(false);
            PanelCategoria1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria2).EndInit();
            PanelCategoria2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)PanelCategoria3).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria4).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria5).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria6).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria7).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria8).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria9).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria10).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria11).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria12).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria13).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria14).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria15).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria16).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria17).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria18).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria19).EndInit();
            ((System.ComponentModel.ISupportInitialize)PanelCategoria20).EndInit();
            ((System.ComponentModel.ISupportInitialize)_PanelFondo).EndInit();
            _PanelInteriorVis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_DGVInteriorVis).EndInit();
            pgFlowLayoutPanel1.ResumeLayout(false);
            _PanelBuscarVisitas.ResumeLayout(false);
            _PanelBuscarVisitas.PerformLayout();
            _PanelBusquedaVis.ResumeLayout(false);
            _PanelVisita.ResumeLayout(false);
            _PanelVisitantes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_DGVVisitantes).EndInit();
            _PanelVisitasHoy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_DGVVisitas).EndInit();
            pgFlowLayoutPanel2.ResumeLayout(false);
            _PanelInfoContrata.ResumeLayout(false);
            _PanelInfoContrata.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)kryptonHeaderGroup2.Panel).EndInit();
            kryptonHeaderGroup2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)kryptonHeaderGroup2).EndInit();
            kryptonHeaderGroup2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_GrupoAcceso.Panel).EndInit();
            _GrupoAcceso.Panel.ResumeLayout(false);
            _GrupoAcceso.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_GrupoAcceso).EndInit();
            _GrupoAcceso.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_IAcceso).EndInit();
            ((System.ComponentModel.ISupportInitialize)_IEstadoDoc).EndInit();
            ((System.ComponentModel.ISupportInitialize)_IEstadoObras).EndInit();
            ((System.ComponentModel.ISupportInitialize)_HInfoContratas.Panel).EndInit();
            _HInfoContratas.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_HInfoContratas).EndInit();
            _HInfoContratas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_IFotoEmpleado).EndInit();
            ((System.ComponentModel.ISupportInitialize)_GrupoEmpleado.Panel).EndInit();
            _GrupoEmpleado.Panel.ResumeLayout(false);
            _GrupoEmpleado.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_GrupoEmpleado).EndInit();
            _GrupoEmpleado.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_GrupoVehiculo.Panel).EndInit();
            _GrupoVehiculo.Panel.ResumeLayout(false);
            _GrupoVehiculo.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_GrupoVehiculo).EndInit();
            _GrupoVehiculo.ResumeLayout(false);
            _PanelInteriorCont.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)_DGVInteriorCont).EndInit();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
