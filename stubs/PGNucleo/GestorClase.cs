// Stand-in for the host framework (PGNucleo): GestorClase, a panel of labelled fields bound by name to an object's properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>
    /// A panel that builds one labelled input per field of Configuracion (columns split by
    /// CampoSaltoColumna) and copies the values by property name from and to OrigenDatos.
    /// Each field's Valor is read from and written to its control at once.
    /// </summary>
    public partial class GestorClase : UserControl, ISupportInitialize
    {
        public delegate void Delegate_ValorCambiado(object sender, Campo campo, EventArgs e);

        private const int Margen = 3;
        private const int AltoFila = 22;
        private readonly Label _Cabecera = new Label { AutoSize = false, Font = new Font(Control.DefaultFont, FontStyle.Bold), ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft };
        private readonly ToolTip _Ayuda = new ToolTip();
        private bool _MostrarCabecera;
        private bool _SoloLectura;

        public GestorClase()
        {
            Configuracion = new ListaCampos(this);
            AutoScroll = true;
            Controls.Add(_Cabecera);
        }

        /// <summary>The fields, in order.</summary>
        public ListaCampos Configuracion { get; }

        /// <summary>Where EscribirDatosEnControles reads and LeerDatosDeControles writes.</summary>
        public OrigenDatos_Objeto OrigenDatos { get; set; }

        /// <summary>The object shown; used as the data source when OrigenDatos is not set.</summary>
        public object Objeto { get; set; }

        public Image ImagenCabecera
        {
            get => _Cabecera.Image;
            set => _Cabecera.Image = value;
        }

        /// <summary>Shows the panel's Text (and ImagenCabecera) as a heading above the fields.</summary>
        public bool MostrarCabecera
        {
            get => _MostrarCabecera;
            set { _MostrarCabecera = value; PerformLayout(); }
        }

        public bool MostrarColumnaChecks { get; set; }
        /// <summary>Space under the heading.</summary>
        public int SeparacionCabecera { get; set; } = 13;
        public int SeparacionVertical { get; set; } = 3;

        /// <summary>True makes every field read-only.</summary>
        public bool SoloLectura
        {
            get => _SoloLectura;
            set
            {
                _SoloLectura = value;
                foreach (Campo campo in Configuracion)
                    campo.AplicarSoloLectura();
            }
        }

        [Browsable(true)]
        public override string Text
        {
            get => base.Text;
            set { base.Text = value; _Cabecera.Text = value; PerformLayout(); }
        }

        /// <summary>The field with that Nombre.</summary>
        public Campo this[string nombre]
        {
            get
            {
                Campo campo = Configuracion.FirstOrDefault(c => c.Nombre == nombre);
                if (campo == null)
                    throw new ArgumentException("GestorClase " + Name + " no tiene el campo " + nombre);
                return campo;
            }
        }

        private OrigenDatos_Objeto Origen => OrigenDatos ?? (Objeto != null ? new OrigenDatos_Objeto(Objeto) : null);

        /// <summary>Shows in each bound field (EnOrigenDatos) the value of the property of the same name.</summary>
        public void EscribirDatosEnControles()
        {
            OrigenDatos_Objeto origen = Origen;
            if (origen == null)
                return;
            foreach (Campo campo in Configuracion.Where(c => c.EnOrigenDatos && origen.Tiene(c.Nombre)))
                campo.Valor = origen.Leer(campo.Nombre);
        }

        /// <summary>Writes each bound, editable field back to the property of the same name.</summary>
        public void LeerDatosDeControles()
        {
            OrigenDatos_Objeto origen = Origen;
            if (origen == null)
                return;
            foreach (Campo campo in Configuracion.Where(c => c.EnOrigenDatos && !c.SoloLectura && origen.Tiene(c.Nombre)))
                origen.Escribir(campo.Nombre, campo.Valor);
        }

        /// <summary>Marks each empty required field through mostrarError; false when there is one.</summary>
        internal bool ValidarObligatorios(Action<Control, string> mostrarError)
        {
            bool correcto = true;
            foreach (Campo campo in Configuracion.Where(c => c.Obligatorio && c.Editor != null))
            {
                if (campo.Valor == null || campo.Valor is string texto && texto.Trim().Length == 0)
                {
                    mostrarError(campo.Editor, "El campo «" + (campo.Etiqueta ?? campo.Nombre) + "» es obligatorio");
                    correcto = false;
                }
            }
            return correcto;
        }

        public void BeginInit() => SuspendLayout();

        public void EndInit() => ResumeLayout(true);

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int alto = Colocar(ClientSize.Width, AutoScrollPosition);
            AutoScrollMinSize = new Size(0, alto);
        }

        /// <summary>Room the fields need at about 380 pixels a column.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            int ancho = 380 * (Configuracion.OfType<CampoSaltoColumna>().Count() + 1);
            return new Size(ancho, Colocar(ancho, Point.Empty, false));
        }

        /// <summary>Places the heading and the fields for the given width; returns the height used.</summary>
        private int Colocar(int anchoTotal, Point desplazamiento, bool mover = true)
        {
            int arriba = Margen;
            bool conCabecera = _MostrarCabecera && (!string.IsNullOrEmpty(Text) || ImagenCabecera != null);
            _Cabecera.Visible = conCabecera;
            if (conCabecera)
            {
                if (mover)
                    _Cabecera.Bounds = new Rectangle(Margen + desplazamiento.X, arriba + desplazamiento.Y, anchoTotal - 2 * Margen, AltoFila);
                arriba += AltoFila + SeparacionCabecera;
            }

            List<List<Campo>> columnas = Columnas(out List<float?> porcentajes);
            int[] anchos = AnchosColumnas(anchoTotal, porcentajes);
            int x = 0, altoMaximo = arriba;
            for (int i = 0; i < columnas.Count; i++)
            {
                int y = arriba;
                int anchoEtiqueta = Math.Min(150, anchos[i] * 40 / 100);
                foreach (Campo campo in columnas[i])
                {
                    y += campo.SeparacionVertical;
                    int alto = Math.Max(AltoFila, campo.AlturaEditor);
                    if (mover)
                    {
                        var origen = new Point(x + Margen + desplazamiento.X, y + desplazamiento.Y);
                        if (campo.Editor == null)
                            campo.LabelEtiqueta.Bounds = new Rectangle(origen, new Size(anchos[i] - 2 * Margen, AltoFila));
                        else
                        {
                            campo.LabelEtiqueta.Bounds = new Rectangle(origen, new Size(anchoEtiqueta, AltoFila));
                            campo.Editor.Bounds = new Rectangle(origen.X + anchoEtiqueta + 4, origen.Y, anchos[i] - anchoEtiqueta - 2 * Margen - 4, alto);
                        }
                    }
                    y += alto;
                }
                x += anchos[i];
                altoMaximo = Math.Max(altoMaximo, y + Margen);
            }
            return altoMaximo;
        }

        /// <summary>The fields split at each CampoSaltoColumna, with the width percentage each break gives the column after it.</summary>
        private List<List<Campo>> Columnas(out List<float?> porcentajes)
        {
            var columnas = new List<List<Campo>> { new List<Campo>() };
            porcentajes = new List<float?> { null };
            foreach (Campo campo in Configuracion)
            {
                if (campo is CampoSaltoColumna salto)
                {
                    columnas.Add(new List<Campo>());
                    porcentajes.Add(salto.PorcentajeAncho > 0 ? salto.PorcentajeAncho : (float?)null);
                }
                else
                    columnas[columnas.Count - 1].Add(campo);
            }
            return columnas;
        }

        private static int[] AnchosColumnas(int anchoTotal, List<float?> porcentajes)
        {
            int fijos = porcentajes.Where(p => p.HasValue).Sum(p => (int)(anchoTotal * p.Value / 100));
            int libres = porcentajes.Count(p => !p.HasValue);
            int anchoLibre = libres == 0 ? 0 : Math.Max(0, anchoTotal - fijos) / libres;
            return porcentajes.Select(p => p.HasValue ? (int)(anchoTotal * p.Value / 100) : anchoLibre).ToArray();
        }

        /// <summary>The field list; adding a field puts its controls on the panel.</summary>
        public class ListaCampos : Collection<Campo>
        {
            private readonly GestorClase _Gestor;

            internal ListaCampos(GestorClase gestor) => _Gestor = gestor;

            protected override void InsertItem(int index, Campo item)
            {
                base.InsertItem(index, item);
                item.Gestor = _Gestor;
                if (!(item is CampoSaltoColumna))
                    _Gestor.Controls.Add(item.LabelEtiqueta);
                if (item.Editor != null)
                {
                    _Gestor.Controls.Add(item.Editor);
                    _Gestor._Ayuda.SetToolTip(item.Editor, item.Descripcion);
                }
                item.AplicarSoloLectura();
                _Gestor.PerformLayout();
            }

            protected override void RemoveItem(int index)
            {
                Campo item = this[index];
                _Gestor.Controls.Remove(item.LabelEtiqueta);
                if (item.Editor != null)
                    _Gestor.Controls.Remove(item.Editor);
                base.RemoveItem(index);
                _Gestor.PerformLayout();
            }
        }

        /// <summary>Reads and writes an object's public properties by name.</summary>
        public class OrigenDatos_Objeto
        {
            private readonly object _Objeto;

            public OrigenDatos_Objeto(object objeto)
            {
                _Objeto = objeto;
            }

            private PropertyInfo Propiedad(string nombre) =>
                string.IsNullOrEmpty(nombre) || _Objeto == null ? null : _Objeto.GetType().GetProperty(nombre, BindingFlags.Public | BindingFlags.Instance);

            internal bool Tiene(string nombre) => Propiedad(nombre) != null;

            internal object Leer(string nombre) => Propiedad(nombre).GetValue(_Objeto);

            /// <summary>Sets the property, converting the value to its type; an unchanged value is not written again.</summary>
            internal void Escribir(string nombre, object valor)
            {
                PropertyInfo propiedad = Propiedad(nombre);
                if (!propiedad.CanWrite || propiedad.GetSetMethod() == null)
                    return;
                Type tipo = Nullable.GetUnderlyingType(propiedad.PropertyType) ?? propiedad.PropertyType;
                object convertido;
                if (valor == null)
                {
                    if (tipo.IsValueType && tipo == propiedad.PropertyType)
                        return;
                    convertido = null;
                }
                else if (tipo.IsInstanceOfType(valor))
                    convertido = valor;
                else
                    convertido = Convert.ChangeType(valor, tipo);
                if (!Equals(propiedad.GetValue(_Objeto), convertido))
                    propiedad.SetValue(_Objeto, convertido);
            }
        }
    }
}
