-- Procedures called by src/Documento.cs, in the order the class calls them.
-- Documents are numbered in sequence within their type (TbTipoDocumentoJU, from db/seed.sql).
-- Parameters are named like the columns, so columns are always qualified (d.Data).
-- VwDocumentoJU: the document with its type's name and its issuer's name (NomeEmitente).

CREATE OR REPLACE VIEW VwDocumentoJU AS
SELECT d.IDDocumento, d.IDTipo, t.TipoDocumento AS TipoDocumento, d.Numero, d.Data, d.Assunto, d.Emitente,
       u.Nome AS NomeEmitente, d.Destinatario, d.Andamento, d.Referencia, d.Recebido, d.Orgao
  FROM TbDocumentoJU d
  LEFT JOIN TbTipoDocumentoJU t ON t.IDTipo = d.IDTipo
  LEFT JOIN TbUsuarioJU u ON u.IDUsuario = d.Emitente;

DELIMITER $$

CREATE OR REPLACE PROCEDURE ju_PegaProximoNumero(IN IDTipo INT, OUT NumDocumento INT)
BEGIN
    SELECT COALESCE(MAX(d.Numero), 0) + 1 INTO NumDocumento FROM TbDocumentoJU d WHERE d.IDTipo = IDTipo;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarTiposDocumentos()
BEGIN
    SELECT t.IDTipo, t.TipoDocumento FROM TbTipoDocumentoJU t ORDER BY t.TipoDocumento;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarDocumento(IN IDDocumento INT, IN Data DATETIME, IN Assunto VARCHAR(250),
        IN Destinatario VARCHAR(250), IN Andamento VARCHAR(250), IN Referencia VARCHAR(250),
        IN Recebido VARCHAR(250), IN Orgao VARCHAR(250))
BEGIN
    UPDATE TbDocumentoJU d
       SET d.Data = Data, d.Assunto = Assunto, d.Destinatario = Destinatario, d.Andamento = Andamento,
           d.Referencia = Referencia, d.Recebido = Recebido, d.Orgao = Orgao
     WHERE d.IDDocumento = IDDocumento;
END$$

-- Adds the document with the next number of its type; returns its ID.
CREATE OR REPLACE PROCEDURE ju_AdicionarDocumento(OUT IDDocumento INT, IN IDTipo INT, IN Data DATETIME,
        IN Assunto VARCHAR(250), IN Emitente INT, IN Destinatario VARCHAR(250), IN Andamento VARCHAR(250),
        IN Referencia VARCHAR(250), IN Recebido VARCHAR(250), IN Orgao VARCHAR(250))
BEGIN
    DECLARE n INT;
    SELECT COALESCE(MAX(d.Numero), 0) + 1 INTO n FROM TbDocumentoJU d WHERE d.IDTipo = IDTipo FOR UPDATE;
    INSERT INTO TbDocumentoJU (IDTipo, Numero, Data, Assunto, Emitente, Destinatario, Andamento, Referencia, Recebido, Orgao)
    VALUES (IDTipo, n, Data, Assunto, Emitente, Destinatario, Andamento, Referencia, Recebido, Orgao);
    SET IDDocumento = LAST_INSERT_ID();
END$$

CREATE OR REPLACE PROCEDURE ju_ListarDocumentosPorID(IN IDDocumento INT)
BEGIN
    SELECT d.* FROM VwDocumentoJU d
     WHERE d.IDDocumento = IDDocumento;
END$$

-- The documents of one type, by number.
CREATE OR REPLACE PROCEDURE ju_ListarDocumentosPorTipo(IN IDTipo INT)
BEGIN
    SELECT d.* FROM VwDocumentoJU d
     WHERE d.IDTipo = IDTipo
     ORDER BY d.Numero;
END$$

DELIMITER ;
