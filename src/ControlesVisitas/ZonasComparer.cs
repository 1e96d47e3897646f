/*
 * Compares zones by their ID alone, for use as an IEqualityComparer in sets or LINQ.
 */
using System.Collections.Generic;
using BD;

namespace Modulo_GestionVisitas.ControlesVisitas
{
    public class ZonasComparer : System.Collections.Generic.IEqualityComparer<PLA_Zona>
    {
        #region IEqualityComparer<PLA_Zona> Members

        /// <summary>
        /// Both zones must be non-null. Two different objects with the same ID count as equal.
        /// </summary>
        public bool Equals(PLA_Zona x, PLA_Zona y)
        {
            return x.ID == y.ID;
        }

        public int GetHashCode(PLA_Zona obj)
        {
            return obj.ID.GetHashCode();
        }

        #endregion
    }
}
