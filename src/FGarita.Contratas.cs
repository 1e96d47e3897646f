/*
 * Part of a form class that searches today's visits as a filter box is typed, and shows a
 * contractor entity with its documentation and active-works status. It also records contractor
 * entries and exits in an interior grid and includes network-adapter MAC helpers. The visit search
 * runs on a timer and remembers the last searched text so that each filter is queried once.
 * Contractor display sets _IDEntidadMostrada, which the button-state logic and the entry and exit
 * paths compare against. The access check also fills lDocs and lObras, which the documentation and
 * works dialogs later show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using PGNucleo;
using BD;
using System.Data;
using System.Data.Linq;
using PAComun;
using System.Xml.Serialization;
using System.IO;
using System.Net.NetworkInformation;
using ComponentFactory.Krypton.Toolkit;
using Modulo_Contratas;
using FileAccess = System.IO.FileAccess;
using FileMode = System.IO.FileMode;
using Modulo_Contratas.Ventanas;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion
    {
        #region Visitas
        private void _TimerVis_Tick(object sender, EventArgs e)
        {
            // The timer is stopped for the whole tick and restarted on every path, including after
            // an error, so the interval is counted from the end of one search to the start of the
            // next.
            this._TimerVis.Stop();
            try
            {
                // Both this text and the remembered text are upper-cased before comparing. Typing
                // "ana" after a search for "ANA" counts as the same filter and triggers no new
                // query.
                String filtro = this._EFiltroVis.Text.Trim().ToUpper();
                if (String.IsNullOrEmpty(filtro))
                {
                    // El filtro está vacío, informar a la interfaz
                    this.ActualizarInterfazVisitas(null, -1, false, false);
                    // Forgetting the last text means that, after the box is cleared, retyping the
                    // previous filter runs the search again instead of being skipped.
                    this._UltimoTextoBuscadoVis = "";
                    this._TimerVis.Start();
                    return;
                }
                // An unchanged filter does nothing: the results already on screen stay and the
                // timer simply restarts.
                if (filtro != this._UltimoTextoBuscadoVis.ToUpper())
                {
                    GuardarLogEspecial($"Timer_Tick: Iniciando búsqueda de visita");
                    // Es una búsqueda nueva. Guardar el termino de búsqueda
                    this._UltimoTextoBuscadoVis = filtro;
                    // Abrir la base de datos y obtener la lista
                    using (BD.BDDataContext dc = new BDDataContext())
                    {
                        // The form's load options are set before any query on this new context,
                        // which LINQ to SQL requires for them to take effect.
                        dc.LoadOptions = this._DloVisitasHoy;
                        // Only the ID restriction to today's visits runs in the database. After
                        // ToList, the name and document matching is done in memory with
                        // case-insensitive Contains on the host's name or on any visitor's name or
                        // document. For example, "GAR" matches a host named "García" because both
                        // sides are upper-cased.
                        List<VIS_Visita> listaVisitas = dc.VIS_Visitas.Where(x => this._ListaVisitasHoy.Select(v => v.ID).Contains(x.ID))
                            .ToList().Where(x => ((x.PAC_Persona != null && x.PAC_Persona.NombreCompleto.ToUpper().Contains(filtro))
                                || x.VIS_VisitaPersonas.Any(v => v.PAC_Persona.NombreCompleto.ToUpper().Contains(filtro)
                                    || v.PAC_Persona.Documento.ToUpper().Contains(filtro)))).ToList();
                        // Each search phase is logged so that slow database reads can be told
                        // apart from slow interface updates.
                        GuardarLogEspecial($"Timer_Tick: Información leída de la BD");
                        // Si que hay resultados, se muestra al usuario la primera visita encontrada.
                        if (listaVisitas.Count == 0)
                        {
                            // No hay resultados, se muestra la lista vacía
                            this._ListaVisitasBusqueda = new List<Int32>();
                            // A count of 0 marks a search with no results, while the -1 passed for
                            // an empty filter marks that no search was made.
                            this.ActualizarInterfazVisitas(null, 0, false, false);
                            GuardarLogEspecial($"Timer_Tick: No hay resultados. Mostrando lista");
                        }
                        else
                        {
                            // Se muestran en la lista todas las visitas encontradas y la primera en las TextBox
                            this._ListaVisitasBusqueda = listaVisitas.Select(x => x.ID).Distinct().ToList();
                            // The first matching visit fills the detail fields, and the count
                            // passed is the number of distinct visit IDs found.
                            this.ActualizarInterfazVisitas(listaVisitas.First(), this._ListaVisitasBusqueda.Count, false, false);
                            GuardarLogEspecial($"Timer_Tick: Visita encontrada. Mostrando visita en la lista");
                        }
                    }
                }
            }
            catch
            {
                // The text is forgotten so the next tick runs the same search again.
                this._UltimoTextoBuscadoVis = "";
                // The user gets a generic warning only; the error itself is swallowed.
                PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_Error);
            }
            this._TimerVis.Start();
        }
        #endregion
        #region Contratas
        #region Listado
        private void EntradaContrataDesdeBoton(int idEntidad)
        {
            using (BD.BDDataContext dc = new BD.BDDataContext())
            {
                // An entity no longer found, or without employees (a vehicle), has nobody to let
                // in: the user is told and nothing is recorded.
                CTT_Entidad entidad = dc.CTT_Entidads.FirstOrDefault(x => x.ID == idEntidad);
                if (entidad != null && entidad.CTT_Empleados.Count > 0)
                {
                    // Only the first employee of the entity is used, both for recording the access
                    // and for the row added below.
                    CTT_Empleado empleado = entidad.CTT_Empleados[0];
                    // The third argument is true for an entry here and false on the exit path, so
                    // the same helper records both directions.
                    CrearAccesoDesdeBoton(empleado.PAC_Persona, dc, true);
                }
                else
                {
                    PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_Error);
                    return;
                }
                // The entity view supplies the display name, document and company ID, and the
                // company name is then read separately.
                VCTT_DatosEntidad entidadBD = dc.VCTT_DatosEntidads.FirstOrDefault(x => x.ID == idEntidad);
                CTT_Empresa empresa = dc.CTT_Empresas.FirstOrDefault(x => x.ID == entidadBD.IDEmpresa);
                // An entity of type ContrataEmpleado is shown as EmpleadoPropio and any other type
                // as EmpleadoExterno. Passing true flips the buttons to exit-only, because the
                // entity entered from its own panel is the one on screen.
                this.EntradaContrata(entidad.CTT_Empleados[0].IDPersona, entidadBD.Nombre, entidadBD.Documento, empresa.Nombre, DateTime.Now, "", "", true, entidad.Tipo == TipoEntidad.ContrataEmpleado ? EnInterior.TipoEnInterior.EmpleadoPropio : EnInterior.TipoEnInterior.EmpleadoExterno);
            }
        }
        private void EntradaContrataDesdeLector(String codigo, PAC_Persona p, DateTime fecha)
        {
            // Si no tiene accreditación se la ignora
            if (p.ACC_Persona == null)
                return;
            // Se intenta realizar la salida
            if (p.ACC_Persona.ACC_Perfil == null)
                return;
            // Se procede con el acceso
            Eventos.PGEvento_AccesoManual evento = new Eventos.PGEvento_AccesoManual()
            {
                IDPuestoSeguridad = this._IDPuestoSeguridad.Keys.First(),
                IDPersona = p.ID,
                EsEntrada = true,
                Fecha = fecha
            };
            // Lo envía al servidor
            this.ContenedorCliente.EnviarEventoAlServidor(evento);
            // Guardar la entrada en la interfaz de la garita interior
            this.EntradaContrata(p.ID, p.NombreCompleto, p.Documento, p.CTT_Empleado.NombreEmpresa(), fecha, p.ACC_Persona.ACC_Perfil.Nombre, codigo,
                this._IDEntidadMostrada == p.CTT_Empleado.IDEntidad, EnInterior.TipoEnInterior.EmpleadoExterno);
        }
        /// <summary>
        /// Adds a person to the interior grid once; a second entry for an ID already listed is
        /// ignored without touching the buttons.
        /// </summary>
        private void EntradaContrata(Int32 id, String nombre, String documento, String empresa, DateTime fecha, String perfil, String tarjeta, bool entidadMostrada, EnInterior.TipoEnInterior tipo)
        {
            // Comprobar que no haya otro empleado con el mismo id
            foreach (DataGridViewRow fila in this._DGVInteriorCont.Rows)
            {
                // Every row's Tag is expected to hold an EnInterior, because the duplicate check
                // reads its ID directly. The check is a linear scan over all rows.
                EnInterior info = fila.Tag as EnInterior;
                if (info.ID == id)
                {
                    // La persona ya está dentro
                    return;
                }
            }
            // Guardar la entrada en la interfaz de la garita interior
            EnInterior persona = new EnInterior()
            {
                ID = id,
                Nombre = nombre,
                Documento = documento,
                Empresa = empresa,
                FechaEntrada = fecha,
                Perfil = perfil,
                Tarjeta = tarjeta,
                Tipo = tipo
            };
            // The row is added before the buttons change, so an entry counts as done once it is
            // listed.
            this.CargarFilaInteriorVisitasContratas(persona);
            // When the entered person is the one on screen, entry is disabled and exit enabled
            // until SalidaContrata reverses it.
            if (entidadMostrada)
            {
                this._BEntrar.Enabled = false;
                this._BSalir.Enabled = true;
            }
        }

        private void SalidaContrataDesdeBoton(int? idEntidad)
        {
            // Without a displayed entity there is nothing to exit.
            if (!idEntidad.HasValue)
                return;
            using (BD.BDDataContext dc = new BD.BDDataContext())
            {
                try
                {
                    CTT_Entidad entidad = dc.CTT_Entidads.FirstOrDefault(x => x.ID == idEntidad);
                    // Only employee-type entities send an exit record. Other types are just
                    // removed from the interior list below.
                    if (entidad.Tipo == TipoEntidad.ContrataEmpleado)
                    {
                        // Se genera la salida
                        CrearAccesoDesdeBoton(entidad.CTT_Empleados[0].PAC_Persona, dc, false);
                    }
                    // The interior row and button state are updated even for entity types that did
                    // not record an exit event.
                    this.SalidaContrata(entidad.CTT_Empleados[0].PAC_Persona);
                }
                catch
                {
                    // A missing entity or one without employees throws on the lines above and ends
                    // up here as a generic warning.
                    PGMessageBox.Avisar(Properties.Resources.Apartado_Garitas_Error);
                }
            }
        }
        /// <summary>
        /// Removes the person's interior row and, if they belong to the displayed entity,
        /// re-enables entry and disables exit.
        /// </summary>
        private void SalidaContrata(PAC_Persona p)
        {
            // Eliminar el registro de la interfaz de la garita interior
            this.EliminarEntradaListaInterior(p.ID);
            if (p.CTT_Empleado.IDEntidad == this._IDEntidadMostrada)
            {
                this._BEntrar.Enabled = true;
                this._BSalir.Enabled = false;
            }
        }
        #endregion
        /// <summary>
        /// Decides whether a security-post ID belongs to this form.
        /// </summary>
        private bool EsMiPuestoEntrada(int puestoSeguridad)
        {
            // A zero or negative ID is treated as belonging to this post. For example, with
            // MiPuestoSeguridad set to 5, the values 0 and 5 return true and 3 returns false.
            if (puestoSeguridad <= 0)
                return true;
            return puestoSeguridad == this.MiPuestoSeguridad;
        }
        #region Utilidades
        /// <summary>
        /// Consulta los adaptadores de red y comprueba si la MAC pasada como parámetro corresponde a alguna de las MACs del equipo
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public static bool CheckMAC(string mac)
        {
            // The argument is normalised to the separator-less upper-case hex that
            // PhysicalAddress.ToString produces. For example, "aa:bb:cc:dd:ee:ff" becomes
            // "AABBCCDDEEFF". Only colons are removed, so a hyphenated address does not match.
            mac = mac.ToUpper().Replace(":", "");
            string macAddresses = string.Empty;

            try
            {
                // Only Ethernet and Wi-Fi adapters are compared, whether they are up or down. The
                // sort order has no effect on a yes/no match.
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces().OrderBy(i => i.GetPhysicalAddress().ToString()).Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Ethernet || i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                {
                    macAddresses = nic.GetPhysicalAddress().ToString().ToUpper();
                    if (mac == macAddresses)
                        return true;
                }
            }
            catch (Exception) { }

            // Reached both when no adapter matches and when enumerating the adapters threw.
            return false;
        }

        /// <summary>
        /// Devuelve una lista con las MAC de todas las interfaces de red del dispositivo.
        /// La lista vendrá vacía si hay algún error.
        /// </summary>
        /// <returns></returns>
        List<String> GetMACs()
        {
            String macAddresses = string.Empty;
            List<String> listaMACs = new List<String>();
            try
            {
                // Adapters are listed in ascending order of their address string and include those
                // that are down. Any exception leaves the list with whatever was added before it.
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces().OrderBy(i => i.GetPhysicalAddress().ToString()).Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Ethernet || i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                {
                    macAddresses = nic.GetPhysicalAddress().ToString().ToUpper();
                    listaMACs.Add(macAddresses);
                }
            }
            catch (Exception) { }

            return listaMACs;
        }

        /// <summary>
        /// Devuelve la MAC de la interfaz física o wi-fi, priorizando la física a la WIFI.
        /// Resultado: vacío si hay algún error o no hay una interfaz en las características indicadas.
        /// Se prioriza eth sobre wifi y se usa la primera que se encuentre.
        /// </summary>
        /// <returns></returns>
        public static string GetMAC()
        {
            String macAddresses = string.Empty;

            try
            {
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                // Only adapters that are up are kept. Ethernet ones come first, then Wi-Fi, and
                // each group is sorted by address, so the lowest-sorting Ethernet address wins
                // whenever one exists.
                List<NetworkInterface> listaInterfaces = interfaces.OrderBy(i => i.GetPhysicalAddress().ToString()).Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Ethernet && i.OperationalStatus == OperationalStatus.Up).ToList();
                listaInterfaces.AddRange(interfaces.OrderBy(i => i.GetPhysicalAddress().ToString()).Where(i => i.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && i.OperationalStatus == OperationalStatus.Up));
                // Coger el primer adaptador físico con conexión, si no tiene se coge el primer wifi conectado
                try
                {
                    foreach (NetworkInterface nic in listaInterfaces)
                    {
                        // The first adapter in the combined list is returned at once, so only its
                        // address is ever read.
                        if (nic != null)
                        {
                            macAddresses = nic.GetPhysicalAddress().ToString().ToUpper();
                            return macAddresses;

                        }
                    }
                }
                catch
                {

                }

            }
            catch (Exception) { }

            // An empty string means there was no up Ethernet or Wi-Fi adapter, or that enumeration
            // failed.
            return macAddresses;
        }

        #endregion

        private void OcultarContratas()
        {
            // Clearing the displayed ID also makes ActualizarEstadoBotonesContratas return early
            // and stops entries and exits from toggling the buttons.
            this._IDEntidadMostrada = null;
            // Información de empleado
            this._HInfoContratas.Visible = false;
            // Botones de entrada y salida
            this._BAsignarTarjeta.Visible = this._BHistoricoAccesos.Visible = this._BEntrar.Visible = this._BSalir.Visible = false;
            // Información de permiso de acceso
            this._GrupoAcceso.Visible = false;
        }
        private void MostrarInfoContrata(CTT_Entidad entidad, BDDataContext dc)
        {
            // The ID is stored before the panels are filled, because MostrarInfoEmpleado refreshes
            // the buttons using it.
            this._IDEntidadMostrada = entidad.ID;
            // For any type other than ContrataEmpleado the company list stays empty.
            List<CTT_Empresa> lEmpresas = new List<CTT_Empresa>();
            if (entidad.Tipo == TipoEntidad.ContrataEmpleado)
            {
                // This may return null when the entity has no employee, and that null is passed on
                // to the access check.
                lEmpresas = this.MostrarInfoEmpleado(entidad);
            }

            // The match messages are hidden before the detail panel is shown, so the two never
            // appear together.
            this.OcultarCoincidenciasCont();
            this._HInfoContratas.Visible = true;
            // Mostrar el ok o el no ok
            this.MostrarTipoAcceso(entidad, lEmpresas, dc);
        }

        /// <summary>
        /// Muestra la información de un empleado
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns>La lista de empresas</returns>
        private List<CTT_Empresa> MostrarInfoEmpleado(CTT_Entidad entidad)
        {
            // The panel is switched before the employee check, so an entity without an employee
            // still shows the employee panel with its previous contents.
            this._GrupoEmpleado.Visible = true;
            this._GrupoVehiculo.Visible = false;

            CTT_Empleado empleado = entidad.CTT_Empleados.FirstOrDefault();
            if (empleado == null)
            {
                return null;
            }
            this._LNombreEmpleado.Text = empleado.PAC_Persona.Nombre;
            this._LApellidosEmpleado.Text = empleado.PAC_Persona.Apellidos;
            this._LDocumentoEmpleado.Text = empleado.PAC_Persona.Documento;
            this._LEmpresaEmpleado.Text = empleado.NombreEmpresa();
            if (empleado.PAC_Persona.PAC_Imagen == null)
                this._IFotoEmpleado.Visible = false;
            else
            {
                // The stored photo is rendered at 100 by 100 pixels.
                this._IFotoEmpleado.Image = PGUtilidades.GenerarBitmapDeImagen(empleado.PAC_Persona.PAC_Imagen.LeerImagen(), new Size(100, 100));
                this._IFotoEmpleado.Visible = true;
            }
            // Only the first card-type resource is read, and its configuration is cast as an RFID
            // device to get the code shown. A person without a card gets an empty label.
            if (empleado.PAC_Persona.REC_Recursos.Any(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta))
            {
                this._LTarjetaEmpleado.Text = (empleado.PAC_Persona.REC_Recursos.First(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta).LeerConfiguracion() as PAComun.ConfiguracionRecursosXML.Dispositivo_RFID).CodigoRFID;
            }
            else
            {
                this._LTarjetaEmpleado.Text = "";
            }
            this._HInfoContratas.Text = Properties.Resources.InformacionDelEmpleado;
            // This depends on _IDEntidadMostrada having been set by the caller beforehand.
            this.ActualizarEstadoBotonesContratas();
            // Returns all companies linked to the person for the documentation check.
            return empleado.PAC_Persona.Empresas().ToList();
        }

        /// <summary>
        /// Muestra la información de un vehículo y devuelve la entidad de su empresa, o nulo si no hay vehículo.
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        private Int32? MostrarInfoVehiculo(CTT_Entidad entidad)
        {
            // Mirrors MostrarInfoEmpleado for vehicles, returning the owning company's entity ID
            // instead of a company list.
            this._GrupoEmpleado.Visible = false;
            this._GrupoVehiculo.Visible = true;

            CTT_Vehiculo vehiculo = entidad.CTT_Vehiculos.FirstOrDefault();
            if (vehiculo == null)
            {
                return null;
            }
            this._LModelo.Text = vehiculo.VIS_Vehiculo.Modelo;
            this._LMatricula.Text = vehiculo.VIS_Vehiculo.Matricula;
            this._LEmpresaVehiculo.Text = vehiculo.CTT_Empresa.Nombre;
            this._HInfoContratas.Text = Properties.Resources.InformacionDelVehiculo;
            this._IFotoEmpleado.Visible = false;
            this.ActualizarEstadoBotonesContratas();
            // The company's entity ID is returned, not the vehicle's.
            return vehiculo.CTT_Empresa.IDEntidad;
        }

        /// <summary>
        /// Muestra el estado de acceso actual de la entidad según su documentación obligatoria y sus obras
        /// </summary>
        private void MostrarTipoAcceso(CTT_Entidad entidad, List<CTT_Empresa> listaEmpresas, BD.BDDataContext dc)
        {
            // The non-short-circuit & makes both checks run even when the first fails, so the
            // documentation and works icons are always refreshed. entidadCorrecta is always true.
            bool entidadCorrecta = true;
            if (entidadCorrecta & this.MostrarEstadoDocumentosEntidad(entidad.ID, listaEmpresas, dc)
                & this.MostrarEstadoObras(entidad, dc))
            {
                // Mostrar ok
                this._LDenegarAcceso.Visible = false;
                this._LPermitirAcceso.Visible = true;
                // The overall access icon is rendered at 35 pixels, and the individual status
                // icons at 25.
                this._IAcceso.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocCorrecto, new Size(35, 35));
            }
            else
            {
                // Mostrar error
                this._LDenegarAcceso.Visible = true;
                this._LPermitirAcceso.Visible = false;
                this._IAcceso.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocError, new Size(35, 35));
            }
            this._GrupoAcceso.Visible = true;
        }
        /// <summary>
        /// Mostrar el estado de la documentación de la contrata y si es correcta devolver True
        /// </summary>
        /// <param name="idEntidad"></param>
        /// <param name="lEmpresas"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        private bool MostrarEstadoDocumentosEntidad(Int32 idEntidad, List<CTT_Empresa> lEmpresas, BD.BDDataContext dc)
        {
            bool acceso = false;
            // The loaded list is kept in lDocs so the documentation dialog can show the same data
            // later.
            this.lDocs = this.CargarDocsEntidad(dc, idEntidad);
            // A null list, meaning the documents could not be loaded, is shown as an error and
            // denies access.
            if (lDocs == null)
            {
                this._IEstadoDoc.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocError, new Size(25, 25));
            }
            else if (lDocs.Any(x => x.Error == 1))
            {
                // Any single document with Error equal to 1 denies access for the whole entity.
                this._IEstadoDoc.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocError, new Size(25, 25));
            }
            else
            {
                // Access is only allowed when a list was loaded and no document is flagged. An
                // empty list counts as correct.
                acceso = true;
                this._IEstadoDoc.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocCorrecto, new Size(25, 25));
            }

            return acceso;
        }

        private bool MostrarEstadoObras(CTT_Entidad entidad, BD.BDDataContext dc)
        {
            bool acceso = false;
            // lObras is kept for the works dialog. The entity needs at least one row in the
            // active-works view to pass.
            this.lObras = dc.VCTT_EntidadActivaObras.Where(x => x.ID == entidad.ID).ToList();
            if (lObras == null || lObras.Count == 0)
            {
                this._IEstadoObras.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocError, new Size(25, 25));
            }
            else
            {
                acceso = true;
                this._IEstadoObras.Image = PGUtilidades.GenerarBitmapDeImagen(this._ImagenDocCorrecto, new Size(25, 25));
            }
            return acceso;
        }

        /// <summary>
        /// Reports how many matches a contractor search found. Both branches hide the contractor
        /// panel until a match is chosen.
        /// </summary>
        private void MostrarCoincidenciasCont(int coincidencias)
        {
            if (coincidencias == 0)
            {
                this._LNoHayCoincidenciasCont.Visible = true;
                this._LHayCoincidenciasCont.Visible = false;
                this._BSeleccionarCont.Visible = false;
                this.OcultarContratas();
                return;
            }
            this._LNoHayCoincidenciasCont.Visible = false;
            this._LHayCoincidenciasCont.Visible = true;
            this._BSeleccionarCont.Visible = true;
            // The resource string is formatted with the match count as its first placeholder.
            this._LHayCoincidenciasCont.Text = String.Format(Properties.Resources.Apartado_Garitas_HayCoincidencias, coincidencias);
            this.OcultarContratas();
        }
        private void OcultarCoincidenciasCont()
        {
            this._LHayCoincidenciasCont.Visible = this._LNoHayCoincidenciasCont.Visible = false;
            this._BSeleccionarCont.Visible = false;
        }

        /// <summary>
        /// Actualiza el estado de los botones de entrada y salida
        /// </summary>
        private void ActualizarEstadoBotonesContratas()
        {
            // Without a displayed entity nothing is changed, and the buttons keep whatever state
            // and visibility they had.
            if (!this._IDEntidadMostrada.HasValue)
                return;
            using (BD.BDDataContext dc = new BD.BDDataContext())
            {
                CTT_Entidad entidad = dc.CTT_Entidads.FirstOrDefault(x => x.ID == _IDEntidadMostrada);
                // An entity without employees skips the enable toggling but still gets its buttons
                // made visible below.
                if (entidad.CTT_Empleados.Count > 0)
                {
                    CTT_Empleado empleado = entidad.CTT_Empleados.First();
                    // The reference date is the accreditation start date, or the current time when
                    // the person has no accreditation or no start date.
                    DateTime fecha = empleado.PAC_Persona.ACC_Persona == null ? DateTime.Now : (empleado.PAC_Persona.ACC_Persona.FechaInicio ?? DateTime.Now);
                    // Permitir el acceso si la persona no está dentro, denegar si está dentro
                    if (this.PersonaEstaDentro(empleado.PAC_Persona, fecha) != null)
                    {
                        this._BEntrar.Enabled = false;
                        this._BSalir.Enabled = true;
                    }
                    else
                    {
                        this._BEntrar.Enabled = true;
                        this._BSalir.Enabled = false;
                    }
                }
                // Visibilizar contenedor
                this._BEntrar.Visible = this._BSalir.Visible = this._BAsignarTarjeta.Visible = true;
            }
        }
        #region Escaneo DNI
        private void _BEscanearDoc_Contratas_Click(object sender, EventArgs e)
        {
            // The contractor search timer is paused while the document reader runs, so searches do
            // not fire during the scan, and it restarts once LeeDocumento returns.
            this._TimerCont.Stop();
            DeltaID.LeeDocumento(this.ProcesaXmlContratas);
            this._TimerCont.Start();
        }

        private void ProcesaXmlContratas(String xml)
        {
            // Se buscan coincidencias
            using (BD.BDDataContext dc = new BD.BDDataContext())
            {
                // A fresh person is passed by reference, and DatosXml can replace it or set it to
                // null. Only the null check below decides whether a match was found.
                PAC_Persona persona = new PAC_Persona();
                Boolean tarjetaCaducada;
                DeltaID.DatosXml(dc, ref xml, ref persona, out tarjetaCaducada);
                // A person who was found but is not a contractor employee is reported the same way
                // as no match at all.
                if (persona != null)
                {
                    if (persona.CTT_Empleado == null)
                    {
                        // No hay coincidencias, muestra un mensaje por pantalla de que no hay coincidencias.
                        this.MostrarCoincidenciasCont(0);
                        return;
                    }
                    this.MostrarInfoContrata(persona.CTT_Empleado.CTT_Entidad, dc);
                    return;
                }
                // No hay coincidencias, muestra un mensaje por pantalla de que no hay coincidencias.
                this.MostrarCoincidenciasCont(0);
            }
        }

        /// <summary>
        /// Applies the same document and works rules as MostrarEstadoDocumentosEntidad and
        /// MostrarEstadoObras, but without touching the form or the lDocs and lObras fields.
        /// </summary>
        private bool ComprobarPermisos(int idEntidad, List<CTT_Empresa> lEmpresas, BD.BDDataContext dc)
        {
            List<DocumentosEntidad> docs = this.CargarDocsEntidad(dc, idEntidad);
            if (docs == null)
            {
                return false;
            }
            else if (docs.Any(x => x.Error == 1))
            {
                return false;
            }
            List<VCTT_EntidadActivaObra> lObras = dc.VCTT_EntidadActivaObras.Where(x => x.ID == idEntidad).ToList();
            if (lObras == null || lObras.Count == 0)
            {
                return false;
            }
            return true;
        }
        #endregion
        private void _BDocumentacion_Cont_Click(object sender, EventArgs e)
        {
            PGDialogoModal modal = new PGDialogoModal();
            // The dialog receives the documents from the last access check, which is null if no
            // entity has been checked yet.
            FDocContrata fDocs = new FDocContrata()
            {
                ListaDocs = this.lDocs
            };
            modal.Mostrar(Properties.Resources.EstadoDeLaDocumentacion, "", fDocs);
            // The modal is disposed right after Mostrar returns, so the dialog's data must not be
            // used after this point.
            modal.Dispose();
        }
        private void _BObra_Cont_Click(object sender, EventArgs e)
        {
            // The context stays open for as long as the dialog is shown, because the works dialog
            // receives it through DC and it is disposed when the using block ends.
            using (BDDataContext dc = new BDDataContext())
            {
                PGDialogoModal modal = new PGDialogoModal();
                FObrasContrata fObras = new FObrasContrata()
                {
                    ListaObras = this.lObras,
                    DC = dc
                };
                modal.Mostrar(Properties.Resources.ListaDeObrasPermitidas, "", fObras);
                modal.Dispose();
            }
        }
        #endregion
    }
}
