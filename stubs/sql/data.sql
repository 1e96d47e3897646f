-- Stand-in for the product's database (data model BD): the fixed rows the visits module relies
-- on, and a small sample site to try every job on. Loaded after schema.sql by crear_bd.sh.

-- Fixed rows ----------------------------------------------------------------------------------

INSERT INTO PAC_TipoDocumento (ID, Nombre) VALUES
    (-1, 'Sin especificar'), (1, 'DNI'), (2, 'NIE'), (3, 'Pasaporte');

INSERT INTO PAC_Calendario (ID, Nombre) VALUES (-2, 'Todos los días');

INSERT INTO PGT_Usuario (ID, Nombre, Password) VALUES (1, 'admin', 'admin');

-- Settings of the visits module (Configuracion_ModuloVisitas, as XML).
INSERT INTO PGT_Modulo (ID, Nombre, Configuracion) VALUES (14000, 'Gestión de visitas',
    '<Configuracion_ModuloVisitas>'
    '<DiasMostrarVisitasFinalizadas>1</DiasMostrarVisitasFinalizadas>'
    '<DiasAnterioresMostrarVisitasSinIniciar>1</DiasAnterioresMostrarVisitasSinIniciar>'
    '<DiasPosterioresMostrarVisitasSinIniciar>1</DiasPosterioresMostrarVisitasSinIniciar>'
    '<SoloVisitasHoy>true</SoloVisitasHoy>'
    '<AnadirLectoresInOut>true</AnadirLectoresInOut>'
    '</Configuracion_ModuloVisitas>');

-- Icons (16x16 PNG squares) for the readers and zones on the access selector's plan.
INSERT INTO PAC_Imagen (ID, Nombre, Imagen) VALUES
    (1, 'Lector', decode('iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR4nGPQiFpAEmIY1TCqYfhqAAC1BSIQblFyIQAAAABJRU5ErkJggg==', 'base64')),
    (2, 'Zona',   decode('iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR4nGOImhZFEmIY1TCqYfhqAABwp0oQloEpOwAAAABJRU5ErkJggg==', 'base64'));

-- Resource types: cards, UCR, TAG, face terminals and the reader kinds.
INSERT INTO REC_TipoRecurso (ID, Nombre, IDImagen) VALUES
    (-2,   'Tarjeta', NULL),
    (-3,   'UCR', NULL),
    (-31,  'TAG de localización', NULL),
    (-21,  'Lector de tarjetas', 1),
    (-22,  'Lector de mesa', 1),
    (-24,  'Controladora de accesos', 1),
    (-602, 'Terminal de reconocimiento facial', 1);

INSERT INTO ACC_TipoRecursoLector (IDTipoRecurso) VALUES (-21), (-22), (-24), (-602);

-- Access states and how the person was identified (1 card read, 9 button at the gate).
INSERT INTO ACC_TipoEstado (ID, Nombre) VALUES (1, 'Correcto'), (2, 'Denegado');
INSERT INTO ACC_TipoIdentificacion (ID, Nombre) VALUES (1, 'Tarjeta'), (9, 'Manual desde la garita');

-- Contractor entity kinds, document states.
INSERT INTO CTT_TipoEntidad (ID, Nombre) VALUES (1, 'Empresa'), (2, 'Vehículo'), (3, 'Empleado');
INSERT INTO CTT_Estado (ID, Nombre, Valido) VALUES
    (1, 'Válido', true), (2, 'Caducado', false), (3, 'Pendiente de revisión', false), (4, 'No presentado', false);

-- Zones: -2 is the outside; readers from -2 lead in, readers to -2 lead out.
INSERT INTO PLA_TipoZona (ID, Nombre, IDImagen) VALUES (1, 'Exterior', 2), (2, 'Recinto', 2), (3, 'Edificio', 2);
INSERT INTO PLA_Zona (ID, IDPadre, Nombre, Descripcion, Posicion, IDTipoZona) VALUES
    (-2, NULL, 'Exterior', 'Fuera del recinto', 0, 1),
    (1,  NULL, 'Recinto', 'Todo el centro', 1, 2),
    (2,  1,    'Garita principal', 'Entrada de personas y vehículos', 1, 3),
    (3,  1,    'Oficinas', 'Edificio de oficinas', 2, 3);

-- Sample site ---------------------------------------------------------------------------------

-- Persons: a worker (the program's user 1), a client company and its contact, two visitors,
-- two contractor employees.
INSERT INTO PAC_Persona (ID, Nombre, Apellido1, Apellido2, Documento, IDTipoDocumento) VALUES
    (1, 'Ana',      'García',    'López',  '00000001R', 1),
    (2, 'Suministros Norte S.L.', NULL, NULL, 'B00000002', -1),
    (3, 'Marta',    'Sánchez',   'Gil',    '00000003A', 1),
    (4, 'Pedro',    'Gómez',     'Díaz',   '11111111H', 1),
    (5, 'Laura',    'Fernández', 'Mora',   '22222222J', 1),
    (6, 'Javier',   'Torres',    'Vidal',  '33333333P', 1),
    (7, 'Sergio',   'Navarro',   'Gil',    '44444444A', 1);

INSERT INTO TRA_Trabajador (IDPersona, IDUsuario) VALUES (1, 1);
INSERT INTO CLI_Cliente (IDPersona) VALUES (2);
INSERT INTO CLI_Contacto (IDPersona, IDCliente) VALUES (3, 2);
INSERT INTO VIS_Comentario (IDPersona, Comentario) VALUES (5, 'Necesita acompañante en la nave.');

-- Readers of the gate post (zone 2) and one office door.
INSERT INTO REC_Recurso (ID, Nombre, Descripcion, NSerie, Configuracion, IDTipoRecurso, IDZona) VALUES
    (1, 'Torno de entrada',   'Torno peatonal, entrada',  'NX0120-0001',
        '<NX0120_En_NX0410><EsLectorEspecial>false</EsLectorEspecial></NX0120_En_NX0410>', -21, 2),
    (2, 'Torno de salida',    'Torno peatonal, salida',   'NX0120-0002',
        '<NX0120_En_NX0410><EsLectorEspecial>false</EsLectorEspecial></NX0120_En_NX0410>', -21, 2),
    (3, 'Mesa de entrega',    'Entrega de tarjetas',      'NX0120-0003',
        '<NX0120_En_NX0410><EsLectorEspecial>true</EsLectorEspecial></NX0120_En_NX0410>', -22, 2),
    (4, 'Mesa de devolución', 'Devolución de tarjetas',   'NX0120-0004',
        '<NX0120_En_NX0410><EsLectorEspecial>true</EsLectorEspecial></NX0120_En_NX0410>', -22, 2),
    (5, 'Puerta de oficinas', 'Acceso al edificio',       'NX0120-0005',
        '<NX0120_En_NX0410><EsLectorEspecial>false</EsLectorEspecial></NX0120_En_NX0410>', -21, 3),
    (6, 'Terminal facial',    'Reconocimiento facial en oficinas', 'PFX-0001', NULL, -602, 3);

INSERT INTO ACC_Lector_ZonasAcceso (IDRecurso, IDZonaOrigen, IDZonaDestino) VALUES
    (1, -2, 1), (2, 1, -2), (3, -2, 1), (4, 1, -2), (5, 1, 3), (6, 1, 3);

-- The gate post; crear_bd.sh sets its MAC to this machine's.
INSERT INTO VIS_PuestoEntrada (ID, Nombre, MAC) VALUES (1, 'Garita principal', '000000000000');
INSERT INTO VIS_PuestoEntrada_Lector (IDPuestoEntrada, IDLector) VALUES (1, 1), (1, 2), (1, 3), (1, 4);

-- Vehicles: one of a visitor, one of the contractor company (driven by Javier).
INSERT INTO VIS_Vehiculo (ID, Matricula, Modelo, Color, IDPersonaConductor) VALUES
    (1, '1234BCD', 'Seat Ibiza', 'Blanco', 4),
    (2, '5678FGH', 'Renault Kangoo', 'Gris', 6);
INSERT INTO VIS_HistoricoConductor (IDVehiculo, IDPersona, Fecha) VALUES
    (1, 4, now() - interval '30 days'), (2, 6, now() - interval '60 days');

-- Free cards, one card held by Javier, a UCR and a TAG on the contractor's van.
INSERT INTO REC_Recurso (ID, Nombre, Codigo, Configuracion, IDTipoRecurso, IDPersona, IDVehiculo) VALUES
    (11, 'Tarjeta 1001', '00001001', '<Dispositivo_RFID><CodigoRFID>00001001</CodigoRFID></Dispositivo_RFID>', -2, NULL, NULL),
    (12, 'Tarjeta 1002', '00001002', '<Dispositivo_RFID><CodigoRFID>00001002</CodigoRFID></Dispositivo_RFID>', -2, NULL, NULL),
    (13, 'Tarjeta 1003', '00001003', '<Dispositivo_RFID><CodigoRFID>00001003</CodigoRFID></Dispositivo_RFID>', -2, NULL, NULL),
    (14, 'Tarjeta 1004', '00001004', '<Dispositivo_RFID><CodigoRFID>00001004</CodigoRFID></Dispositivo_RFID>', -2, NULL, NULL),
    (15, 'Tarjeta 1005', '00001005', '<Dispositivo_RFID><CodigoRFID>00001005</CodigoRFID></Dispositivo_RFID>', -2, 6, NULL),
    (21, 'UCR 01', NULL, NULL, -3, NULL, NULL),
    (22, 'UCR 02', NULL, NULL, -3, NULL, NULL),
    (31, 'TAG 01', 'TT000001', NULL, -31, NULL, 2),
    (32, 'TAG 02', 'TT000002', NULL, -31, NULL, NULL);
INSERT INTO REC_HistoricoAsignacionRecurso (IDRecurso, IDPersona, IDVehiculo, Fecha) VALUES
    (15, 6, NULL, now() - interval '10 days'),
    (31, NULL, 2, now() - interval '60 days');

-- Access profiles: visitors (through the gate), contractors (gate and offices), staff (all).
-- Temporal is false on ordinary profiles; only temporary ones hold true.
INSERT INTO ACC_Perfil (ID, Nombre, Descripcion, Temporal, AsignableATrabajadores, AsignableAClientes,
                        AsignableAContactos, AsignableAContrata, IDCalendario) VALUES
    (1, 'Visitas',   'Entrada y salida por la garita', false, false, true,  true,  false, -2),
    (2, 'Contratas', 'Garita y oficinas',              false, false, false, false, true,  -2),
    (3, 'Personal',  'Todo el centro',                 false, true,  false, false, false, -2);
INSERT INTO ACC_Perfil_Recurso (IDPerfil, IDRecurso) VALUES
    (1, 1), (1, 2), (1, 3), (1, 4),
    (2, 1), (2, 2), (2, 3), (2, 4), (2, 5),
    (3, 1), (3, 2), (3, 3), (3, 4), (3, 5), (3, 6);

-- Contractors: a company (entity 1), two employees (entities 2 and 3), its van (entity 4).
INSERT INTO CTT_Entidad (ID, Tipo) VALUES (1, 1), (2, 3), (3, 3), (4, 2);
INSERT INTO CTT_Empresa (ID, IDEntidad, Nombre, CIF) VALUES (1, 1, 'Construcciones Ebro S.A.', 'A50000001');
INSERT INTO CTT_Empleado (ID, IDEntidad, IDPersona, IDEmpresa) VALUES (1, 2, 6, 1), (2, 3, 7, 1);
INSERT INTO CTT_Vehiculo (ID, IDEntidad, IDVehiculo, IDEmpresa) VALUES (1, 4, 2, 1);
INSERT INTO ACC_Persona (IDPersona, IDPerfil, FechaInicio) VALUES
    (1, 3, now() - interval '1 year'),
    (6, 2, now() - interval '60 days'),
    (7, 2, now() - interval '60 days');
INSERT INTO ACC_HistoricoPerfilPersona (IDPersona, IDPerfil, FechaAsignacion, FechaInicio) VALUES
    (6, 2, now() - interval '60 days', now() - interval '60 days'),
    (7, 2, now() - interval '60 days', now() - interval '60 days');

-- Documents: Javier has all of his in order; Sergio lacks the medical check, so his entry is
-- advised against. The company's van has its papers.
INSERT INTO CTT_TipoDocumento (ID, Nombre, Tipo, Obligatorio) VALUES
    (1, 'Alta en la Seguridad Social', 1, true),
    (2, 'Seguro de responsabilidad civil', 1, true),
    (3, 'Permiso de circulación', 2, true),
    (4, 'Seguro del vehículo', 2, true),
    (5, 'Formación en prevención de riesgos', 3, true),
    (6, 'Reconocimiento médico', 3, true),
    (7, 'Carné de carretillero', 3, false);
INSERT INTO CTT_Documento (IDEntidad, IDTipoDocumento, IDEstado, FechaEntrega, FechaCaducidad) VALUES
    (1, 1, 1, now() - interval '90 days', NULL),
    (1, 2, 1, now() - interval '90 days', now() + interval '1 year'),
    (4, 3, 1, now() - interval '90 days', NULL),
    (4, 4, 1, now() - interval '90 days', now() + interval '6 months'),
    (2, 5, 1, now() - interval '90 days', now() + interval '2 years'),
    (2, 6, 1, now() - interval '90 days', now() + interval '1 year'),
    (3, 5, 1, now() - interval '90 days', now() + interval '2 years');

-- Works the contractor's people and van may be on.
INSERT INTO CTT_Obra (ID, Nombre, FechaInicio) VALUES (1, 'Ampliación de la nave', now() - interval '1 year');
INSERT INTO CTT_EntidadObra (IDEntidad, IDObra, FechaInicio) VALUES
    (1, 1, now() - interval '1 year'), (2, 1, now() - interval '1 year'),
    (3, 1, now() - interval '1 year'), (4, 1, now() - interval '1 year');

-- A visit for today, not started: Pedro comes to see Ana, from Suministros Norte.
INSERT INTO VIS_Visita (ID, FechaInicio, Empresa, Observaciones, IDPersonaContacto, IDPersonalSupervisor) VALUES
    (1, date_trunc('hour', now()), 'Suministros Norte S.L.', 'Reunión de compras', 1, 1);
INSERT INTO VIS_VisitaPersona (IDVisita, IDPersona, IDPerfil, EliminarPerfil) VALUES (1, 4, 1, -10);

-- Serial columns go on after the rows inserted with explicit IDs.
DO $$
DECLARE s record;
BEGIN
    FOR s IN
        SELECT c.relname AS tabla, a.attname AS columna
        FROM pg_class c
        JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum > 0
        WHERE c.relkind = 'r' AND c.relnamespace = 'public'::regnamespace
          AND pg_get_serial_sequence(c.relname, a.attname) IS NOT NULL
    LOOP
        EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), greatest(0, (SELECT max(%I) FROM %I)) + 1, false)',
                       s.tabla, s.columna, s.columna, s.tabla);
    END LOOP;
END $$;
