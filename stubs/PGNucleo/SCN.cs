// Stand-in for the host framework (PGNucleo): the 2D scene (SCN) a floor plan is drawn with: objects, the scene and the control showing it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo.SCN
{
    /// <summary>An object of a scene: an area (children are placed relative to it), an ID and a Tag.</summary>
    public class SCNObjeto
    {
        private readonly List<SCNObjeto> _Hijos = new List<SCNObjeto>();

        public int ID { get; set; }
        public object Tag { get; set; }
        public RectangleF Area { get; set; }
        public float Ancho => Area.Width;
        public float Alto => Area.Height;
        public bool Seleccionado { get; set; }
        public bool Seleccionable { get; set; }
        public SCNObjeto Padre { get; private set; }
        public IReadOnlyList<SCNObjeto> Hijos => _Hijos;

        public void AñadirHijo(SCNObjeto hijo)
        {
            hijo.Padre = this;
            _Hijos.Add(hijo);
        }

        /// <summary>The area in scene coordinates.</summary>
        public RectangleF AreaAbsoluta
        {
            get
            {
                RectangleF area = Area;
                if (Padre != null)
                    area.Offset(Padre.AreaAbsoluta.Location);
                return area;
            }
        }

        /// <summary>Draws the object (then its children) in scene coordinates.</summary>
        public virtual void Dibujar(Graphics g)
        {
            foreach (SCNObjeto hijo in _Hijos)
                hijo.Dibujar(g);
        }
    }

    /// <summary>A zone of a plan: a framed rectangle with its name.</summary>
    public class SCNObjeto_Zona : SCNObjeto
    {
        public string Nombre { get; set; }

        public override void Dibujar(Graphics g)
        {
            RectangleF area = AreaAbsoluta;
            using (var borde = new Pen(Seleccionado ? Color.SteelBlue : Color.Gray, Seleccionado ? 2 : 1))
                g.DrawRectangle(borde, area.X, area.Y, area.Width, area.Height);
            if (!string.IsNullOrEmpty(Nombre))
                g.DrawString(Nombre, Control.DefaultFont, Brushes.Black, area.X + 3, area.Y + 3);
            base.Dibujar(g);
        }
    }

    /// <summary>An image placed in the scene (e.g. a reader icon on its zone).</summary>
    public class SCNObjeto_Imagen : SCNObjeto
    {
        public SCNObjeto_Imagen(Bitmap imagen)
        {
            Imagen = imagen;
            Area = new RectangleF(PointF.Empty, imagen.Size);
        }

        public Bitmap Imagen { get; set; }

        public override void Dibujar(Graphics g)
        {
            RectangleF area = AreaAbsoluta;
            g.DrawImage(Imagen, area);
            if (Seleccionado)
                g.DrawRectangle(Pens.SteelBlue, area.X, area.Y, area.Width, area.Height);
            base.Dibujar(g);
        }
    }

    /// <summary>The objects of a scene and how many of them may be selected at once.</summary>
    public class SCNEscena
    {
        public enum TipoModoSeleccionObjetos
        {
            Ninguno,
            Uno,
            Varios
        }

        public List<SCNObjeto> Objetos { get; } = new List<SCNObjeto>();
        public TipoModoSeleccionObjetos ModoSeleccion { get; set; } = TipoModoSeleccionObjetos.Varios;
    }

    /// <summary>
    /// Draws a scene and raises OnObjetoClick / OnObjetoDobleClick for the topmost selectable
    /// object under the mouse (selecting it as ModoSeleccion allows).
    /// </summary>
    public class SCNControlEscena : Control
    {
        public delegate void Delegate_ObjetoRaton(object sender, SCNObjeto objeto, MouseEventArgs e);

        private bool _RepintadoSuspendido;

        public SCNControlEscena()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public SCNEscena Escena { get; set; } = new SCNEscena();

        public event Delegate_ObjetoRaton OnObjetoClick;
        public event Delegate_ObjetoRaton OnObjetoDobleClick;

        /// <summary>Stops painting while objects are added.</summary>
        public void SuspenderRepintado() => _RepintadoSuspendido = true;

        /// <summary>Paints again after SuspenderRepintado.</summary>
        public void ContinuarRepintado()
        {
            _RepintadoSuspendido = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_RepintadoSuspendido)
                return;
            foreach (SCNObjeto objeto in Escena.Objetos)
                objeto.Dibujar(e.Graphics);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            SCNObjeto objeto = ObjetoEn(e.Location);
            if (objeto == null)
                return;
            Seleccionar(objeto);
            OnObjetoClick?.Invoke(this, objeto, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            SCNObjeto objeto = ObjetoEn(e.Location);
            if (objeto != null)
                OnObjetoDobleClick?.Invoke(this, objeto, e);
        }

        private void Seleccionar(SCNObjeto objeto)
        {
            if (Escena.ModoSeleccion == SCNEscena.TipoModoSeleccionObjetos.Ninguno)
                return;
            if (Escena.ModoSeleccion == SCNEscena.TipoModoSeleccionObjetos.Uno)
                foreach (SCNObjeto otro in Todos(Escena.Objetos).Where(o => o.Seleccionable))
                    otro.Seleccionado = false;
            objeto.Seleccionado = true;
            Invalidate();
        }

        /// <summary>The last drawn (topmost) selectable object containing the point.</summary>
        private SCNObjeto ObjetoEn(Point punto) =>
            Todos(Escena.Objetos).LastOrDefault(o => o.Seleccionable && o.AreaAbsoluta.Contains(punto));

        private static IEnumerable<SCNObjeto> Todos(IEnumerable<SCNObjeto> objetos)
        {
            foreach (SCNObjeto objeto in objetos)
            {
                yield return objeto;
                foreach (SCNObjeto hijo in Todos(objeto.Hijos))
                    yield return hijo;
            }
        }
    }
}
