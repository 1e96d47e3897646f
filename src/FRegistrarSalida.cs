/*
 * Lists the resources held by each person of a visit so the user can check the ones being
 * returned, either with the mark-all button or by reading a card's RFID code. The Shown handler
 * builds the list, fills the checked list box in the same order, starts the reader and subscribes
 * to its code event. Each code read checks its matching entry. The caller reads Fecha and
 * RecursosDevueltos afterwards, and FormClosed calls FinalizarLectura with a handler for the same
 * method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Modulo_GestionRecursos;
using PAComun;
using LeerCodigoRFIDTarjeta = Modulo_GestionRecursos.Modulo_GestionRecursos.LeerCodigoRFIDTarjeta;

namespace Modulo_GestionVisitas
{
    public partial class FRegistrarSalida : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        /// <summary>
        /// Clase que almacena los datos de un objeto a devolver
        /// </summary>
        private class RecursoDevuelto
        {
            public String Nombre { get; set; }
            public String Codigo { get; set; }
            /// <summary>
            /// Kept so RecursosDevueltos can return the resource entity itself.
            /// </summary>
            public BD.REC_Recurso BDRecurso { get; set; }
            public override string ToString()
            {
                return Nombre;
            }
        }

        private List<RecursoDevuelto> _RecursosDevueltos;
        private BD.VIS_Visita _BDVisita;
        /// <summary>Fecha de la salida</summary>
        public DateTime Fecha
        {
            get { return _DTFecha.Value; }
        }
        /// <summary>Recursos que han sido devueltos</summary>
        public IEnumerable<BD.REC_Recurso> RecursosDevueltos
        {
            // Deferred LINQ: the check state is read when the caller enumerates the result, not
            // when the property is read, and results come in list order.
            get { return _RecursosDevueltos.Where(rd => _LBRecursos.CheckedItems.Contains(rd)).Select(rd => rd.BDRecurso); }
        }
        /// <summary>Visita</summary>
        public BD.VIS_Visita BDVisita
        {
            get { return _BDVisita; }
            set { _BDVisita = value; }
        }

        public FRegistrarSalida(BD.VIS_Visita bdVisita)
        {
            InitializeComponent();
            _BDVisita = bdVisita;
        }

        private void FRegistrarSalida_Shown(object sender, EventArgs e)
        {
            _DTFecha.Value = DateTime.Now;
            _RecursosDevueltos = new List<RecursoDevuelto>();
            foreach (var BDPersona in _BDVisita.VIS_VisitaPersonas.Select(v => v.PAC_Persona))
            {
                foreach (var BDRecurso in BDPersona.REC_Recursos)
                {
                    var RD = new RecursoDevuelto();
                    // Shown text has the form "person - resource type - resource name".
                    RD.Nombre = BDPersona.NombreCompleto + " - " + BDRecurso.REC_TipoRecurso.Nombre + " - " + BDRecurso.Nombre;
                    RD.BDRecurso = BDRecurso;
                    // Only card resources get a Codigo; the others keep it null, so an RFID read
                    // can only match a card.
                    if (BDRecurso.IDTipoRecurso == (int)TipoRecurso.Tarjeta)
                    {
                        var dispositivoRFID = BDRecurso.LeerConfiguracion() as PAComun.ConfiguracionRecursosXML.Dispositivo_RFID;
                        RD.Codigo = dispositivoRFID.CodigoRFID;
                    }
                    _RecursosDevueltos.Add(RD);
                }
            }

            foreach (var RD in _RecursosDevueltos)
            {
                _LBRecursos.Items.Add(RD);
            }

            LeerCodigoRFIDTarjeta.IniciarLectura();
            LeerCodigoRFIDTarjeta.GetCodigoRFID += new LeerCodigoRFIDTarjeta.Delegate_OnGetCodigoRFID(LeerCodigoRFIDTarjeta_GetCodigoRFID);
        }

        private void LeerCodigoRFIDTarjeta_GetCodigoRFID(string codigoRFID)
        {
            // Reader events may arrive off the UI thread, so the call is re-sent through Invoke
            // before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<String>(LeerCodigoRFIDTarjeta_GetCodigoRFID), codigoRFID);
                return;
            }
            // If two entries share a code, only the first is matched.
            var RD = _RecursosDevueltos.FirstOrDefault(r => r.Codigo == codigoRFID);
            if (RD == null)
            {
                // Pitar(false) answers a code that matches no listed resource; Pitar(true) below
                // answers a match.
                LeerCodigoRFIDTarjeta.Pitar(false);
                return;
            }

            LeerCodigoRFIDTarjeta.Pitar(true);
            // The index in _RecursosDevueltos equals the list box index because the items were
            // added in the same order and none are removed.
            _LBRecursos.SetItemChecked(_RecursosDevueltos.IndexOf(RD), true);
        }

        private void _BMarcarTodo_Click(object sender, EventArgs e)
        {
            for (var v = 0; v < _LBRecursos.Items.Count; v++)
            {
                _LBRecursos.SetItemChecked(v, true);
            }
        }

        private void FRegistrarSalida_FormClosed(object sender, FormClosedEventArgs e)
        {
            LeerCodigoRFIDTarjeta.FinalizarLectura(new LeerCodigoRFIDTarjeta.Delegate_OnGetCodigoRFID(LeerCodigoRFIDTarjeta_GetCodigoRFID));
        }
    }
}
