// Stand-in for the host framework (PGNucleo): small utilities (images, error log, combo pairs, enums).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PGNucleo
{
    /// <summary>Image helpers of the host.</summary>
    public static class PGUtilidades
    {
        /// <summary>A new bitmap of the given size with the image drawn scaled into it (blank when there is no image).</summary>
        public static Bitmap GenerarBitmapDeImagen(Image imagen, Size tamano)
        {
            var bitmap = new Bitmap(Math.Max(1, tamano.Width), Math.Max(1, tamano.Height));
            if (imagen == null)
                return bitmap;
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(imagen, new Rectangle(Point.Empty, bitmap.Size));
            }
            return bitmap;
        }
    }

    /// <summary>Error log of the host: one line per error on the standard error output.</summary>
    public static class PGLog
    {
        public static void LogError(string contexto, Exception excepcion)
        {
            Console.Error.WriteLine("[{0:yyyy-MM-dd HH:mm:ss}] ERROR {1}: {2}", DateTime.Now, contexto, excepcion);
        }
    }

    /// <summary>Text and value of a combo or radio option (DisplayMember "Texto", ValueMember "Valor").</summary>
    public class ParCombo
    {
        public ParCombo(string texto, object valor)
        {
            Texto = texto;
            Valor = valor;
        }

        public string Texto { get; set; }
        public object Valor { get; set; }

        public override string ToString() => Texto;
    }

    /// <summary>
    /// Handle on the host's card reader. The module only creates one; cards reach the module through
    /// the host's reader panel (PasoTarjeta events and the desktop reader), not through this object.
    /// </summary>
    public class PGLectorTarjeta
    {
    }

    /// <summary>Small sign drawn over an icon by PGFContenedorCliente.CrearIconoCompuesto.</summary>
    public enum PGTipoIcono
    {
        add,
        A_añadir,
        remove,
        Key,
        siluetas,
        Card_id
    }

    /// <summary>What a date field shows.</summary>
    public enum PGFormatoFecha
    {
        Fecha,
        FechaHora,
        Hora
    }
}
