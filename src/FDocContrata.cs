/*
 * Fills a read-only grid with one row per document in ListaDocs when the form loads. Each row
 * shows a 20×20 status icon next to the entity name, the document name and the document situation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PGNucleo;
using PGNucleo.Controles;

namespace Modulo_GestionVisitas
{
    public partial class FDocContrata : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Must be set before the form is shown, because Load enumerates it and a null list throws
        /// there.
        /// </summary>
        public List<FGarita.DocumentosEntidad> ListaDocs { get; set; }

        public FDocContrata()
        {
            InitializeComponent();
        }

        private void FDocContrata_Load(object sender, EventArgs e)
        {
            foreach (FGarita.DocumentosEntidad d in this.ListaDocs)
            {
                // Rows.Add(1) appends one row and returns its index, which is used to fetch the
                // new row.
                DataGridViewRow nFila = _DGVDocsContratas.Rows[_DGVDocsContratas.Rows.Add(1)];
                Bitmap imagenError;
                // Only Error == 1 shows the error icon; any other value, including 0, shows the ok
                // icon.
                if (d.Error == 1)
                {
                    imagenError = PGNucleo.Properties.Resources.Error;
                }
                else
                {
                    imagenError = PGNucleo.Properties.Resources.okMini;
                }
                nFila.Cells[Col_Estado_Cont.Name].Value = PGUtilidades.GenerarBitmapDeImagen(imagenError, new Size(20, 20));

                nFila.Cells[Col_Nombre_Cont.Name].Value = d.NombreEntidad;
                nFila.Cells[Col_Documento_Cont.Name].Value = d.NombreDoc;
                nFila.Cells[Col_Situacion_Cont.Name].Value = d.SituacionDocumento;
            }
        }
    }
}
