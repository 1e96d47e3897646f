// Stand-in for the host framework (PGNucleo): search configurations (PGConfigBuscador, PGConfigBuscadorSQL, their fields) and PGBuscador.BuscarElementoModal.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace PGNucleo
{
    /// <summary>Searches: the base of the search configurations and the modal element picker.</summary>
    public static class PGBuscador
    {
        /// <summary>
        /// What a search shows: title, description, the fields the user can filter by (CamposBusqueda)
        /// and the column holding each row's ID. Ejecutar returns the rows.
        /// </summary>
        public abstract class PGConfigBuscador
        {
            public string Titulo { get; set; }
            public string Descripcion { get; set; }
            /// <summary>Filter fields; a field whose Valor is null does not filter.</summary>
            public List<PGCampoBusqueda> CamposBusqueda { get; set; } = new List<PGCampoBusqueda>();
            /// <summary>Column with the ID of each row.</summary>
            public string CampoID { get; set; } = "ID";
            /// <summary>Search as soon as the report is opened.</summary>
            public bool BuscarAlIniciar { get; set; }
            /// <summary>False locks the filter fields.</summary>
            public bool PermitirConfigurarBusqueda { get; set; } = true;
            /// <summary>Shows the box that filters the rows by any text.</summary>
            public bool BusquedaGlobalVisible { get; set; } = true;
            /// <summary>Shows the filter fields.</summary>
            public bool BusquedaPorCamposVisible { get; set; } = true;

            /// <summary>Runs the search with the current field values.</summary>
            public abstract DataTable Ejecutar();
        }

        /// <summary>
        /// Runs the search in a modal dialog and returns the ID of the row the user picks (double
        /// click or Aceptar), or null when cancelled.
        /// </summary>
        public static int? BuscarElementoModal(PGConfigBuscador configuracion)
        {
            var lista = new PGListaResultados { Configuracion = configuracion, Size = new Size(720, 420), BuscarAlMostrar = true };
            using (var dialogo = new PGDialogoModal())
            {
                lista.ElementoElegido += (s, e) => dialogo.SalirDesdeControl();
                dialogo.OnAceptar += s =>
                {
                    if (lista.IDSeleccionado.HasValue)
                        return true;
                    dialogo.MostrarAviso("Seleccione un elemento de la lista");
                    return false;
                };
                return dialogo.Mostrar(configuracion.Titulo, configuracion.Descripcion, lista) ? lista.IDSeleccionado : null;
            }
        }
    }
}

namespace PGNucleo.Clases.Areas.PGBuscador
{
    /// <summary>A search configuration (see PGNucleo.PGBuscador.PGConfigBuscador).</summary>
    public abstract class PGConfigBuscador : global::PGNucleo.PGBuscador.PGConfigBuscador
    {
    }

    /// <summary>
    /// A search over a SQL query: VistaSQL is a SELECT (callers may append a WHERE to it); the
    /// filter fields are applied around it with their values as parameters.
    /// </summary>
    public class PGConfigBuscadorSQL : PGConfigBuscador
    {
        private static readonly Regex Identificador = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

        public string VistaSQL { get; set; }

        /// <summary>Values of the @names used inside VistaSQL.</summary>
        public Dictionary<string, object> Parametros { get; set; } = new Dictionary<string, object>();

        public override DataTable Ejecutar()
        {
            var sql = new StringBuilder("SELECT * FROM (" + VistaSQL + ") AS consulta");
            var parametros = Parametros.Select(p => new NpgsqlParameter(p.Key, p.Value ?? DBNull.Value)).ToList();
            var condiciones = new List<string>();
            foreach (PGCampoBusqueda campo in CamposBusqueda.Where(c => c.Valor != null))
            {
                if (!Identificador.IsMatch(campo.Campo ?? ""))
                    throw new InvalidOperationException("Campo de búsqueda no válido: " + campo.Campo);
                string columna = "consulta." + campo.Campo;
                string nombre = "filtro" + parametros.Count;
                switch (campo.Valor)
                {
                    case PGRangoFecha rango:
                        if (rango.Desde.HasValue)
                        {
                            condiciones.Add(columna + " >= @" + nombre + "d");
                            parametros.Add(new NpgsqlParameter(nombre + "d", rango.Desde.Value));
                        }
                        if (rango.Hasta.HasValue)
                        {
                            condiciones.Add(columna + " <= @" + nombre + "h");
                            parametros.Add(new NpgsqlParameter(nombre + "h", rango.Hasta.Value));
                        }
                        break;
                    case string texto:
                        condiciones.Add("CAST(" + columna + " AS text) ILIKE @" + nombre);
                        parametros.Add(new NpgsqlParameter(nombre, "%" + texto + "%"));
                        break;
                    default:
                        condiciones.Add(columna + " = @" + nombre);
                        parametros.Add(new NpgsqlParameter(nombre, campo.Valor));
                        break;
                }
            }
            if (condiciones.Count > 0)
                sql.Append(" WHERE ").Append(string.Join(" AND ", condiciones));
            using (var contexto = new BD.BDDataContext())
                return contexto.EjecutarSQL(sql.ToString(), parametros.ToArray());
        }
    }
}

namespace PGNucleo.Clases.Areas.PGConfigInforme
{
    /// <summary>What kind of value a search field takes (it decides the editor the viewer shows).</summary>
    public enum PGTipoCampoBusqueda
    {
        Texto,
        Entero,
        Booleano,
        RangoFecha
    }

    /// <summary>
    /// A filter of a search: the column it filters (Campo), its label and kind, and its value (null:
    /// no filter; text: contains; PGRangoFecha: between; other values: equal).
    /// </summary>
    public class PGCampoBusqueda
    {
        public string Campo { get; set; }
        public string Titulo { get; set; }
        public PGTipoCampoBusqueda Tipo { get; set; }
        public object Valor { get; set; }
    }

    /// <summary>A date range; a missing end leaves that side open.</summary>
    public class PGRangoFecha
    {
        public PGRangoFecha(DateTime? desde, DateTime? hasta)
        {
            Desde = desde;
            Hasta = hasta;
        }

        public DateTime? Desde { get; set; }
        public DateTime? Hasta { get; set; }
    }
}
