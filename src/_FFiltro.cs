using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class _FFiltro : KryptonForm
    {
        /// <summary>
        /// Indica si se muestran las visitas de hoy o una combinación de horas para filtrar
        /// </summary>
        public bool MostrarVisitasHoy { get; set; }
        /// <summary>
        /// Días de visitas finalizadas
        /// </summary>
        public int DiasVisitasFinalizadas { get; set; }
        /// <summary>
        /// Días que pueden haber pasado desde que no ha comenzado la visita y el actual
        /// </summary>
        public int DiasPasadoVisitasSinIniciar { get; set; }
        /// <summary>
        /// Días dentro de cuantos tienen que comenzar las visitas
        /// </summary>
        public int DiasFuturoVisitasSinIniciar { get; set; }
        public _FFiltro()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Escribe los datos en los controles
        /// </summary>
        public void EscribirDatosEnControles()
        {
            _EDiasFinalizadas.Text = DiasVisitasFinalizadas.ToString();
            _EDiasDentroDe.Text = DiasFuturoVisitasSinIniciar.ToString();
            _EDiasHace.Text = DiasPasadoVisitasSinIniciar.ToString();

            // Both radio buttons are set explicitly so the pair always matches MostrarVisitasHoy,
            // whatever the designer left checked.
            _RBVisitasHoy.Checked = MostrarVisitasHoy;
            _RBPersonalizarVisitas.Checked = !MostrarVisitasHoy;
        }
        /// <summary>
        /// Lee los datos contenidos en los controles
        /// </summary>
        public void LeerDatosDeControles()
        {
            MostrarVisitasHoy = _RBVisitasHoy.Checked;
            // With "today" chosen the day counts are not read back, so they keep their earlier
            // values rather than whatever is typed.
            if (!_RBVisitasHoy.Checked)
            {
                // Personalizar las visitas a mostrar
                DiasVisitasFinalizadas = int.Parse(_EDiasFinalizadas.Text);
                DiasFuturoVisitasSinIniciar = int.Parse(_EDiasDentroDe.Text);
                DiasPasadoVisitasSinIniciar = int.Parse(_EDiasHace.Text);
            }
        }
        /// <summary>
        /// Función que valida los datos del form
        /// </summary>
        public bool Validar()
        {
            // All three fields are required even when "today" is selected and the fields are
            // disabled.
            if (string.IsNullOrEmpty(_EDiasFinalizadas.Text) ||
                string.IsNullOrEmpty(_EDiasDentroDe.Text) ||
                string.IsNullOrEmpty(_EDiasHace.Text))
            {
                PGMessageBox.Avisar("Todos los campos tienen que tener un valor");
                return false;
            }
            try
            {
                // Each value must be a whole number of zero or more; 0 is accepted.
                if (int.Parse(_EDiasFinalizadas.Text.Trim()) < 0)
                {
                    PGMessageBox.Avisar("El campo que indica las horas transcurridas para ver las visitas finalizadas no puede ser menor que 0");
                    return false;
                }
                if (int.Parse(_EDiasDentroDe.Text.Trim()) < 0)
                {
                    PGMessageBox.Avisar("El campo que indica las horas que faltan hasta que empiece una visita no puede ser menor que 0");
                    return false;
                }
                if (int.Parse(_EDiasHace.Text.Trim()) < 0)
                {
                    PGMessageBox.Avisar("El campo que indica las horas para mostrar las visitas no comenzadas pero que van con retraso no puede ser menor que 0");
                    return false;
                }
                return true;
            }
            catch
            {
                // Any text that is not an integer or overflows int ends here and fails validation
                // with no message shown.
                return false;
            }
        }

        private void _RBVisitasHoy_CheckedChanged(object sender, System.EventArgs e)
        {
            // The day labels and fields are usable only in the custom mode.
            _LDiasFinalizadas.Enabled = _LDiasDentroDe.Enabled = _LDiasHace.Enabled =
                _EDiasFinalizadas.Enabled = _EDiasDentroDe.Enabled = _EDiasHace.Enabled = !_RBVisitasHoy.Checked;
            // Keeps the custom option as the opposite of "today", since only this button's change
            // is handled.
            _RBPersonalizarVisitas.Checked = !_RBVisitasHoy.Checked;
        }
    }
}
