using System;

namespace Modulo_GestionVisitas.ControlesVisitas
{
    /// <summary>Fecha de fin elegida en una fila de visitante, con el perfil temporal al que afecta (0 si ninguno)</summary>
    public class NuevaFechaVisita
    {
        public int idPerfil;
        public DateTime fechaHora;
    }
}
