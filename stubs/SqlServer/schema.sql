-- Tables of a new data file of the SQL Server stand-in.
CREATE TABLE ventas_header (
    n_comprobante_letra varchar(50),
    n_comprobante_sucursal varchar(50),
    n_comprobante numeric(18,0),
    idCOmprobante numeric(18,0),
    fe_cae_nro nvarchar(35) DEFAULT '',
    FE_F_VtoCAE nvarchar(35),
    FE_IdProceso nvarchar(35),
    FE_N_Factura nvarchar(35)
);

-- The procedures that the clients create, kept from one start to the next.
CREATE TABLE procedures (
    name varchar(128) PRIMARY KEY,
    body text NOT NULL
);
