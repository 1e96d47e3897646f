// Stand-in for the product's data model (BD): the data context's change tracking and SubmitChanges.
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Npgsql;

namespace BD
{
    /// <summary>Entities SubmitChanges would insert, update and delete.</summary>
    public sealed class ConjuntoCambios
    {
        internal ConjuntoCambios(IList<object> inserts, IList<object> updates, IList<object> deletes)
        {
            Inserts = inserts;
            Updates = updates;
            Deletes = deletes;
        }

        public IList<object> Inserts { get; }
        public IList<object> Updates { get; }
        public IList<object> Deletes { get; }
    }

    public partial class BDDataContext
    {
        private readonly List<EntidadBD> _InsercionesPedidas = new List<EntidadBD>();
        /// <summary>New entities linked to tracked ones (the tracked ones with them): inserted if still linked at submit time.</summary>
        private readonly Dictionary<EntidadBD, HashSet<EntidadBD>> _Candidatas = new Dictionary<EntidadBD, HashSet<EntidadBD>>();
        private readonly HashSet<EntidadBD> _Borradas = new HashSet<EntidadBD>();
        /// <summary>New entities whose insertion was cancelled by DeleteOnSubmit.</summary>
        private readonly HashSet<EntidadBD> _Descartadas = new HashSet<EntidadBD>();

        /// <summary>
        /// In LINQ to SQL, InsertOnSubmit and DeleteOnSubmit are public methods of Table&lt;T&gt;.
        /// In this stub they are internal methods of the context.
        /// </summary>
        internal void InsertOnSubmit(EntidadBD entidad)
        {
            if (entidad == null)
                throw new ArgumentNullException(nameof(entidad));
            if (entidad.Contexto == null && !_InsercionesPedidas.Contains(entidad))
                _InsercionesPedidas.Add(entidad);
            _Descartadas.Remove(entidad);
        }

        /// <summary>
        /// An entity this context does not track is dropped from the pending inserts and marked
        /// discarded, with no error. LINQ to SQL throws InvalidOperationException when asked to
        /// remove an entity that is not attached.
        /// </summary>
        internal void DeleteOnSubmit(EntidadBD entidad)
        {
            if (entidad == null)
                throw new ArgumentNullException(nameof(entidad));
            if (entidad.Contexto == this)
                _Borradas.Add(entidad);
            else
            {
                _InsercionesPedidas.Remove(entidad);
                _Descartadas.Add(entidad);
            }
        }

        /// <summary>Called when two entities are linked: a new one linked to a tracked one becomes a candidate for insertion.</summary>
        internal static void Vinculadas(EntidadBD a, EntidadBD b)
        {
            if (a.Contexto != null && b.Contexto == null)
                a.Contexto.Candidata(b, a);
            else if (b.Contexto != null && a.Contexto == null)
                b.Contexto.Candidata(a, b);
        }

        private void Candidata(EntidadBD nueva, EntidadBD seguida)
        {
            if (!_Candidatas.TryGetValue(nueva, out HashSet<EntidadBD> seguidas))
                _Candidatas[nueva] = seguidas = new HashSet<EntidadBD>();
            seguidas.Add(seguida);
        }

        /// <summary>True when a tracked entity it was linked to still holds it in a reference.</summary>
        private bool ReferenciadaPorSeguida(EntidadBD nueva)
        {
            return _Candidatas.TryGetValue(nueva, out HashSet<EntidadBD> seguidas)
                && seguidas.Any(s => s.Contexto == this && MetaTabla.De(s.GetType()).Asociaciones
                    .Any(a => !a.EsConjunto && a.ReferenciaAsignada(s) == nueva));
        }

        public ConjuntoCambios GetChangeSet()
        {
            List<EntidadBD> inserciones = Inserciones();
            List<EntidadBD> borrados = Borrados();
            List<EntidadBD> cambiadas = Actualizaciones(borrados);
            return new ConjuntoCambios(inserciones.Cast<object>().ToList(), cambiadas.Cast<object>().ToList(), borrados.Cast<object>().ToList());
        }

        /// <summary>
        /// Writes the pending changes in one transaction: inserts (parents first, generated values
        /// read back, foreign keys taken from the associated entities), updates of changed columns,
        /// then deletes (children first).
        /// </summary>
        public void SubmitChanges()
        {
            List<EntidadBD> inserciones = Inserciones();
            List<EntidadBD> borrados = Borrados();
            List<EntidadBD> cambiadas = Actualizaciones(borrados);
            var generadas = new List<EntidadBD>();
            using (NpgsqlConnection conexion = AbrirConexion())
            using (NpgsqlTransaction transaccion = conexion.BeginTransaction())
            {
                try
                {
                    foreach (EntidadBD e in inserciones)
                    {
                        SincronizarClavesAjenas(e);
                        generadas.Add(e);
                        Insertar(conexion, e);
                    }
                    foreach (EntidadBD e in cambiadas)
                        Actualizar(conexion, e);
                    foreach (EntidadBD e in borrados)
                        Borrar(conexion, e);
                    transaccion.Commit();
                }
                catch
                {
                    foreach (EntidadBD e in generadas)
                        foreach (MetaColumna c in MetaTabla.De(e.GetType()).Columnas.Where(x => x.GeneradaPorBD))
                            c.Escribir(e, null);
                    throw;
                }
            }
            foreach (EntidadBD e in inserciones)
                Seguir(e, ValoresActuales(e));
            foreach (EntidadBD e in cambiadas)
                _Originales[e] = ValoresActuales(e);
            foreach (EntidadBD e in borrados)
            {
                _Cargadas.Remove((e.GetType(), ClaveOriginal(e)));
                _Originales.Remove(e);
                e.Contexto = null;
            }
            _InsercionesPedidas.Clear();
            _Candidatas.Clear();
            _Borradas.Clear();
            _Descartadas.Clear();
        }

        /// <summary>
        /// Re-reads the given tracked entities: OverwriteCurrentValues takes the database values,
        /// KeepChanges keeps the columns changed here, KeepCurrentValues only takes them as originals.
        /// </summary>
        public void Refresh(RefreshMode modo, params object[] entidades)
        {
            foreach (EntidadBD e in entidades.OfType<EntidadBD>().Where(x => x.Contexto == this))
            {
                MetaTabla tabla = MetaTabla.De(e.GetType());
                string sql = $"SELECT * FROM {tabla.Nombre} WHERE {tabla.ClavePrimaria.Nombre} = @clave";
                using (NpgsqlConnection conexion = AbrirConexion())
                using (NpgsqlCommand comando = CrearComando(conexion, sql, new[] { new NpgsqlParameter("clave", ClaveOriginal(e)) }))
                using (NpgsqlDataReader lector = comando.ExecuteReader())
                {
                    if (!lector.Read())
                        continue;
                    object[] originales = _Originales[e];
                    object[] leidos = tabla.Columnas.Select(c => c.Convertir(lector[c.Nombre])).ToArray();
                    for (int i = 0; i < leidos.Length; i++)
                    {
                        bool cambiadaAqui = !Equals(tabla.Columnas[i].Leer(e), originales[i]);
                        if (modo == RefreshMode.OverwriteCurrentValues || (modo == RefreshMode.KeepChanges && !cambiadaAqui))
                            tabla.Columnas[i].Escribir(e, leidos[i]);
                    }
                    _Originales[e] = leidos;
                }
            }
        }

        #region Qué cambia

        private object ClaveOriginal(EntidadBD e)
        {
            MetaTabla tabla = MetaTabla.De(e.GetType());
            return _Originales[e][tabla.Columnas.IndexOf(tabla.ClavePrimaria)];
        }

        /// <summary>
        /// New entities to insert, parents before children: those asked for with InsertOnSubmit and
        /// those still linked (through references and sets) to a tracked entity or to an asked-for one.
        /// </summary>
        private List<EntidadBD> Inserciones()
        {
            var nuevas = new HashSet<EntidadBD>();
            var vistas = new HashSet<EntidadBD>();
            foreach (EntidadBD raiz in _InsercionesPedidas.Concat(_Candidatas.Keys).ToList())
            {
                if (vistas.Contains(raiz) || raiz.Contexto != null || _Descartadas.Contains(raiz))
                    continue;
                var grupo = new List<EntidadBD>();
                bool anclado = false;
                var pendientes = new Stack<EntidadBD>();
                pendientes.Push(raiz);
                vistas.Add(raiz);
                while (pendientes.Count > 0)
                {
                    EntidadBD e = pendientes.Pop();
                    grupo.Add(e);
                    anclado |= _InsercionesPedidas.Contains(e) || ReferenciadaPorSeguida(e);
                    // Pushed in reverse, so a set's new members are inserted in the order they were added.
                    foreach (EntidadBD vecina in Vecinas(e).Reverse())
                    {
                        if (vecina.Contexto == this)
                            anclado = true;
                        else if (vecina.Contexto == null && !_Descartadas.Contains(vecina) && vistas.Add(vecina))
                            pendientes.Push(vecina);
                    }
                }
                if (anclado)
                    nuevas.UnionWith(grupo);
            }
            var ordenadas = new List<EntidadBD>();
            var hechas = new HashSet<EntidadBD>();
            foreach (EntidadBD e in _InsercionesPedidas.Concat(_Candidatas.Keys).Concat(nuevas).Where(nuevas.Contains))
                OrdenarPadresPrimero(e, nuevas, hechas, ordenadas);
            return ordenadas;
        }

        /// <summary>Entities linked to a new one: its references, and the members of its sets (held in memory).</summary>
        private static IEnumerable<EntidadBD> Vecinas(EntidadBD e)
        {
            foreach (MetaAsociacion a in MetaTabla.De(e.GetType()).Asociaciones)
            {
                if (a.EsConjunto)
                {
                    foreach (EntidadBD hija in (System.Collections.IEnumerable)a.Propiedad.GetValue(e))
                        yield return hija;
                }
                else
                {
                    EntidadBD otra = a.ReferenciaAsignada(e);
                    if (otra != null)
                        yield return otra;
                }
            }
        }

        private static void OrdenarPadresPrimero(EntidadBD e, HashSet<EntidadBD> nuevas, HashSet<EntidadBD> hechas, List<EntidadBD> ordenadas)
        {
            if (!hechas.Add(e))
                return;
            foreach (MetaAsociacion a in MetaTabla.De(e.GetType()).Asociaciones.Where(x => x.EsClaveAjena))
            {
                EntidadBD padre = a.ReferenciaAsignada(e);
                if (padre != null && nuevas.Contains(padre))
                    OrdenarPadresPrimero(padre, nuevas, hechas, ordenadas);
            }
            ordenadas.Add(e);
        }

        /// <summary>
        /// Tracked entities to delete, children before parents: those asked for with DeleteOnSubmit,
        /// and those whose required foreign key was cleared by removing them from their parent.
        /// </summary>
        private List<EntidadBD> Borrados()
        {
            var borrados = new HashSet<EntidadBD>(_Borradas);
            foreach (EntidadBD e in _Originales.Keys)
            {
                SincronizarClavesAjenas(e);
                foreach (MetaAsociacion a in MetaTabla.De(e.GetType()).Asociaciones.Where(x => x.EsClaveAjena))
                {
                    MetaColumna fk = a.ColumnaPropia;
                    bool obligatoria = fk.Tipo.IsValueType && Nullable.GetUnderlyingType(fk.Tipo) == null;
                    int i = MetaTabla.De(e.GetType()).Columnas.IndexOf(fk);
                    // This stub deletes any tracked entity whose required foreign key was cleared
                    // by unlinking it from its parent. LINQ to SQL does this only for associations
                    // marked DeleteOnNull. Otherwise it throws on submit, because that foreign key
                    // cannot be set to null.
                    if (obligatoria && a.ReferenciaAsignada(e) == null && Equals(fk.Leer(e), fk.ValorVacio) && !Equals(_Originales[e][i], fk.ValorVacio))
                        borrados.Add(e);
                }
            }
            var ordenados = new List<EntidadBD>();
            var hechos = new HashSet<EntidadBD>();
            foreach (EntidadBD e in borrados)
                OrdenarHijosPrimero(e, borrados, hechos, ordenados);
            return ordenados;
        }

        private void OrdenarHijosPrimero(EntidadBD e, HashSet<EntidadBD> borrados, HashSet<EntidadBD> hechos, List<EntidadBD> ordenados)
        {
            if (!hechos.Add(e))
                return;
            MetaTabla tabla = MetaTabla.De(e.GetType());
            object clave = ClaveOriginal(e);
            foreach (EntidadBD hija in borrados.Where(h => h != e))
            {
                MetaTabla tablaHija = MetaTabla.De(hija.GetType());
                bool apuntaAqui = tablaHija.Asociaciones.Any(a => a.EsClaveAjena && a.TipoOtro == tabla.Tipo
                    && Equals(_Originales[hija][tablaHija.Columnas.IndexOf(a.ColumnaPropia)], clave));
                if (apuntaAqui)
                    OrdenarHijosPrimero(hija, borrados, hechos, ordenados);
            }
            ordenados.Add(e);
        }

        /// <summary>Tracked entities, not deleted, with a column that differs from its original value.</summary>
        private List<EntidadBD> Actualizaciones(List<EntidadBD> borrados)
        {
            var cambiadas = new List<EntidadBD>();
            foreach (KeyValuePair<EntidadBD, object[]> par in _Originales)
            {
                if (borrados.Contains(par.Key))
                    continue;
                SincronizarClavesAjenas(par.Key);
                if (!ValoresActuales(par.Key).SequenceEqual(par.Value))
                    cambiadas.Add(par.Key);
            }
            return cambiadas;
        }

        /// <summary>Sets each foreign key from the entity its reference holds (its key may have been generated since).</summary>
        private static void SincronizarClavesAjenas(EntidadBD e)
        {
            foreach (MetaAsociacion a in MetaTabla.De(e.GetType()).Asociaciones.Where(x => x.EsClaveAjena))
            {
                EntidadBD padre = a.ReferenciaAsignada(e);
                if (padre != null)
                {
                    object clave = a.ColumnaOtra.Leer(padre);
                    if (!Equals(a.ColumnaPropia.Leer(e), clave))
                        a.ColumnaPropia.Escribir(e, clave);
                }
            }
        }

        #endregion

        #region Escritura

        private void Insertar(NpgsqlConnection conexion, EntidadBD e)
        {
            MetaTabla tabla = MetaTabla.De(e.GetType());
            List<MetaColumna> escritas = tabla.Columnas.Where(c => !c.GeneradaPorBD).ToList();
            List<MetaColumna> generadas = tabla.Columnas.Where(c => c.GeneradaPorBD).ToList();
            string sql = escritas.Count == 0
                ? $"INSERT INTO {tabla.Nombre} DEFAULT VALUES"
                : $"INSERT INTO {tabla.Nombre} ({string.Join(", ", escritas.Select(c => c.Nombre))}) VALUES ({string.Join(", ", escritas.Select((c, i) => "@p" + i))})";
            if (generadas.Count > 0)
                sql += " RETURNING " + string.Join(", ", generadas.Select(c => c.Nombre));
            var parametros = escritas.Select((c, i) => Parametro("p" + i, c.Leer(e)));
            using (NpgsqlCommand comando = CrearComando(conexion, sql, parametros))
            using (NpgsqlDataReader lector = comando.ExecuteReader())
            {
                if (lector.Read())
                    foreach (MetaColumna c in generadas)
                        c.Escribir(e, lector[c.Nombre]);
            }
        }

        private void Actualizar(NpgsqlConnection conexion, EntidadBD e)
        {
            SincronizarClavesAjenas(e);
            MetaTabla tabla = MetaTabla.De(e.GetType());
            object[] originales = _Originales[e];
            List<MetaColumna> cambiadas = tabla.Columnas.Where((c, i) => !Equals(c.Leer(e), originales[i])).ToList();
            // The WHERE clause matches only the original primary key, and the affected row count
            // is not checked. A row changed or removed by someone else is overwritten or silently
            // missed. LINQ to SQL by default also compares the original values of the other
            // columns and throws ChangeConflictException when no row matches.
            string sql = $"UPDATE {tabla.Nombre} SET {string.Join(", ", cambiadas.Select((c, i) => c.Nombre + " = @p" + i))} WHERE {tabla.ClavePrimaria.Nombre} = @clave";
            var parametros = cambiadas.Select((c, i) => Parametro("p" + i, c.Leer(e))).ToList();
            parametros.Add(Parametro("clave", ClaveOriginal(e)));
            using (NpgsqlCommand comando = CrearComando(conexion, sql, parametros))
                comando.ExecuteNonQuery();
        }

        private void Borrar(NpgsqlConnection conexion, EntidadBD e)
        {
            MetaTabla tabla = MetaTabla.De(e.GetType());
            // The same applies to deletes: only the key is matched. Unlike LINQ to SQL, a row that
            // is already gone raises no ChangeConflictException.
            string sql = $"DELETE FROM {tabla.Nombre} WHERE {tabla.ClavePrimaria.Nombre} = @clave";
            using (NpgsqlCommand comando = CrearComando(conexion, sql, new[] { Parametro("clave", ClaveOriginal(e)) }))
                comando.ExecuteNonQuery();
        }

        private static NpgsqlParameter Parametro(string nombre, object valor) => new NpgsqlParameter(nombre, valor ?? DBNull.Value);

        #endregion
    }
}
