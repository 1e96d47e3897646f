// Example start: does the host program's part and no more. It creates the host stand-in's main window
// (stubs/PGNucleo) and loads the visits module into it.
using System;
using System.Windows.Forms;
using PGNucleo;

namespace Host
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            PGFContenedorCliente contenedor = new PGFContenedorCliente();
            contenedor.CargarModulo(new Modulo_GestionVisitas.Modulo_GestionVisitas());
            Application.Run(contenedor);
        }
    }
}
