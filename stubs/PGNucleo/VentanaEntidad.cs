// Stand-in for the host framework (PGNucleo): entity windows (PGVentanaEntidad, PGIFormularioEntidad) and database entities (PGEntidadBD).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PGNucleo.Clases.Areas.PGBuscador;

namespace PGNucleo
{
    /// <summary>A record the host lists, opens, creates, saves and deletes through its own data context.</summary>
    public abstract class PGEntidadBD
    {
        private BD.BDDataContext _DC;

        /// <summary>The entity's data context (created on first use).</summary>
        public BD.BDDataContext DC
        {
            get => _DC ?? (_DC = new BD.BDDataContext());
            set => _DC = value;
        }

        /// <summary>ID of the record (0 while it is new).</summary>
        public abstract int? ID { get; }
        /// <summary>The search that lists records of this kind.</summary>
        public abstract PGConfigBuscador ConfiguracionBuscador { get; }
        /// <summary>Name of the kind of record ("Vehículo").</summary>
        public abstract string NombreTipo { get; }
        /// <summary>Name of this record.</summary>
        public abstract string NombreElemento { get; }

        public abstract void NuevoBD();
        public abstract void CargarBD(int id);
        public abstract bool Eliminar(int id);
        /// <summary>Checks the record before it is saved; throws with the reason when it is wrong.</summary>
        public abstract void Validar();

        /// <summary>Writes the context's changes.</summary>
        public virtual void GuardarBD()
        {
            DC.SubmitChanges();
        }
    }

    /// <summary>The form part of an entity window.</summary>
    public interface PGIFormularioEntidad
    {
        /// <summary>The PGEntidadBD subclass the window edits.</summary>
        Type ClaseEntidad { get; }
        void EscribirDatosEnControles();
        void LeerDatosDeControles();
        bool ValidarControles();
    }

    /// <summary>
    /// Window of an entity section. Opened by the host it first lists the records (the entity's
    /// ConfiguracionBuscador) with Nuevo, Abrir and Eliminar; opening one (CargarBD) or a new one
    /// (NuevoBD) shows the form (EscribirDatosEnControles) with Guardar, Eliminar and Volver.
    /// Saving runs ValidarVentana, LeerDatosDeControles, then Guardar (Validar and GuardarBD of the
    /// entity). As a static window (EsVentanaEstatica) it shows only the form.
    /// </summary>
    public class PGVentanaEntidad : PGVentanaCliente
    {
        private readonly ToolStrip _Barra = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStripButton _BNuevo = new ToolStripButton("Nuevo");
        private readonly ToolStripButton _BAbrir = new ToolStripButton("Abrir");
        private readonly ToolStripButton _BEliminarLista = new ToolStripButton("Eliminar");
        private readonly ToolStripButton _BBuscar = new ToolStripButton("Buscar");
        private readonly ToolStripButton _BGuardar = new ToolStripButton("Guardar");
        private readonly ToolStripButton _BEliminar = new ToolStripButton("Eliminar");
        private readonly ToolStripButton _BVolver = new ToolStripButton("Volver a la lista");
        private readonly ToolStripLabel _Estado = new ToolStripLabel();
        private readonly PGListaResultados _Lista = new PGListaResultados { Dock = DockStyle.Fill, Visible = false };
        private bool _ModoLista = true;

        public PGVentanaEntidad()
        {
            _Barra.Items.AddRange(new ToolStripItem[] { _BNuevo, _BAbrir, _BEliminarLista, _BBuscar, _BGuardar, _BEliminar, _BVolver, new ToolStripSeparator(), _Estado });
            Controls.Add(_Lista);
            Controls.Add(_Barra);
            _BNuevo.Click += (s, e) => Ejecutar(() => Cargar(null));
            _BAbrir.Click += (s, e) => Ejecutar(AbrirSeleccionado);
            _BBuscar.Click += (s, e) => BuscarEnLista();
            _BEliminarLista.Click += (s, e) => Ejecutar(EliminarSeleccionado);
            _BGuardar.Click += (s, e) => GuardarCambios();
            _BEliminar.Click += (s, e) => Ejecutar(() => { if (PGMessageBox.Preguntar("¿Desea eliminar " + Entidad.NombreElemento + "?")) EliminarEntidad(); });
            _BVolver.Click += (s, e) => Ejecutar(() => { if (!HayDatosModificados() || PGMessageBox.Preguntar("Hay cambios sin guardar. ¿Desea descartarlos?")) MostrarLista(); });
            _Lista.ElementoElegido += (s, e) => Ejecutar(AbrirSeleccionado);
        }

        /// <summary>The record open in the form (null while the list is shown).</summary>
        public PGEntidadBD Entidad { get; private set; }

        /// <summary>True shows only the form (no list or tool bar), as in a dialog.</summary>
        public bool EsVentanaEstatica { get; set; }

        /// <summary>True while the list is shown.</summary>
        public bool ModoLista => _ModoLista && !EsVentanaEstatica;

        /// <summary>What the tool bar shows: the outcome of the last button (e.g. why saving failed).</summary>
        public string MensajeEstado => _Estado.Text;

        /// <summary>ID of the record selected in the list.</summary>
        public int? IDSeleccionadoEnLista => _Lista.IDSeleccionado;

        private PGIFormularioEntidad Formulario => (PGIFormularioEntidad)this;

        /// <summary>Opens record id (null: a new record) in the form.</summary>
        public void Cargar(int? id) => Cargar(id, null);

        /// <summary>Opens record id (null: a new record) in the form, reading it through the given context.</summary>
        public void Cargar(int? id, BD.BDDataContext contexto)
        {
            PGEntidadBD entidad = CrearEntidad();
            if (contexto != null)
                entidad.DC = contexto;
            if (id.HasValue)
            {
                entidad.CargarBD(id.Value);
                if (entidad.ID == null)
                    throw new InvalidOperationException("No existe el elemento " + id.Value);
            }
            else
                entidad.NuevoBD();
            Entidad = entidad;
            Formulario.EscribirDatosEnControles();
            MostrarFormulario();
        }

        /// <summary>Validates and writes the record: the entity's Validar, then GuardarBD.</summary>
        public virtual bool Guardar()
        {
            Entidad.Validar();
            Entidad.GuardarBD();
            return true;
        }

        /// <summary>True when the record has changes not yet saved (a new record counts as changed).</summary>
        public virtual bool HayDatosModificados()
        {
            if (Entidad == null)
                return false;
            var cambios = Entidad.DC.GetChangeSet();
            return cambios.Inserts.Count + cambios.Updates.Count + cambios.Deletes.Count > 0;
        }

        /// <summary>Reads the open record again from the database and shows it.</summary>
        public void Actualizar()
        {
            if (Entidad == null)
                return;
            if (Entidad.ID.HasValue && Entidad.ID.Value != 0)
                Cargar(Entidad.ID.Value);
            else
                Formulario.EscribirDatosEnControles();
        }

        /// <summary>
        /// The Guardar button: ValidarVentana, LeerDatosDeControles, Guardar, then the saved record
        /// is read again. On failure the reason is shown on the tool bar and false returned.
        /// </summary>
        public bool GuardarCambios()
        {
            bool guardado = GuardarMostrandoEstado(_Estado, () =>
            {
                Formulario.LeerDatosDeControles();
                return Guardar();
            });
            if (guardado)
            {
                Actualizar();
                _Estado.Text = "Guardado";
            }
            return guardado;
        }

        /// <summary>Deletes the open record (a new one is just dropped) and goes back to the list.</summary>
        public bool EliminarEntidad()
        {
            bool eliminado = true;
            if (Entidad.ID.HasValue && Entidad.ID.Value != 0)
                eliminado = Entidad.Eliminar(Entidad.ID.Value);
            if (eliminado && !EsVentanaEstatica)
                MostrarLista();
            return eliminado;
        }

        /// <summary>Shows the list (searching again) and closes the open record.</summary>
        public void MostrarLista()
        {
            Entidad = null;
            _ModoLista = true;
            AplicarModo();
            BuscarEnLista();
        }

        /// <summary>Runs the list's search again.</summary>
        public void BuscarEnLista()
        {
            _Lista.Configuracion = CrearEntidad().ConfiguracionBuscador;
            _Lista.Buscar();
        }

        /// <summary>Selects the record with that ID in the list.</summary>
        public bool SeleccionarEnLista(int id) => _Lista.SeleccionarID(id);

        /// <summary>Opens the record selected in the list.</summary>
        public void AbrirSeleccionado()
        {
            int? id = _Lista.IDSeleccionado;
            if (id.HasValue)
                Cargar(id.Value);
        }

        /// <summary>Deletes the record selected in the list, after asking.</summary>
        private void EliminarSeleccionado()
        {
            int? id = _Lista.IDSeleccionado;
            if (!id.HasValue || !PGMessageBox.Preguntar("¿Desea eliminar el elemento seleccionado?"))
                return;
            PGEntidadBD entidad = CrearEntidad();
            entidad.CargarBD(id.Value);
            entidad.Eliminar(id.Value);
            BuscarEnLista();
        }

        private PGEntidadBD CrearEntidad() => (PGEntidadBD)Activator.CreateInstance(Formulario.ClaseEntidad);

        private void MostrarFormulario()
        {
            _ModoLista = false;
            AplicarModo();
        }

        private void AplicarModo()
        {
            _Barra.Visible = !EsVentanaEstatica;
            _Lista.Visible = ModoLista;
            _PanelFondo.Visible = !ModoLista;
            _BNuevo.Visible = _BAbrir.Visible = _BEliminarLista.Visible = _BBuscar.Visible = ModoLista;
            _BGuardar.Visible = _BEliminar.Visible = _BVolver.Visible = !ModoLista;
            _Estado.Text = "";
            Text = Entidad == null ? (CrearEntidad().NombreTipo ?? Text) : Entidad.NombreElemento;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _Lista.BringToFront();
            _PanelFondo.BringToFront();
            if (Entidad == null && !EsVentanaEstatica)
                MostrarLista();
            else
                AplicarModo();
        }

        /// <summary>Runs a button's work; an error is shown on the tool bar and logged.</summary>
        private void Ejecutar(Action accion)
        {
            _Estado.Text = "";
            _Estado.ForeColor = Color.DarkRed;
            try
            {
                accion();
            }
            catch (Exception excepcion)
            {
                PGLog.LogError(GetType().Name, excepcion);
                _Estado.Text = excepcion.Message;
            }
        }
    }
}
