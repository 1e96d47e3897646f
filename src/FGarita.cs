/*
 * Sets up a Windows Forms guard-post window that takes part in the application's event system and
 * shows visits and people currently inside. The constructor builds controls and two LINQ to SQL
 * load-option sets, and seeds the guard-post lookup table. The load handler lays the panels out,
 * overlays alternate groups and labels in shared spots, refreshes the visits view once and starts
 * both timers. The window also reports the event types it wants to receive, which include card
 * swipes, visit updates, resource changes, manual access and one-minute and one-second timer
 * ticks.
 */
using BD;
using ComponentFactory.Krypton.Toolkit;
using Eventos;
using PAComun;
using PAComun.Clases;
using PAComun.Clases.ModuloGestionVisitas;
using PAComun.ServicioIntegracionMatrix;
using PGNucleo;
using PGNucleo.Controles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion, PGIFormularioConfiguracion, PGIReceptorEventos
    {
        #region Constructores

        /// <summary>
        /// Field initializers run before this body, so the reader list, the visits binding list and
        /// the two cell styles exist even when the early return below skips the rest.
        /// </summary>
        public FGarita()
        {
            // When the global flag is off, the method returns before InitializeComponent, so no
            // controls are created and the load options and guard-post dictionary stay null.
            if (!PGVentana.InicializarComponentes)
                return;

            this.InitializeComponent();

            // Each LoadWith fetches the named related rows together with the parent entity in the
            // same query, instead of loading them lazily one row at a time. For example, a visit
            // arrives with its visit-person rows, and each of those rows with its person and
            // profile history.
            _DloVisitasHoy = new DataLoadOptions();
            _DloVisitasHoy.LoadWith<VIS_Visita>(x => x.VIS_VisitaPersonas);
            _DloVisitasHoy.LoadWith<VIS_VisitaPersona>(x => x.PAC_Persona);
            _DloVisitasHoy.LoadWith<VIS_Visita>(x => x.PAC_Persona);
            _DloVisitasHoy.LoadWith<VIS_VisitaPersona>(x => x.ACC_HistoricoPerfilPersona);
            _DloVisitasHoy.LoadWith<VIS_Visita>(x => x.VIS_Vehiculo);
            _DloVisitasHoy.LoadWith<PAC_Persona>(x => x.VIS_Comentario);
            _DloVisitasHoy.LoadWith<CTT_Empleado>(x => x.PAC_Persona);

            // A smaller set of related rows for the people-inside grid, covering each employee's
            // person plus that person's access record and comments.
            _DloEnInterior = new DataLoadOptions();
            _DloEnInterior.LoadWith<CTT_Empleado>(x => x.PAC_Persona);
            _DloEnInterior.LoadWith<PAC_Persona>(x => x.ACC_Persona);
            _DloEnInterior.LoadWith<PAC_Persona>(x => x.VIS_Comentario);
            _DloEnInterior.LoadWith<VIS_VisitaPersona>(x => x.PAC_Persona);

            _IDPuestoSeguridad = new Dictionary<int, string>();
            // Key 0 exists from construction, so reading index 0 finds a value instead of throwing
            // KeyNotFoundException. Because MiPuestoSeguridad defaults to 0, a lookup with the
            // default post succeeds.
            _IDPuestoSeguridad[0] = "";
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// A new list is built on every read, so a caller that changes the returned list does not
        /// affect later reads. The eight types listed are the events this window asks to receive.
        /// </summary>
        public List<Type> ClasesEventoRecepcion
        {
            get
            {
                return new List<Type>
                {
                    typeof(PasoTarjeta),
                    typeof(PGEvento_ActualizacionVisita),
                    typeof(PGEvento_Timer1m),
                    typeof(PGEvento_Timer1s),
                    typeof(PAEvento_RecursoModificado),
                    typeof(PAEvento_RecursoAsignado),
                    typeof(PGEvento_AccesoManual),
                    typeof(PGEvento_FinalizarVisita)
                };
            }
        }

        #endregion

        #region Campos

        private int _DiasVisitasFin;
        private int _DiasAnterioresVisitaSinComenzar;
        private int _DiasSiguientesVisitasSinComenzar;
        private List<Lector> _Lectores = new List<Lector>();
        private Lector lectorAsignacion;
        private FLeerTarjeta _VentanaAsignarTarjeta;
        private FLeerTarjeta _VentanaRetirarTarjeta;
        private List<DocumentosEntidad> lDocs;
        private List<VCTT_EntidadActivaObra> lObras;
        private List<VCTT_DatosEntidad> _LContratasBusqueda;
        private List<int> _ListaVisitasBusqueda;
        private int? _IDEntidadMostrada;
        private int? _IDVisitaSeleccionada;
        private DataLoadOptions _DloVisitasHoy;
        private DataLoadOptions _DloEnInterior;
        private Dictionary<int, string> _IDPuestoSeguridad;
        /// <summary>
        /// Defaults to 0, which matches the key seeded into _IDPuestoSeguridad in the constructor.
        /// </summary>
        private int MiPuestoSeguridad;
        private bool _VisitasHoy = true;
        /// <summary>
        /// Captured when the form object is created, not when it loads.
        /// </summary>
        private DateTime _FechaUltimaActualizacion = DateTime.Now;
        /// <summary>
        /// The 100-pixel left padding pushes the cell's content 100 pixels to the right, while the
        /// zero-padding style below restores the normal position. Switching a cell between these
        /// two styles moves its button.
        /// </summary>
        private readonly DataGridViewCellStyle _CeldaBotonOculta = new DataGridViewCellStyle { Padding = new Padding(100, 0, 0, 0) };
        private readonly DataGridViewCellStyle _CeldaBotonMostrada = new DataGridViewCellStyle { Padding = new Padding(0, 0, 0, 0) };
        /// <summary>
        /// BindingList raises ListChanged when items are added or removed, so a grid bound to it
        /// refreshes without being rebound.
        /// </summary>
        private BindingList<VisitaHoy> _ListaVisitasHoy = new BindingList<VisitaHoy>();
        /// <summary>
        /// Both search texts start non-null, so comparing new input against them needs no null
        /// check.
        /// </summary>
        private string _UltimoTextoBuscadoCont = "";
        private string _UltimoTextoBuscadoVis = "";

        #endregion

        #region Controles

        private IContainer components;
        private KryptonTextBox _EFiltroVis;
        private PGControlPanelGestion _PanelInteriorVis;
        private PGDataGridEnPanel _DGVInteriorVis;
        private PGFlowLayoutPanel pgFlowLayoutPanel1;
        private KryptonButton _BEscanearDoc_Vis;
        private PGFlowLayoutPanel pgFlowLayoutPanel2;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonButton _BEscanearDoc_Contratas;
        private KryptonTextBox _EBuscar_Contratas;
        private KryptonHeaderGroup _HInfoContratas;
        private KryptonGroup _GrupoEmpleado;
        private KryptonLabel _LLabelEmpresa;
        private KryptonLabel _LDocumentoEmpleado;
        private KryptonLabel _LLabelDocumentoEmpleado;
        private KryptonLabel _LNombreEmpleado;
        private KryptonLabel _LLabelNombreEmpleado;
        private KryptonLabel _LEmpresaEmpleado;
        private KryptonGroup _GrupoVehiculo;
        private KryptonLabel _LEmpresaVehiculo;
        private KryptonLabel _LLabelEmpresaVehiculo;
        private KryptonLabel _LMatricula;
        private KryptonLabel _LLabelMatricula;
        private KryptonLabel _LModelo;
        private KryptonLabel _LLabelModelo;
        private KryptonLabel kryptonLabel5;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel8;
        private KryptonLabel kryptonLabel9;
        private KryptonLabel kryptonLabel10;
        private KryptonLabel kryptonLabel11;
        private KryptonLabel kryptonLabel12;
        private PictureBox _IEstadoDoc;
        private KryptonButton _BDocumentacion_Cont;
        private PictureBox _IEstadoObras;
        private KryptonLabel kryptonLabel13;
        private KryptonButton _BObra_Cont;
        private PictureBox _IFotoEmpleado;
        private KryptonLabel _LApellidosEmpleado;
        private KryptonLabel kryptonLabel14;
        private KryptonLabel _LDenegarAcceso;
        private KryptonLabel _LPermitirAcceso;
        private PictureBox _IAcceso;
        private KryptonGroup _GrupoAcceso;
        private KryptonButton _BSalir;
        private KryptonButton _BEntrar;
        private KryptonButton _BHistoricoAccesos;
        private KryptonButton _BRetirarTarjeta;
        private KryptonButton _BAsignarTarjeta;
        /// <summary>
        /// System.Windows.Forms.Timer, so its Tick handler runs on the UI thread and can touch
        /// controls directly.
        /// </summary>
        private Timer _TimerCont;
        private KryptonLabel _LNoHayCoincidenciasCont;
        private KryptonLabel _LHayCoincidenciasCont;
        private KryptonButton _BSeleccionarCont;
        private PGControlPanelGestion _PanelInteriorCont;
        private PGDataGridEnPanel _DGVInteriorCont;
        private KryptonButton _BSeleccionarVis;
        private KryptonLabel _LHayCoincidenciasVis;
        private KryptonLabel _LNoHayCoincidenciasVis;
        private PGFlowLayoutPanel _PanelBusquedaVis;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel _LObservacionesVis;
        private KryptonLabel _LVisitaVis;
        private KryptonLabel _LEmpresaVis;
        private KryptonLabel _LHoraPrevistaVis;
        private PGDataGridEnPanel _DGVVisitantes;
        private Timer _TimerVis;
        private PGControlPanelGestion _PanelVisitantes;
        private PGControlPanelGestion _PanelVisita;
        private KryptonLabel _LTarjetaEmpleado;
        private KryptonLabel kryptonLabel15;
        private PGControlPanelGestion _PanelBuscarVisitas;
        private KryptonLabel _LVehiculoVis;
        private KryptonLabel kryptonLabel16;
        private PGControlPanelGestion _PanelVisitasHoy;
        private PGDataGridEnPanel _DGVVisitas;
        private PGControlPanelGestion _PanelInfoContrata;
        private KryptonLabel _LHoraSalidaVis;
        private KryptonLabel _LHoraEntradaVis;
        private KryptonLabel kryptonLabel17;
        private KryptonLabel kryptonLabel7;
        private KryptonPanel kryptonPanel1;
        private DataGridViewImageColumn Col_Estado;
        private DataGridViewImageColumn Col_Vis_Warning;
        private KryptonDataGridViewTextBoxColumn Col_Vis_Nombre;
        private KryptonDataGridViewTextBoxColumn Col_Vis_Documento;
        private KryptonDataGridViewTextBoxColumn Col_Tarjetas;
        private KryptonDataGridViewButtonColumn Col_Asignar;
        private KryptonDataGridViewButtonColumn Col_Entrar;
        private KryptonDataGridViewButtonColumn Col_Salir;
        private KryptonDataGridViewButtonColumn Col_Finalizar;
        private DataGridViewImageColumn Col_Vis_Estado;
        private DataGridViewImageColumn Col_Vis_Tarjeta;
        private DataGridViewImageColumn Col_Warning;
        private KryptonDataGridViewTextBoxColumn Col_Visitantes;
        private KryptonDataGridViewTextBoxColumn Col_Vehiculo;
        private KryptonDataGridViewTextBoxColumn Col_VisitaA;
        private KryptonDataGridViewTextBoxColumn Col_FechaPrevista;
        private KryptonDataGridViewTextBoxColumn Col_FechaInicio;
        private KryptonDataGridViewTextBoxColumn Col_FechaFin;
        private KryptonButton _BLimpiarVis;
        private KryptonButton _BLimpiarCont;
        private DataGridViewImageColumn Col_Vis_Tipo;
        private KryptonDataGridViewTextBoxColumn Col_Documento;
        private KryptonDataGridViewTextBoxColumn Col_Nombre;
        private KryptonDataGridViewTextBoxColumn Col_Empresa;
        private KryptonDataGridViewTextBoxColumn Col_Tarjeta;
        private KryptonDataGridViewTextBoxColumn Col_Perfil;
        private KryptonDataGridViewTextBoxColumn Col_FechaEntrada;
        private KryptonDataGridViewTextBoxColumn Col_Garita;
        private DataGridViewImageColumn Col_Cont_Tipo;
        private KryptonDataGridViewTextBoxColumn Col_Cont_Documento;
        private KryptonDataGridViewTextBoxColumn Col_Cont_Nombre;
        private KryptonDataGridViewTextBoxColumn Col_Cont_Empresa;
        private KryptonDataGridViewTextBoxColumn Col_Cont_Tarjeta;
        private KryptonDataGridViewTextBoxColumn Col_Cont_Perfil;
        private KryptonDataGridViewTextBoxColumn Col_Cont_FechaEntrada;
        private DataGridViewTextBoxColumn Col_Cont_Garita;

        #endregion

        #region Métodos

        /// <summary>
        /// The order matters here. Event reception is initialized first, the visits grid is cleared
        /// and refreshed once, and only then does its timer start. The contractor side is hidden
        /// the same way before its own timer starts.
        /// </summary>
        private void FGaritaEvvorio_Load(object sender, EventArgs e)
        {
            ((PGFContenedorCliente)ContenedorCliente).InicializarComprobacionRecepcionEventos();

            // Reinicio del DataGridView
            _DGVVisitas.Columns.Clear();

            // ExisteDeltaID is evaluated once here at load, and the contractor scan button below
            // uses the same check.
            _BEscanearDoc_Vis.Enabled = DeltaID.ExisteDeltaID();

            // The first refresh runs before _TimerVis starts, so the grid is filled before the
            // first tick.
            ActualizarInterfazVisitas(null, -1, false, false);

            // Configuración de la ventana de coincidencias:
            _LHayCoincidenciasVis.Location = _LNoHayCoincidenciasVis.Location;

            // Starting the timer after the initial refresh means no tick can fire against a
            // half-configured grid.
            _TimerVis.Start();

            _BEscanearDoc_Contratas.Enabled = DeltaID.ExisteDeltaID();
            // Colocar paneles de Vehículos y Lector en su sitio.
            _GrupoVehiculo.Location = _GrupoEmpleado.Location;
            // The vehicle group takes the employee group's bounds, so the two share one spot and
            // the form shows one or the other by toggling visibility.
            _GrupoVehiculo.Size = _GrupoEmpleado.Size;
            // The chained assignment hides both groups until something is selected.
            _GrupoVehiculo.Visible = _GrupoEmpleado.Visible = false;

            _HInfoContratas.Text = Properties.Resources.Apartado_Garitas_Informacion;

            // The deny label sits exactly over the permit label, so the access state is shown by
            // making one of them visible.
            _LDenegarAcceso.Location = _LPermitirAcceso.Location;

            _PanelVisitasHoy.Width = 866; // El espacio que le queda en la ventana

            // Configuración de la ventana de coincidencias:
            _LHayCoincidenciasCont.Location = _LNoHayCoincidenciasCont.Location;

            // The contractor details and the match labels are hidden before _TimerCont starts, so
            // its first tick begins from an empty state.
            OcultarContratas();
            OcultarCoincidenciasCont();

            _TimerCont.Start();

            // The width is fixed above while the panel is still laid out, and the panel is hidden
            // only at the end.
            _PanelVisitasHoy.Visible = false;
        }

        #endregion
    }
}
