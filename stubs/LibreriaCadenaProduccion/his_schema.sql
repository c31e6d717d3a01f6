-- Stand-in for the hospital information system (an Oracle database, not available here):
-- the tables and columns that clsDatosSipOracle's SQL names, for the SQLite file that
-- clsAccesoDatosOracle opens. Dates are kept as text.

CREATE TABLE clientes (
    codigo_cliente INTEGER PRIMARY KEY,
    codigo2 TEXT,
    nombre TEXT,
    apellido1 TEXT,
    apellido2 TEXT
);

CREATE TABLE hc (
    nhc INTEGER,
    codigo_cliente INTEGER,
    activa_sn INTEGER,
    codigo_archivo_pk INTEGER,
    cod_estadoss INTEGER,
    codigo_tipo_hc INTEGER
);

CREATE TABLE tipo_episodio (
    tipo_episodio_pk INTEGER PRIMARY KEY,
    tipo_episodio_desc TEXT
);

CREATE TABLE episodios (
    epis_pk INTEGER PRIMARY KEY,
    codigo_cliente INTEGER,
    referencia_id INTEGER,
    tipo_episodio_pk INTEGER,
    epis_apertura_fech TEXT,
    epis_apertura_hora TEXT,
    epis_cierre_fecha TEXT,
    epis_cierre_hora TEXT
);

CREATE TABLE servicios (
    codigo_servicio INTEGER PRIMARY KEY,
    servicio TEXT,
    codigo_area INTEGER
);

CREATE TABLE cex (
    cex_pk INTEGER PRIMARY KEY,
    codigo_servicio1 INTEGER
);

CREATE TABLE ingresos (
    cod_ingreso_pk INTEGER PRIMARY KEY,
    codigo_cliente INTEGER,
    codigo_servicio INTEGER
);
