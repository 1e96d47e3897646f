using BD;
using ComponentFactory.Krypton.Toolkit;
using PGNucleo;
using PGNucleo.Controles;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Modulo_GestionVisitas
{
    public partial class FSeleccionarVisita : KryptonForm
    {
        /// <summary>
        /// Lista de visitas entre las que seleccionar
        /// </summary>
        public List<int> ListaVisitas { get; set; }
        /// <summary>
        /// Contexto de datos
        /// </summary>
        public BDDataContext DC { get; set; }
        /// <summary>
        /// Visita seleccionada
        /// </summary>
        public int? VisitaSeleccionada
        {
            get
            {
                // Returns null when no row is selected; otherwise the visit ID stored in the row's
                // Tag.
                if (_DGVSelec.SelectedRows.Count == 0)
                    return null;
                return (int)_DGVSelec.SelectedRows[0].Tag;
            }
        }
        /// <summary>
        /// Diálogo modal padre
        /// </summary>
        public PGDialogoModal Padre { get; set; }
        /// <summary>
        /// Constructora
        /// </summary>
        public FSeleccionarVisita()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Evento de carga del diálogo
        /// </summary>
        /// <param name="sender">Diálogo que lanza el evento</param>
        /// <param name="e">Argumentos</param>
        private void FSeleccionarVisita_Load(object sender, System.EventArgs e)
        {
            foreach(int visitaID in ListaVisitas)
            {
                // One query per listed ID; IDs with no matching visit are left out silently, so
                // the grid can hold fewer rows than ListaVisitas.
                VIS_Visita v = DC.VIS_Visitas.FirstOrDefault(x => x.ID == visitaID);
                if (v != null)
                {
                    int idx = _DGVSelec.Rows.Add(1);
                    DataGridViewRow fila = _DGVSelec.Rows[idx];
                    // The Tag holds only the ID, which VisitaSeleccionada unboxes back to int.
                    fila.Tag = visitaID;

                    fila.Cells[Col_FechaPrevista.Name].Value = v.FechaInicio.ToString();
                    // A visit without a host person shows an empty "Visita a" cell.
                    fila.Cells[Col_VisitaA.Name].Value = v.PAC_Persona == null ? "" : v.PAC_Persona.NombreCompleto;
                    string visitantes = "";
                    foreach (VIS_VisitaPersona vp in v.VIS_VisitaPersonas)
                    {
                        if (!string.IsNullOrEmpty(visitantes))
                            visitantes += ", ";
                        // Each visitor entry is expected to have its person loaded, since
                        // PAC_Persona is read without a null check here.
                        visitantes += vp.PAC_Persona.NombreCompleto;
                    }
                    fila.Cells[Col_Visitantes.Name].Value = visitantes;
                }
            }
        }
        /// <summary>
        /// Función que valida los datos del form
        /// </summary>
        public void Validar()
        {
        }
        /// <summary>
        /// Evento lanzado al hacer doble clic en una celda
        /// </summary>
        /// <param name="sender">Elemento que lanza el evento</param>
        /// <param name="e">Argumentos</param>
        private void _DGVSelec_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            // DialogResult is set before asking the parent to close so the caller sees OK after a
            // double click.
            DialogResult = DialogResult.OK;
            Padre.SalirDesdeControl();
        }
    }
}
