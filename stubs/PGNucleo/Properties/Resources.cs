// Stand-in for the host framework (PGNucleo): its image resources, blank placeholder bitmaps.
using System.Drawing;

namespace PGNucleo.Properties
{
    /// <summary>The host's images the module uses. The art is missing, so each is a new blank bitmap.</summary>
    public static class Resources
    {
        private static Bitmap Vacia() => new Bitmap(16, 16);

        public static Bitmap Aceptar => Vacia();
        public static Bitmap Cancelar => Vacia();
        public static Bitmap Error => Vacia();
        public static Bitmap Exit2 => Vacia();
        public static Bitmap Stop => Vacia();
        public static Bitmap construction_worker => Vacia();
        public static Bitmap okMini => Vacia();
        public static Bitmap tanker_truck => Vacia();
        public static Bitmap warnMini => Vacia();
    }
}
