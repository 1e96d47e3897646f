// Stand-in for the product's data model (BD): how an entity class maps to its table, read from its LINQ to SQL attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace BD
{
    /// <summary>Table of an entity class: its columns, primary key and associations.</summary>
    internal sealed class MetaTabla
    {
        private static readonly ConcurrentDictionary<Type, MetaTabla> _Cache = new ConcurrentDictionary<Type, MetaTabla>();

        public Type Tipo { get; private set; }
        public string Nombre { get; private set; }
        public List<MetaColumna> Columnas { get; } = new List<MetaColumna>();
        public List<MetaAsociacion> Asociaciones { get; } = new List<MetaAsociacion>();
        /// <summary>Null for views: their rows are read-only and not tracked.</summary>
        public MetaColumna ClavePrimaria { get; private set; }

        public static MetaTabla De(Type tipo) => _Cache.GetOrAdd(tipo, t => new MetaTabla(t));

        private MetaTabla(Type tipo)
        {
            Tipo = tipo;
            Nombre = tipo.GetCustomAttribute<TableAttribute>()?.Name ?? tipo.Name;
            foreach (PropertyInfo p in tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ColumnAttribute c = p.GetCustomAttribute<ColumnAttribute>();
                if (c != null)
                {
                    var columna = new MetaColumna(p, c);
                    Columnas.Add(columna);
                    if (columna.EsClave)
                        ClavePrimaria = columna;
                }
                AssociationAttribute a = p.GetCustomAttribute<AssociationAttribute>();
                if (a != null)
                    Asociaciones.Add(new MetaAsociacion(this, p, a));
            }
        }

        public MetaColumna Columna(string propiedad) => Columnas.First(c => c.Propiedad.Name == propiedad);
        public MetaAsociacion Asociacion(string propiedad) => Asociaciones.First(a => a.Propiedad.Name == propiedad);
    }

    internal sealed class MetaColumna
    {
        public PropertyInfo Propiedad { get; }
        public string Nombre { get; }
        public bool EsClave { get; }
        public bool GeneradaPorBD { get; }
        public Type Tipo => Propiedad.PropertyType;

        public MetaColumna(PropertyInfo propiedad, ColumnAttribute c)
        {
            Propiedad = propiedad;
            Nombre = c.Name ?? propiedad.Name;
            EsClave = c.IsPrimaryKey;
            GeneradaPorBD = c.IsDbGenerated;
        }

        public object Leer(object entidad) => Propiedad.GetValue(entidad);
        public void Escribir(object entidad, object valor) => Propiedad.SetValue(entidad, Convertir(valor));

        /// <summary>Turns a value read from the database (or another key) into the property's type.</summary>
        public object Convertir(object valor)
        {
            if (valor == null || valor is DBNull)
                return Tipo.IsValueType && Nullable.GetUnderlyingType(Tipo) == null ? Activator.CreateInstance(Tipo) : null;
            Type destino = Nullable.GetUnderlyingType(Tipo) ?? Tipo;
            return destino.IsInstanceOfType(valor) ? valor : Convert.ChangeType(valor, destino);
        }

        /// <summary>The value a foreign key takes when its association is cleared (0 or null).</summary>
        public object ValorVacio => Convertir(null);
    }

    /// <summary>
    /// One side of a relation. The foreign-key side (IsForeignKey) holds the key column (ThisKey)
    /// pointing at OtherKey of the other table; the other side is an EntitySet (one to many) or a
    /// reference (one to one) whose OtherKey is the foreign key column of the other table.
    /// </summary>
    internal sealed class MetaAsociacion
    {
        private readonly MetaTabla _Tabla;
        private readonly string _ThisKey;
        private readonly string _OtherKey;
        private MetaAsociacion _Contraparte;
        private bool _ContraparteBuscada;

        public PropertyInfo Propiedad { get; }
        public FieldInfo Almacen { get; }
        public string Nombre { get; }
        public bool EsClaveAjena { get; }
        public bool EsConjunto { get; }
        public Type TipoOtro { get; }

        public MetaAsociacion(MetaTabla tabla, PropertyInfo propiedad, AssociationAttribute a)
        {
            _Tabla = tabla;
            Propiedad = propiedad;
            Nombre = a.Name;
            EsClaveAjena = a.IsForeignKey;
            Almacen = tabla.Tipo.GetField(a.Storage, BindingFlags.NonPublic | BindingFlags.Instance);
            EsConjunto = propiedad.PropertyType.IsGenericType && propiedad.PropertyType.GetGenericTypeDefinition() == typeof(EntitySet<>);
            TipoOtro = EsConjunto ? propiedad.PropertyType.GetGenericArguments()[0] : propiedad.PropertyType;
            _ThisKey = a.ThisKey ?? "ID";
            _OtherKey = a.OtherKey ?? "ID";
        }

        /// <summary>Column of this entity: the foreign key on the foreign-key side, else the key the other side points at.</summary>
        public MetaColumna ColumnaPropia => _Tabla.Columna(_ThisKey);
        /// <summary>Column of the other entity: the referenced key on the foreign-key side, else the other's foreign key.</summary>
        public MetaColumna ColumnaOtra => MetaTabla.De(TipoOtro).Columna(_OtherKey);

        /// <summary>The same relation seen from the other entity, if that side is mapped.</summary>
        public MetaAsociacion Contraparte
        {
            get
            {
                if (!_ContraparteBuscada)
                {
                    _Contraparte = MetaTabla.De(TipoOtro).Asociaciones
                        .FirstOrDefault(a => a.Nombre == Nombre && a.EsClaveAjena != EsClaveAjena && a.TipoOtro == _Tabla.Tipo);
                    _ContraparteBuscada = true;
                }
                return _Contraparte;
            }
        }

        /// <summary>The entity held by a reference, when it was loaded or assigned; null otherwise.</summary>
        public EntidadBD ReferenciaAsignada(EntidadBD entidad)
        {
            object r = Almacen.GetValue(entidad);
            bool cargada = (bool)Almacen.FieldType.GetProperty("HasLoadedOrAssignedValue").GetValue(r);
            return cargada ? (EntidadBD)Almacen.FieldType.GetProperty("Entity").GetValue(r) : null;
        }

        /// <summary>Links 'otra' to 'entidad' from this side: adds it to the set or sets the reference.</summary>
        public void Poner(EntidadBD entidad, EntidadBD otra)
        {
            if (EsConjunto && entidad.HijoEnCurso == otra)
                return;
            if (EsConjunto)
                ((System.Collections.IList)Propiedad.GetValue(entidad)).Add(otra);
            else
                Propiedad.SetValue(entidad, otra);
        }

        /// <summary>Unlinks 'otra' from 'entidad' from this side.</summary>
        public void Quitar(EntidadBD entidad, EntidadBD otra)
        {
            if (EsConjunto && entidad.HijoEnCurso == otra)
                return;
            if (EsConjunto)
                ((System.Collections.IList)Propiedad.GetValue(entidad)).Remove(otra);
            else
                Propiedad.SetValue(entidad, null);
        }
    }
}
