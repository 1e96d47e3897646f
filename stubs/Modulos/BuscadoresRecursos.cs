// Stand-in for the resources module (Modulo_GestionRecursos): the search of a resource's assignment history.
using BD;
using PGNucleo.Clases.Areas.PGBuscador;

namespace Modulo_GestionRecursos
{
    public static class BuscadoresRecursos
    {
        /// <summary>
        /// Whom the resource (e.g. a card) has been given to, newest first: person, document,
        /// vehicle, when given and when taken back. The ID is the person's.
        /// </summary>
        public static PGConfigBuscadorSQL DarBuscadorAsignacionesPersona(REC_Recurso recurso)
        {
            return new PGConfigBuscadorSQL
            {
                Titulo = "Asignaciones de " + recurso.Nombre,
                Descripcion = "Personas y vehículos a los que se ha asignado " + recurso.Nombre,
                VistaSQL = @"
                    SELECT h.IDPersona AS ""ID"",
                           nullif(trim(concat_ws(' ', p.Nombre, p.Apellido1, p.Apellido2)), '') AS ""Persona"",
                           p.Documento AS ""Documento"", ve.Matricula AS ""Vehículo"",
                           h.Fecha AS ""Asignada"", h.FechaFin AS ""Devuelta""
                    FROM REC_HistoricoAsignacionRecurso h
                    LEFT JOIN PAC_Persona p ON p.ID = h.IDPersona
                    LEFT JOIN VIS_Vehiculo ve ON ve.ID = h.IDVehiculo
                    WHERE h.IDRecurso = @idRecurso
                    ORDER BY h.Fecha DESC, h.ID DESC",
                Parametros = { ["idRecurso"] = recurso.ID }
            };
        }
    }
}
