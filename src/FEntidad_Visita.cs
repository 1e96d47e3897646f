/*
 * Edits one visit in a window: its general fields through the _GCVisita field manager, one
 * ControlVisitaPersona row per visitor, and an optional vehicle with its driver and two kinds of
 * assignable resource (UCR and TAG). EscribirDatosEnControles fills the controls from
 * MiEntidad.BDVisita, LeerDatosDeControles copies them back and applies card and resource
 * assignments, ValidarControles gathers every error, and Guardar saves and then tells the server
 * which people's access may have changed. A one-second timer watches the plate text box and
 * attaches the matching vehicle from the entity's data context. Scanning an identity document adds
 * a visitor row, and card-pass events from the server attach a card code to a row. The
 * _PermitirActualizarCBConductor flag keeps the driver combo from reacting to its own
 * repopulation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BD;
using ComponentFactory.Krypton.Toolkit;
using PAComun;
using PAComun.Clases.Recursos;
using PGNucleo;
using static PGNucleo.GestorClase;
using static PGNucleo.PGFContenedorCliente;
using Timer = System.Windows.Forms.Timer;
using Modulo_GestionVisitas.ControlesVisitas;
using PAComun.ServicioIntegracionMatrix;
using PAComun.ModuloGestionAccesos;

namespace Modulo_GestionVisitas
{
    public class FEntidad_Visita : PGVentanaEntidad, PGIFormularioEntidad, PGIReceptorEventos
    {
        #region Campos

        /// <summary>
        /// Resource type code for UCRs. The same value is used when searching for a UCR in the
        /// click handlers and when releasing UCRs in LeerDatosDeControles, so both stay on one
        /// type.
        /// </summary>
        private const int TIPO_UCR = -3;

        /// <summary>
        /// Resource type code for TAGs, used the same two ways as TIPO_UCR.
        /// </summary>
        private const int TIPO_TAG = -31;

        /// <summary>
        /// Polls the plate text box; see _TimerActualizarVehiculo_Tick.
        /// </summary>
        private Timer _TimerActualizarVehiculo = new Timer();

        /// <summary>
        /// Plate text the timer last acted on. A tick does work only when the text box differs from
        /// it, and EscribirDatosEnControles sets it to the loaded vehicle's plate so that loading a
        /// visit does not start a lookup.
        /// </summary>
        private string _UltimaMatricula = "";

        /// <summary>
        /// One list shared by every visitor row, handed to each ControlVisitaPersona as it is
        /// created and emptied on each reload.
        /// </summary>
        public List<NuevaFechaVisita> PerfilesTemporales = new List<NuevaFechaVisita>();

        /// <summary>
        /// Cleared while EscribirConductor repopulates _CBConductor, so
        /// _CBConductor_SelectedIndexChanged ignores the changes the repopulation causes instead of
        /// writing the driver and calling EscribirConductor again.
        /// </summary>
        private bool _PermitirActualizarCBConductor = true;

        #endregion

        #region Constructor

        public FEntidad_Visita()
        {
            // When the base reports InicializarComponentes as false, nothing is built and the
            // timer is never started.
            if (!InicializarComponentes)
                return;

            InitializeComponent();

            // The start date defaults to the moment the window is built.
            _GCVisita["FechaInicio"].Valor = DateTime.Now;

            // Each picture box background is regenerated at the box's size once, here.
            _PBVehiculo.BackgroundImage = PGUtilidades.GenerarBitmapDeImagen(_PBVehiculo.BackgroundImage, _PBVehiculo.Size);
            _PBVisitante.BackgroundImage = PGUtilidades.GenerarBitmapDeImagen(_PBVisitante.BackgroundImage, _PBVisitante.Size);

            // The timer runs for the whole life of the window and is disposed with it. A tick
            // cannot fire until the message loop runs, so subscribing after Start is not too late.
            _TimerActualizarVehiculo.Interval = 1000;
            _TimerActualizarVehiculo.Start();
            _TimerActualizarVehiculo.Tick += _TimerActualizarVehiculo_Tick;
        }

        /// <summary>
        /// Polled plate lookup. Nothing happens until a visit is bound and the text has changed
        /// since the last tick. Example: typing "12" and then "1234ABC" across two ticks runs two
        /// exact-match lookups; "12" finds no vehicle, so the visit's vehicle is cleared and the
        /// register button is offered, and "1234ABC" attaches the vehicle if one has that plate.
        /// </summary>
        private void _TimerActualizarVehiculo_Tick(object sender, EventArgs e)
        {
            // No visit is bound yet, so there is nothing to attach a vehicle to; _UltimaMatricula
            // is left as is, so the change is picked up once data is bound.
            if (_GCVisita.OrigenDatos == null)
                return;

            if (_EMatricula.Text == _UltimaMatricula)
                return;

            _UltimaMatricula = _EMatricula.Text;

            // An emptied plate detaches any vehicle, and EscribirControlesVehiculo then hides the
            // whole vehicle area.
            if (_UltimaMatricula == "")
            {
                MiEntidad.BDVisita.VIS_Vehiculo = null;

                EscribirControlesVehiculo();

                return;
            }

            // Exact match on Matricula among the vehicles of the entity's own context; if several
            // share a plate, the first one returned wins.
            var vehiculo = MiEntidad.DC.VIS_Vehiculos.FirstOrDefault(m => m.Matricula == _UltimaMatricula);

            // Unknown plate: the visit keeps no vehicle, and because _UltimaMatricula is not empty
            // the redraw offers to register one.
            if (vehiculo == null)
            {
                MiEntidad.BDVisita.VIS_Vehiculo = null;

                EscribirControlesVehiculo();

                return;
            }

            MiEntidad.BDVisita.VIS_Vehiculo = vehiculo;

            EscribirControlesVehiculo();
        }

        /// <summary>
        /// The contact field's click and change handlers are attached when the window is first
        /// shown.
        /// </summary>
        private void FEntidad_Visita_Shown(object sender, EventArgs e)
        {
            var cPersonaContacto = _GCVisita["IDPersonaContacto"] as CampoBoton;
            cPersonaContacto.Click += CPersonaContacto_Click;
            cPersonaContacto.ValorCambiado += CPersonaContacto_ValorCambiado;
        }

        public Type ClaseEntidad
        {
            get { return typeof(Entidad_Visita); }
        }

        /// <summary>
        /// Casts the base entity and throws if it is not an Entidad_Visita.
        /// </summary>
        Entidad_Visita MiEntidad
        {
            get { return (Entidad_Visita)Entidad; }
        }

        /// <summary>
        /// Visitor rows currently in the panel, enumerated afresh on each use. The five
        /// designer-placed rows count too until EscribirDatosEnControles replaces them.
        /// </summary>
        IEnumerable<ControlVisitaPersona> ControlesVisita
        {
            get { return _FLVisitas.Controls.OfType<ControlVisitaPersona>(); }
        }

        /// <summary>
        /// Rebinds the field manager to the visit, rebuilds one row per existing VIS_VisitaPersona
        /// with both row events wired, then redraws the vehicle area.
        /// </summary>
        public void EscribirDatosEnControles()
        {
            _GCVisita.OrigenDatos = new OrigenDatos_Objeto(MiEntidad.BDVisita);
            _GCVisita.Objeto = MiEntidad.BDVisita;
            _GCVisita.EscribirDatosEnControles();

            EscribirPersonaContacto();

            // The rows being replaced are disposed, so their timers and handles go with them.
            foreach (Control fila in _FLVisitas.Controls.Cast<Control>().ToList())
                fila.Dispose();
            _FLVisitas.Controls.Clear();

            // Cleared in place rather than replaced, so the public field keeps referring to the
            // same list the new rows below receive.
            if (PerfilesTemporales.Count > 0)
            {
                PerfilesTemporales.Clear();
            }
            
            foreach (VIS_VisitaPersona bdPersona in MiEntidad.BDVisita.VIS_VisitaPersonas)
            {
                var control = new ControlVisitaPersona(MiEntidad.DC, bdPersona, PerfilesTemporales);
                control.NuevoVisitante += Control_NuevoVisitante;
                control.NuevaFecha += Control_NuevaFechaVisita;
                _FLVisitas.Controls.Add(control);
            }
            // The start date can be edited only while the visit has no positive ID, that is,
            // before it is first saved.
            _GCVisita["FechaInicio"].SoloLectura = MiEntidad.BDVisita.ID > 0;

            // _UltimaMatricula is matched to the stored plate, and EscribirControlesVehiculo
            // writes that plate into the text box, so the next tick sees no change and does not
            // query again. With no vehicle, both are emptied.
            _UltimaMatricula = "";
            if (MiEntidad.BDVisita.VIS_Vehiculo != null)
                _UltimaMatricula = MiEntidad.BDVisita.VIS_Vehiculo.Matricula;
            else
                _EMatricula.Text = "";

            EscribirControlesVehiculo();
        }

        /// <summary>
        /// Redraws the vehicle area in one of three states. An empty plate hides every vehicle
        /// control. A plate without a vehicle shows red text and a button that offers registration.
        /// A found vehicle shows black text, all buttons with resource names or "(unassigned)"
        /// text, and then the driver.
        /// </summary>
        void EscribirControlesVehiculo()
        {
            // The plate text is red by default and turns black only once a vehicle is confirmed
            // below.
            _EMatricula.StateCommon.Content.Color1 = Color.Red;

            if (string.IsNullOrEmpty(_UltimaMatricula))
            {
                _BRegistrarVehiculo.Visible = false;
                _BUCRConductor.Visible = false;
                _BUCRVehiculo.Visible = false;
                _BTAGConductor.Visible = false;
                _BTAGVehiculo.Visible = false;
                _LConductor.Visible = false;
                _CBConductor.Visible = false;
                _LUCR.Visible = false;
                _LTAG.Visible = false;
                return;
            }

            if (MiEntidad.BDVisita.VIS_Vehiculo == null)
            {
                _BRegistrarVehiculo.Visible = true;
                _BRegistrarVehiculo.Text = Properties.Resources.FEntidad_Visita_NoRegistradoPulseAquiParaRegistrarlo;
                _BUCRConductor.Visible = false;
                _BUCRVehiculo.Visible = false;
                _BTAGConductor.Visible = false;
                _BTAGVehiculo.Visible = false;
                _LConductor.Visible = false;
                _CBConductor.Visible = false;
                _LUCR.Visible = false;
                _LTAG.Visible = false;
                return;
            }

            _EMatricula.StateCommon.Content.Color1 = Color.Black;

            // The text box is rewritten with the stored plate, so _EMatricula and _UltimaMatricula
            // stay equal and the timer stays idle.
            _EMatricula.Text = MiEntidad.BDVisita.VIS_Vehiculo.Matricula;

            _BRegistrarVehiculo.Visible = true;
            _BRegistrarVehiculo.Text = Properties.Resources.FEntidad_Visita_RegistradoPulseAquiParaAbrirSuFicha;
            _BUCRConductor.Visible = true;
            _BUCRVehiculo.Visible = true;
            _BTAGConductor.Visible = true;
            _BTAGVehiculo.Visible = true;
            _LConductor.Visible = true;
            _CBConductor.Visible = true;
            _LUCR.Visible = true;
            _LTAG.Visible = true;

            // The vehicle resource buttons show the resources held on the entity, which are not
            // yet written to the database; LeerDatosDeControles applies them.
            if (MiEntidad.BDUCRVehiculo == null)
                _BUCRVehiculo.Text = "(" + Properties.Resources.FEntidad_Visita_SinAsignar + ")";
            else
                _BUCRVehiculo.Text = MiEntidad.BDUCRVehiculo.Nombre;

            if (MiEntidad.BDTAGVehiculo == null)
                _BTAGVehiculo.Text = "(" + Properties.Resources.FEntidad_Visita_SinAsignar + ")";
            else
                _BTAGVehiculo.Text = MiEntidad.BDTAGVehiculo.Nombre;

            EscribirConductor();
        }

        /// <summary>
        /// Repopulates the driver combo with the current visitors and selects the vehicle's driver
        /// if that person is among them. It dereferences VIS_Vehiculo, so callers call it only once
        /// a vehicle is attached, as EscribirControlesVehiculo does after its null checks.
        /// </summary>
        void EscribirConductor()
        {
            _PermitirActualizarCBConductor = false;
            // A snapshot of the visitors taken now; rows added later appear only after the next
            // call.
            _CBConductor.DataSource = BDPersonas.ToList();
            _CBConductor.DisplayMember = "NombreCompleto";
            _CBConductor.ValueMember = "ID";

            if (BDPersonas.Contains(MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona))
            {
                _CBConductor.SelectedItem = MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona;

                if (MiEntidad.BDUCRConductor == null)
                    _BUCRConductor.Text = "(" + Properties.Resources.FEntidad_Visita_SinAsignar + ")";
                else
                    _BUCRConductor.Text = MiEntidad.BDUCRConductor.Nombre;

                if (MiEntidad.BDTAGConductor == null)
                    _BTAGConductor.Text = "(" + Properties.Resources.FEntidad_Visita_SinAsignar + ")";
                else
                    _BTAGConductor.Text = MiEntidad.BDTAGConductor.Nombre;
            }
            else
                _CBConductor.SelectedIndex = -1;

            _PermitirActualizarCBConductor = true;
        }

        /// <summary>
        /// Copies the general fields back, records a driver history entry when the driver changed,
        /// applies the vehicle and driver resource slots, joins finished rows to the visit with
        /// their cards and profiles, and finally drops visit persons that no longer have a row.
        /// </summary>
        public void LeerDatosDeControles()
        {
            _GCVisita.LeerDatosDeControles();

            if (MiEntidad.BDVisita.VIS_Vehiculo != null)
            {
                // Latest history entry of this vehicle, newest Fecha first.
                var conductorActual = MiEntidad.BDVisita.VIS_Vehiculo.VIS_HistoricoConductors.OrderByDescending(h => h.Fecha)
                    .FirstOrDefault(h => h.IDVehiculo == MiEntidad.BDVisita.VIS_Vehiculo.ID);

                // A new entry is added only when there is none or the latest names another person.
                // Example: the latest entry has person 5 and the driver is now 7, so an entry
                // dated now with person 7 is added; if the driver is still 5, nothing is added.
                if (conductorActual == null || conductorActual.IDPersona != MiEntidad.BDVisita.VIS_Vehiculo.IDPersonaConductor)
                {
                    conductorActual = new BD.VIS_HistoricoConductor();
                    conductorActual.Fecha = DateTime.Now;
                    conductorActual.PAC_Persona = MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona;
                    MiEntidad.BDVisita.VIS_Vehiculo.VIS_HistoricoConductors.Add(conductorActual);
                }

                // Each slot either assigns the chosen resource or, when it is null, releases every
                // resource of that type code. Clearing a slot with a button therefore takes effect
                // here.
                if (MiEntidad.BDUCRVehiculo != null)
                    AsignacionRecurso.AsignarRecursoVehiculo(MiEntidad.BDVisita.VIS_Vehiculo, MiEntidad.BDUCRVehiculo, true);
                else
                    AsignacionRecurso.LiberarTodosRecursosDeUnTipo(MiEntidad.BDVisita.VIS_Vehiculo, TIPO_UCR, true);

                if (MiEntidad.BDTAGVehiculo != null)
                    AsignacionRecurso.AsignarRecursoVehiculo(MiEntidad.BDVisita.VIS_Vehiculo, MiEntidad.BDTAGVehiculo, true);
                else
                    AsignacionRecurso.LiberarTodosRecursosDeUnTipo(MiEntidad.BDVisita.VIS_Vehiculo, TIPO_TAG, true);

                if (MiEntidad.BDUCRConductor != null)
                    AsignacionRecurso.AsignarRecursoPersona(MiEntidad.BDUCRConductor, MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona, false);
                else
                    AsignacionRecurso.LiberarTodosRecursosDeUnTipo(MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona, TIPO_UCR, true);

                if (MiEntidad.BDTAGConductor != null)
                    AsignacionRecurso.AsignarRecursoPersona(MiEntidad.BDTAGConductor, MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona, false);
                else
                    AsignacionRecurso.LiberarTodosRecursosDeUnTipo(MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona, TIPO_TAG, true);
            }

            foreach (var controlVisita in ControlesVisita)
            {
                // Empty rows and rows showing an error are skipped entirely: no membership, card
                // or profile change is made for them.
                if (controlVisita.Vacio || controlVisita.Error != "")
                    continue;

                // A new row's VIS_VisitaPersona joins the visit only once it has a person and is
                // not already in the collection.
                if (!MiEntidad.BDVisita.VIS_VisitaPersonas.Contains(controlVisita.BDVisitaPersona) &&
                    controlVisita.BDVisitaPersona.PAC_Persona != null)
                    MiEntidad.BDVisita.VIS_VisitaPersonas.Add(controlVisita.BDVisitaPersona);

                // A card code is assigned to the row's person, created if needed; an empty code
                // removes every card from that person.
                if (!string.IsNullOrEmpty(controlVisita.Codigo))
                    AsignacionRecurso.AsignarTarjetaOCrear(MiEntidad.DC, controlVisita.Codigo,
                    controlVisita.BDVisitaPersona.PAC_Persona, true, true);
                else
                    AsignacionRecurso.DesasignarTodasTarjetas(controlVisita.BDVisitaPersona.PAC_Persona);

                if (controlVisita.BDVisitaPersona.ACC_Perfil != controlVisita.Perfil)
                {
                    controlVisita.BDVisitaPersona.ACC_Perfil = controlVisita.Perfil;
                }
            }

            // Iterates a copy because entries are removed inside the loop. An entry survives only
            // when some row holds this very object and its person is set, so rows taken out of the
            // panel drop their visit persons here.
            foreach (var bdVisitaPersona in MiEntidad.BDVisita.VIS_VisitaPersonas.ToList())
            {
                var personaControl = ControlesVisita.FirstOrDefault(cv => cv.BDVisitaPersona == bdVisitaPersona)?.BDVisitaPersona?.PAC_Persona;
                if (personaControl == null || personaControl != bdVisitaPersona.PAC_Persona)
                    MiEntidad.BDVisita.VIS_VisitaPersonas.Remove(bdVisitaPersona);
            }
        }

        /// <summary>
        /// Checks everything and shows each problem on its control instead of stopping at the
        /// first; returns true only when nothing was flagged.
        /// </summary>
        public bool ValidarControles()
        {
            bool error = false;

            // At least one row must have a person.
            if (BDPersonas.Count() == 0)
            {
                base.MostrarErrorEnControl(_FLVisitas, Properties.Resources.FEntidad_Visita_DebeIncluirAlMenosUnVisitanteEnLaFichaDeLaVisi_Etc);
                error = true;
            }

            // Visit persons of every open visit (no FechaFin) are read once and merged with this
            // window's rows, duplicates removed. Each row then removes its own object from the
            // list and looks for any entry left with the same person.
            IEnumerable<VIS_VisitaPersona> vigentes = MiEntidad.DC.VIS_Visitas.Where(x => x.FechaFin == null).SelectMany(x => x.VIS_VisitaPersonas);
            List<VIS_VisitaPersona> pendientes = new List<VIS_VisitaPersona>(vigentes);
            pendientes.AddRange(ControlesVisita.Select(x => x.BDVisitaPersona));
            pendientes = pendientes.Distinct().ToList();

            foreach (var controlVisita in ControlesVisita)
            {
                if (controlVisita.Vacio)
                    continue;

                if (controlVisita.Error != "")
                {
                    error = true;
                    this.MostrarErrorEnControl(controlVisita, controlVisita.Error);
                }
                // Codes are counted across all rows, the row itself included, so with two rows
                // both holding code "A" both rows are flagged.
                if (!string.IsNullOrEmpty(controlVisita.Codigo) && ControlesVisita.Count(x => x.Codigo == controlVisita.Codigo) > 1)
                {
                    error = true;
                    this.MostrarErrorEnControl(controlVisita, Properties.Resources.FEntidad_Visita_EstaTarjetaEstaAsingadaAVariasPersonasALaVez);
                }

                // Since each row removes itself before searching, a person entered in two rows
                // flags only the first row: when the second is checked, the first is already gone
                // from the list.
                pendientes.Remove(controlVisita.BDVisitaPersona);
                VIS_VisitaPersona otra = pendientes.FirstOrDefault(x => x.IDPersona == controlVisita.BDVisitaPersona.IDPersona);
                if (otra != null)
                {
                    error = true;
                    // An entry with no visit belongs to a row that is not yet attached to a visit;
                    // an entry with a visit names that visit's code in the message.
                    if (otra.VIS_Visita == null)
                        this.MostrarErrorEnControl(controlVisita, String.Format("No puede repetir al visitante {0}.", otra.PAC_Persona.NombreCompleto));
                    else
                        this.MostrarErrorEnControl(controlVisita, String.Format("El visitante {0} ya está en otra visita(visita {1})", controlVisita.BDVisitaPersona.PAC_Persona.NombreCompleto, otra.VIS_Visita.Codigo));
                }
            }

            // With a vehicle attached, its driver must be set and be one of the visitors.
            if (MiEntidad.BDVisita.VIS_Vehiculo != null)
            {
                if (MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona == null ||
                    !BDPersonas.Contains(MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona))
                {
                    error = true;
                    base.MostrarErrorEnControl(_CBConductor, Properties.Resources.FEntidad_Visita_DebeSeleccionarElConductorDelVehiculo);
                }
            }

            return !error;
        }

        /// <summary>
        /// A date raised by any row is set on every control in the panel, including the row that
        /// raised it.
        /// </summary>
        void Control_NuevaFechaVisita(object sender, NuevaFechaVisita fecha)
        {
            foreach (Control panel in _FLVisitas.Controls)
            {
                try
                {
                    (panel as ControlVisitaPersona).EstablecerFecha(fecha.fechaHora);
                }
                catch { }
            }
        }

        /// <summary>
        /// When a visitor is chosen while the plate, contact or company is still empty, those empty
        /// values are filled from that person's most recently ended visit, read in a separate
        /// short-lived context. Filled values are never overwritten.
        /// </summary>
        void Control_NuevoVisitante(object sender, VIS_VisitaPersona visitante)
        {
            if (string.IsNullOrEmpty(_EMatricula.Text) || _GCVisita["IDPersonaContacto"].Valor == null || _GCVisita["Empresa"].Valor == null)
            {
                using (BD.BDDataContext dc = new BD.BDDataContext())
                {
                    VIS_VisitaPersona vis_anterior = dc.VIS_VisitaPersonas
                                                        .Where(x => x.IDPersona == visitante.IDPersona && x.VIS_Visita.FechaFin != null)
                                                        .OrderByDescending(x => x.VIS_Visita.FechaFin)
                                                        .FirstOrDefault();

                    // The person has no ended visit, so there is nothing to copy and no progress
                    // is shown.
                    if (vis_anterior == null)
                        return;

                    VIS_Visita vis_ant = dc.VIS_Visitas.FirstOrDefault(x => vis_anterior.IDVisita == x.ID);

                    if (vis_ant == null)
                        return;

                    ContenedorCliente.ComenzarProgresoAccion("Cargando información previa de la visita");

                    // The earlier plate is copied only if this visitor was that vehicle's driver;
                    // the timer then attaches the vehicle on a later tick.
                    if (string.IsNullOrEmpty(_EMatricula.Text) && vis_ant.VIS_Vehiculo != null &&
                        vis_ant.VIS_Vehiculo.IDPersonaConductor == visitante.IDPersona)
                    {
                        _EMatricula.Text = vis_ant.VIS_Vehiculo.Matricula;
                    }

                    ContenedorCliente.ActualizarProgresoAccion(33);

                    // Copies the earlier contact ID and refreshes the contact button text.
                    if (_GCVisita["IDPersonaContacto"].Valor == null && vis_ant.PAC_Persona != null)
                    {
                        _GCVisita["IDPersonaContacto"].Valor = vis_ant.IDPersonaContacto;
                        EscribirPersonaContacto();
                    }

                    ContenedorCliente.ActualizarProgresoAccion(66);

                    if (_GCVisita["Empresa"].Valor == null && !string.IsNullOrEmpty(vis_ant.Empresa))
                    {
                        _GCVisita["Empresa"].Valor = vis_ant.Empresa;
                    }

                    ContenedorCliente.ActualizarProgresoAccion(100);
                    ContenedorCliente.FinalizarProgresoAccion();
                }
            }
        }

        void CPersonaContacto_ValorCambiado(object sender, Campo campo, EventArgs e)
        {
            EscribirPersonaContacto();
        }

        /// <summary>
        /// Shows the contact's name, or a prompt when none is set. The value is converted through
        /// its string form, so both a boxed integer and numeric text parse.
        /// </summary>
        void EscribirPersonaContacto()
        {
            var cPersonaContacto = _GCVisita["IDPersonaContacto"] as CampoBoton;

            if (cPersonaContacto.Valor == null)
            {
                cPersonaContacto.TextoBoton = Properties.Resources.FEntidad_Visita_NingunoPulseParaAsignar;
                return;
            }

            var personaContacto = MiEntidad.DC.PAC_Personas.FirstOrDefault(p => p.ID == int.Parse(cPersonaContacto.Valor.ToString()));
            cPersonaContacto.TextoBoton = personaContacto.NombreCompleto;
        }

        /// <summary>
        /// Lets the user pick the contact with a modal person search; cancelling leaves the current
        /// value.
        /// </summary>
        void CPersonaContacto_Click(object sender, CampoBoton campo, EventArgs e)
        {
            var id = PGBuscador.BuscarElementoModal(Buscadores.DePersonas(true, true, true, false));

            if (!id.HasValue)
                return;

            campo.Valor = id;
        }

        /// <summary>
        /// Adds an empty row over a new VIS_VisitaPersona; LeerDatosDeControles joins it to the
        /// visit only once a person is set.
        /// </summary>
        private void _BAñadirVisitante_Click(object sender, EventArgs e)
        {
            var control = new ControlVisitaPersona(MiEntidad.DC, new VIS_VisitaPersona(), PerfilesTemporales);
            control.NuevoVisitante += Control_NuevoVisitante;
            control.NuevaFecha += Control_NuevaFechaVisita;
            _FLVisitas.Controls.Add(control);
        }

        /// <summary>
        /// Without a vehicle, one is registered. When a plate is typed, a bare vehicle with that
        /// plate is inserted and committed in a separate context so it has an ID, and its record is
        /// then opened modally; cancelling deletes it again. When no plate is typed, the creation
        /// window is opened. With a vehicle already attached, its record is opened instead.
        /// </summary>
        private void _BRegistrarVehiculo_Click(object sender, EventArgs e)
        {
            if (MiEntidad.BDVisita.VIS_Vehiculo == null)
            {
                int? id = null;

                if (!string.IsNullOrEmpty(_EMatricula.Text))
                {
                    using (BDDataContext dc = new BDDataContext())
                    {
                        VIS_Vehiculo nuevoVehiculo = new VIS_Vehiculo();
                        nuevoVehiculo.Matricula = _EMatricula.Text;
                        dc.VIS_Vehiculos.InsertOnSubmit(nuevoVehiculo);
                        dc.SubmitChanges();

                        id = IContenedorCliente.AbrirEntidadModal(IContenedorCliente.ClaseDeEntidad("Entidad_Vehiculo"), nuevoVehiculo.ID, dc);

                        if (!id.HasValue)
                        {
                            dc.VIS_Vehiculos.DeleteOnSubmit(nuevoVehiculo);
                            dc.SubmitChanges();
                            return;
                        }
                    }
                }
                else
                {
                    id = IContenedorCliente.CrearEntidadModal(IContenedorCliente.ClaseDeEntidad("Entidad_Vehiculo"));

                    if (!id.HasValue)
                        return;
                }

                // The vehicle is fetched into the entity's own context by ID, so the visit
                // references an object of that context and not of the disposed one.
                MiEntidad.BDVisita.VIS_Vehiculo = MiEntidad.DC.VIS_Vehiculos.FirstOrDefault(p => p.ID == id.Value);
                EscribirControlesVehiculo();
            }
            else
                IContenedorCliente.AbrirEntidadModal(IContenedorCliente.ClaseDeEntidad("Entidad_Vehiculo"), MiEntidad.BDVisita.VIS_Vehiculo.ID);
        }

        /// <summary>
        /// When a UCR is already held, a dialog offers option 0 to unassign it or option 1 to fall
        /// through to the search; cancelling the dialog or the search changes nothing. The choice
        /// is kept on the entity only, and LeerDatosDeControles applies it.
        /// </summary>
        private void _BUCRVehiculo_Click(object sender, EventArgs e)
        {
            if (MiEntidad.BDUCRVehiculo != null)
            {
                var opcion = PGDialogoModal.PedirOpcion(Properties.Resources.FEntidad_Visita_AsignacionDeUCR,
                    Properties.Resources.FEntidad_Visita_ElVehiculoYaTieneAsignadaUnaUCRSeleccioneQueDe_Etc,
                    null,
                    new List<string>
                    {
                        Properties.Resources.FEntidad_Visita_DesasignarLaUCR,
                        Properties.Resources.FEntidad_Visita_AsignarUnaUCRDiferente
                    });

                if (!opcion.HasValue)
                    return;

                if (opcion.Value == 0)
                {
                    MiEntidad.BDUCRVehiculo = null;
                    EscribirControlesVehiculo();
                    return;
                }
            }

            var id = PGBuscador.BuscarElementoModal(Buscadores.DeRecursos(TIPO_UCR));

            if (!id.HasValue)
                return;

            MiEntidad.BDUCRVehiculo = MiEntidad.DC.REC_Recursos.FirstOrDefault(r => r.ID == id.Value);
            EscribirControlesVehiculo();
        }

        /// <summary>
        /// Same flow as _BUCRVehiculo_Click, for the vehicle's TAG.
        /// </summary>
        private void _BTAGVehiculo_Click(object sender, EventArgs e)
        {
            if (MiEntidad.BDTAGVehiculo != null)
            {
                var opcion = PGDialogoModal.PedirOpcion(Properties.Resources.FEntidad_Visita_AsignacionDeTAGDeLocalizacion,
                    Properties.Resources.FEntidad_Visita_ElVehiculoYaTieneAsignadaUnTAGDeLocalizacionSe_Etc + ":",
                    null,
                    new List<string> { Properties.Resources.FEntidad_Visita_DesasignarElTAGActual, Properties.Resources.FEntidad_Visita_AsignarUnTAGDiferente });

                if (!opcion.HasValue)
                    return;

                if (opcion.Value == 0)
                {
                    MiEntidad.BDTAGVehiculo = null;
                    EscribirControlesVehiculo();
                    return;
                }
            }

            var id = PGBuscador.BuscarElementoModal(Buscadores.DeRecursos(TIPO_TAG));

            if (!id.HasValue)
                return;

            MiEntidad.BDTAGVehiculo = MiEntidad.DC.REC_Recursos.FirstOrDefault(r => r.ID == id.Value);
            EscribirControlesVehiculo();
        }

        /// <summary>
        /// Same flow for the driver's UCR, but only the driver part is redrawn.
        /// </summary>
        private void _BUCRConductor_Click(object sender, EventArgs e)
        {
            if (MiEntidad.BDUCRConductor != null)
            {
                var opcion = PGDialogoModal.PedirOpcion(Properties.Resources.FEntidad_Visita_AsignacionDeUCR,
                    Properties.Resources.FEntidad_Visita_ElConductorYaTieneAsignadaUnaUCRSeleccioneQueD_Etc + ":",
                    null,
                    new List<string> { Properties.Resources.FEntidad_Visita_DesasignarLaUCR, Properties.Resources.FEntidad_Visita_AsignarUnaUCRDiferente });

                if (!opcion.HasValue)
                    return;

                if (opcion.Value == 0)
                {
                    MiEntidad.BDUCRConductor = null;
                    EscribirConductor();
                    return;
                }
            }

            var id = PGBuscador.BuscarElementoModal(Buscadores.DeRecursos(TIPO_UCR));

            if (!id.HasValue)
                return;

            MiEntidad.BDUCRConductor = MiEntidad.DC.REC_Recursos.FirstOrDefault(r => r.ID == id.Value);
            EscribirConductor();
        }

        /// <summary>
        /// Same flow for the driver's TAG, again redrawing only the driver part.
        /// </summary>
        private void _BTAGConductor_Click(object sender, EventArgs e)
        {
            if (MiEntidad.BDTAGConductor != null)
            {
                var opcion = PGDialogoModal.PedirOpcion(Properties.Resources.FEntidad_Visita_AsignacionDeTAGDeLocalizacion,
                    Properties.Resources.FEntidad_Visita_ElConductorYaTieneAsignadaUnTAGDeLocalizacionS_Etc + ":",
                    null,
                    new List<string> { Properties.Resources.FEntidad_Visita_DesasignarElTAGActual, Properties.Resources.FEntidad_Visita_AsignarUnTAGDiferente });

                if (!opcion.HasValue)
                    return;

                if (opcion.Value == 0)
                {
                    MiEntidad.BDTAGConductor = null;
                    EscribirConductor();
                    return;
                }
            }

            var id = PGBuscador.BuscarElementoModal(Buscadores.DeRecursos(TIPO_TAG));

            if (!id.HasValue)
                return;

            MiEntidad.BDTAGConductor = MiEntidad.DC.REC_Recursos.FirstOrDefault(r => r.ID == id.Value);
            EscribirConductor();
        }

        /// <summary>
        /// Persons of the rows that have one, recomputed on every enumeration, so each Count or
        /// Contains walks the rows again.
        /// </summary>
        IEnumerable<PAC_Persona> BDPersonas
        {
            get
            {
                return ControlesVisita.Where((cv) => cv.BDVisitaPersona.PAC_Persona != null).Select((cv) => cv.BDVisitaPersona.PAC_Persona);
            }
        }

        /// <summary>
        /// Ignored while EscribirConductor repopulates the combo. Otherwise it stores the picked
        /// driver, or none for index -1, and redraws so the driver resource buttons follow.
        /// </summary>
        private void _CBConductor_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_PermitirActualizarCBConductor)
                return;

            if (_CBConductor.SelectedIndex == -1)
                MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona = null;
            else
                MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona = _CBConductor.SelectedItem as PAC_Persona;

            EscribirConductor();
        }
        #endregion

        /// <summary>
        /// Before saving, a vehicle with no driver gets the first visitor as driver; with no
        /// visitors, First throws, and the catch reports the error and returns false.
        /// </summary>
        public override bool Guardar()
        {
            try
            {
                if (MiEntidad.BDVisita.VIS_Vehiculo != null)
                {
                    if (MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona == null)
                        MiEntidad.BDVisita.VIS_Vehiculo.PAC_Persona = BDPersonas.First();
                }

                // The visitors this save removes from the visit, so that they are reported too.
                List<int> idPersonasQuitadas = MiEntidad.DC.GetChangeSet().Deletes.OfType<VIS_VisitaPersona>().Select(x => x.IDPersona).ToList();

                bool bRes = base.Guardar();

                // Only after a successful save is the server told which people's access may have
                // changed, the visit's visitors and those removed from it, so that it can pass the
                // event on to other clients. No event is sent when there are no visitors.
                if (bRes)
                {
                    //Notificamos al servidor para que envie el evento a otros posibles clientes.
                    Evento_CambioAccesosPersonas ev = new Evento_CambioAccesosPersonas();

                    // The list of removed visitors is reused and the current visitors are
                    // appended, so a person may appear twice in the event.
                    ev.IDPersonas = idPersonasQuitadas;
                    foreach (var bdVisitaPersona in MiEntidad.BDVisita.VIS_VisitaPersonas)
                    {
                        ev.IDPersonas.Add(bdVisitaPersona.IDPersona);
                    }

                    if (ev.IDPersonas.Count > 0)
                         ContenedorCliente.EnviarEventoAlServidor(ev);
                }
                return bRes;
            }
            catch (Exception exc)
            {
                PGMessageBox.Avisar(exc.Message, "Error Guardando");
                return false;
            }

        }

        /// <summary>
        /// Starts a document read and passes ProcesaXml as the callback that receives the result.
        /// </summary>
        private void _BEscanearDni_Click(object sender, EventArgs e)
        {
            DeltaID.LeeDocumento(ProcesaXml);
        }

        /// <summary>
        /// Turns a scanned document into a visitor row. All empty rows but the first are removed,
        /// visit persons without a person are dropped, the person is found or created in a separate
        /// context, and a new row filled from the document number is added before the remaining
        /// empty row is removed. Example: with three empty rows, rows 2 and 3 go at once and row 1
        /// goes once the new row is in.
        /// </summary>
        private void ProcesaXml(string xml)
        {
            var controlesVacios = ControlesVisita.Where(x => x.EsVacio()).ToList();
            
            if(controlesVacios.Count() > 1)
            {
                for(int i = 1; i< controlesVacios.Count(); i++)
                {
                    _FLVisitas.Controls.Remove(controlesVacios.ElementAt(i));
                }
            }

            foreach(VIS_VisitaPersona x in MiEntidad.BDVisita.VIS_VisitaPersonas.Where(x => x.PAC_Persona == null).ToList())
            {
                try
                {
                    MiEntidad.BDVisita.VIS_VisitaPersonas.Remove(x);
                }
                catch { }
            }

            PAC_Persona datos = new PAC_Persona();

            using (BD.BDDataContext dc = new BDDataContext())
            {
                // The document data is resolved in a separate context. A person who does not exist
                // yet is inserted and committed there. If that insert fails, the error is shown
                // and the scan is abandoned.
                DeltaID.DatosXml(dc, ref xml, ref datos, out bool existia);

                if (!existia)
                {
                    try
                    {
                        dc.PAC_Personas.InsertOnSubmit(datos);
                        dc.SubmitChanges();
                    }
                    catch(Exception exc)
                    {
                        PGMessageBox.Avisar(exc.Message, "Error Guardando");
                        return;
                    }
                }

                MiEntidad.DC.Refresh(System.Data.Linq.RefreshMode.OverwriteCurrentValues);

                var control = new ControlVisitaPersona(MiEntidad.DC, new VIS_VisitaPersona(), PerfilesTemporales);
                control.NuevoVisitante += Control_NuevoVisitante;
                control.NuevaFecha += Control_NuevaFechaVisita;
                _FLVisitas.Controls.Add(control);
                // The new row is filled from the document number of the resolved person.
                control.Rellenar(datos.Documento);

                if(controlesVacios.Count() > 0)
                {
                    _FLVisitas.Controls.Remove(controlesVacios.ElementAt(0));
                }
            }
        }

        /// <summary>
        /// The scan button is shown only when the document reader is available.
        /// </summary>
        private void FEntidad_Visita_Load(object sender, EventArgs e)
        {
            _BEscanearDni.Visible = DeltaID.ExisteDeltaID();
        }

        /// <summary>
        /// Only PasoTarjeta events are delivered to ProcesarEvento.
        /// </summary>
        public List<Type> ClasesEventoRecepcion
        {
            get
            {
                return new List<Type>()
            {
                typeof(PasoTarjeta),
            };
            }
        }

        /// <summary>
        /// Handles a card pass only while this visit is the active entity and Utils.PasoTarjeta
        /// accepts it. The code goes to the first row that has no code and a person with a
        /// document, and the card is then created for that person.
        /// </summary>
        public void ProcesarEvento(PGEvento evento)
        {
            if (evento is PasoTarjeta)
            {
                var pt = evento as PasoTarjeta;

                if (this.ContenedorCliente.IDEntidadActivo != MiEntidad.BDVisita.ID)
                    return;

                if (!Utils.PasoTarjeta(pt,MiEntidad.DC))
                    return;

                ControlVisitaPersona control = null;

                // The scan stops at the chosen row, so only rows before it are checked for the
                // same code. Example: rows [code X, no code with a document]: passing X warns at
                // the first row, while passing Y gives Y to the second row.
                foreach(var c in ControlesVisita)
                {
                    if(string.IsNullOrEmpty(c.Codigo) && c.BDVisitaPersona != null && c.BDVisitaPersona.PAC_Persona != null && !string.IsNullOrEmpty(c.BDVisitaPersona.PAC_Persona.Documento))
                    {
                        control = c;
                        break;
                    }

                    if(c.Codigo == pt.CodigoTarjeta)
                    {
                        PGMessageBox.Avisar(Properties.Resources.YaExisteUnVisitanteConEsaTarjeta);
                        return;
                    }
                }

                if(control == null)
                {
                    PGMessageBox.Avisar(Properties.Resources.DebeSeleccionarUnaPersonaALaQueAsociarLaTarjeta);
                    return;
                }

                control.Codigo = pt.CodigoTarjeta;

                control.ActualizarTarjeta();

                Utils.CreaTarjeta(pt, control.BDVisitaPersona.PAC_Persona,MiEntidad.DC);
            }
        }

        /// <summary>
        /// This window always needs the server connection.
        /// </summary>
        public bool RequiereConexionConServidor
        {
            get { return true; }
        }

        /// <summary>
        /// Empty override: the base implementation is not called, so window activation does nothing
        /// here.
        /// </summary>
        protected override void OnWindowActiveChanged()
        {

        }

        #region Diseño

        private IContainer components = null;
        /// <summary>
        /// Field manager for the visit's general fields; the names configured in
        /// InitializeComponent (FechaInicio, IDPersonaContacto, Empresa and the others) are the
        /// keys the code uses with its indexer.
        /// </summary>
        private GestorClase _GCVisita;
        private KryptonHeader kryptonHeader1;
        private PGFlowLayoutPanel _FLVisitas;
        private KryptonHeader kryptonHeader2;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel5;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel2;
        private ButtonSpecAny _BAñadirVisitante;
        /// <summary>
        /// Designer-placed rows; they live in _FLVisitas and count as visitor rows until
        /// EscribirDatosEnControles disposes them.
        /// </summary>
        private ControlVisitaPersona controlVisitaPersona1;
        private ControlVisitaPersona controlVisitaPersona2;
        private ControlVisitaPersona controlVisitaPersona3;
        private ControlVisitaPersona controlVisitaPersona4;
        private ControlVisitaPersona controlVisitaPersona5;
        private PictureBox _PBVehiculo;
        private PictureBox _PBVisitante;
        private KryptonLabel _LMatricula;
        private KryptonTextBox _EMatricula;
        private KryptonButton _BRegistrarVehiculo;
        private KryptonButton _BTAGVehiculo;
        private KryptonLabel _LTAG;
        private KryptonLabel _LUCR;
        private KryptonComboBox _CBConductor;
        private KryptonLabel _LConductor;
        private KryptonButton _BUCRVehiculo;
        private KryptonButton _BTAGConductor;
        private KryptonButton _BUCRConductor;
        private KryptonGroup _GBVehiculo;
        private ButtonSpecAny _BEscanearDni;
        private KryptonLabel kryptonLabel3;

        /// <summary>
        /// The timer is not part of components, so it is disposed separately here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                _TimerActualizarVehiculo.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the general field configuration, the visitor panel with five
        /// placeholder rows, the header buttons for scanning and adding visitors, and the vehicle
        /// group with the plate box, driver combo and the four resource buttons, each with its
        /// click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CampoRotulo campoRotulo1 = new CampoRotulo();
            CampoFecha campoFecha1 = new CampoFecha();
            CampoFecha campoFecha2 = new CampoFecha();
            CampoSaltoColumna campoSaltoColumna1 = new CampoSaltoColumna();
            CampoRotulo campoRotulo2 = new CampoRotulo();
            CampoBoton campoBoton1 = new CampoBoton();
            CampoTexto campoTexto1 = new CampoTexto();
            CampoTexto campoTexto2 = new CampoTexto();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FEntidad_Visita));
            PGVentana.PGCategoriaVentana pgCategoriaVentana1 = new PGVentana.PGCategoriaVentana();
            this._GCVisita = new GestorClase();
            this._FLVisitas = new PGFlowLayoutPanel();
            this.controlVisitaPersona1 = new ControlVisitaPersona();
            this.controlVisitaPersona2 = new ControlVisitaPersona();
            this.controlVisitaPersona3 = new ControlVisitaPersona();
            this.controlVisitaPersona4 = new ControlVisitaPersona();
            this.controlVisitaPersona5 = new ControlVisitaPersona();
            this.kryptonHeader1 = new KryptonHeader();
            this._BEscanearDni = new ButtonSpecAny();
            this._BAñadirVisitante = new ButtonSpecAny();
            this.kryptonHeader2 = new KryptonHeader();
            this.kryptonLabel1 = new KryptonLabel();
            this.kryptonLabel2 = new KryptonLabel();
            this.kryptonLabel4 = new KryptonLabel();
            this.kryptonLabel5 = new KryptonLabel();
            this._PBVisitante = new PictureBox();
            this._PBVehiculo = new PictureBox();
            this._EMatricula = new KryptonTextBox();
            this._LMatricula = new KryptonLabel();
            this._BRegistrarVehiculo = new KryptonButton();
            this._BUCRVehiculo = new KryptonButton();
            this._LConductor = new KryptonLabel();
            this._CBConductor = new KryptonComboBox();
            this._LUCR = new KryptonLabel();
            this._LTAG = new KryptonLabel();
            this._BTAGVehiculo = new KryptonButton();
            this._BUCRConductor = new KryptonButton();
            this._BTAGConductor = new KryptonButton();
            this._GBVehiculo = new KryptonGroup();
            this.kryptonLabel3 = new KryptonLabel();
            ((ISupportInitialize)(this.PanelCategoria1)).BeginInit();
            this.PanelCategoria1.SuspendLayout();
            ((ISupportInitialize)(this.PanelCategoria2)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria3)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria4)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria5)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria6)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria7)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria8)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria9)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria10)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria11)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria12)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria13)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria14)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria15)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria16)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria17)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria18)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria19)).BeginInit();
            ((ISupportInitialize)(this.PanelCategoria20)).BeginInit();
            ((ISupportInitialize)(this._PanelFondo)).BeginInit();
            ((ISupportInitialize)(this._GCVisita)).BeginInit();
            this._FLVisitas.SuspendLayout();
            ((ISupportInitialize)(this._PBVisitante)).BeginInit();
            ((ISupportInitialize)(this._PBVehiculo)).BeginInit();
            ((ISupportInitialize)(this._CBConductor)).BeginInit();
            ((ISupportInitialize)(this._GBVehiculo)).BeginInit();
            ((ISupportInitialize)(this._GBVehiculo.Panel)).BeginInit();
            this._GBVehiculo.Panel.SuspendLayout();
            this._GBVehiculo.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelCategoria1
            // 
            this.PanelCategoria1.Controls.Add(this.kryptonLabel3);
            this.PanelCategoria1.Controls.Add(this._GBVehiculo);
            this.PanelCategoria1.Controls.Add(this._PBVehiculo);
            this.PanelCategoria1.Controls.Add(this._PBVisitante);
            this.PanelCategoria1.Controls.Add(this.kryptonLabel5);
            this.PanelCategoria1.Controls.Add(this.kryptonLabel4);
            this.PanelCategoria1.Controls.Add(this.kryptonLabel2);
            this.PanelCategoria1.Controls.Add(this.kryptonLabel1);
            this.PanelCategoria1.Controls.Add(this.kryptonHeader2);
            this.PanelCategoria1.Controls.Add(this.kryptonHeader1);
            this.PanelCategoria1.Controls.Add(this._FLVisitas);
            this.PanelCategoria1.Controls.Add(this._GCVisita);
            // 
            // _GCVisita
            // 
            this._GCVisita.AutoValidate = AutoValidate.Disable;
            this._GCVisita.BackColor = Color.Transparent;
            resources.ApplyResources(campoRotulo1, "campoRotulo1");
            campoRotulo1.Nombre = null;
            campoRotulo1.SeparacionVertical = 3;
            campoRotulo1.Tag = null;
            campoFecha1.EnOrigenDatos = true;
            resources.ApplyResources(campoFecha1, "campoFecha1");
            campoFecha1.FormatoDateTime = PGFormatoFecha.FechaHora;
            campoFecha1.Nombre = "FechaInicio";
            campoFecha1.Obligatorio = true;
            campoFecha1.SeparacionVertical = 3;
            campoFecha1.Tag = null;
            campoFecha1.ValorInicial = new DateTime(2014, 7, 10, 13, 57, 0, 0);
            campoFecha2.EnOrigenDatos = true;
            resources.ApplyResources(campoFecha2, "campoFecha2");
            campoFecha2.FormatoDateTime = PGFormatoFecha.FechaHora;
            campoFecha2.MostrarCheck = true;
            campoFecha2.Nombre = "FechaFin";
            campoFecha2.SeparacionVertical = 3;
            campoFecha2.Tag = null;
            campoFecha2.ValorInicial = null;
            resources.ApplyResources(campoSaltoColumna1, "campoSaltoColumna1");
            campoSaltoColumna1.Nombre = null;
            campoSaltoColumna1.PorcentajeAncho = 70F;
            campoSaltoColumna1.SeparacionVertical = 3;
            campoSaltoColumna1.Tag = null;
            resources.ApplyResources(campoRotulo2, "campoRotulo2");
            campoRotulo2.Nombre = null;
            campoRotulo2.SeparacionVertical = 3;
            campoRotulo2.Tag = null;
            campoBoton1.CentrarTexto = false;
            campoBoton1.EnOrigenDatos = true;
            resources.ApplyResources(campoBoton1, "campoBoton1");
            campoBoton1.Nombre = "IDPersonaContacto";
            campoBoton1.SeparacionVertical = 3;
            campoBoton1.Tag = null;
            campoTexto1.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto1, "campoTexto1");
            campoTexto1.Nombre = "Empresa";
            campoTexto1.SeparacionVertical = 3;
            campoTexto1.SeparadorMAC = ':';
            campoTexto1.Tag = null;
            campoTexto1.Tamano = 60;
            campoTexto1.ValorInicial = null;
            campoTexto2.Altura = 50;
            campoTexto2.EnOrigenDatos = true;
            resources.ApplyResources(campoTexto2, "campoTexto2");
            campoTexto2.MultiLinea = true;
            campoTexto2.Nombre = "Observaciones";
            campoTexto2.SeparacionVertical = 3;
            campoTexto2.SeparadorMAC = ':';
            campoTexto2.Tag = null;
            campoTexto2.ValorInicial = null;
            this._GCVisita.Configuracion.Add(campoRotulo1);
            this._GCVisita.Configuracion.Add(campoFecha1);
            this._GCVisita.Configuracion.Add(campoFecha2);
            this._GCVisita.Configuracion.Add(campoSaltoColumna1);
            this._GCVisita.Configuracion.Add(campoRotulo2);
            this._GCVisita.Configuracion.Add(campoBoton1);
            this._GCVisita.Configuracion.Add(campoTexto1);
            this._GCVisita.Configuracion.Add(campoTexto2);
            this._GCVisita.ImagenCabecera = null;
            resources.ApplyResources(this._GCVisita, "_GCVisita");
            this._GCVisita.MostrarCabecera = true;
            this._GCVisita.MostrarColumnaChecks = false;
            this._GCVisita.Name = "_GCVisita";
            this._GCVisita.OrigenDatos = null;
            this._GCVisita.SeparacionCabecera = 13;
            this._GCVisita.SeparacionVertical = 3;
            this._GCVisita.SoloLectura = false;
            // 
            // _FLVisitas
            // 
            resources.ApplyResources(this._FLVisitas, "_FLVisitas");
            this._FLVisitas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._FLVisitas.Controls.Add(this.controlVisitaPersona1);
            this._FLVisitas.Controls.Add(this.controlVisitaPersona2);
            this._FLVisitas.Controls.Add(this.controlVisitaPersona3);
            this._FLVisitas.Controls.Add(this.controlVisitaPersona4);
            this._FLVisitas.Controls.Add(this.controlVisitaPersona5);
            this._FLVisitas.Name = "_FLVisitas";
            // 
            // controlVisitaPersona1
            // 
            this.controlVisitaPersona1.BackColor = Color.Transparent;
            resources.ApplyResources(this.controlVisitaPersona1, "controlVisitaPersona1");
            this.controlVisitaPersona1.Name = "controlVisitaPersona1";
            // 
            // controlVisitaPersona2
            // 
            this.controlVisitaPersona2.BackColor = Color.Transparent;
            resources.ApplyResources(this.controlVisitaPersona2, "controlVisitaPersona2");
            this.controlVisitaPersona2.Name = "controlVisitaPersona2";
            // 
            // controlVisitaPersona3
            // 
            this.controlVisitaPersona3.BackColor = Color.Transparent;
            resources.ApplyResources(this.controlVisitaPersona3, "controlVisitaPersona3");
            this.controlVisitaPersona3.Name = "controlVisitaPersona3";
            // 
            // controlVisitaPersona4
            // 
            this.controlVisitaPersona4.BackColor = Color.Transparent;
            resources.ApplyResources(this.controlVisitaPersona4, "controlVisitaPersona4");
            this.controlVisitaPersona4.Name = "controlVisitaPersona4";
            // 
            // controlVisitaPersona5
            // 
            this.controlVisitaPersona5.BackColor = Color.Transparent;
            resources.ApplyResources(this.controlVisitaPersona5, "controlVisitaPersona5");
            this.controlVisitaPersona5.Name = "controlVisitaPersona5";
            // 
            // kryptonHeader1
            // 
            resources.ApplyResources(this.kryptonHeader1, "kryptonHeader1");
            this.kryptonHeader1.ButtonSpecs.AddRange(new ButtonSpecAny[] {
            this._BEscanearDni,
            this._BAñadirVisitante});
            this.kryptonHeader1.HeaderStyle = HeaderStyle.Custom2;
            this.kryptonHeader1.Name = "kryptonHeader1";
            this.kryptonHeader1.Values.Description = resources.GetString("kryptonHeader1.Values.Description");
            this.kryptonHeader1.Values.Heading = resources.GetString("kryptonHeader1.Values.Heading");
            this.kryptonHeader1.Values.Image = ((Image)(resources.GetObject("kryptonHeader1.Values.Image")));
            // 
            // _BEscanearDni
            // 
            resources.ApplyResources(this._BEscanearDni, "_BEscanearDni");
            this._BEscanearDni.UniqueName = "AFBD3C51354A411C37857018837C690E";
            this._BEscanearDni.Click += new EventHandler(this._BEscanearDni_Click);
            // 
            // _BAñadirVisitante
            // 
            resources.ApplyResources(this._BAñadirVisitante, "_BAñadirVisitante");
            this._BAñadirVisitante.UniqueName = "73D9B42C86134A6D77B626528FD7FCD3";
            this._BAñadirVisitante.Click += new EventHandler(this._BAñadirVisitante_Click);
            // 
            // kryptonHeader2
            // 
            resources.ApplyResources(this.kryptonHeader2, "kryptonHeader2");
            this.kryptonHeader2.HeaderStyle = HeaderStyle.Custom2;
            this.kryptonHeader2.Name = "kryptonHeader2";
            this.kryptonHeader2.Values.Description = resources.GetString("kryptonHeader2.Values.Description");
            this.kryptonHeader2.Values.Heading = resources.GetString("kryptonHeader2.Values.Heading");
            this.kryptonHeader2.Values.Image = ((Image)(resources.GetObject("kryptonHeader2.Values.Image")));
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.LabelStyle = LabelStyle.ItalicPanel;
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.LabelStyle = LabelStyle.ItalicPanel;
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.LabelStyle = LabelStyle.ItalicPanel;
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.LabelStyle = LabelStyle.ItalicPanel;
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // _PBVisitante
            // 
            resources.ApplyResources(this._PBVisitante, "_PBVisitante");
            this._PBVisitante.Name = "_PBVisitante";
            this._PBVisitante.TabStop = false;
            // 
            // _PBVehiculo
            // 
            resources.ApplyResources(this._PBVehiculo, "_PBVehiculo");
            this._PBVehiculo.Name = "_PBVehiculo";
            this._PBVehiculo.TabStop = false;
            // 
            // _EMatricula
            // 
            resources.ApplyResources(this._EMatricula, "_EMatricula");
            this._EMatricula.Name = "_EMatricula";
            // 
            // _LMatricula
            // 
            resources.ApplyResources(this._LMatricula, "_LMatricula");
            this._LMatricula.Name = "_LMatricula";
            this._LMatricula.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            this._LMatricula.Values.Text = resources.GetString("_LMatricula.Values.Text");
            // 
            // _BRegistrarVehiculo
            // 
            resources.ApplyResources(this._BRegistrarVehiculo, "_BRegistrarVehiculo");
            this._BRegistrarVehiculo.Name = "_BRegistrarVehiculo";
            this.ToolTipVentana.SetTitulo(this._BRegistrarVehiculo, resources.GetString("_BRegistrarVehiculo.Titulo"));
            this._BRegistrarVehiculo.Values.Text = resources.GetString("_BRegistrarVehiculo.Values.Text");
            this._BRegistrarVehiculo.Click += new EventHandler(this._BRegistrarVehiculo_Click);
            // 
            // _BUCRVehiculo
            // 
            resources.ApplyResources(this._BUCRVehiculo, "_BUCRVehiculo");
            this._BUCRVehiculo.Name = "_BUCRVehiculo";
            this.ToolTipVentana.SetTexto(this._BUCRVehiculo, resources.GetString("_BUCRVehiculo.Texto"));
            this.ToolTipVentana.SetTitulo(this._BUCRVehiculo, resources.GetString("_BUCRVehiculo.Titulo"));
            this._BUCRVehiculo.Values.Text = resources.GetString("_BUCRVehiculo.Values.Text");
            this._BUCRVehiculo.Click += new EventHandler(this._BUCRVehiculo_Click);
            // 
            // _LConductor
            // 
            resources.ApplyResources(this._LConductor, "_LConductor");
            this._LConductor.Name = "_LConductor";
            this._LConductor.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            this._LConductor.Values.Text = resources.GetString("_LConductor.Values.Text");
            // 
            // _CBConductor
            // 
            this._CBConductor.DropDownStyle = ComboBoxStyle.DropDownList;
            this._CBConductor.DropDownWidth = 121;
            resources.ApplyResources(this._CBConductor, "_CBConductor");
            this._CBConductor.Name = "_CBConductor";
            this._CBConductor.SelectedIndexChanged += new EventHandler(this._CBConductor_SelectedIndexChanged);
            // 
            // _LUCR
            // 
            resources.ApplyResources(this._LUCR, "_LUCR");
            this._LUCR.Name = "_LUCR";
            this._LUCR.StateCommon.ShortText.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._LUCR.StateCommon.ShortText.TextH = PaletteRelativeAlign.Center;
            this._LUCR.Values.Text = resources.GetString("_LUCR.Values.Text");
            // 
            // _LTAG
            // 
            resources.ApplyResources(this._LTAG, "_LTAG");
            this._LTAG.Name = "_LTAG";
            this._LTAG.StateCommon.ShortText.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._LTAG.StateCommon.ShortText.TextH = PaletteRelativeAlign.Center;
            this._LTAG.Values.Text = resources.GetString("_LTAG.Values.Text");
            // 
            // _BTAGVehiculo
            // 
            resources.ApplyResources(this._BTAGVehiculo, "_BTAGVehiculo");
            this._BTAGVehiculo.Name = "_BTAGVehiculo";
            this.ToolTipVentana.SetTexto(this._BTAGVehiculo, resources.GetString("_BTAGVehiculo.Texto"));
            this.ToolTipVentana.SetTitulo(this._BTAGVehiculo, resources.GetString("_BTAGVehiculo.Titulo"));
            this._BTAGVehiculo.Values.Text = resources.GetString("_BTAGVehiculo.Values.Text");
            this._BTAGVehiculo.Click += new EventHandler(this._BTAGVehiculo_Click);
            // 
            // _BUCRConductor
            // 
            resources.ApplyResources(this._BUCRConductor, "_BUCRConductor");
            this._BUCRConductor.Name = "_BUCRConductor";
            this.ToolTipVentana.SetTexto(this._BUCRConductor, resources.GetString("_BUCRConductor.Texto"));
            this.ToolTipVentana.SetTitulo(this._BUCRConductor, resources.GetString("_BUCRConductor.Titulo"));
            this._BUCRConductor.Values.Text = resources.GetString("_BUCRConductor.Values.Text");
            this._BUCRConductor.Click += new EventHandler(this._BUCRConductor_Click);
            // 
            // _BTAGConductor
            // 
            resources.ApplyResources(this._BTAGConductor, "_BTAGConductor");
            this._BTAGConductor.Name = "_BTAGConductor";
            this.ToolTipVentana.SetTexto(this._BTAGConductor, resources.GetString("_BTAGConductor.Texto"));
            this.ToolTipVentana.SetTitulo(this._BTAGConductor, resources.GetString("_BTAGConductor.Titulo"));
            this._BTAGConductor.Values.Text = resources.GetString("_BTAGConductor.Values.Text");
            this._BTAGConductor.Click += new EventHandler(this._BTAGConductor_Click);
            // 
            // _GBVehiculo
            // 
            resources.ApplyResources(this._GBVehiculo, "_GBVehiculo");
            this._GBVehiculo.Name = "_GBVehiculo";
            // 
            // _GBVehiculo.Panel
            // 
            this._GBVehiculo.Panel.Controls.Add(this._BTAGConductor);
            this._GBVehiculo.Panel.Controls.Add(this._BUCRConductor);
            this._GBVehiculo.Panel.Controls.Add(this._LMatricula);
            this._GBVehiculo.Panel.Controls.Add(this._BUCRVehiculo);
            this._GBVehiculo.Panel.Controls.Add(this._BRegistrarVehiculo);
            this._GBVehiculo.Panel.Controls.Add(this._EMatricula);
            this._GBVehiculo.Panel.Controls.Add(this._BTAGVehiculo);
            this._GBVehiculo.Panel.Controls.Add(this._LConductor);
            this._GBVehiculo.Panel.Controls.Add(this._LTAG);
            this._GBVehiculo.Panel.Controls.Add(this._CBConductor);
            this._GBVehiculo.Panel.Controls.Add(this._LUCR);
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.LabelStyle = LabelStyle.ItalicPanel;
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // FEntidad_Visita
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            resources.ApplyResources(pgCategoriaVentana1, "pgCategoriaVentana1");
            pgCategoriaVentana1.IncluirTituloEnDescripcion = true;
            pgCategoriaVentana1.NumPanel = 0;
            pgCategoriaVentana1.Panel = this.PanelCategoria1;
            pgCategoriaVentana1.SoloLectura = false;
            this.Categorias.Add(pgCategoriaVentana1);
            this.Name = "FEntidad_Visita";
            this.Load += new EventHandler(this.FEntidad_Visita_Load);
            this.Shown += new EventHandler(this.FEntidad_Visita_Shown);
            ((ISupportInitialize)(this.PanelCategoria1)).EndInit();
            this.PanelCategoria1.ResumeLayout(false);
            this.PanelCategoria1.PerformLayout();
            ((ISupportInitialize)(this.PanelCategoria2)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria3)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria4)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria5)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria6)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria7)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria8)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria9)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria10)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria11)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria12)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria13)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria14)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria15)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria16)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria17)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria18)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria19)).EndInit();
            ((ISupportInitialize)(this.PanelCategoria20)).EndInit();
            ((ISupportInitialize)(this._PanelFondo)).EndInit();
            ((ISupportInitialize)(this._GCVisita)).EndInit();
            this._FLVisitas.ResumeLayout(false);
            ((ISupportInitialize)(this._PBVisitante)).EndInit();
            ((ISupportInitialize)(this._PBVehiculo)).EndInit();
            ((ISupportInitialize)(this._CBConductor)).EndInit();
            ((ISupportInitialize)(this._GBVehiculo.Panel)).EndInit();
            this._GBVehiculo.Panel.ResumeLayout(false);
            this._GBVehiculo.Panel.PerformLayout();
            ((ISupportInitialize)(this._GBVehiculo)).EndInit();
            this._GBVehiculo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
