// Stand-in for the common library (PAComun): resource-type and entity-type IDs of the fixed rows.
namespace PAComun
{
    /// <summary>IDs of the fixed REC_TipoRecurso rows.</summary>
    public enum TipoRecurso
    {
        Tarjeta = -2,
        UCR = -3,
        TAG = -31
    }
}

namespace PAComun
{
    /// <summary>Kinds of contractor entity (CTT_TipoEntidad rows).</summary>
    public static class TipoEntidad
    {
        public const int ContrataEmpleado = 3;
    }
}
