// Stand-in for the resources module (Modulo_GestionRecursos): the desktop RFID card reader, fed by the host's reader panel.
using System.Media;

namespace Modulo_GestionRecursos
{
    /// <summary>Holds the desktop card reader of the resources module.</summary>
    public static class Modulo_GestionRecursos
    {
        /// <summary>
        /// Desktop card reader. While reading is started, each code passed to <see cref="LeerCodigo"/>
        /// (by the host's reader panel) is raised through <see cref="GetCodigoRFID"/>.
        /// </summary>
        public static class LeerCodigoRFIDTarjeta
        {
            public delegate void Delegate_OnGetCodigoRFID(string codigoRFID);

            /// <summary>Raised with the code of each card read while reading is started.</summary>
            public static event Delegate_OnGetCodigoRFID GetCodigoRFID;

            private static bool _Leyendo;

            public static void IniciarLectura()
            {
                _Leyendo = true;
            }

            /// <summary>
            /// Unhooks the given handler; reading stops when no handler is left.
            /// </summary>
            public static void FinalizarLectura(Delegate_OnGetCodigoRFID manejador)
            {
                GetCodigoRFID -= manejador;
                if (GetCodigoRFID == null)
                {
                    _Leyendo = false;
                }
            }

            /// <summary>A card was read on the desktop reader.</summary>
            public static void LeerCodigo(string codigo)
            {
                if (!_Leyendo)
                {
                    return;
                }
                GetCodigoRFID?.Invoke(codigo);
            }

            /// <summary>Beeps: a short sound for a good read, another for a rejected one.</summary>
            public static void Pitar(bool correcto)
            {
                if (correcto)
                {
                    SystemSounds.Beep.Play();
                }
                else
                {
                    SystemSounds.Hand.Play();
                }
            }
        }
    }
}
