// Stand-in for the host framework (PGNucleo): how PGFContenedorCliente opens sections and report views in tabs and runs section actions.
using System;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    public partial class PGFContenedorCliente
    {
        /// <summary>Opens the section with that ID (with no licence check); see AbrirApartado(PGApartado).</summary>
        public PGVentana AbrirApartado(int idApartado)
        {
            PGApartado apartado = BuscarApartado(idApartado);
            if (apartado == null)
                throw new ArgumentException("No hay ningún apartado " + idApartado + " en los módulos cargados");
            return AbrirApartado(apartado);
        }

        /// <summary>
        /// Opens a section (with no licence check): creates its ClaseFormulario and shows it in a tab
        /// with the section's actions. An open section is brought forward instead.
        /// </summary>
        public PGVentana AbrirApartado(PGApartado apartado)
        {
            PaginaAbierta abierta = _Abiertas.FirstOrDefault(a => a.Apartado != null && a.Apartado.ID == apartado.ID);
            if (abierta != null)
            {
                _Pestanas.SelectedTab = abierta.Pagina;
                return (PGVentana)abierta.Ventana;
            }
            var ventana = (PGVentana)Activator.CreateInstance(apartado.ClaseFormulario);
            var barra = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            foreach (IGrouping<string, PGAccionApartado> grupo in AccionesDeApartado(apartado.ID).GroupBy(a => a.Grupo))
            {
                var boton = new ToolStripDropDownButton(grupo.Key);
                foreach (PGAccionApartado accion in grupo.OrderBy(a => a.Posicion))
                {
                    var elemento = new ToolStripMenuItem(accion.Nombre, accion.Imagen) { ToolTipText = accion.Descripcion };
                    elemento.Click += (s, e) => EjecutarAccionDesdeBarra(accion);
                    boton.DropDownItems.Add(elemento);
                }
                barra.Items.Add(boton);
            }
            Mostrar(ventana, apartado.Nombre, barra, apartado);
            return ventana;
        }

        /// <summary>Opens the report view with that ID (with no licence check).</summary>
        public PGVisorInformes AbrirVistaInforme(int idVista)
        {
            PGVistaInforme vista = BuscarVistaInforme(idVista);
            if (vista == null)
                throw new ArgumentException("No hay ninguna vista de informe " + idVista + " en los módulos cargados");
            return AbrirVistaInforme(vista);
        }

        /// <summary>Opens a report view in a tab (with no licence check) and searches if its search says so.</summary>
        public PGVisorInformes AbrirVistaInforme(PGVistaInforme vista)
        {
            var visor = new PGVisorInformes { MostrarBuscador = true, PermitirCambiarDeInforme = false };
            visor.CargarInforme(vista.ConfigBuscador, vista);
            Mostrar(visor, vista.Nombre, new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top }, null);
            if (vista.ConfigBuscador.BuscarAlIniciar)
                visor.EjecutarBusqueda();
            return visor;
        }

        /// <summary>
        /// Runs a section action in its section (opened if needed). An action that needs an entity
        /// gets the ID of the record open in the section; if the list is shown, the selected record
        /// is opened first.
        /// </summary>
        public void EjecutarAccion(PGAccionApartado accion)
        {
            PGApartado apartado = BuscarApartado(accion.IDApartado);
            PGVentana ventana = apartado == null ? null : AbrirApartado(apartado);
            int? idEntidad = null;
            if (accion.RequiereIDEntidad)
            {
                var ventanaEntidad = ventana as PGVentanaEntidad;
                if (ventanaEntidad == null)
                {
                    MostrarAviso("La acción «" + accion.Nombre + "» necesita un elemento abierto");
                    return;
                }
                if (ventanaEntidad.ModoLista)
                {
                    int? seleccionado = ventanaEntidad.IDSeleccionadoEnLista;
                    if (!seleccionado.HasValue)
                    {
                        MostrarAviso("Seleccione un elemento para «" + accion.Nombre + "»");
                        return;
                    }
                    ventanaEntidad.Cargar(seleccionado.Value);
                }
                idEntidad = ventanaEntidad.Entidad.ID;
                if (!idEntidad.HasValue || idEntidad.Value == 0)
                {
                    MostrarAviso("Guarde el elemento antes de «" + accion.Nombre + "»");
                    return;
                }
            }
            accion.EjecutarAccion(idEntidad, ventana as PGVentanaCliente);
        }

        private void EjecutarAccionDesdeBarra(PGAccionApartado accion)
        {
            try
            {
                EjecutarAccion(accion);
            }
            catch (Exception excepcion)
            {
                PGLog.LogError("Acción " + accion.Nombre, excepcion);
                MostrarAviso("Error en «" + accion.Nombre + "»: " + excepcion.Message);
            }
        }

        /// <summary>Closes a section window or report viewer and its tab.</summary>
        public void CerrarVentana(Form ventana)
        {
            PaginaAbierta abierta = _Abiertas.FirstOrDefault(a => a.Ventana == ventana);
            if (abierta == null)
                return;
            if (ventana is PGVentanaEntidad ventanaEntidad && ventanaEntidad.HayDatosModificados()
                && !PGMessageBox.Preguntar("Hay cambios sin guardar. ¿Desea descartarlos?"))
                return;
            _Abiertas.Remove(abierta);
            ventana.Close();
            _Pestanas.TabPages.Remove(abierta.Pagina);
            abierta.Pagina.Dispose();
            if (!ventana.IsDisposed)
                ventana.Dispose();
        }

        /// <summary>Shows a window in a new tab, under a tool bar ending in Cerrar.</summary>
        private void Mostrar(Form ventana, string titulo, ToolStrip barra, PGApartado apartado)
        {
            var cerrar = new ToolStripButton("Cerrar") { Alignment = ToolStripItemAlignment.Right };
            cerrar.Click += (s, e) => CerrarVentana(ventana);
            barra.Items.Add(cerrar);
            var pagina = new TabPage(titulo);
            ventana.TopLevel = false;
            ventana.FormBorderStyle = FormBorderStyle.None;
            ventana.Dock = DockStyle.Fill;
            pagina.Controls.Add(ventana);
            pagina.Controls.Add(barra);
            ventana.BringToFront();
            _Abiertas.Add(new PaginaAbierta { Apartado = apartado, Ventana = ventana, Pagina = pagina });
            _Pestanas.TabPages.Add(pagina);
            _Pestanas.SelectedTab = pagina;
            ventana.Show();
            (ventana as PGVentana)?.AsegurarShown();
            CambiarVentanaActiva();
        }

        private void CambiarVentanaActiva()
        {
            Form nueva = VentanaActiva;
            if (nueva == _VentanaActiva)
                return;
            Form anterior = _VentanaActiva;
            _VentanaActiva = nueva;
            (anterior as PGVentana)?.NotificarCambioActivacion();
            (nueva as PGVentana)?.NotificarCambioActivacion();
        }

        private class PaginaAbierta
        {
            public PGApartado Apartado;
            public Form Ventana;
            public TabPage Pagina;
        }
    }
}
