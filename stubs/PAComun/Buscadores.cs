// Stand-in for the common library (PAComun): the search configurations (SQL over the data model's tables) of visits, vehicles, persons, resources and the gate reports.
using System.Collections.Generic;
using PGNucleo.Clases.Areas.PGBuscador;
using PGNucleo.Clases.Areas.PGConfigInforme;

namespace PAComun
{
    /// <summary>
    /// Search configurations. Every member hands out a new configuration, so a caller's changes do
    /// not reach the next one. Each query returns the row's entity ID first (column "ID"); the
    /// columns a filter field works on keep plain (unquoted) names.
    /// </summary>
    public static class Buscadores
    {
        /// <summary>Full name of the person under the alias given (null when there is none).</summary>
        private static string NombreDe(string alias) =>
            $"nullif(trim(concat_ws(' ', {alias}.Nombre, {alias}.Apellido1, {alias}.Apellido2)), '')";

        /// <summary>Visits: code, dates, company, contact, visitors, vehicle. Filter: FechaInicio.</summary>
        public static PGConfigBuscadorSQL BuscadorVisitas => new PGConfigBuscadorSQL
        {
            Titulo = "Visitas",
            Descripcion = "Visitas registradas en el centro",
            VistaSQL = $@"
                SELECT vi.ID AS ""ID"", vi.Codigo AS ""Código"", vi.FechaInicio AS FechaInicio, vi.FechaFin AS ""Fecha de salida"",
                       vi.Empresa AS ""Empresa"", {NombreDe("c")} AS ""Persona de contacto"",
                       (SELECT string_agg({NombreDe("p")}, ', ' ORDER BY vp.ID)
                          FROM VIS_VisitaPersona vp JOIN PAC_Persona p ON p.ID = vp.IDPersona
                         WHERE vp.IDVisita = vi.ID) AS ""Visitantes"",
                       ve.Matricula AS ""Vehículo"", vi.Observaciones AS ""Observaciones""
                FROM VIS_Visita vi
                LEFT JOIN PAC_Persona c ON c.ID = vi.IDPersonaContacto
                LEFT JOIN VIS_Vehiculo ve ON ve.ID = vi.IDVehiculo
                ORDER BY vi.FechaInicio DESC",
            CamposBusqueda = new List<PGCampoBusqueda>
            {
                new PGCampoBusqueda { Campo = "FechaInicio", Titulo = "Fecha de entrada", Tipo = PGTipoCampoBusqueda.RangoFecha }
            }
        };

        /// <summary>Vehicles: plate, model, colour, driver.</summary>
        public static PGConfigBuscadorSQL BuscadorVehiculos => new PGConfigBuscadorSQL
        {
            Titulo = "Vehículos",
            Descripcion = "Vehículos registrados y su conductor",
            VistaSQL = $@"
                SELECT ve.ID AS ""ID"", ve.Matricula AS ""Matrícula"", ve.Modelo AS ""Modelo"", ve.Color AS ""Color"",
                       {NombreDe("p")} AS ""Conductor"", ve.Observaciones AS ""Observaciones""
                FROM VIS_Vehiculo ve
                LEFT JOIN PAC_Persona p ON p.ID = ve.IDPersonaConductor
                ORDER BY ve.Matricula",
        };

        /// <summary>
        /// Drivers each vehicle has had (the vehicle under the alias V; no WHERE, callers append one).
        /// The ID is the vehicle's. Filter: Fecha.
        /// </summary>
        public static PGConfigBuscadorSQL HistoricoConductorVehiculos => new PGConfigBuscadorSQL
        {
            Titulo = "Histórico de conductores",
            Descripcion = "Personas que han conducido cada vehículo y desde cuándo",
            VistaSQL = $@"
                SELECT V.ID AS ""ID"", V.Matricula AS ""Matrícula"", V.Modelo AS ""Modelo"", h.Fecha AS Fecha,
                       coalesce({NombreDe("p")}, '(sin conductor)') AS ""Conductor"", p.Documento AS ""Documento""
                FROM VIS_HistoricoConductor h
                JOIN VIS_Vehiculo V ON V.ID = h.IDVehiculo
                LEFT JOIN PAC_Persona p ON p.ID = h.IDPersona",
            CamposBusqueda = new List<PGCampoBusqueda>
            {
                new PGCampoBusqueda { Campo = "Fecha", Titulo = "Fecha de asignación", Tipo = PGTipoCampoBusqueda.RangoFecha }
            }
        };

        /// <summary>
        /// Visitors of open visits and contractor employees whose last reading (on a reader) was not
        /// on a reader leading out (to zone -2). The ID is the person's.
        /// </summary>
        public static PGConfigBuscadorSQL VIS_VisitasContratasDentro()
        {
            return new PGConfigBuscadorSQL
            {
                Titulo = Properties.Resources.InformeVisitasContratasDentro,
                Descripcion = Properties.Resources.InformeVisitasContratasDentro_Desc,
                VistaSQL = $@"
                    SELECT p.ID AS ""ID"",
                           CASE WHEN em.ID IS NOT NULL THEN 'Contrata' ELSE 'Visita' END AS ""Tipo"",
                           {NombreDe("p")} AS ""Nombre"", p.Documento AS ""Documento"",
                           coalesce(emp.Nombre, vis.Empresa) AS ""Empresa"",
                           u.Fecha AS ""Entrada"", r.Nombre AS ""Lector"", u.Codigo AS ""Tarjeta""
                    FROM (SELECT a.IDPersona, a.IDRecurso, a.Fecha, a.Codigo,
                                 ROW_NUMBER() OVER (PARTITION BY a.IDPersona ORDER BY a.Fecha DESC, a.ID DESC) AS rn
                            FROM ACC_Acceso a
                           WHERE a.IDPersona IS NOT NULL AND a.IDRecurso IS NOT NULL) u
                    JOIN PAC_Persona p ON p.ID = u.IDPersona
                    JOIN REC_Recurso r ON r.ID = u.IDRecurso
                    LEFT JOIN CTT_Empleado em ON em.IDPersona = p.ID
                    LEFT JOIN CTT_Empresa emp ON emp.ID = em.IDEmpresa
                    LEFT JOIN LATERAL (
                        SELECT vi.Empresa FROM VIS_VisitaPersona vp JOIN VIS_Visita vi ON vi.ID = vp.IDVisita
                         WHERE vp.IDPersona = p.ID AND vi.FechaFin IS NULL AND NOT vp.VisitaFinalizada
                         ORDER BY vi.FechaInicio DESC LIMIT 1) vis ON true
                    WHERE u.rn = 1
                      AND NOT EXISTS (SELECT 1 FROM ACC_Lector_ZonasAcceso lz WHERE lz.IDRecurso = u.IDRecurso AND lz.IDZonaDestino = -2)
                      AND (em.ID IS NOT NULL OR EXISTS (
                          SELECT 1 FROM VIS_VisitaPersona vp JOIN VIS_Visita vi ON vi.ID = vp.IDVisita
                           WHERE vp.IDPersona = p.ID AND vi.FechaFin IS NULL AND NOT vp.VisitaFinalizada))
                    ORDER BY u.Fecha"
            };
        }

        /// <summary>
        /// Every access of visitors and contractor employees, with its kind of movement (by the
        /// reader's zones) and the company of the visit nearest in time. The ID is the access's. Filter: Fecha.
        /// </summary>
        public static PGConfigBuscadorSQL VIS_VisitasContratasEntradaSalida()
        {
            return new PGConfigBuscadorSQL
            {
                Titulo = "Entradas y salidas de visitas y contratas",
                Descripcion = "Entradas y salidas registradas de las visitas y los empleados de contratas",
                VistaSQL = $@"
                    SELECT a.ID AS ""ID"", a.Fecha AS Fecha,
                           CASE WHEN a.IDRecurso IS NULL THEN 'Manual'
                                WHEN EXISTS (SELECT 1 FROM ACC_Lector_ZonasAcceso lz WHERE lz.IDRecurso = a.IDRecurso AND lz.IDZonaOrigen = -2) THEN 'Entrada'
                                WHEN EXISTS (SELECT 1 FROM ACC_Lector_ZonasAcceso lz WHERE lz.IDRecurso = a.IDRecurso AND lz.IDZonaDestino = -2) THEN 'Salida'
                                ELSE 'Paso interior' END AS ""Movimiento"",
                           CASE WHEN em.ID IS NOT NULL THEN 'Contrata' ELSE 'Visita' END AS ""Tipo"",
                           {NombreDe("p")} AS ""Nombre"", p.Documento AS ""Documento"",
                           coalesce(emp.Nombre, vis.Empresa) AS ""Empresa"",
                           r.Nombre AS ""Lector"", a.Codigo AS ""Tarjeta"", a.Permitido AS ""Permitido""
                    FROM ACC_Acceso a
                    JOIN PAC_Persona p ON p.ID = a.IDPersona
                    LEFT JOIN REC_Recurso r ON r.ID = a.IDRecurso
                    LEFT JOIN CTT_Empleado em ON em.IDPersona = p.ID
                    LEFT JOIN CTT_Empresa emp ON emp.ID = em.IDEmpresa
                    LEFT JOIN LATERAL (
                        SELECT vi.Empresa FROM VIS_VisitaPersona vp JOIN VIS_Visita vi ON vi.ID = vp.IDVisita
                         WHERE vp.IDPersona = p.ID
                         ORDER BY abs(extract(epoch FROM vi.FechaInicio - a.Fecha)) LIMIT 1) vis ON true
                    WHERE em.ID IS NOT NULL OR EXISTS (SELECT 1 FROM VIS_VisitaPersona vp WHERE vp.IDPersona = p.ID)
                    ORDER BY a.Fecha DESC",
                CamposBusqueda = new List<PGCampoBusqueda>
                {
                    new PGCampoBusqueda { Campo = "Fecha", Titulo = "Fecha", Tipo = PGTipoCampoBusqueda.RangoFecha }
                }
            };
        }

        /// <summary>
        /// Persons of the kinds asked for: workers, client contacts, visitors (on some visit),
        /// contractor employees.
        /// </summary>
        public static PGConfigBuscadorSQL DePersonas(bool trabajadores, bool contactos, bool visitantes, bool empleadosContratas)
        {
            return new PGConfigBuscadorSQL
            {
                Titulo = "Personas",
                Descripcion = "Seleccione una persona",
                VistaSQL = $@"
                    SELECT p.ID AS ""ID"", {NombreDe("p")} AS ""Nombre"", p.Documento AS ""Documento"",
                           concat_ws(', ',
                               CASE WHEN t.IDPersona IS NOT NULL THEN 'Trabajador' END,
                               CASE WHEN co.IDPersona IS NOT NULL THEN 'Contacto' END,
                               CASE WHEN EXISTS (SELECT 1 FROM VIS_VisitaPersona vp WHERE vp.IDPersona = p.ID) THEN 'Visitante' END,
                               CASE WHEN em.ID IS NOT NULL THEN 'Empleado de contrata' END) AS ""Tipo"",
                           coalesce(emp.Nombre, {NombreDe("cl")}) AS ""Empresa""
                    FROM PAC_Persona p
                    LEFT JOIN TRA_Trabajador t ON t.IDPersona = p.ID
                    LEFT JOIN CLI_Contacto co ON co.IDPersona = p.ID
                    LEFT JOIN PAC_Persona cl ON cl.ID = co.IDCliente
                    LEFT JOIN CTT_Empleado em ON em.IDPersona = p.ID
                    LEFT JOIN CTT_Empresa emp ON emp.ID = em.IDEmpresa
                    WHERE (@trabajadores AND t.IDPersona IS NOT NULL)
                       OR (@contactos AND co.IDPersona IS NOT NULL)
                       OR (@visitantes AND EXISTS (SELECT 1 FROM VIS_VisitaPersona vp WHERE vp.IDPersona = p.ID))
                       OR (@empleadosContratas AND em.ID IS NOT NULL)
                    ORDER BY 2",
                Parametros = new Dictionary<string, object>
                {
                    ["trabajadores"] = trabajadores,
                    ["contactos"] = contactos,
                    ["visitantes"] = visitantes,
                    ["empleadosContratas"] = empleadosContratas
                }
            };
        }

        /// <summary>Resources of one type (e.g. -3 UCR, -31 TAG) and who holds each.</summary>
        public static PGConfigBuscadorSQL DeRecursos(int idTipoRecurso)
        {
            return new PGConfigBuscadorSQL
            {
                Titulo = "Recursos",
                Descripcion = "Seleccione un recurso",
                VistaSQL = $@"
                    SELECT r.ID AS ""ID"", r.Nombre AS ""Nombre"", r.Codigo AS ""Código"", r.Descripcion AS ""Descripción"",
                           coalesce({NombreDe("p")}, ve.Matricula) AS ""Asignado a""
                    FROM REC_Recurso r
                    LEFT JOIN PAC_Persona p ON p.ID = r.IDPersona
                    LEFT JOIN VIS_Vehiculo ve ON ve.ID = r.IDVehiculo
                    WHERE r.IDTipoRecurso = @idTipoRecurso
                    ORDER BY r.Nombre",
                Parametros = new Dictionary<string, object> { ["idTipoRecurso"] = idTipoRecurso }
            };
        }

        /// <summary>Contacts of the clients: persons with a CLI_Contacto row, their client company and web user.</summary>
        public static PGConfigBuscadorSQL BuscadorContactos => new PGConfigBuscadorSQL
        {
            Titulo = "Contactos",
            Descripcion = "Personas de contacto de los clientes",
            VistaSQL = $@"
                SELECT p.ID AS ""ID"", {NombreDe("p")} AS ""Nombre"", p.Documento AS ""Documento"",
                       {NombreDe("cl")} AS ""Empresa"", u.Nombre AS ""Usuario web""
                FROM CLI_Contacto co
                JOIN PAC_Persona p ON p.ID = co.IDPersona
                LEFT JOIN PAC_Persona cl ON cl.ID = co.IDCliente
                LEFT JOIN PGT_Usuario u ON u.ID = co.IDUsuario
                ORDER BY 2"
        };
    }
}
