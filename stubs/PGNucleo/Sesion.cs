// Stand-in for the host framework (PGNucleo): the user session.
namespace PGNucleo.Clases.Areas.PGSesion
{
    /// <summary>The user's session (PGFContenedorCliente.Sesion).</summary>
    public class PGSesion
    {
        /// <summary>Logged-in user; -1 when there is none (this stand-in has no login).</summary>
        public int IDUsuario { get; set; } = -1;
    }
}
