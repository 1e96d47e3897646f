// Stand-in for the product's data model (BD): the data context over PostgreSQL (reading, identity map, lazy loading).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using Npgsql;

namespace BD
{
    /// <summary>
    /// A small LINQ to SQL-like context. A query reads the table's rows and runs the LINQ on them
    /// in memory; a row already loaded by this context comes back as the same instance with its
    /// current values. References and sets load on first use. SubmitChanges is in BDDataContext.Envio.cs.
    /// </summary>
    public partial class BDDataContext : IDisposable
    {
        private const string CadenaPorDefecto = "Host=localhost;Port=5432;Username=visitas;Password=visitas;Database=visitas";

        private readonly Dictionary<Type, object> _Tablas = new Dictionary<Type, object>();
        /// <summary>Identity map: one instance per table and key.</summary>
        private readonly Dictionary<(Type, object), EntidadBD> _Cargadas = new Dictionary<(Type, object), EntidadBD>();
        /// <summary>Column values as last read from or written to the database, per tracked entity.</summary>
        private readonly Dictionary<EntidadBD, object[]> _Originales = new Dictionary<EntidadBD, object[]>();

        public BDDataContext()
        {
            CadenaConexion = Environment.GetEnvironmentVariable("VISITAS_BD");
            if (string.IsNullOrWhiteSpace(CadenaConexion))
                CadenaConexion = CadenaPorDefecto;
        }

        /// <summary>Npgsql connection string, from the VISITAS_BD environment variable.</summary>
        public string CadenaConexion { get; }

        /// <summary>Accepted for the callers' sake; everything loads lazily, so the options change nothing.</summary>
        public DataLoadOptions LoadOptions { get; set; }

        /// <summary>When true, every SQL statement this context runs is written to the console.</summary>
        public bool MostrarLog { get; set; }

        public void Dispose()
        {
        }

        /// <summary>Runs a query (values as parameters, e.g. new NpgsqlParameter("id", 5) for @id) and returns its rows.</summary>
        public DataTable EjecutarSQL(string sql, params NpgsqlParameter[] parametros)
        {
            using (NpgsqlConnection conexion = AbrirConexion())
            using (NpgsqlCommand comando = CrearComando(conexion, sql, parametros))
            using (var adaptador = new NpgsqlDataAdapter(comando))
            {
                var tabla = new DataTable();
                adaptador.Fill(tabla);
                return tabla;
            }
        }

        /// <summary>True when the entity was loaded by this context or is waiting to be inserted by it.</summary>
        public bool IsAttached(object entidad)
        {
            var e = entidad as EntidadBD;
            return e != null && (e.Contexto == this || _InsercionesPedidas.Contains(e));
        }

        internal Tabla<T> Tabla<T>() where T : EntidadBD
        {
            if (!_Tablas.TryGetValue(typeof(T), out object tabla))
            {
                tabla = new Tabla<T>(this);
                _Tablas[typeof(T)] = tabla;
            }
            return (Tabla<T>)tabla;
        }

        #region Lectura

        internal NpgsqlConnection AbrirConexion()
        {
            var conexion = new NpgsqlConnection(CadenaConexion);
            conexion.Open();
            return conexion;
        }

        internal NpgsqlCommand CrearComando(NpgsqlConnection conexion, string sql, IEnumerable<NpgsqlParameter> parametros)
        {
            var comando = new NpgsqlCommand(sql, conexion);
            foreach (NpgsqlParameter p in parametros)
                comando.Parameters.Add(p);
            if (MostrarLog)
                Console.WriteLine("-- BD: " + sql + string.Concat(comando.Parameters.Cast<NpgsqlParameter>().Select(p => $" [@{p.ParameterName}={p.Value}]")));
            return comando;
        }

        /// <summary>Rows of T's table, all of them or those whose column equals the value, in key order.</summary>
        internal List<T> Leer<T>(MetaColumna filtro = null, object valor = null) where T : EntidadBD
        {
            MetaTabla tabla = MetaTabla.De(typeof(T));
            string sql = "SELECT * FROM " + tabla.Nombre;
            var parametros = new List<NpgsqlParameter>();
            if (filtro != null)
            {
                sql += " WHERE " + filtro.Nombre + " = @valor";
                parametros.Add(new NpgsqlParameter("valor", valor));
            }
            // In primary-key order, as the product's database returns them (PostgreSQL would hand an updated row back last).
            if (tabla.ClavePrimaria != null)
                sql += " ORDER BY " + tabla.ClavePrimaria.Nombre;
            var resultado = new List<T>();
            using (NpgsqlConnection conexion = AbrirConexion())
            using (NpgsqlCommand comando = CrearComando(conexion, sql, parametros))
            using (NpgsqlDataReader lector = comando.ExecuteReader())
            {
                Dictionary<string, int> posiciones = Enumerable.Range(0, lector.FieldCount)
                    .ToDictionary(i => lector.GetName(i), i => i, StringComparer.OrdinalIgnoreCase);
                while (lector.Read())
                    resultado.Add((T)Materializar(tabla, lector, posiciones));
            }
            return resultado;
        }

        /// <summary>The tracked instance for the row's key, or a new instance filled from the row.</summary>
        private EntidadBD Materializar(MetaTabla tabla, IDataRecord fila, Dictionary<string, int> posiciones)
        {
            object[] valores = tabla.Columnas.Select(c => c.Convertir(fila.GetValue(posiciones[c.Nombre]))).ToArray();
            if (tabla.ClavePrimaria != null)
            {
                object clave = valores[tabla.Columnas.IndexOf(tabla.ClavePrimaria)];
                if (_Cargadas.TryGetValue((tabla.Tipo, clave), out EntidadBD existente))
                    return existente;
            }
            var entidad = (EntidadBD)Activator.CreateInstance(tabla.Tipo, true);
            for (int i = 0; i < valores.Length; i++)
                tabla.Columnas[i].Escribir(entidad, valores[i]);
            if (tabla.ClavePrimaria != null)
                Seguir(entidad, valores);
            return entidad;
        }

        /// <summary>Starts tracking an entity that now has a row: identity map, original values, lazy sets.</summary>
        private void Seguir(EntidadBD entidad, object[] valores)
        {
            MetaTabla tabla = MetaTabla.De(entidad.GetType());
            entidad.Contexto = this;
            _Cargadas[(tabla.Tipo, entidad.Clave)] = entidad;
            _Originales[entidad] = valores;
            foreach (MetaAsociacion a in tabla.Asociaciones.Where(x => x.EsConjunto))
            {
                object conjunto = a.Propiedad.GetValue(entidad);
                bool cargado = (bool)conjunto.GetType().GetProperty("HasLoadedOrAssignedValues").GetValue(conjunto);
                if (!cargado)
                {
                    Type diferido = typeof(ConjuntoDiferido<>).MakeGenericType(a.TipoOtro);
                    object origen = Activator.CreateInstance(diferido, this, entidad, a);
                    conjunto.GetType().GetMethod("SetSource").Invoke(conjunto, new[] { origen });
                }
            }
        }

        private object[] ValoresActuales(EntidadBD entidad) =>
            MetaTabla.De(entidad.GetType()).Columnas.Select(c => c.Leer(entidad)).ToArray();

        /// <summary>Loads the entity a reference points at (see EntidadBD.Leer).</summary>
        internal EntidadBD CargarReferencia(EntidadBD entidad, MetaAsociacion a)
        {
            object clave = a.ColumnaPropia.Leer(entidad);
            if (clave == null)
                return null;
            MetaColumna columnaOtra = a.ColumnaOtra;
            if (columnaOtra.EsClave && _Cargadas.TryGetValue((a.TipoOtro, clave), out EntidadBD cargada))
                return cargada;
            return LeerPorColumna(a.TipoOtro, columnaOtra, clave).FirstOrDefault();
        }

        /// <summary>Rows of another table whose column equals the value.</summary>
        internal IEnumerable<EntidadBD> LeerPorColumna(Type tipo, MetaColumna columna, object valor)
        {
            var leer = typeof(BDDataContext).GetMethod(nameof(Leer), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .MakeGenericMethod(tipo);
            return ((System.Collections.IEnumerable)leer.Invoke(this, new[] { columna, valor })).Cast<EntidadBD>();
        }

        /// <summary>What a set's deferred source reads when the set is first used.</summary>
        private sealed class ConjuntoDiferido<T> : IEnumerable<T> where T : EntidadBD
        {
            private readonly BDDataContext _Contexto;
            private readonly EntidadBD _Padre;
            private readonly MetaAsociacion _Asociacion;

            public ConjuntoDiferido(BDDataContext contexto, EntidadBD padre, MetaAsociacion asociacion)
            {
                _Contexto = contexto;
                _Padre = padre;
                _Asociacion = asociacion;
            }

            public IEnumerator<T> GetEnumerator() =>
                _Contexto.Leer<T>(_Asociacion.ColumnaOtra, _Asociacion.ColumnaPropia.Leer(_Padre)).GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        }

        #endregion
    }
}
