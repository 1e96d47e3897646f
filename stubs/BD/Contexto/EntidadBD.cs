// Stand-in for the product's data model (BD): base of the entity classes, keeping both sides of each relation in step.
using System.Collections.Generic;
using System.Data.Linq;
using System.Runtime.CompilerServices;

namespace BD
{
    /// <summary>
    /// Does what the generated LINQ to SQL entity code does: a reference loads on first read
    /// (through the context that loaded the entity), and assigning a reference or adding to a set
    /// updates the other side and the foreign key.
    /// </summary>
    public abstract class EntidadBD
    {
        /// <summary>The context that loaded or inserted the entity; null while the entity is new.</summary>
        internal BDDataContext Contexto;

        /// <summary>Child being added to or removed from one of this entity's sets, while that set's callback runs.</summary>
        internal EntidadBD HijoEnCurso;

        internal object Clave => MetaTabla.De(GetType()).ClavePrimaria?.Leer(this);

        /// <summary>Getter of a reference: loads it from the database on first use.</summary>
        protected T Leer<T>(ref EntityRef<T> referencia, [CallerMemberName] string propiedad = null) where T : EntidadBD
        {
            if (!referencia.HasLoadedOrAssignedValue && Contexto != null)
            {
                MetaAsociacion a = MetaTabla.De(GetType()).Asociacion(propiedad);
                referencia = new EntityRef<T>((T)Contexto.CargarReferencia(this, a));
            }
            return referencia.Entity;
        }

        /// <summary>Setter of a reference: unlinks the previous entity, links the new one and sets the foreign key.</summary>
        protected void Asignar<T>(ref EntityRef<T> referencia, T valor, [CallerMemberName] string propiedad = null) where T : EntidadBD
        {
            MetaAsociacion a = MetaTabla.De(GetType()).Asociacion(propiedad);
            T anterior = Leer(ref referencia, propiedad);
            if (anterior == valor && referencia.HasLoadedOrAssignedValue)
                return;
            if (anterior != null)
            {
                referencia = new EntityRef<T>((T)null);
                a.Contraparte?.Quitar(anterior, this);
            }
            referencia = new EntityRef<T>(valor);
            if (valor != null)
                a.Contraparte?.Poner(valor, this);
            if (a.EsClaveAjena)
                a.ColumnaPropia.Escribir(this, valor == null ? null : a.ColumnaOtra.Leer(valor));
            if (valor != null)
                BDDataContext.Vinculadas(this, valor);
        }

        /// <summary>Setter of a foreign key column: a reference to another key is dropped, to be reloaded.</summary>
        protected void CambiarClave<TC, T>(ref TC campo, TC valor, ref EntityRef<T> referencia) where T : EntidadBD
        {
            if (EqualityComparer<TC>.Default.Equals(campo, valor))
                return;
            campo = valor;
            if (referencia.HasLoadedOrAssignedValue)
            {
                T actual = referencia.Entity;
                object clave = actual?.Clave;
                if (actual == null ? valor != null : !Equals(clave, (object)valor))
                    referencia = default(EntityRef<T>);
            }
        }

        /// <summary>A set whose add and remove set the child's reference back to this entity.</summary>
        protected EntitySet<T> Conjunto<T>(string propiedad) where T : EntidadBD
        {
            return new EntitySet<T>(hijo => Enlazar(propiedad, hijo, this), hijo => Enlazar(propiedad, hijo, null));
        }

        /// <summary>Sets the child's reference; the set being changed is not touched again meanwhile.</summary>
        private void Enlazar(string propiedad, EntidadBD hijo, EntidadBD padre)
        {
            MetaAsociacion contraparte = MetaTabla.De(GetType()).Asociacion(propiedad).Contraparte;
            if (contraparte == null)
                return;
            HijoEnCurso = hijo;
            try
            {
                contraparte.Propiedad.SetValue(hijo, padre);
            }
            finally
            {
                HijoEnCurso = null;
            }
        }
    }
}
