/*
 * Edits one visitor row of a visit in a WinForms user control. A one-second timer watches the
 * document box, looks up the person in the shared data context and fills the other controls
 * through EscribirDatosEnControles. The profile combo and the expiry combo decide which date
 * controls show. ActualizaControlesFechas applies that choice, and AsignarFechaPersona writes the
 * end date into the person's access row and the visit's profile history. Temporary profiles are
 * tracked in a list object handed in by the caller, so both sides see the same entries, and only
 * its first entry is ever read. NuevoVisitante reports each person shown, and NuevaFecha reports
 * end dates the user picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BD;
using PGNucleo;
using ComponentFactory.Krypton.Toolkit;
using System.Linq;

namespace Modulo_GestionVisitas.ControlesVisitas
{
    /// <summary>
    /// Holds one VIS_VisitaPersona, which can be replaced, and keeps its profile, expiry code and
    /// end date in step with the child controls.
    /// </summary>
    public class ControlVisitaPersona : UserControl
    {
        /// <summary>
        /// Negative codes shared by the expiry combo and the visit's EliminarPerfil. Only
        /// ValidezHastaFecha shows the end-of-visit picker, through ActualizaControlesFechas(1).
        /// </summary>
        public const int ValidezHastaEntregarTarjeta = -1;
        public const int ValidezHastaSalida = -10;
        public const int ValidezHastaFecha = -100;
        /// <summary>
        /// Shared data context from the caller. It stays null with the parameterless constructor.
        /// </summary>
        private BDDataContext _BD;
        /// <summary>
        /// Vaciar and the timer can swap this for a new, unattached instance, so callers should
        /// read BDVisitaPersona again after the user edits the row.
        /// </summary>
        private VIS_VisitaPersona _BDVisitaPersona;
        /// <summary>
        /// Set around changes the code makes to _DTFechaFinVisita, so
        /// _DTFechaFinVisita_ValueChanged neither writes the date nor raises NuevaFecha.
        /// </summary>
        private bool Actualizando;
        /// <summary>
        /// True only while the data constructor fills the controls. AsignarFechaPersona and the
        /// picker's ValueChanged handler do nothing while it is set.
        /// </summary>
        private bool _Cargando;
        /// <summary>
        /// The list bound to _CBPerfil. ActualizarPerfilesPersona rebuilds it whenever the person
        /// or the temporary profile changes.
        /// </summary>
        private List<ACC_Perfil> _BDPerfiles;
        private List<ParCombo> _ValoresValidez;
        /// <summary>
        /// Cleared while EscribirDatosEnControles runs, so selections made in code on _CBCaducidad
        /// do not overwrite EliminarPerfil.
        /// </summary>
        private bool _PermitirEventoComboValidez;
        private System.ComponentModel.IContainer components;
        private KryptonTextBox _ENIF;
        private KryptonButton _BNuevo;
        private KryptonComboBox _CBPerfil;
        private KryptonComboBox _CBCaducidad;
        private KryptonBorderEdge kryptonBorderEdge1;
        private KryptonDateTimePicker _DTFechaCaducidad;
        private PictureBox _IWarning;
        private KryptonDateTimePicker _DTFechaFinVisita;

        public VIS_VisitaPersona BDVisitaPersona
        {
            get { return _BDVisitaPersona; }

        }

        /// <summary>
        /// First clears the stored end date. Only when the end picker is visible (by-date expiry or
        /// a temporary profile) does it set the picker and store val. Example: with expiry "Hasta
        /// la salida" the picker is hidden, so the visit keeps a null end date. Actualizando stops
        /// the picker handler from raising NuevaFecha for this change.
        /// </summary>
        public void EstablecerFecha(DateTime val)
        {

            AsignarFechaPersona(null);

            if (_DTFechaFinVisita.Visible)
            {
                Actualizando = true;
                _DTFechaFinVisita.Value = val;
                AsignarFechaPersona(val);
                Actualizando = false;
            }
        }      
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Vacio
        {
            // True when no person is set, including right after Vaciar.
            get { return _BDVisitaPersona.PAC_Persona == null; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error
        {
            // Returns the first failing check, in this order: unknown document, missing profile,
            // missing expiry. An empty string means the row is complete.
            get
            {
                if (_ENIF.Text != "" && _BDVisitaPersona.PAC_Persona == null)

                    return global::Modulo_GestionVisitas.Properties.Resources.ControlVisitaPersona_PersonaDesconocidaIntroduzcaSuInformacionOElim_Etc;
                if (_CBPerfil.SelectedItem == null)
                    return "Es obligatorio asignar un perfil de accesos a la visita";
                if (_CBCaducidad.SelectedItem == null)
                    return "Es obligatorio indicar la caducidad del perfil asignado";
                return "";
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MinutosValidezPerfil
        {
            // Values are the codes in _ValoresValidez, for example -100 for "Hasta la fecha".
            get { return (int)_CBCaducidad.SelectedValue; }
            set { _CBCaducidad.SelectedValue = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public DateTime FechaValidez
        {
            get { return _DTFechaCaducidad.Value; }
            set { _DTFechaCaducidad.Value = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ACC_Perfil Perfil
        {
            // Can be the placeholder entry with ID -1000 that ActualizarPerfilesPersona adds for
            // creating a temporary profile.
            get { return _CBPerfil.SelectedItem as ACC_Perfil; }

        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public string Codigo { get; set; }
        /// <summary>
        /// Starts empty for the parameterless constructor. The data constructor replaces it with
        /// the caller's list.
        /// </summary>
        private List<NuevaFechaVisita> _PerfilesTemporales = new List<NuevaFechaVisita>();

        /// <summary>
        /// Leaves _BD and the visit null. AsignarFechaPersona returns early on a null visit, and
        /// Load resets the date controls for this case.
        /// </summary>
        public ControlVisitaPersona()
        {
            InitializeComponent();


            _ENIF.Text = "";
        }
        /// <summary>
        /// The expiry combo is bound before EscribirDatosEnControles runs, so that method can
        /// select its codes through SelectedValue.
        /// </summary>
        public ControlVisitaPersona(BDDataContext bd, VIS_VisitaPersona bdVisitaPersona, List<NuevaFechaVisita> perfilesTemporales)
        {
            InitializeComponent();
            _BD = bd;
            _BDVisitaPersona = bdVisitaPersona;
            _PerfilesTemporales = perfilesTemporales;
            // Each ParCombo pairs the shown text (Texto) with the stored code (Valor), matching
            // DisplayMember and ValueMember below.
            _ValoresValidez = new List<ParCombo>()
            {
                new ParCombo ("Hasta entregar tarjeta", ValidezHastaEntregarTarjeta),
                new ParCombo (global::Modulo_GestionVisitas.Properties.Resources.ControlVisitaPersona_HastaLaSalida, ValidezHastaSalida),
                new ParCombo ("Hasta la fecha", ValidezHastaFecha),
            };
            _CBCaducidad.DisplayMember = "Texto";
            _CBCaducidad.ValueMember = "Valor";
            _CBCaducidad.DataSource = _ValoresValidez;
            // The row is filled from what was saved, so nothing is written back while the
            // controls are set.
            _Cargando = true;
            EscribirDatosEnControles();
            _Cargando = false;
        }
        /// <summary>
        /// Polls the document box instead of reacting to each keystroke. A lookup happens at most
        /// once per second per change of text.
        /// </summary>
        private Timer _TimerActualizarPersona = new Timer();
        /// <summary>
        /// The last document text that was searched. A tick does work only when the box differs
        /// from this value.
        /// </summary>
        private string _UltimoNIFBuscado = "";
        private System.Drawing.Bitmap _ImagenWarning = PGNucleo.Properties.Resources.warnMini;

        /// <summary>
        /// The timer is wired and started on Load, not in the constructor, with a 1000 ms interval.
        /// </summary>
        private void ControlVisitaPersona_Load(object sender, EventArgs e)
        {
            _TimerActualizarPersona.Enabled = true;
            _TimerActualizarPersona.Interval = 1000;
            _TimerActualizarPersona.Tick += _TimerActualizarPersona_Tick;
            _TimerActualizarPersona.Start();

            _DTFechaFinVisita.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            _DTFechaFinVisita.CustomFormat = "dd-MM-yyyy HH:mm:ss";
            // The default end of visit is two hours ahead: loaded at 10:00, it shows 12:00. A
            // reopened row shows the end already saved. Neither is a choice of the user.
            Actualizando = true;
            _DTFechaFinVisita.Value = _BDVisitaPersona?.ACC_HistoricoPerfilPersona?.FechaFin ?? DateTime.Now.AddHours(2);
            Actualizando = false;

            // The parameterless constructor leaves no visit, so the expiry combo is locked and the
            // end picker hidden.
            if (_BDVisitaPersona == null)
            {
                ActualizaControlesFechas(0);
            }
        }


        /// <summary>
        /// Runs the tick straight away instead of waiting up to a second. If NIF equals the last
        /// searched text, nothing changes.
        /// </summary>
        public void Rellenar(string NIF)
        {
            _ENIF.Text = NIF;
            _TimerActualizarPersona_Tick(null, null);
        }

        /// <summary>
        /// Turns the document red and drops the current person. If a person was set, the row is
        /// scheduled for deletion. An untracked row is registered first, because DeleteOnSubmit
        /// needs an entity the context tracks.
        /// </summary>
        private void Vaciar(bool vaciarNIF)
        {
            _ENIF.StateCommon.Content.Color1 = Color.Red;
            if (_BDVisitaPersona.PAC_Persona != null)
            {
                if (!_BD.IsAttached(_BDVisitaPersona))
                    _BD.VIS_VisitaPersonas.InsertOnSubmit(_BDVisitaPersona);
                _BD.VIS_VisitaPersonas.DeleteOnSubmit(_BDVisitaPersona);
            }
            _BDVisitaPersona = null;
            // The new row is not attached to _BD.
            _BDVisitaPersona = new VIS_VisitaPersona();
            // With vaciarNIF false the typed document stays, and the button offers to add the
            // unknown person.
            if (vaciarNIF)
            {
                _ENIF.Text = "";
                _BNuevo.Visible = false;
            }
            else
            {
                _BNuevo.Visible = true;
                _BNuevo.Text = global::Modulo_GestionVisitas.Properties.Resources.ControlVisitaPersona_DesconocidoPulseParaAnadir;
            }
            // A 1×1 warning image hides the icon without removing it. The empty Tag keeps the
            // tooltip off.
            _IWarning.Image = PGNucleo.PGUtilidades.GenerarBitmapDeImagen(_ImagenWarning, new Size(1, 1));
            _IWarning.Tag = null;
            // The profile combo is unbound and hidden. Option 0 locks the expiry combo and clears
            // the end date.
            _CBPerfil.DataSource = null;
            _CBPerfil.Visible = false;
            ActualizaControlesFechas(0);
        }
        public bool EsVacio()
        {
            return _BDVisitaPersona.PAC_Persona == null;
        }
        /// <summary>
        /// Fills the controls from the current visit. With no person it empties the row. Otherwise
        /// it shows the person and card, restores or offers a profile, and raises NuevoVisitante.
        /// It is called from the constructor, after each successful lookup, and after a person is
        /// created.
        /// </summary>
        public void EscribirDatosEnControles()
        {
            _PermitirEventoComboValidez = false;

            if (_BDVisitaPersona.PAC_Persona == null)
            {
                // This also replaces the visit with a new empty one.
                Vaciar(true);
            }
            else
            {
                _ENIF.StateCommon.Content.Color1 = Color.Black;
                _ENIF.Text = _BDVisitaPersona.PAC_Persona.Documento;
                _BNuevo.Visible = true;
                _BNuevo.Text = _BDVisitaPersona.PAC_Persona.NombreCompleto;
                _CBPerfil.Visible = true;
                ActualizaControlesFechas(0);
                // Records the shown document so the next tick does not search it again.
                _UltimoNIFBuscado = _ENIF.Text;
                if (_BDVisitaPersona.PAC_Persona.VIS_Comentario != null)
                {
                    // A person with a saved comment gets a 20×20 warning icon. The comment text
                    // becomes the tooltip through Tag.
                    _IWarning.Image = PGNucleo.PGUtilidades.GenerarBitmapDeImagen(_ImagenWarning, new Size(20, 20));
                    _IWarning.Tag = _BDVisitaPersona.PAC_Persona.VIS_Comentario.Comentario;
                }
                else
                {
                    _IWarning.Image = PGNucleo.PGUtilidades.GenerarBitmapDeImagen(_ImagenWarning, new Size(1, 1));                    
                    _IWarning.Tag = null;

                }

                // Takes the first card row for the person, if any.
                var Tarjeta = _BD.VREC_Persona_Tarjetas.Where(p => p.IDPersona == _BDVisitaPersona.PAC_Persona.ID).FirstOrDefault();
                if (Tarjeta != null)
                {
                    this.Codigo = Tarjeta.Codigo;
                }


                else
                {
                    Codigo = "";
                }

                if (_BDVisitaPersona.ACC_Perfil != null)
                {
                    // A profile whose Temporal column holds true is temporal. It is recorded in
                    // _PerfilesTemporales with the end already saved for the visitor (the current time if
                    // none), and the expiry combo is locked.
                    if(_BD.ACC_Perfils.Where(x=>x.ID == _BDVisitaPersona.ACC_Perfil.ID).FirstOrDefault().Temporal == true)
                    {
                        NuevaFechaVisita Nuevo = new NuevaFechaVisita();
                        Nuevo.idPerfil = _BDVisitaPersona.ACC_Perfil.ID;
                        Nuevo.fechaHora = _BDVisitaPersona.ACC_HistoricoPerfilPersona?.FechaFin ?? DateTime.Now;
                        _PerfilesTemporales.Add(Nuevo);
                        ActualizaControlesFechas(3);
                    }
                    else
                    {
                        ActualizaControlesFechas(0);
                    }
                  
                    // With a profile already assigned, the list gets no create-temporary entry.
                    ActualizarPerfilesPersona(false);
                }
                else
                {
                    // With no profile yet, the list also offers "Crear Perfil Temporal".
                    ActualizarPerfilesPersona(true);
                }
                    
                // Raised each time a known person is shown: on load, after a lookup and after
                // _BNuevo creates one.
                if (NuevoVisitante != null)
                    NuevoVisitante(this, _BDVisitaPersona);
            }
            _PermitirEventoComboValidez = true;
            ActualizarTarjeta();
        }

        /// <summary>
        /// Rebuilds the profile list according to the person's type, then restores the selection
        /// and expiry. When a temporary profile is recorded, it also locks the expiry and restores
        /// its date. añadirTemporal adds the create entry only when no temporary profile is
        /// recorded.
        /// </summary>
        private void ActualizarPerfilesPersona(bool añadirTemporal)
        {
            if (_BDPerfiles != null)
                _BDPerfiles.Clear();
            // -1 means no temporary profile. It is used only when _PerfilesTemporales has entries.
            int PerfilTemporal = -1;
            if (_PerfilesTemporales.Count == 0)
            {
                // Worker is checked before client, and client before contact. A person who is both
                // worker and client gets worker profiles.
                if (_BDVisitaPersona.PAC_Persona.TRA_Trabajador != null)
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableATrabajadores && !p.Temporal.GetValueOrDefault()).ToList();

                else if (_BDVisitaPersona.PAC_Persona.CLI_Cliente != null)
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableAClientes && !p.Temporal.GetValueOrDefault()).ToList();
                else
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableAContactos && !p.Temporal.GetValueOrDefault()).ToList();

                _CBPerfil.DisplayMember = "Nombre";
                _CBPerfil.ValueMember = "ID";
                if (añadirTemporal)
                {
                    // ID -1000 marks this entry. _CBPerfil_SelectedIndexChanged opens the resource
                    // dialog for it, and AsignarFechaPersona ignores it.
                    ACC_Perfil NuevoPerfilTemporal = new ACC_Perfil();
                    NuevoPerfilTemporal.ID = -1000;
                    NuevoPerfilTemporal.Nombre = "Crear Perfil Temporal";
                    _BDPerfiles.Add(NuevoPerfilTemporal);

                }
            }
            else
            {
                // Only the first entry of _PerfilesTemporales is ever read; it is the temporary profile to
                // keep listed and selected.
                PerfilTemporal = _PerfilesTemporales[0].idPerfil;

                // && binds tighter than ||, so the temporary profile is listed even though it is
                // not assignable to this person type. Example: a worker with temporary profile 57
                // sees worker profiles plus 57, ordered by ID.
                if (_BDVisitaPersona.PAC_Persona.TRA_Trabajador != null)
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableATrabajadores && p.Temporal == false || p.ID == _PerfilesTemporales[0].idPerfil).OrderBy(o => o.ID).ToList();

                else if (_BDVisitaPersona.PAC_Persona.CLI_Cliente != null)
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableAClientes && p.Temporal == false || p.ID == _PerfilesTemporales[0].idPerfil).OrderBy(o => o.ID).ToList();
                else
                    _BDPerfiles = _BD.ACC_Perfils.Where(p => p.AsignableAContactos && p.Temporal == false || p.ID == _PerfilesTemporales[0].idPerfil).OrderBy(o => o.ID).ToList();

                _CBPerfil.DisplayMember = "Nombre";
                _CBPerfil.ValueMember = "ID";
            }
            _CBPerfil.DataSource = _BDPerfiles;


            if (_BDVisitaPersona.ACC_Perfil != null)
            {
                // The saved expiry code is restored before the profile, so the profile's selection
                // handler sees the right expiry when it picks the date controls.
                _CBCaducidad.SelectedValue = _BDVisitaPersona.EliminarPerfil;
                _CBPerfil.SelectedItem = _BDVisitaPersona.ACC_Perfil;
            }
            else
            {
                _CBPerfil.SelectedIndex = -1;
                // This selects "Hasta entregar tarjeta" and stores it as the visit's default expiry
                // rather than leaving the combo empty.
                _CBCaducidad.SelectedValue = ValidezHastaEntregarTarjeta;
                _BDVisitaPersona.EliminarPerfil = ValidezHastaEntregarTarjeta;
            }
            
            if (_PerfilesTemporales.Count > 0)
            {
                
                // A temporary profile locks the expiry combo and shows the end picker.
                ActualizaControlesFechas(3);
                // Selecting the temporary profile runs _CBPerfil_SelectedIndexChanged, which
                // restores its stored date. The picker's value is then copied back into
                // _PerfilesTemporales[0].
                _CBPerfil.SelectedValue = PerfilTemporal;
                AsignarFechaPersona(_DTFechaFinVisita.Value);
                _PerfilesTemporales[0].fechaHora = _DTFechaFinVisita.Value;
            }

        }

        /// <summary>
        /// 1 = expiry editable, end picker shown. 2 = expiry editable, picker hidden, date cleared.
        /// 3 = expiry locked, picker shown (temporary profile). Any other value = expiry locked,
        /// picker hidden, date cleared. Options 1 and 3 leave the stored date for the caller to
        /// write. _DTFechaCaducidad is hidden in every case.
        /// </summary>
        public void ActualizaControlesFechas(int opcion)
        {
            _DTFechaCaducidad.Visible = false;
            if(opcion ==1)
            {             
                _CBCaducidad.Enabled = true;
                _DTFechaFinVisita.Visible = true;
            }
            else if(opcion == 2)
            {
                _CBCaducidad.Enabled = true;
                _DTFechaFinVisita.Visible = false;
                AsignarFechaPersona(null);
            }
            else if(opcion == 3)
            {
                _CBCaducidad.Enabled = false;
                _DTFechaFinVisita.Visible = true;
            }
            else
            {
                _CBCaducidad.Enabled = false;
                _DTFechaFinVisita.Visible = false;
                AsignarFechaPersona(null);
            }}

        public void ActualizarTarjeta()
        {
        }

        private void _TimerActualizarPersona_Tick(object sender, EventArgs e)
        {
            // The raw text is compared before trimming, and the trimmed text is stored. Example: "
            // X1 " becomes "X1" and is searched once; the next tick finds them equal and does
            // nothing.
            if (_UltimoNIFBuscado != _ENIF.Text)
            {
                _ENIF.Text = _ENIF.Text.Trim();
                _UltimoNIFBuscado = _ENIF.Text;
                if (_ENIF.Text == "")
                    Vaciar(true);
                else
                {
                    PAC_Persona bdPersona = PersonaDeNIF(_UltimoNIFBuscado);
                    if (bdPersona == null)
                        Vaciar(false);
                    else
                    {
                        // A row that already had a person keeps its object, profile and history,
                        // and only the person changes. An empty row is replaced by a new instance.
                        if (_BDVisitaPersona.PAC_Persona == null)
                            _BDVisitaPersona = new VIS_VisitaPersona();
                        _BDVisitaPersona.PAC_Persona = bdPersona;
                        EscribirDatosEnControles();
                    }
                }
            }
        }

        /// <summary>
        /// Exact match on Documento after trimming the argument. The first match wins when
        /// documents repeat.
        /// </summary>
        private PAC_Persona PersonaDeNIF(string nif)
        {
            return _BD.PAC_Personas.
                Where(p1 => p1.Documento == nif.Trim()).
                FirstOrDefault();
        }

        /// <summary>
        /// NuevoVisitante carries the current visit object, which may be a new instance after a
        /// lookup.
        /// </summary>
        public delegate void Delegate_NuevoVisitante(object sender, VIS_VisitaPersona visitante);
        public event Delegate_NuevoVisitante NuevoVisitante;

        /// <summary>
        /// NuevaFecha carries idPerfil 0 unless a temporary profile is recorded; then it carries
        /// that profile's ID and the new date.
        /// </summary>
        public delegate void Delegate_NuevaFechaVisita(object sender, NuevaFechaVisita Fecha);
        public event Delegate_NuevaFechaVisita NuevaFecha;

        /// <summary>
        /// Stores the chosen code in EliminarPerfil. "Hasta la fecha" shows the end picker. The
        /// other codes hide it and clear the stored date through option 2.
        /// </summary>
        private void _CBCaducidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_PermitirEventoComboValidez)
                return;
            if (_CBCaducidad.SelectedValue == null)
                return;
            _DTFechaCaducidad.Visible = false;

            BDVisitaPersona.EliminarPerfil = (int)_CBCaducidad.SelectedValue;

            if ((int)_CBCaducidad.SelectedValue == ValidezHastaFecha)
            {
                ActualizaControlesFechas(1);
            }
            else
            {
                ActualizaControlesFechas(2);
            }
        }

        private void _CBCaducidad_DropDown(object sender, EventArgs e)
        {
            _DTFechaCaducidad.Visible = false;
        }
        
        /// <summary>
        /// With no person, it creates one. If a document is typed, a bare person with that document
        /// is saved and opened in the contact editor; cancelling deletes it again. Otherwise the
        /// contact creation dialog is used. With a person already set, it opens that person's
        /// worker, client or contact editor, checked in the same order as the profile list.
        /// </summary>
        private void _BNuevo_Click(object sender, EventArgs e)
        {
            if (BDVisitaPersona.PAC_Persona == null)
            {
                int? IDPersonaCreada = null;
                if (!string.IsNullOrEmpty(_ENIF.Text))
                {
                    // A separate context commits the person first, because the modal editor is
                    // opened by the new ID.
                    using (BD.BDDataContext contexto = new BD.BDDataContext())
                    {
                        PAC_Persona nuevaPersona = new PAC_Persona();
                        nuevaPersona.CLI_Contacto = new CLI_Contacto();
                        nuevaPersona.IDTipoDocumento = -1;
                        nuevaPersona.Documento = _ENIF.Text;
                        nuevaPersona.Nombre = nuevaPersona.Apellido1 = "";
                        contexto.PAC_Personas.InsertOnSubmit(nuevaPersona);
                        contexto.SubmitChanges();
                        IDPersonaCreada = PGFContenedorCliente.IContenedorCliente.AbrirEntidadModal(PGFContenedorCliente.IContenedorCliente.ClaseDeEntidad("Entidad_Contacto"), nuevaPersona.ID , contexto);
                        if (IDPersonaCreada == null) //Se ha cancelado la creación del contacto, eliminar la persona creada
                        {
                            contexto.PAC_Personas.DeleteOnSubmit(nuevaPersona);
                            contexto.SubmitChanges();
                            return;
                        }
                    }
                }
                else
                {
                    IDPersonaCreada = PGFContenedorCliente.IContenedorCliente.CrearEntidadModal(PGFContenedorCliente.IContenedorCliente.ClaseDeEntidad("Entidad_Contacto"));
                    if (IDPersonaCreada == null)
                        return;
                }
                // The person is loaded again through _BD, since it was saved through another
                // context. Its contact row is then scheduled for deletion and unlinked before the
                // controls are refilled.
                BDVisitaPersona.PAC_Persona = _BD.PAC_Personas.Where(p => p.ID == IDPersonaCreada.Value).FirstOrDefault();
                _BD.CLI_Contactos.DeleteOnSubmit(BDVisitaPersona.PAC_Persona.CLI_Contacto);
                BDVisitaPersona.PAC_Persona.CLI_Contacto = null;
                EscribirDatosEnControles();
            }
          
                
            else
            {
                if (BDVisitaPersona.PAC_Persona.TRA_Trabajador != null)
                    PGFContenedorCliente.IContenedorCliente.AbrirEntidadModal(PGFContenedorCliente.IContenedorCliente.ClaseDeEntidad("Entidad_Trabajador"),BDVisitaPersona.PAC_Persona.ID);
                else if (BDVisitaPersona.PAC_Persona.CLI_Cliente != null)
                    PGFContenedorCliente.IContenedorCliente.AbrirEntidadModal(PGFContenedorCliente.IContenedorCliente.ClaseDeEntidad("Entidad_Cliente"), BDVisitaPersona.PAC_Persona.ID);
                else
                    PGFContenedorCliente.IContenedorCliente.AbrirEntidadModal(PGFContenedorCliente.IContenedorCliente.ClaseDeEntidad("Entidad_Contacto"), BDVisitaPersona.PAC_Persona.ID);
            }
          
        }
        private void _BTarjeta_Click(object sender, EventArgs e) { }

        private void _CBPerfil_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete or Backspace removes the assigned profile and rebuilds the list with the
            // create entry, leaving nothing selected.
            if ((e.KeyCode == System.Windows.Forms.Keys.Delete) || (e.KeyCode == System.Windows.Forms.Keys.Back))
            {
                if (BDVisitaPersona.ACC_Perfil != null)
                {
                    BDVisitaPersona.ACC_Perfil = null;
                }
                ActualizarPerfilesPersona(true);
            }
        }

        /// <summary>
        /// Chooses the date controls from the profile and expiry selections and clears the stored
        /// date. For the create entry (-1000) it runs the resource dialog and may create a
        /// temporary profile. Selecting the recorded temporary profile locks the expiry and
        /// restores its saved end date.
        /// </summary>
        private void _CBPerfil_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(_CBPerfil.SelectedIndex == -1)
            {
                ActualizaControlesFechas(0);
            }
            else
            {
                if (_CBCaducidad.SelectedValue == null)
                {
                    ActualizaControlesFechas(2);
                }
                else if ((int)_CBCaducidad.SelectedValue == ValidezHastaFecha)
                {
                    ActualizaControlesFechas(1);
                }
                else
                {
                    ActualizaControlesFechas(2);
                }
            }
            
            AsignarFechaPersona(null);
            int IDPerfil = 0;
            // A SelectedValue that cannot be converted leaves IDPerfil at 0, which matches none of
            // the checks below.
            try
            {
                IDPerfil = Convert.ToInt32(_CBPerfil.SelectedValue);
            }
            catch { }
             
            if (IDPerfil == -1000)
            {
                using (FSeleccion_Accesos Formulario = new FSeleccion_Accesos())
                {
                    Formulario.WindowState = FormWindowState.Maximized;
                    Formulario.ShowDialog(this);

                    // A new profile is created only when the dialog was accepted with at least one
                    // resource chosen.
                    if (Formulario.RecursosSeleccionados.Count > 0 && Formulario.Aceptado)
                    {
                        try
                        {
                            using (BD.BDDataContext contexto = new BD.BDDataContext())
                            {
                                // The suffix is the number of existing temporary profiles plus
                                // one. With 4 of them, the name is PerfilTemporal5.
                                int ultimoid = contexto.ACC_Perfils.Where(x => x.Temporal == true).OrderByDescending(z => z.ID).Select(k => k.ID).Count();
                                ultimoid++;
                                ACC_Perfil Nuevo = new ACC_Perfil();
                                Nuevo.Nombre = "PerfilTemporal" + ultimoid.ToString();
                                Nuevo.Descripcion = "Perfil temporal";
                                Nuevo.AccesoAZonaPropia = false;
                                Nuevo.AccesoAZonasMisClientes = false;
                                Nuevo.AsignableAClientes = false;
                                Nuevo.AsignableATrabajadores = false;
                                Nuevo.AsignableAContactos = true;
                                Nuevo.AsignableAContrata = true;
                                Nuevo.Temporal = true;
                                Nuevo.IDCreadorPerfil = null;
                                // The creator is the worker linked to the session user. With
                                // session user -1, or no matching worker, it stays null.
                                if (PGNucleo.PGFContenedorCliente.IContenedorCliente.Sesion.IDUsuario != -1)
                                {
                                    TRA_Trabajador trabajador = contexto.TRA_Trabajadors.Where(x => x.IDUsuario == PGNucleo.PGFContenedorCliente.IContenedorCliente.Sesion.IDUsuario).FirstOrDefault();
                                    if(trabajador != null)
                                    {
                                        Nuevo.IDCreadorPerfil = trabajador.IDPersona;
                                    }
                                }
                                PAC_Calendario Calendario = contexto.PAC_Calendarios.Where(c => c.ID == -2).FirstOrDefault();
                                Nuevo.PAC_Calendario = Calendario;
                                int IDRecurso = 0;
                                foreach (string Identificador in Formulario.RecursosSeleccionados)
                                {
                                    try
                                    {
                                        ACC_Perfil_Recurso RecursoNuevo = new ACC_Perfil_Recurso();
                                        // TryParse sets IDRecurso to 0 for an identifier that does
                                        // not parse, and that 0 is still added as a resource.
                                        Int32.TryParse(Identificador, out IDRecurso);
                                        RecursoNuevo.IDRecurso = IDRecurso;
                                        Nuevo.ACC_Perfil_Recursos.Add(RecursoNuevo);
                                    }
                                    catch (Exception Excepcion)
                                    { PGLog.LogError("_CBPerfil_SelectedIndexChanged Bucle recursos seleccionados" , Excepcion); }

                                }
                                contexto.ACC_Perfils.InsertOnSubmit(Nuevo);
                                // SubmitChanges fills Nuevo.ID with the generated key. _PerfilesTemporales
                                // is then reset, so the new profile is the only entry and it
                                // carries the picker's date.
                                contexto.SubmitChanges();
                                _PerfilesTemporales.Clear();
                                NuevaFechaVisita Nueva = new NuevaFechaVisita();
                                Nueva.idPerfil = Nuevo.ID;
                                Nueva.fechaHora = _DTFechaFinVisita.Value;
                                _PerfilesTemporales.Add(Nueva);
                            }
                        }
                        catch (Exception Excepcion)
                        { 
                            // On any failure, _PerfilesTemporales keeps its previous contents, so
                            // the rebuilt list shows the create entry again.
                            PGNucleo.PGMessageBox.Avisar(Excepcion.Message, "Error Generando el Perfil de acceso Temporal" );
                        }
                        
                    }
                }

                // With _PerfilesTemporales filled, the rebuilt list includes the new profile. If the dialog
                // was cancelled or nothing was chosen, the list is rebuilt with the create entry
                // again.
                ActualizarPerfilesPersona(true);

            }

            // Runs when the recorded temporary profile is selected, either directly or just after
            // it was created.
            if (_PerfilesTemporales.Count > 0 && IDPerfil == _PerfilesTemporales[0].idPerfil)
            {
                ActualizaControlesFechas(3);
                _DTFechaFinVisita.Value = _PerfilesTemporales[0].fechaHora;
                AsignarFechaPersona(_PerfilesTemporales[0].fechaHora);
            }
        }
        /// <summary>
        /// One tooltip is reused for the warning icon.
        /// </summary>
        ToolTip tt = new ToolTip();
        private void _IWarning_MouseHover(object sender, EventArgs e)
        {
            // Shows the person's comment only when EscribirDatosEnControles stored one in Tag.
            // Otherwise the tooltip is turned off.
            if (_IWarning.Tag != null)
            {
                tt.SetToolTip(_IWarning, _IWarning.Tag.ToString());
                tt.Active = true;
                return;
            }
            tt.Active = false;
        }


        /// <summary>
        /// Writes fecha (null clears it) and the selected profile ID into the person's ACC_Persona
        /// and the visit's ACC_HistoricoPerfilPersona. Either row is created if missing. Each call
        /// also stamps FechaAsignacion with the current time and clears FechaInicio.
        /// </summary>
        public void AsignarFechaPersona(DateTime? fecha)
        {


            // The designer constructor leaves the visit null, and a row being filled from what was
            // saved writes nothing.
            if (_BDVisitaPersona is null || _Cargando)
                return;

            int IDPerfil = 0;
            try
            {
                IDPerfil = Convert.ToInt32(_CBPerfil.SelectedValue);
            }
            catch { }
            
            // 0 covers no selection or a failed conversion. -1000 is the create entry. Neither is
            // written.
            if((IDPerfil == 0)||(IDPerfil == -1000))
                return;

          
            


            // The person has one access row. Its profile and end date are overwritten to follow
            // this visit.
            if (_BDVisitaPersona.PAC_Persona != null && _BDVisitaPersona.PAC_Persona.ACC_Persona != null)
            {
                _BDVisitaPersona.PAC_Persona.ACC_Persona.FechaFin = fecha;
                _BDVisitaPersona.PAC_Persona.ACC_Persona.IDPerfil = IDPerfil;
                _BDVisitaPersona.PAC_Persona.ACC_Persona.IDPersona = _BDVisitaPersona.IDPersona;

            }

            else if (_BDVisitaPersona.PAC_Persona != null)
            {
                _BDVisitaPersona.PAC_Persona.ACC_Persona = new ACC_Persona();

                _BDVisitaPersona.PAC_Persona.ACC_Persona.FechaFin = fecha;
                _BDVisitaPersona.PAC_Persona.ACC_Persona.IDPerfil = IDPerfil;
                _BDVisitaPersona.PAC_Persona.ACC_Persona.IDPersona = _BDVisitaPersona.IDPersona;

            }
            
            
            
            
            if (_BDVisitaPersona.ACC_HistoricoPerfilPersona != null)
            {
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaFin = fecha;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaAsignacion = DateTime.Now;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaInicio = null;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.IDPersona = _BDVisitaPersona.IDPersona;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.IDPerfil = IDPerfil;

            }
            else
            {
                _BDVisitaPersona.ACC_HistoricoPerfilPersona = new ACC_HistoricoPerfilPersona();

                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaFin = fecha;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaAsignacion = DateTime.Now;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.FechaInicio = null;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.IDPersona = _BDVisitaPersona.IDPersona;
                _BDVisitaPersona.ACC_HistoricoPerfilPersona.IDPerfil = IDPerfil;
            }
           
        }
        private void _DTFechaFinVisita_ValueChanged(object sender, EventArgs e)
        {

            // Reacts only to changes the user makes, not to values set in code or during loading.
            if (!Actualizando && !_Cargando)
            {
                AsignarFechaPersona(_DTFechaFinVisita.Value);

                NuevaFechaVisita Nueva = new NuevaFechaVisita();
                Nueva.idPerfil = 0;
                Nueva.fechaHora = _DTFechaFinVisita.Value;
                // For a temporary profile, the list entry keeps the new date, so reselecting the
                // profile restores it.
                if (_PerfilesTemporales.Count > 0)
                {

                    _PerfilesTemporales[0].fechaHora = _DTFechaFinVisita.Value;
                    Nueva.idPerfil = _PerfilesTemporales[0].idPerfil;
                    Nueva.fechaHora = _PerfilesTemporales[0].fechaHora;
                }
                if (NuevaFecha != null)
                    NuevaFecha(this, Nueva);
            }
            
        }

        /// <summary>
        /// The timer is not in components, so it is disposed separately.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
                _TimerActualizarPersona.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls and connects their handlers. Both constructors
        /// call it before touching any control. The date format set here is replaced in Load with
        /// dd-MM-yyyy HH:mm:ss.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlVisitaPersona));
            this._ENIF = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this._BNuevo = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this._CBPerfil = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this._CBCaducidad = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonBorderEdge1 = new ComponentFactory.Krypton.Toolkit.KryptonBorderEdge();
            this._DTFechaCaducidad = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            this._IWarning = new System.Windows.Forms.PictureBox();
            this._DTFechaFinVisita = new ComponentFactory.Krypton.Toolkit.KryptonDateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this._CBPerfil)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CBCaducidad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._IWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // _ENIF
            // 
            resources.ApplyResources(this._ENIF, "_ENIF");
            this._ENIF.Name = "_ENIF";
            // 
            // _BNuevo
            // 
            resources.ApplyResources(this._BNuevo, "_BNuevo");
            this._BNuevo.Name = "_BNuevo";
            this._BNuevo.Values.Text = resources.GetString("_BNuevo.Values.Text");
            this._BNuevo.Click += new System.EventHandler(this._BNuevo_Click);
            // 
            // _CBPerfil
            // 
            this._CBPerfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CBPerfil.DropDownWidth = 150;
            resources.ApplyResources(this._CBPerfil, "_CBPerfil");
            this._CBPerfil.Name = "_CBPerfil";
            this._CBPerfil.SelectedIndexChanged += new System.EventHandler(this._CBPerfil_SelectedIndexChanged);
            this._CBPerfil.KeyDown += new System.Windows.Forms.KeyEventHandler(this._CBPerfil_KeyDown);
            // 
            // _CBCaducidad
            // 
            this._CBCaducidad.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CBCaducidad.DropDownWidth = 121;
            resources.ApplyResources(this._CBCaducidad, "_CBCaducidad");
            this._CBCaducidad.Name = "_CBCaducidad";
            this._CBCaducidad.DropDown += new System.EventHandler(this._CBCaducidad_DropDown);
            this._CBCaducidad.SelectedIndexChanged += new System.EventHandler(this._CBCaducidad_SelectedIndexChanged);
            // 
            // kryptonBorderEdge1
            // 
            this.kryptonBorderEdge1.BorderStyle = (ComponentFactory.Krypton.Toolkit.PaletteBorderStyle)7;
            resources.ApplyResources(this.kryptonBorderEdge1, "kryptonBorderEdge1");
            this.kryptonBorderEdge1.Name = "kryptonBorderEdge1";
            // 
            // _DTFechaCaducidad
            // 
            resources.ApplyResources(this._DTFechaCaducidad, "_DTFechaCaducidad");
            this._DTFechaCaducidad.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._DTFechaCaducidad.Name = "_DTFechaCaducidad";
            this._DTFechaCaducidad.ShowUpDown = true;
            // 
            // _IWarning
            // 
            resources.ApplyResources(this._IWarning, "_IWarning");
            this._IWarning.Name = "_IWarning";
            this._IWarning.TabStop = false;
            this._IWarning.MouseHover += new System.EventHandler(this._IWarning_MouseHover);
            // 
            // _DTFechaFinVisita
            // 
            this._DTFechaFinVisita.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this._DTFechaFinVisita, "_DTFechaFinVisita");
            this._DTFechaFinVisita.Name = "_DTFechaFinVisita";
            this._DTFechaFinVisita.ValueNullable = new System.DateTime(2018, 3, 21, 13, 20, 50, 0);
            this._DTFechaFinVisita.ValueChanged += new System.EventHandler(this._DTFechaFinVisita_ValueChanged);
            // 
            // ControlVisitaPersona
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this._DTFechaFinVisita);
            this.Controls.Add(this._IWarning);
            this.Controls.Add(this._DTFechaCaducidad);
            this.Controls.Add(this.kryptonBorderEdge1);
            this.Controls.Add(this._CBCaducidad);
            this.Controls.Add(this._CBPerfil);
            this.Controls.Add(this._BNuevo);
            this.Controls.Add(this._ENIF);
            this.Name = "ControlVisitaPersona";
            this.Load += new System.EventHandler(this.ControlVisitaPersona_Load);
            ((System.ComponentModel.ISupportInitialize)(this._CBPerfil)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CBCaducidad)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._IWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    
}
