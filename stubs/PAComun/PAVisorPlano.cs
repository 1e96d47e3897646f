// Stand-in for the common library (PAComun.Zonas): the floor-plan viewer, drawn as plain boxes (one per zone) on the host's scene control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BD;
using PGNucleo.SCN;

namespace PAComun.Zonas
{
    /// <summary>
    /// Shows the plan of a zone: each child zone (or the zone itself when it has none) is a box of
    /// the scene, laid out in a grid, with the zone as its Tag. Clicking a zone's box raises
    /// OnZonaSeleccionadaCambiada; the scene control raises the objects' own click events.
    /// </summary>
    public class PAVisorPlano : UserControl
    {
        public delegate void Delegate_OnZonaSeleccionadaCambiada(object sender, PLA_Zona zona);

        private const int Margen = 10;
        private readonly Label _Titulo;
        private List<PLA_Zona> _Zonas = new List<PLA_Zona>();
        private string _TituloVisor;
        private bool _NoMostrarTitulos;

        public PAVisorPlano()
        {
            ControlEscena = new SCNControlEscena { Dock = DockStyle.Fill };
            ControlEscena.OnObjetoClick += ControlEscena_OnObjetoClick;
            ControlEscena.Resize += (s, e) =>
            {
                if (AutoAjustar)
                    Distribuir();
            };
            _Titulo = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(ControlEscena);
            Controls.Add(_Titulo);
        }

        /// <summary>A zone's box was clicked.</summary>
        public event Delegate_OnZonaSeleccionadaCambiada OnZonaSeleccionadaCambiada;

        public SCNControlEscena ControlEscena { get; }

        public SCNEscena Escena => ControlEscena.Escena;

        /// <summary>The zone whose plan is shown.</summary>
        public PLA_Zona BDZonaSeleccionada { get; set; }

        /// <summary>The boxes are laid out again to fill the viewer when it changes size.</summary>
        public bool AutoAjustar { get; set; }

        /// <summary>Kept for the callers; the stand-in has no control bar.</summary>
        public bool MostrarBarraControles { get; set; }

        public bool NoMostrarTitulos
        {
            get => _NoMostrarTitulos;
            set
            {
                _NoMostrarTitulos = value;
                _Titulo.Visible = !value;
            }
        }

        public string TituloVisor
        {
            get => _TituloVisor;
            set
            {
                _TituloVisor = value;
                EscribirTitulo();
            }
        }

        /// <summary>The zones the viewer can show (the zone tree of the caller).</summary>
        public void Iniciar(List<PLA_Zona> zonas)
        {
            _Zonas = zonas ?? new List<PLA_Zona>();
            Escena.Objetos.Clear();
            BDZonaSeleccionada = null;
            EscribirTitulo();
            ControlEscena.Invalidate();
        }

        /// <summary>Shows the plan of the zone: its child zones, or the zone alone when it has none.</summary>
        public void MostrarPlanoAcceso(PLA_Zona zona)
        {
            BDZonaSeleccionada = zona;
            Escena.Objetos.Clear();
            if (zona != null)
            {
                List<PLA_Zona> hijas = _Zonas.Where(z => z.IDPadre == zona.ID).OrderBy(z => z.Posicion).ToList();
                if (hijas.Count == 0)
                    hijas.Add(zona);
                foreach (PLA_Zona hija in hijas)
                    Escena.Objetos.Add(new SCNObjeto_Zona { ID = hija.ID, Tag = hija, Nombre = hija.Nombre, Seleccionable = true });
                Distribuir();
            }
            EscribirTitulo();
            ControlEscena.Invalidate();
        }

        /// <summary>Reads the zones' current data (names) into their boxes.</summary>
        public void LeerDatos()
        {
            foreach (SCNObjeto_Zona objeto in Escena.Objetos.OfType<SCNObjeto_Zona>())
            {
                if (objeto.Tag is PLA_Zona zona)
                    objeto.Nombre = zona.Nombre;
            }
            EscribirTitulo();
            ControlEscena.Invalidate();
        }

        /// <summary>Lays the zones' boxes out in a grid over the scene control.</summary>
        private void Distribuir()
        {
            List<SCNObjeto> zonas = Escena.Objetos.Where(o => o is SCNObjeto_Zona).ToList();
            if (zonas.Count == 0)
                return;
            Size tamaño = ControlEscena.ClientSize;
            if (tamaño.Width < 100 || tamaño.Height < 100)
                tamaño = new Size(400, 300);
            int columnas = (int)Math.Ceiling(Math.Sqrt(zonas.Count));
            int filas = (int)Math.Ceiling(zonas.Count / (double)columnas);
            float ancho = (tamaño.Width - Margen) / (float)columnas - Margen;
            float alto = (tamaño.Height - Margen) / (float)filas - Margen;
            for (int i = 0; i < zonas.Count; i++)
            {
                int columna = i % columnas;
                int fila = i / columnas;
                zonas[i].Area = new RectangleF(Margen + columna * (ancho + Margen), Margen + fila * (alto + Margen), ancho, alto);
            }
            ControlEscena.Invalidate();
        }

        private void EscribirTitulo()
        {
            _Titulo.Text = BDZonaSeleccionada == null ? _TituloVisor : _TituloVisor + " - " + BDZonaSeleccionada.Nombre;
        }

        private void ControlEscena_OnObjetoClick(object sender, SCNObjeto objeto, MouseEventArgs e)
        {
            if (objeto is SCNObjeto_Zona && objeto.Tag is PLA_Zona zona)
                OnZonaSeleccionadaCambiada?.Invoke(this, zona);
        }
    }
}
