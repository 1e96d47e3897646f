using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using PGNucleo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Modulo_GestionVisitas.Tests
{
    /// <summary>
    /// Does what the example start does (host window + module) and answers the modal dialogs a job opens.
    /// Sections are opened through the container's own method, behind its licence check.
    /// </summary>
    public sealed class Anfitrion : IDisposable
    {
        public PGFContenedorCliente Contenedor { get; }
        /// <summary>Texts of the message boxes and dialogs answered so far.</summary>
        public List<string> Dialogos { get; } = new List<string>();

        private readonly Timer _Timer = new Timer { Interval = 50 };
        private readonly Queue<Func<Form, bool>> _Respuestas = new Queue<Func<Form, bool>>();

        public Anfitrion()
        {
            Contenedor = new PGFContenedorCliente();
            Contenedor.CargarModulo(new Modulo_GestionVisitas());
            Contenedor.Show();
            Application.DoEvents();
            _Timer.Tick += (s, e) => Responder();
            _Timer.Start();
        }

        /// <summary>Queues an answer for the next modal dialog: it gets the dialog and returns true once it has handled it.</summary>
        public void AlAbrirse(Func<Form, bool> respuesta) => _Respuestas.Enqueue(respuesta);

        /// <summary>Queues a press of the button with that text in the next dialog (Aceptar, Sí/Yes, OK...).</summary>
        public void Pulsar(params string[] textos) => AlAbrirse(f => PulsarBoton(f, textos));

        public static bool PulsarBoton(Control raiz, params string[] textos)
        {
            Button boton = Todos<Button>(raiz).FirstOrDefault(b => textos.Any(t => b.Text.Replace("&", "") == t));
            if (boton == null)
                return false;
            boton.PerformClick();
            return true;
        }

        /// <summary>Runs the message loop until the condition holds (at most the given time).</summary>
        public static bool Esperar(Func<bool> condicion, int milisegundos = 5000)
        {
            var reloj = Stopwatch.StartNew();
            while (!condicion())
            {
                if (reloj.ElapsedMilliseconds > milisegundos)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Every control of that type under the given one.</summary>
        public static IEnumerable<T> Todos<T>(Control raiz) where T : Control
        {
            foreach (Control c in raiz.Controls)
            {
                if (c is T t)
                    yield return t;
                foreach (T hijo in Todos<T>(c))
                    yield return hijo;
            }
        }

        public static T Campo<T>(Control raiz, string nombre) where T : Control =>
            Todos<T>(raiz).First(c => c.Name == nombre);

        private void Responder()
        {
            Form dialogo = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dialogo == null)
                return;
            string texto = string.Join(" | ", new[] { dialogo.Text }.Concat(Todos<Label>(dialogo).Select(l => l.Text)).Where(t => !string.IsNullOrEmpty(t)));
            if (_Respuestas.Count > 0)
            {
                if (_Respuestas.Peek()(dialogo))
                {
                    _Respuestas.Dequeue();
                    Dialogos.Add(texto);
                }
                return;
            }
            // Unexpected dialog: note it and close it, so a test never hangs.
            Dialogos.Add(texto);
            if (!PulsarBoton(dialogo, "OK", "Aceptar", "No", "Cancelar", "Cancel"))
                dialogo.Close();
        }

        public void Dispose()
        {
            _Timer.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Contenedor).ToList())
                f.Close();
            Contenedor.Close();
            Contenedor.Dispose();
        }
    }
}
