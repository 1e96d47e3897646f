// Stand-in for the common library's (PAComun) embedded resources: blank images and two report strings.
using System.Drawing;

namespace PAComun.Properties
{
    /// <summary>
    /// Images of the common library, each a new blank (transparent) placeholder bitmap, and the texts
    /// of the report of visits and contractors inside.
    /// </summary>
    public static class Resources
    {
        public static Bitmap Alarma => Blanco();
        public static Bitmap Apartado_ConfiguracionVisitas => Blanco();
        public static Bitmap Apartado_Contactos => Blanco();
        public static Bitmap Apartado_Vehiculos => Blanco();
        public static Bitmap Apartado_Visitas => Blanco();
        public static Bitmap Presencia_Fichaje => Blanco();
        public static Bitmap Reloj3 => Blanco();
        public static Bitmap Web => Blanco();

        public static string InformeVisitasContratasDentro => "Visitas y contratas en el interior";
        public static string InformeVisitasContratasDentro_Desc =>
            "Listado de las visitas y los empleados de contratas que están ahora dentro del centro";

        private static Bitmap Blanco()
        {
            return new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }
    }
}
