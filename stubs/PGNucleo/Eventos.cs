// Stand-in for the host framework (PGNucleo): events, event receivers and the in-process event server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PGNucleo
{
    /// <summary>An event sent through the host's event server.</summary>
    public class PGEvento
    {
        public PGEvento()
        {
            FechaCreacion = DateTime.Now;
        }

        /// <summary>When the event was created.</summary>
        public DateTime FechaCreacion { get; set; }
    }

    /// <summary>Raised by the host every second.</summary>
    public class PGEvento_Timer1s : PGEvento
    {
    }

    /// <summary>Raised by the host every minute.</summary>
    public class PGEvento_Timer1m : PGEvento
    {
    }

    /// <summary>A window that receives events of the types it lists.</summary>
    public interface PGIReceptorEventos
    {
        List<Type> ClasesEventoRecepcion { get; }
        bool RequiereConexionConServidor { get; }
        void ProcesarEvento(PGEvento evento);
    }

    /// <summary>
    /// Stand-in for the event server: it runs in this process and hands each event, at once and in
    /// order, to every open receiver whose ClasesEventoRecepcion lists the event's type, the sender
    /// included. Windows register themselves while their handle exists (see PGVentana).
    /// </summary>
    public static class PGServidorEventos
    {
        private static readonly List<PGIReceptorEventos> _Receptores = new List<PGIReceptorEventos>();

        internal static void Registrar(PGIReceptorEventos receptor)
        {
            if (!_Receptores.Contains(receptor))
                _Receptores.Add(receptor);
        }

        internal static void Quitar(PGIReceptorEventos receptor)
        {
            _Receptores.Remove(receptor);
        }

        public static void Enviar(PGEvento evento)
        {
            foreach (PGIReceptorEventos receptor in _Receptores.ToList())
            {
                if (!_Receptores.Contains(receptor) || !Escucha(receptor, evento))
                    continue;
                // An entity window with no record open has nothing to apply an event to.
                if (receptor is PGVentanaEntidad ventanaEntidad && ventanaEntidad.Entidad == null)
                    continue;
                try
                {
                    if (receptor is Control control && control.InvokeRequired)
                        control.Invoke(new Action<PGEvento>(receptor.ProcesarEvento), evento);
                    else
                        receptor.ProcesarEvento(evento);
                }
                catch (Exception excepcion)
                {
                    PGLog.LogError("Entrega de " + evento.GetType().Name + " a " + receptor.GetType().Name, excepcion);
                }
            }
        }

        private static bool Escucha(PGIReceptorEventos receptor, PGEvento evento)
        {
            List<Type> tipos = receptor.ClasesEventoRecepcion;
            return tipos != null && tipos.Any(t => t.IsInstanceOfType(evento));
        }
    }
}
