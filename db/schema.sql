-- Production database schema: every table and column that the program's SQL names.
-- Plain CREATE TABLE statements; the SQL Server stand-in (stubs/sqlserver) runs them on SQLite.
-- Text columns compare case-insensitively, as SQL Server's default collation does.

CREATE TABLE proyectos (
    codigoProyecto TEXT COLLATE NOCASE PRIMARY KEY,
    nombreProyecto TEXT COLLATE NOCASE,
    nombreBaseDatos TEXT COLLATE NOCASE,
    rutaImagenes TEXT
);

CREATE TABLE lotes (
    idlote INTEGER PRIMARY KEY,
    codigoProyecto TEXT COLLATE NOCASE,
    nombreCompleto TEXT COLLATE NOCASE,
    dat TEXT COLLATE NOCASE,
    VerificadoDigi INTEGER DEFAULT 0,
    fechaVerificadoDigi TEXT,
    usuarioVerificadoDigi TEXT COLLATE NOCASE,
    CorregidoDigi INTEGER DEFAULT 0,
    fechaCorregidoDigi TEXT,
    usuarioCorregidoDigi TEXT COLLATE NOCASE
);

CREATE TABLE documentos (
    IdDocumento INTEGER PRIMARY KEY AUTOINCREMENT,
    ID INTEGER GENERATED ALWAYS AS (IdDocumento),
    idlote INTEGER,
    pagina INTEGER,
    NumHistoria INTEGER,
    NomArchivoTIF TEXT COLLATE NOCASE,
    eliminada INTEGER DEFAULT 0,
    girado INTEGER,
    Incidencia INTEGER,
    BarcodeDet INTEGER DEFAULT 0,
    VerificadoDigi INTEGER DEFAULT 0,
    fechaVerificadoDigi TEXT,
    usuarioVerificadoDigi TEXT COLLATE NOCASE,
    CorregidoDigi INTEGER DEFAULT 0,
    fechaCorregidoDigi TEXT,
    usuarioCorregidoDigi TEXT COLLATE NOCASE,
    Hash TEXT COLLATE NOCASE,
    Hash_2 TEXT COLLATE NOCASE,
    sip INTEGER,
    nombre TEXT COLLATE NOCASE,
    apellido1 TEXT COLLATE NOCASE,
    apellido2 TEXT COLLATE NOCASE,
    numicu INTEGER,
    fechainicio TEXT,
    fechatermino TEXT,
    CodServicioPAED INTEGER,
    servicio TEXT COLLATE NOCASE
);

CREATE TABLE tiposincidencias (
    idincidencia INTEGER PRIMARY KEY,
    descripcion TEXT COLLATE NOCASE,
    tipo TEXT COLLATE NOCASE,
    codigoAscii INTEGER,
    letraaccesorapido TEXT COLLATE NOCASE
);

CREATE TABLE documentosincidencias (
    IdDocumento INTEGER,
    IdIncidencia INTEGER
);

CREATE TABLE fip (
    numhistoria INTEGER,
    fechaEntrada TEXT,
    NOMBRE TEXT COLLATE NOCASE,
    APELLIDO1 TEXT COLLATE NOCASE,
    APELLIDO2 TEXT COLLATE NOCASE,
    FECNAC TEXT,
    DNI TEXT COLLATE NOCASE,
    SEXO TEXT COLLATE NOCASE,
    SIP TEXT COLLATE NOCASE
);

CREATE TABLE Solvotra_DatosDemograficos (
    NHC INTEGER,
    Expr1 TEXT,
    nombre1 TEXT COLLATE NOCASE,
    apellido1 TEXT COLLATE NOCASE,
    apellido2 TEXT COLLATE NOCASE,
    fechanac TEXT,
    dni TEXT COLLATE NOCASE,
    sexo TEXT COLLATE NOCASE,
    sip TEXT COLLATE NOCASE
);

CREATE TABLE loteado (
    nhc INTEGER,
    numlote INTEGER
);

CREATE TABLE EPISODIOS (
    numhistoria INTEGER,
    area TEXT COLLATE NOCASE,
    episodio INTEGER,
    servicio TEXT COLLATE NOCASE,
    fechaInicio TEXT,
    fechaFin TEXT,
    codigo_servicio INTEGER,
    idlote INTEGER
);

CREATE TABLE servicios (
    idservicio INTEGER PRIMARY KEY,
    Abreviatura TEXT COLLATE NOCASE
);
