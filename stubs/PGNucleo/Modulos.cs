// Stand-in for the host framework (PGNucleo): module registration (modules, sections, report views, section actions) and the licence check.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PGNucleo
{
    /// <summary>A plug-in module: the host reads its names, sections and report views.</summary>
    public abstract class PGModulo
    {
        public abstract int ID { get; }
        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        /// <summary>Order of the module in the host's list.</summary>
        public abstract int Posicion { get; }
        /// <summary>Group of modules the module is listed under.</summary>
        public abstract int IDSeccion { get; }
        public abstract string NombreFicheroManual { get; }
        public abstract bool RequiereLicencia { get; }
        /// <summary>Modules whose licence comes with this one.</summary>
        public abstract List<int> ModulosCompañerosDeLicencia { get; }

        protected abstract List<PGApartado> ListaApartados { get; }
        protected abstract List<PGVistaInforme> ListaVistasInforme { get; }

        /// <summary>The module's sections, by Posicion.</summary>
        public List<PGApartado> ObtenerApartados()
        {
            List<PGApartado> lista = ListaApartados;
            lista.Sort((a, b) => a.Posicion.CompareTo(b.Posicion));
            return lista;
        }

        /// <summary>The module's report views.</summary>
        public List<PGVistaInforme> ObtenerVistasInforme() => ListaVistasInforme;
    }

    /// <summary>A section of a module: opening it shows a window of type ClaseFormulario.</summary>
    public class PGApartado
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public Image Imagen { get; set; }
        public int Posicion { get; set; }
        /// <summary>A PGVentana subclass.</summary>
        public Type ClaseFormulario { get; set; }
    }

    /// <summary>A report of a module: a search configuration shown in PGVisorInformes.</summary>
    public class PGVistaInforme
    {
        public int ID { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        public PGBuscador.PGConfigBuscador ConfigBuscador { get; set; }
    }

    /// <summary>
    /// An action the host offers on a section (IDApartado). The host finds the subclasses in the
    /// module's assembly; RequiereIDEntidad actions get the ID of the entity open in the section.
    /// </summary>
    public abstract class PGAccionApartado
    {
        public abstract int IDApartado { get; }
        /// <summary>Actions with the same Grupo are listed together.</summary>
        public abstract string Grupo { get; }
        public abstract string Nombre { get; }
        public abstract string Descripcion { get; }
        public abstract Image Imagen { get; }
        public abstract bool RequiereIDEntidad { get; }
        /// <summary>True when the action writes data, so the section's list is read again afterwards.</summary>
        public abstract bool ModificaDatos { get; }
        /// <summary>Order inside the group.</summary>
        public virtual int Posicion => 0;

        protected PGFContenedorCliente ContenedorCliente => PGFContenedorCliente.IContenedorCliente;

        public abstract void EjecutarAccion(int? idEntidad, PGVentanaCliente ventana);
    }

    /// <summary>
    /// Licence check of the host. This stand-in holds no licences: every module is refused, and
    /// nothing (key, setting or flag) makes it pass.
    /// </summary>
    public static class Licencias
    {
        public static bool ComprobarLicencia(PGModulo modulo) => false;
    }
}
