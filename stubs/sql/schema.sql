-- Stand-in for the product's database (data model BD), on PostgreSQL: the tables, views and
-- the table function the visits module uses. Names are unquoted, so they are case-insensitive
-- as the module's SQL expects. Loaded by crear_bd.sh into an empty database.

-- Persons, images, calendars -------------------------------------------------------------

CREATE TABLE PAC_Imagen (
    ID      serial PRIMARY KEY,
    Nombre  text,
    Imagen  bytea
);

CREATE TABLE PAC_Calendario (
    ID      serial PRIMARY KEY,
    Nombre  text NOT NULL
);

CREATE TABLE PAC_TipoDocumento (
    ID      int PRIMARY KEY,
    Nombre  text NOT NULL
);

CREATE TABLE PAC_Persona (
    ID               serial PRIMARY KEY,
    Nombre           text,
    Apellido1        text,
    Apellido2        text,
    Documento        text,
    IDTipoDocumento  int NOT NULL DEFAULT -1 REFERENCES PAC_TipoDocumento (ID),
    IDImagen         int REFERENCES PAC_Imagen (ID)
);

-- Program: users, modules, workers, clients and contacts ---------------------------------

CREATE TABLE PGT_Usuario (
    ID        serial PRIMARY KEY,
    Nombre    text NOT NULL,
    Password  text
);

CREATE TABLE PGT_Modulo (
    ID             int PRIMARY KEY,
    Nombre         text NOT NULL,
    Configuracion  text               -- the module's settings, as XML
);

CREATE TABLE TRA_Trabajador (
    IDPersona  int PRIMARY KEY REFERENCES PAC_Persona (ID),
    IDUsuario  int REFERENCES PGT_Usuario (ID)
);

CREATE TABLE CLI_Cliente (
    IDPersona  int PRIMARY KEY REFERENCES PAC_Persona (ID)
);

CREATE TABLE CLI_Contacto (
    IDPersona  int PRIMARY KEY REFERENCES PAC_Persona (ID),
    IDCliente  int REFERENCES CLI_Cliente (IDPersona),
    IDUsuario  int REFERENCES PGT_Usuario (ID)
);

-- Zones of the site --------------------------------------------------------------------------

CREATE TABLE PLA_TipoPlaza (
    ID      serial PRIMARY KEY,
    Nombre  text NOT NULL
);

CREATE TABLE PLA_TipoZona (
    ID           serial PRIMARY KEY,
    Nombre       text NOT NULL,
    IDImagen     int REFERENCES PAC_Imagen (ID),
    IDTipoPlaza  int REFERENCES PLA_TipoPlaza (ID)
);

CREATE TABLE PLA_Zona (
    ID           serial PRIMARY KEY,
    IDPadre      int REFERENCES PLA_Zona (ID),
    Nombre       text NOT NULL,
    Descripcion  text,
    Posicion     int NOT NULL DEFAULT 0,
    EsPlano      boolean NOT NULL DEFAULT false,
    IDTipoZona   int NOT NULL REFERENCES PLA_TipoZona (ID),
    IDImagen     int REFERENCES PAC_Imagen (ID)
);

CREATE TABLE PLA_Plaza (
    IDZona       int PRIMARY KEY REFERENCES PLA_Zona (ID),
    Nombre       text,
    Descripcion  text,
    IDTipoPlaza  int REFERENCES PLA_TipoPlaza (ID)
);

-- Vehicles --------------------------------------------------------------------------------

CREATE TABLE VIS_Vehiculo (
    ID                  serial PRIMARY KEY,
    Matricula           text,
    Modelo              text,
    Color               text,
    Observaciones       text,
    IDPersonaConductor  int REFERENCES PAC_Persona (ID)
);

CREATE TABLE VIS_HistoricoConductor (
    ID          serial PRIMARY KEY,
    IDVehiculo  int NOT NULL REFERENCES VIS_Vehiculo (ID) ON DELETE CASCADE,
    IDPersona   int REFERENCES PAC_Persona (ID),     -- null: the driver was removed
    Fecha       timestamp NOT NULL
);

-- Resources (cards, UCR, TAG, readers...) ---------------------------------------------------

CREATE TABLE REC_TipoRecurso (
    ID        int PRIMARY KEY,
    Nombre    text NOT NULL,
    IDImagen  int REFERENCES PAC_Imagen (ID)
);

CREATE TABLE REC_Recurso (
    ID              serial PRIMARY KEY,
    Nombre          text,
    Descripcion     text,
    Codigo          text,              -- code a card or TAG gives when read
    NSerie          text,              -- serial number of a reader
    Configuracion   text,              -- the resource's settings, as XML
    IDTipoRecurso   int NOT NULL REFERENCES REC_TipoRecurso (ID),
    IDPersona       int REFERENCES PAC_Persona (ID),
    IDVehiculo      int REFERENCES VIS_Vehiculo (ID) ON DELETE SET NULL,   -- a deleted vehicle frees its UCR/TAG
    IDZona          int REFERENCES PLA_Zona (ID),
    IDRecursoPadre  int REFERENCES REC_Recurso (ID)
);

CREATE TABLE REC_HistoricoAsignacionRecurso (
    ID          serial PRIMARY KEY,
    IDRecurso   int NOT NULL REFERENCES REC_Recurso (ID),
    IDPersona   int REFERENCES PAC_Persona (ID),
    IDVehiculo  int REFERENCES VIS_Vehiculo (ID) ON DELETE CASCADE,
    Fecha       timestamp NOT NULL,            -- given
    FechaFin    timestamp                      -- taken back
);

-- Access control ---------------------------------------------------------------------------

CREATE TABLE ACC_TipoRecursoLector (
    IDTipoRecurso  int PRIMARY KEY REFERENCES REC_TipoRecurso (ID)
);

CREATE TABLE ACC_Lector_ZonasAcceso (
    ID             serial PRIMARY KEY,
    IDRecurso      int NOT NULL REFERENCES REC_Recurso (ID),
    IDZonaOrigen   int REFERENCES PLA_Zona (ID),
    IDZonaDestino  int REFERENCES PLA_Zona (ID)
);

CREATE TABLE ACC_Perfil (
    ID                       serial PRIMARY KEY,
    Nombre                   text NOT NULL,
    Descripcion              text,
    Temporal                 boolean,
    AsignableATrabajadores   boolean NOT NULL DEFAULT false,
    AsignableAClientes       boolean NOT NULL DEFAULT false,
    AsignableAContactos      boolean NOT NULL DEFAULT false,
    AsignableAContrata       boolean NOT NULL DEFAULT false,
    AccesoAZonaPropia        boolean NOT NULL DEFAULT false,
    AccesoAZonasMisClientes  boolean NOT NULL DEFAULT false,
    IDCreadorPerfil          int REFERENCES PAC_Persona (ID),
    IDCalendario             int REFERENCES PAC_Calendario (ID)
);

CREATE TABLE ACC_Perfil_Recurso (
    ID         serial PRIMARY KEY,
    IDPerfil   int NOT NULL REFERENCES ACC_Perfil (ID),
    IDRecurso  int NOT NULL REFERENCES REC_Recurso (ID)
);

CREATE TABLE ACC_Persona (
    IDPersona    int PRIMARY KEY REFERENCES PAC_Persona (ID),
    IDPerfil     int REFERENCES ACC_Perfil (ID),
    FechaInicio  timestamp,
    FechaFin     timestamp
);

CREATE TABLE ACC_HistoricoPerfilPersona (
    ID               serial PRIMARY KEY,
    IDPersona        int NOT NULL REFERENCES PAC_Persona (ID),
    IDPerfil         int REFERENCES ACC_Perfil (ID),
    FechaAsignacion  timestamp NOT NULL,
    FechaInicio      timestamp,
    FechaFin         timestamp
);

CREATE TABLE ACC_TipoEstado (
    ID      int PRIMARY KEY,
    Nombre  text NOT NULL
);

CREATE TABLE ACC_TipoIdentificacion (
    ID      int PRIMARY KEY,
    Nombre  text NOT NULL
);

CREATE TABLE ACC_Acceso (
    ID                    serial PRIMARY KEY,
    IDPersona             int REFERENCES PAC_Persona (ID),
    IDRecurso             int REFERENCES REC_Recurso (ID),   -- the reader; null for a manual entry
    Fecha                 timestamp NOT NULL,
    Permitido             boolean NOT NULL,
    Codigo                text,                              -- card code read
    IDTipoEstado          int NOT NULL REFERENCES ACC_TipoEstado (ID),
    IDTipoIdentificacion  int NOT NULL REFERENCES ACC_TipoIdentificacion (ID)
);

CREATE TABLE ZK_ProfaceX_Persona (
    IDPersona        int PRIMARY KEY REFERENCES PAC_Persona (ID),
    EsAdministrador  boolean NOT NULL DEFAULT false,
    UsaCara          boolean NOT NULL DEFAULT true,
    UsaPalma         boolean NOT NULL DEFAULT true,
    UsaPassword      boolean NOT NULL DEFAULT true
);

-- Visits and gate posts ----------------------------------------------------------------------

CREATE TABLE VIS_PuestoEntrada (
    ID      serial PRIMARY KEY,
    Nombre  text,
    MAC     text
);

CREATE TABLE VIS_PuestoEntrada_Lector (
    ID               serial PRIMARY KEY,
    IDPuestoEntrada  int NOT NULL REFERENCES VIS_PuestoEntrada (ID),
    IDLector         int NOT NULL REFERENCES REC_Recurso (ID)
);

CREATE TABLE VIS_Comentario (
    IDPersona   int PRIMARY KEY REFERENCES PAC_Persona (ID),
    Comentario  text
);

CREATE TABLE VIS_Visita (
    ID                    serial PRIMARY KEY,
    Codigo                text,               -- set from the ID on insert (trigger below)
    FechaInicio           timestamp NOT NULL,
    FechaFin              timestamp,
    Empresa               text,
    Observaciones         text,
    IDPersonaContacto     int REFERENCES PAC_Persona (ID),
    IDPersonalSupervisor  int REFERENCES PAC_Persona (ID),
    IDVehiculo            int REFERENCES VIS_Vehiculo (ID) ON DELETE SET NULL   -- the visit outlives a deleted vehicle
);

CREATE FUNCTION VIS_Visita_Codigo() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    IF NEW.Codigo IS NULL THEN
        NEW.Codigo := 'V' || lpad(NEW.ID::text, 6, '0');
    END IF;
    RETURN NEW;
END $$;

CREATE TRIGGER VIS_Visita_Codigo BEFORE INSERT ON VIS_Visita
    FOR EACH ROW EXECUTE FUNCTION VIS_Visita_Codigo();

CREATE TABLE VIS_VisitaPersona (
    ID                        serial PRIMARY KEY,
    IDVisita                  int NOT NULL REFERENCES VIS_Visita (ID),
    IDPersona                 int NOT NULL REFERENCES PAC_Persona (ID),
    IDPerfil                  int REFERENCES ACC_Perfil (ID),
    IDHistoricoPerfilPersona  int REFERENCES ACC_HistoricoPerfilPersona (ID),
    VisitaFinalizada          boolean NOT NULL DEFAULT false,
    IDGarita                  int,               -- gate post where the card was given
    EliminarPerfil            int NOT NULL DEFAULT -1
);

-- Contractors ----------------------------------------------------------------------------------

CREATE TABLE CTT_TipoEntidad (
    ID      int PRIMARY KEY,                     -- 1 company, 2 vehicle, 3 employee
    Nombre  text NOT NULL
);

CREATE TABLE CTT_Entidad (
    ID    serial PRIMARY KEY,
    Tipo  int NOT NULL REFERENCES CTT_TipoEntidad (ID)
);

CREATE TABLE CTT_Empresa (
    ID         serial PRIMARY KEY,
    IDEntidad  int NOT NULL REFERENCES CTT_Entidad (ID),
    Nombre     text NOT NULL,
    CIF        text
);

CREATE TABLE CTT_Empleado (
    ID         serial PRIMARY KEY,
    IDEntidad  int NOT NULL REFERENCES CTT_Entidad (ID),
    IDPersona  int NOT NULL UNIQUE REFERENCES PAC_Persona (ID),
    IDEmpresa  int REFERENCES CTT_Empresa (ID)
);

CREATE TABLE CTT_Vehiculo (
    ID          serial PRIMARY KEY,
    IDEntidad   int NOT NULL REFERENCES CTT_Entidad (ID),
    IDVehiculo  int NOT NULL REFERENCES VIS_Vehiculo (ID),
    IDEmpresa   int NOT NULL REFERENCES CTT_Empresa (ID)
);

-- Document types each kind of entity must present, document states, and the documents.
CREATE TABLE CTT_TipoDocumento (
    ID           serial PRIMARY KEY,
    Nombre       text NOT NULL,
    Tipo         int NOT NULL REFERENCES CTT_TipoEntidad (ID),
    Obligatorio  boolean NOT NULL DEFAULT true
);

CREATE TABLE CTT_Estado (
    ID      int PRIMARY KEY,
    Nombre  text NOT NULL,
    Valido  boolean NOT NULL                     -- a document in this state allows entry
);

CREATE TABLE CTT_Documento (
    ID               serial PRIMARY KEY,
    IDEntidad        int NOT NULL REFERENCES CTT_Entidad (ID),
    IDTipoDocumento  int NOT NULL REFERENCES CTT_TipoDocumento (ID),
    IDEstado         int NOT NULL REFERENCES CTT_Estado (ID),
    FechaEntrega     timestamp NOT NULL,
    FechaCaducidad   timestamp
);

-- Works (obras) and the entities allowed on each, with dates.
CREATE TABLE CTT_Obra (
    ID           serial PRIMARY KEY,
    Nombre       text NOT NULL,
    FechaInicio  timestamp NOT NULL,
    FechaFin     timestamp
);

CREATE TABLE CTT_EntidadObra (
    ID           serial PRIMARY KEY,
    IDEntidad    int NOT NULL REFERENCES CTT_Entidad (ID),
    IDObra       int NOT NULL REFERENCES CTT_Obra (ID),
    FechaInicio  timestamp NOT NULL,
    FechaFin     timestamp
);

-- Views ------------------------------------------------------------------------------------

-- Name, document and company of each contractor employee and vehicle.
CREATE VIEW VCTT_DatosEntidad AS
    SELECT en.ID, en.Tipo,
           trim(concat_ws(' ', p.Nombre, p.Apellido1, p.Apellido2)) AS Nombre,
           p.Documento, em.IDEmpresa
    FROM CTT_Entidad en
    JOIN CTT_Empleado em ON em.IDEntidad = en.ID
    JOIN PAC_Persona p ON p.ID = em.IDPersona
    UNION ALL
    SELECT en.ID, en.Tipo,
           trim(concat_ws(' ', v.Matricula, v.Modelo)) AS Nombre,
           v.Matricula AS Documento, cv.IDEmpresa
    FROM CTT_Entidad en
    JOIN CTT_Vehiculo cv ON cv.IDEntidad = en.ID
    JOIN VIS_Vehiculo v ON v.ID = cv.IDVehiculo;

-- Works an entity may be on today.
CREATE VIEW VCTT_EntidadActivaObra AS
    SELECT eo.IDEntidad AS ID, o.ID AS IDObra, o.Nombre AS NombreObra
    FROM CTT_EntidadObra eo
    JOIN CTT_Obra o ON o.ID = eo.IDObra
    WHERE eo.FechaInicio <= now() AND (eo.FechaFin IS NULL OR eo.FechaFin >= now())
      AND o.FechaInicio <= now() AND (o.FechaFin IS NULL OR o.FechaFin >= now());

-- The code of each resource that has one.
CREATE VIEW VREC_CodigoRecurso AS
    SELECT r.ID AS IDRecurso, r.IDTipoRecurso, r.Codigo
    FROM REC_Recurso r
    WHERE r.Codigo IS NOT NULL AND r.Codigo <> '';

-- Cards (type -2) held by a person.
CREATE VIEW VREC_Persona_Tarjeta AS
    SELECT r.ID AS IDRecurso, r.IDPersona, r.Codigo
    FROM REC_Recurso r
    WHERE r.IDTipoRecurso = -2 AND r.IDPersona IS NOT NULL;

-- TAGs (type -31) and the person they stand for: their holder, or the driver of the vehicle holding them.
CREATE VIEW VREC_Persona_TAGVehiculo AS
    SELECT r.ID AS IDRecurso, coalesce(r.IDPersona, v.IDPersonaConductor) AS IDPersona, r.IDVehiculo, r.Codigo
    FROM REC_Recurso r
    LEFT JOIN VIS_Vehiculo v ON v.ID = r.IDVehiculo
    WHERE r.IDTipoRecurso = -31;

-- Table function -----------------------------------------------------------------------------

-- Each document type the entity must present, with its latest document and whether it fails.
-- Columns in this order (the module reads them by position): 0 IDEntidad, 1 IDTipoDocumento,
-- 2 IDTipoEntidad, 3 IDDocumento, 4 FechaCaducidad, 5 IDEstado, 6 Obligatorio, 7 Error.
-- A missing document has state 4 (not presented); an expired one state 2 (expired).
CREATE FUNCTION CTT_EntidadTiposDocActuales(p_IDEntidad int)
RETURNS TABLE (IDEntidad int, IDTipoDocumento int, IDTipoEntidad int, IDDocumento int,
               FechaCaducidad timestamp, IDEstado int, Obligatorio boolean, Error boolean)
LANGUAGE sql STABLE AS $$
    SELECT en.ID, t.ID, t.Tipo, d.ID, d.FechaCaducidad,
           CASE WHEN d.ID IS NULL THEN 4
                WHEN d.FechaCaducidad < now() THEN 2
                ELSE d.IDEstado END,
           t.Obligatorio,
           coalesce(t.Obligatorio AND (d.ID IS NULL OR d.FechaCaducidad < now() OR NOT es.Valido), false)
    FROM CTT_Entidad en
    JOIN CTT_TipoDocumento t ON t.Tipo = en.Tipo
    LEFT JOIN LATERAL (
        SELECT * FROM CTT_Documento x
        WHERE x.IDEntidad = en.ID AND x.IDTipoDocumento = t.ID
        ORDER BY x.FechaEntrega DESC, x.ID DESC
        LIMIT 1) d ON true
    LEFT JOIN CTT_Estado es ON es.ID = d.IDEstado
    WHERE en.ID = p_IDEntidad
$$;
