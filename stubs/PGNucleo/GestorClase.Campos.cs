// Stand-in for the host framework (PGNucleo): the field types of GestorClase (text, date, check, button, radio buttons, heading, column break).
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    public partial class GestorClase
    {
        /// <summary>A field: a label and an input control; Valor is the control's value.</summary>
        public abstract class Campo
        {
            private string _Etiqueta;
            private bool _Obligatorio;
            private bool _SoloLectura;
            private object _ValorInicial;

            protected Campo()
            {
                LabelEtiqueta = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
            }

            internal Label LabelEtiqueta { get; }
            /// <summary>The input control (null for headings and column breaks).</summary>
            internal virtual Control Editor => null;
            internal virtual int AlturaEditor => AltoFila;
            internal GestorClase Gestor { get; set; }

            /// <summary>Name of the bound property, and the key of GestorClase[nombre].</summary>
            public string Nombre { get; set; }

            public string Etiqueta
            {
                get => _Etiqueta;
                set { _Etiqueta = value; MostrarEtiqueta(); }
            }

            /// <summary>Help text shown as the control's tooltip.</summary>
            public string Descripcion { get; set; }
            public object Tag { get; set; }
            /// <summary>Space above the field.</summary>
            public int SeparacionVertical { get; set; } = 3;
            /// <summary>True binds the field to the property called Nombre of the data source.</summary>
            public bool EnOrigenDatos { get; set; }

            /// <summary>A required field may not be left empty (checked by the window's ValidarVentana).</summary>
            public bool Obligatorio
            {
                get => _Obligatorio;
                set { _Obligatorio = value; MostrarEtiqueta(); }
            }

            /// <summary>The value the field starts with.</summary>
            public object ValorInicial
            {
                get => _ValorInicial;
                set { _ValorInicial = value; if (Editor != null) Valor = value; }
            }

            public bool SoloLectura
            {
                get => _SoloLectura;
                set { _SoloLectura = value; AplicarSoloLectura(); }
            }

            public abstract object Valor { get; set; }

            /// <summary>Raised when the value changes, typed or set.</summary>
            public event Delegate_ValorCambiado ValorCambiado;

            protected void LanzarValorCambiado() => ValorCambiado?.Invoke(this, this, EventArgs.Empty);

            internal void AplicarSoloLectura() => PonerSoloLectura(_SoloLectura || (Gestor != null && Gestor.SoloLectura));

            protected virtual void PonerSoloLectura(bool soloLectura)
            {
                if (Editor != null)
                    Editor.Enabled = !soloLectura;
            }

            private void MostrarEtiqueta() => LabelEtiqueta.Text = _Etiqueta + (_Obligatorio ? " *" : "");
        }

        /// <summary>A heading across the column; it has no value.</summary>
        public class CampoRotulo : Campo
        {
            public CampoRotulo()
            {
                LabelEtiqueta.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            }

            public override object Valor
            {
                get => null;
                set => throw new InvalidOperationException("Un rótulo no tiene valor");
            }
        }

        /// <summary>Starts a new column of fields; PorcentajeAncho is that column's share of the width.</summary>
        public class CampoSaltoColumna : Campo
        {
            public float PorcentajeAncho { get; set; }

            public override object Valor
            {
                get => null;
                set => throw new InvalidOperationException("Un salto de columna no tiene valor");
            }
        }

        /// <summary>A text box; an empty box has the value null.</summary>
        public class CampoTexto : Campo
        {
            private readonly TextBox _Caja = new TextBox();
            private int _Altura;

            public CampoTexto()
            {
                _Caja.TextChanged += (s, e) => LanzarValorCambiado();
            }

            public CampoTexto(string etiqueta, string nombre, string descripcion, bool obligatorio) : this()
            {
                Etiqueta = etiqueta;
                Nombre = nombre;
                Descripcion = descripcion;
                Obligatorio = obligatorio;
            }

            internal override Control Editor => _Caja;
            internal override int AlturaEditor => _Altura > 0 ? _Altura : (_Caja.Multiline ? 60 : AltoFila);

            /// <summary>Maximum length (0: no limit).</summary>
            public int Tamano
            {
                get => _Caja.MaxLength == 32767 ? 0 : _Caja.MaxLength;
                set => _Caja.MaxLength = value > 0 ? value : 32767;
            }

            public bool MultiLinea
            {
                get => _Caja.Multiline;
                set { _Caja.Multiline = value; _Caja.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; }
            }

            /// <summary>Height of the box in pixels.</summary>
            public int Altura
            {
                get => _Altura;
                set => _Altura = value;
            }

            /// <summary>Separator of the field when it holds a MAC address.</summary>
            public char SeparadorMAC { get; set; } = ':';

            public override object Valor
            {
                get => _Caja.Text.Length == 0 ? null : _Caja.Text;
                set => _Caja.Text = value?.ToString() ?? "";
            }

            protected override void PonerSoloLectura(bool soloLectura) => _Caja.ReadOnly = soloLectura;
        }

        /// <summary>A date (and time) picker; with MostrarCheck an unticked box is null.</summary>
        public class CampoFecha : Campo
        {
            private readonly DateTimePicker _Selector = new DateTimePicker();
            private PGFormatoFecha _Formato = PGFormatoFecha.Fecha;

            public CampoFecha()
            {
                _Selector.ValueChanged += (s, e) => LanzarValorCambiado();
                FormatoDateTime = PGFormatoFecha.Fecha;
            }

            internal override Control Editor => _Selector;

            public PGFormatoFecha FormatoDateTime
            {
                get => _Formato;
                set
                {
                    _Formato = value;
                    _Selector.Format = DateTimePickerFormat.Custom;
                    _Selector.CustomFormat = value == PGFormatoFecha.FechaHora ? "dd/MM/yyyy HH:mm" : value == PGFormatoFecha.Hora ? "HH:mm" : "dd/MM/yyyy";
                    _Selector.ShowUpDown = value == PGFormatoFecha.Hora;
                }
            }

            public bool MostrarCheck
            {
                get => _Selector.ShowCheckBox;
                set => _Selector.ShowCheckBox = value;
            }

            public override object Valor
            {
                get => _Selector.ShowCheckBox && !_Selector.Checked ? (object)null : _Selector.Value;
                set
                {
                    if (value is DateTime fecha && fecha >= _Selector.MinDate && fecha <= _Selector.MaxDate)
                    {
                        _Selector.Value = fecha;
                        _Selector.Checked = true;
                    }
                    else
                        _Selector.Checked = false;
                }
            }
        }

        /// <summary>A tick box; its value is a bool.</summary>
        public class CampoCheck : Campo
        {
            private readonly CheckBox _Casilla = new CheckBox();

            public CampoCheck()
            {
                _Casilla.CheckedChanged += (s, e) => LanzarValorCambiado();
            }

            internal override Control Editor => _Casilla;

            public override object Valor
            {
                get => _Casilla.Checked;
                set => _Casilla.Checked = value is bool marcado && marcado;
            }
        }

        /// <summary>A button showing TextoBoton; its value is whatever the caller stores (e.g. a chosen ID).</summary>
        public class CampoBoton : Campo
        {
            public delegate void Delegate_Click(object sender, CampoBoton campo, EventArgs e);

            private readonly Button _Boton = new Button { TextAlign = ContentAlignment.MiddleLeft };
            private object _Valor;

            public CampoBoton()
            {
                _Boton.Click += (s, e) => Click?.Invoke(this, this, e);
            }

            internal override Control Editor => _Boton;
            internal override int AlturaEditor => 24;

            public event Delegate_Click Click;

            public string TextoBoton
            {
                get => _Boton.Text;
                set => _Boton.Text = value;
            }

            public bool CentrarTexto
            {
                get => _Boton.TextAlign == ContentAlignment.MiddleCenter;
                set => _Boton.TextAlign = value ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }

            public override object Valor
            {
                get => _Valor;
                set
                {
                    bool cambia = !Equals(_Valor, value);
                    _Valor = value;
                    if (cambia)
                        LanzarValorCambiado();
                }
            }
        }

        /// <summary>One radio button per item of the data source; the value is the chosen item's value member.</summary>
        public class CampoRadioButtons : Campo
        {
            private readonly FlowLayoutPanel _Panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false };

            internal override Control Editor => _Panel;
            internal override int AlturaEditor => Math.Max(AltoFila, _Panel.Controls.Count * 24);

            public void SetDataSource(IEnumerable datos, string miembroTexto, string miembroValor)
            {
                _Panel.Controls.Clear();
                foreach (object elemento in datos)
                {
                    var radio = new RadioButton
                    {
                        AutoSize = true,
                        Text = Convert.ToString(elemento.GetType().GetProperty(miembroTexto).GetValue(elemento)),
                        Tag = elemento.GetType().GetProperty(miembroValor).GetValue(elemento)
                    };
                    radio.CheckedChanged += (s, e) => { if (radio.Checked) LanzarValorCambiado(); };
                    _Panel.Controls.Add(radio);
                }
                Gestor?.PerformLayout();
            }

            public override object Valor
            {
                get => _Panel.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Tag;
                set
                {
                    foreach (RadioButton radio in _Panel.Controls.OfType<RadioButton>())
                        radio.Checked = Equals(radio.Tag, value);
                }
            }
        }
    }
}
