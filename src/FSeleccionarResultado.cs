using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using PGNucleo.Controles;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class FSeleccionarResultado : KryptonForm
    {
        /// <summary>
        /// Cadena que ha de buscarse en los ficheros y documentaciones
        /// </summary>
        public string CadenaBusqueda { get; set; }
        /// <summary>
        /// Form padre
        /// </summary>
        public PGDialogoModal Padre { get; set; }
        /// <summary>
        /// Empresas que podrán seleccionarse
        /// </summary>
        public List<BD.CTT_Empresa> Empresas { get; set; }
        /// <summary>
        /// Resutados entre los que tiene que elegirse
        /// </summary>
        public List<BD.VCTT_DatosEntidad> Resultados { get; set; }
        /// <summary>
        /// Entidad seleccionada
        /// </summary>
        public BD.VCTT_DatosEntidad ResultadoSeleccionado
        {
            get
            {
                // With MultiSelect off only one row can be selected, so the first selected row is
                // the choice; null when nothing is selected, which callers must handle.
                if (_DGVSeleccionar.SelectedRows.Count == 0)
                    return null;
                return _DGVSeleccionar.SelectedRows[0].Tag as BD.VCTT_DatosEntidad;
            }
        }
        /// <summary>
        /// Constructora del Dialog para seleccionar un conductor o un vehículo
        /// </summary>
        public FSeleccionarResultado()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Evento lanzado al cargarse el form
        /// </summary>
        /// <param name="sender">Formulario que provoca el evento</param>
        /// <param name="e">Argumentos</param>
        private void FSeleccionarResultado_Load(object sender, System.EventArgs e)
        {
            List<string> doctsAgregados = new List<string>();

            foreach (BD.VCTT_DatosEntidad ent in Resultados)
            {
                // Rows are keyed by Documento: an entity linked to several companies comes in once
                // per company, and only its first occurrence gets a row.
                if (doctsAgregados.Contains(ent.Documento))
                    continue;

                int idx = _DGVSeleccionar.Rows.Add(1);
                DataGridViewRow fila = _DGVSeleccionar.Rows[idx];
                fila.Tag = ent;

                fila.Cells[Col_Doc.Name].Value = ent.Documento;
                fila.Cells[Col_Nombre.Name].Value = ent.Nombre;

                doctsAgregados.Add(ent.Documento);

                // Any Tipo other than 3 is shown as a vehicle, so a new entity type would be
                // labelled "Vehículo" here.
                fila.Cells[Col_Tipo.Name].Value = ent.Tipo == 3 ? "Empleado" : "Vehículo";

                // Gathers every result with the same Documento so the row lists all its companies,
                // for example "A, B" for a document found under two companies.
                List<BD.VCTT_DatosEntidad> entidadEmpresa = Resultados.Where(x => x.Documento == ent.Documento).ToList();
                string texto = "";
                foreach (BD.VCTT_DatosEntidad item in entidadEmpresa)
                {
                    // Companies missing from Empresas are skipped, so the column can stay empty
                    // even when results exist.
                    BD.CTT_Empresa empresa = Empresas.FirstOrDefault(x => x.ID == item.IDEmpresa);
                    if (empresa != null)
                    {
                        if (!string.IsNullOrEmpty(texto)) texto += ", ";
                        texto += empresa.Nombre;
                    }
                }
                fila.Cells[Col_Empresa.Name].Value = texto;
            }
        }
        /// <summary>
        /// Evento lanzado al realizar doble clic en un resultado
        /// </summary>
        /// <param name="sender">Objeto que provoca el evento</param>
        /// <param name="e">Argumentos</param>
        private void _DGVSeleccionar_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header was double-clicked, which must not close the
            // dialog.
            if (e.RowIndex < 0)
                return;

            // Closing goes through the parent modal dialog; the selection is read afterwards from
            // ResultadoSeleccionado.
            Padre.SalirDesdeControl();
        }
    }
}
