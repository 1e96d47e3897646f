// Stand-in for the contractors module (Modulo_Contratas): the dialog listing the works a contractor entity may be on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BD;
using Npgsql;

namespace Modulo_Contratas.Ventanas
{
    /// <summary>
    /// Lists the works of ListaObras (the entity's active works, as the caller read them) with the
    /// dates the entity is allowed on each, read through DC.
    /// </summary>
    public class FObrasContrata : Form
    {
        private readonly DataGridView _DGVObras;

        public FObrasContrata()
        {
            Text = "Obras";
            ClientSize = new Size(520, 240);
            _DGVObras = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window
            };
            _DGVObras.Columns.Add("Col_Obra", "Obra");
            _DGVObras.Columns.Add("Col_Desde", "Autorizada desde");
            _DGVObras.Columns.Add("Col_Hasta", "Autorizada hasta");
            Controls.Add(_DGVObras);
        }

        /// <summary>The works to list (VCTT_EntidadActivaObra rows of one entity).</summary>
        public List<VCTT_EntidadActivaObra> ListaObras { get; set; }

        /// <summary>Context the dates are read with.</summary>
        public BDDataContext DC { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _DGVObras.Rows.Clear();
            foreach (VCTT_EntidadActivaObra obra in ListaObras ?? new List<VCTT_EntidadActivaObra>())
            {
                object desde = null;
                object hasta = null;
                if (DC != null)
                {
                    DataTable fechas = DC.EjecutarSQL(
                        "SELECT FechaInicio, FechaFin FROM CTT_EntidadObra WHERE IDEntidad = @entidad AND IDObra = @obra ORDER BY FechaInicio DESC LIMIT 1",
                        new NpgsqlParameter("entidad", obra.ID), new NpgsqlParameter("obra", obra.IDObra));
                    if (fechas.Rows.Count > 0)
                    {
                        desde = fechas.Rows[0][0] == DBNull.Value ? null : fechas.Rows[0][0];
                        hasta = fechas.Rows[0][1] == DBNull.Value ? "Sin fecha de fin" : fechas.Rows[0][1];
                    }
                }
                _DGVObras.Rows.Add(obra.NombreObra, desde, hasta);
            }
        }
    }
}
