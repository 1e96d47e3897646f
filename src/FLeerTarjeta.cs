/*
 * Shows a card-swipe prompt with a countdown. Load starts a one-second timer, and each tick lowers
 * _Tiempo and refreshes the label. The form closes with Cancel when _Tiempo reaches zero or the
 * cancel button is pressed. Setting Codigo stores the code, stops the timer and closes with OK, so
 * after an OK result Codigo holds the code read.
 */
using System.Windows.Forms;
using PGNucleo;

namespace Modulo_GestionVisitas
{
    public partial class FLeerTarjeta : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Seconds left before the prompt cancels itself; from 10, the tenth tick closes the form.
        /// </summary>
        private int _Tiempo = 10;
        private string _Codigo = "";

        public string Codigo
        {
            get
            {
                return _Codigo;
            }
            set
            {
                _Codigo = value;
                _TTimeout.Stop();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        public string Descripcion
        {
            set
            {
                _Header.ValuesPrimary.Description = value;
            }
            get
            {
                return "";
            }
        }

        public FLeerTarjeta()
        {
            InitializeComponent();
        }

        private void _BCancelar_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void _TTimeout_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped while a tick is handled and restarted only when time remains,
            // so no tick fires after the close.
            _TTimeout.Stop();
            _Tiempo--;
            if (_Tiempo == 0)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else {
                _LTimeout.Text = string.Format("Pase la tarjeta antes de {0} segundos", _Tiempo);
                _TTimeout.Start();
            }
        }

        private void FLeerTarjeta_Load(object sender, System.EventArgs e)
        {
            _LTimeout.Text = string.Format("Pase la tarjeta antes de {0} segundos", _Tiempo);
            _TTimeout.Start();
        }
    }
}
