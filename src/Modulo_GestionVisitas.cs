/*
 * Registers the visits-management module with the host by overriding PGModulo members. These cover
 * a fixed ID, localized name and description, an icon, position and section, and a manual file
 * chosen by the current thread culture. They also supply the sections, each bound to the form type
 * it opens, the companion module IDs for licensing, and the report views, each built from a search
 * configuration. Each list getter builds a new list on every read.
 */
using System.Drawing;
using System.Collections.Generic;
using PGNucleo;
using PAComun;
using Modulo_GestionVisitas.Apartado_Configuracion;
using BD;
using System.Threading;
using Modulo_GestionVisitas.Properties;

namespace Modulo_GestionVisitas
{   
    public class Modulo_GestionVisitas : PGModulo
    {
        /// <summary>
        /// Section and report IDs below use the 140xx range of this ID, except the contacts
        /// section, which uses 3003.
        /// </summary>
        public override int ID
        {
            get { return 14000; }
        }

        public override string Nombre
        {
            get { return Resources.Modulo_GestionVisitas_GestionDeVisitas; }
        }

        public override string Descripcion
        {
            get { return Resources.Modulo_GestionVisitas_ControlDeLlegadasYSalidasDePersonasYVehiculosA_Etc; }
        }

        public override Image Imagen
        {
            get { return PAComun.Properties.Resources.Apartado_Contactos; }
        }

        public override int Posicion
        {
            get
            {
                return 6;
            }
        }

        public override int IDSeccion 
        {
            get 
            {
                return 1;
            }
        }

        public override string NombreFicheroManual
        {
            get
            {
                // The first two letters of the culture name select the manual: "fr-FR" gives "fr"
                // and the French file, "en-US" the English one, and any other prefix the Spanish
                // default.
                switch (Thread.CurrentThread.CurrentCulture.Name.Substring(0, 2))
                {
                    case "fr":
                        return "Chapitre.Gestion.Visites.pdf";
                    case "en":
                        return "Chapter.Visits.Management.pdf";
                    default:
                        return "Capitulo.Gestion.de.Visitas.pdf";
                }
            }
        }

        /// <summary>
        /// Sets Posicion 1, 2, 3, 5 and 6 on the five sections; none uses 4.
        /// </summary>
        protected override List<PGApartado> ListaApartados
        {
            get 
            {
                List<PGApartado> lista = new List<PGApartado>();

                PGApartado ap = new PGApartado();
                ap.Nombre = Resources.Modulo_GestionVisitas_Visitas;
                ap.Descripcion = Resources.Modulo_GestionVisitas_GestionDeFichasDeVisitaEntradasYSalidas;
                ap.Imagen = PAComun.Properties.Resources.Apartado_Visitas;
                ap.Posicion = 1;
                ap.ID = 14001;
                ap.ClaseFormulario = typeof(FEntidad_Visita);
                lista.Add(ap);

                ap = new PGApartado();
                ap.Nombre = Resources.Modulo_GestionVisitas_Vehiculos;
                ap.Descripcion = Resources.Modulo_GestionVisitas_GestionDeVehiculosYConductores;
                ap.Imagen = PAComun.Properties.Resources.Apartado_Vehiculos;
                ap.Posicion = 2;
                ap.ID = 14002;
                ap.ClaseFormulario = typeof(FEntidad_Vehiculo);
                lista.Add(ap);

                ap = new PGApartado();
                ap.Nombre = Resources.Modulo_GestionVisitas_Contactos;
                ap.Descripcion = Resources.ApartadoContacto_Contactos_Desc;
                ap.Imagen = PAComun.Properties.Resources.Apartado_Contactos;
                // Takes ID 3003 and FEntidad_Contacto rather than an ID in this module's 14000
                // range.
                ap.ID = 3003;
                ap.ClaseFormulario = typeof(FEntidad_Contacto);
                ap.Posicion = 3;
                lista.Add(ap);

                ap = new PGApartado();
                ap.Nombre = Resources.ControlDeEntrada;
                ap.Descripcion = Resources.ControlDePermisosDeEntradaDeLasContratas;
                ap.Imagen = PGNucleo.Properties.Resources.Stop;
                ap.ID = 14005;
                // This section opens FGarita, whose nested DocumentosEntidad type is what
                // FDocContrata lists in its grid.
                ap.ClaseFormulario = typeof(FGarita);
                ap.Posicion = 5;
                lista.Add(ap);

                ap = new PGApartado();
                ap.Nombre = Resources.ConfiguracionVisitas;
                ap.Descripcion = Resources.ConfiguracionVisitasMsg;
                ap.Imagen = PAComun.Properties.Resources.Apartado_ConfiguracionVisitas;
                ap.ID = 14006;
                ap.ClaseFormulario = typeof(FConfiguracion);
                ap.Posicion = 6;
                lista.Add(ap);

                return lista;
            }
        }

        /// <summary>
        /// Names the companion modules by ID only: 3000 and 1000.
        /// </summary>
        public override List<int> ModulosCompañerosDeLicencia
        {
            get
            {
                return new List<int>() { 3000, 1000 };
            }
        }

        /// <summary>
        /// Builds five report views. IDs 14001 and 14002 match the visits and vehicles sections,
        /// and 14005 matches the entry-control section.
        /// </summary>
        protected override List<PGVistaInforme> ListaVistasInforme
        {
            get 
            {
                List<PGVistaInforme> lista = new List<PGVistaInforme>();
                PGVistaInforme inf = null;

                inf = new PGVistaInforme();
                inf.Nombre = Resources.Modulo_GestionVisitas_Visitas;
                inf.Descripcion = Resources.Modulo_GestionVisitas_ListadoDeVisitasAlCentro;
                inf.ID = 14001;
                // The first three views take their configuration from Buscadores properties, while
                // the last two call factory methods.
                inf.ConfigBuscador = Buscadores.BuscadorVisitas;
                lista.Add(inf);

                inf = new PGVistaInforme();
                inf.Nombre = Resources.Modulo_GestionVisitas_Vehiculos;
                inf.Descripcion = Resources.Modulo_GestionVisitas_ListadoDeVehiculosRegistrados;
                inf.ID = 14002;
                inf.ConfigBuscador = Buscadores.BuscadorVehiculos;
                lista.Add(inf);

                inf = new PGVistaInforme();
                inf.Nombre = Resources.Modulo_GestionVisitas_HistoricoDeConductoresDeVehiculos;
                inf.Descripcion = Resources.Modulo_GestionVisitas_ListadoDeLasPersonasQueHanConducidoLosVehiculo_Etc;
                inf.ID = 14003;
                inf.ConfigBuscador = Buscadores.HistoricoConductorVehiculos;
                lista.Add(inf);

                inf = new PGVistaInforme();
                inf.Nombre = PAComun.Properties.Resources.InformeVisitasContratasDentro;
                inf.Descripcion = PAComun.Properties.Resources.InformeVisitasContratasDentro_Desc;
                inf.ID = 14004;
                // Name and description here come from PAComun resources rather than this module's
                // own resources.
                inf.ConfigBuscador = Buscadores.VIS_VisitasContratasDentro();
                lista.Add(inf);

                inf = new PGVistaInforme();
                // ConfigBuscador is assigned first because the name and description are read from
                // its Titulo and Descripcion. Setting them earlier would dereference a null
                // configuration.
                inf.ConfigBuscador = Buscadores.VIS_VisitasContratasEntradaSalida();
                inf.Nombre = inf.ConfigBuscador.Titulo;
                inf.Descripcion = inf.ConfigBuscador.Descripcion;
                inf.ID = 14005;
                lista.Add(inf);

                return lista;
            }
        }

        public override bool RequiereLicencia
        {
            get 
            {
                return true;
            }
        }
    }
}
