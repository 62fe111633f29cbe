-- Procedures called by src/Correspondencia.cs, in the order the class calls them.
-- A correspondence (TbCorrespondenciaJU) is numbered in sequence within its species
-- (TbEspecieDocJU, "tipo de documento"); it is sent from user to user (TbRemessaCJU), each
-- sending pending until the addressee receives it. Whoever holds it may send it on: the user
-- who registered it until its first sending, then the addressee of its last received sending.
-- VwRemessaCJU (also read by db/Relatorio.sql): a sending with the names of both users.

CREATE OR REPLACE VIEW VwRemessaCJU AS
SELECT r.IDRemessa, r.IDCorrespondencia, r.IDUsuario, o.Nome AS NomeOrigem, r.IDDestino, d.Nome AS NomeDestino,
       r.Providencia, r.PrazoDias, r.PrazoData, r.ExpedirAviso, r.DataEnvio, r.Recebido, r.DataRecebimento
  FROM TbRemessaCJU r
  LEFT JOIN TbUsuarioJU o ON o.IDUsuario = r.IDUsuario
  LEFT JOIN TbUsuarioJU d ON d.IDUsuario = r.IDDestino;

DELIMITER $$

-- The number of the judicial process that names the administrative process Numero/Ano; '0' if none.
CREATE OR REPLACE PROCEDURE ju_PegaNumeroProcessoJudicialPeloAdmin(IN intIDPrefeitura INT, IN strNumero VARCHAR(20),
                                                                   IN intAno INT, OUT strRetorno VARCHAR(50))
BEGIN
    SET strRetorno = COALESCE((SELECT p.NumProc FROM TbProcessoJJU p
                                WHERE p.IDPrefeitura = intIDPrefeitura AND p.NumProcAdmin = strNumero
                                  AND p.AnoProcAdmin = intAno
                                ORDER BY p.IDProcessoJ DESC LIMIT 1), '0');
END$$

-- The next number of the species IDTipo in the municipality.
CREATE OR REPLACE PROCEDURE ju_PegaProximoNumeroCorrespondencia(IN intIDPrefeitura INT, IN IDTipo INT, OUT NumDocumento INT)
BEGIN
    SELECT COALESCE(MAX(CAST(c.Numero AS UNSIGNED)), 0) + 1 INTO NumDocumento
      FROM TbCorrespondenciaJU c JOIN TbEspecieDocJU e ON e.Especie = c.Especie AND e.IDPrefeitura = c.IDPrefeitura
     WHERE c.IDPrefeitura = intIDPrefeitura AND e.IDEspecie = IDTipo;
END$$

-- The sendings of the correspondence (VwRemessaCJU), oldest first.
CREATE OR REPLACE PROCEDURE ju_ListarAndamentoCorrespondencia(IN intIDCorresp INT)
BEGIN
    SELECT r.* FROM VwRemessaCJU r WHERE r.IDCorrespondencia = intIDCorresp
     ORDER BY r.DataEnvio, r.IDRemessa;
END$$

CREATE OR REPLACE PROCEDURE ju_VerificaSeCorrespondenciaFoiEnviada(IN intIDCorresp INT, OUT strRetorno VARCHAR(5))
BEGIN
    SET strRetorno = IF(EXISTS(SELECT 1 FROM TbRemessaCJU r WHERE r.IDCorrespondencia = intIDCorresp), 'SIM', 'NAO');
END$$

-- The ID of the municipality's correspondence with that number (the latest, if species repeat it); 0 if none.
CREATE OR REPLACE PROCEDURE ju_PegaIDCorrespondencia(IN intIDPrefeitura INT, IN intNumero INT, OUT intIDProcesso INT)
BEGIN
    SET intIDProcesso = COALESCE((SELECT MAX(c.IDCorrespondencia) FROM TbCorrespondenciaJU c
                                   WHERE c.IDPrefeitura = intIDPrefeitura AND c.Numero = CAST(intNumero AS CHAR)), 0);
END$$

-- The addressee received its pending sending.
CREATE OR REPLACE PROCEDURE ju_ReceberCorrespondencia(IN intIDCorrespondencia INT)
BEGIN
    UPDATE TbRemessaCJU r SET r.Recebido = 'SIM', r.DataRecebimento = NOW()
     WHERE r.IDCorrespondencia = intIDCorrespondencia AND r.Recebido = 'NAO';
END$$

CREATE OR REPLACE PROCEDURE ju_ListarTodasRemessasCorrespondencia(IN intIDCorresp INT)
BEGIN
    SELECT r.* FROM VwRemessaCJU r WHERE r.IDCorrespondencia = intIDCorresp
     ORDER BY r.IDRemessa DESC;
END$$

CREATE OR REPLACE PROCEDURE ju_InsereEspecie(IN intIDPrefeitura INT, IN strEspecie VARCHAR(50))
BEGIN
    INSERT INTO TbEspecieDocJU (IDPrefeitura, Especie) VALUES (intIDPrefeitura, strEspecie);
END$$

CREATE OR REPLACE PROCEDURE ju_ListaEspecie(IN intIDPrefeitura INT)
BEGIN
    SELECT e.IDEspecie, e.IDPrefeitura, e.Especie FROM TbEspecieDocJU e
     WHERE e.IDPrefeitura = intIDPrefeitura ORDER BY e.Especie;
END$$

-- The correspondences the user holds and may send on.
CREATE OR REPLACE PROCEDURE ju_ListarCorrespondenciaPorUsuarioEnvio(IN intIDUsuario INT)
BEGIN
    SELECT c.*, p.Nome
      FROM TbCorrespondenciaJU c
      LEFT JOIN TbParteJU p ON p.IDParte = c.IDRemetente
      LEFT JOIN TbRemessaCJU r ON r.IDRemessa = (SELECT MAX(x.IDRemessa) FROM TbRemessaCJU x
                                                  WHERE x.IDCorrespondencia = c.IDCorrespondencia)
     WHERE (r.IDRemessa IS NULL AND c.IDUsuario = intIDUsuario)
        OR (r.Recebido = 'SIM' AND r.IDDestino = intIDUsuario)
     ORDER BY c.IDCorrespondencia DESC;
END$$

-- The correspondences sent to the user that wait for the user to receive them.
CREATE OR REPLACE PROCEDURE ju_ListarCorrespondenciaPorUsuario(IN intIDUsuario INT)
BEGIN
    SELECT c.*, p.Nome, r.IDRemessa, r.IDUsuario AS IDOrigem, r.Providencia, r.PrazoDias, r.PrazoData, r.DataEnvio
      FROM TbCorrespondenciaJU c
      JOIN TbRemessaCJU r ON r.IDCorrespondencia = c.IDCorrespondencia
      LEFT JOIN TbParteJU p ON p.IDParte = c.IDRemetente
     WHERE r.IDDestino = intIDUsuario AND r.Recebido = 'NAO'
     ORDER BY r.DataEnvio DESC, r.IDRemessa DESC;
END$$

-- The SELECT that ListarCorrespondenciaPorFiltros builds, run through the T-SQL rewrite.
CREATE OR REPLACE PROCEDURE ju_ListarCorrespondenciaPorFiltros(IN strFiltro VARCHAR(2500))
BEGIN
    SET @sql = tsql_rewrite(strFiltro);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarCorrespondencia(IN intIDPrefeitura INT, IN intIDCorrespondencia INT)
BEGIN
    SELECT c.*, p.Nome
      FROM TbCorrespondenciaJU c LEFT JOIN TbParteJU p ON p.IDParte = c.IDRemetente
     WHERE c.IDPrefeitura = intIDPrefeitura AND c.IDCorrespondencia = intIDCorrespondencia;
END$$

-- Sends the correspondence: a new pending sending from IDUsuario to IDDestino.
CREATE OR REPLACE PROCEDURE ju_IncluirRemessaCorrespondencia(IN intIDCorrespondencia INT, IN intIDUsuario INT,
        IN intIDDestino INT, IN strProvidencia VARCHAR(2000), IN intPrazoDias INT, IN dtPrazoData DATETIME,
        IN strExpedirAviso VARCHAR(5))
BEGIN
    INSERT INTO TbRemessaCJU (IDCorrespondencia, IDUsuario, IDDestino, Providencia, PrazoDias, PrazoData,
                              ExpedirAviso, DataEnvio, Recebido)
    VALUES (intIDCorrespondencia, intIDUsuario, intIDDestino, strProvidencia, intPrazoDias, dtPrazoData,
            strExpedirAviso, NOW(), 'NAO');
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarCorrespondencia(IN intIDCorresp INT, IN intIDRemetente INT, IN strEspecie VARCHAR(50),
        IN intNumero VARCHAR(50), IN dtDataDocto DATETIME, IN dtDataRecebimento DATETIME, IN strAssunto VARCHAR(250),
        IN strTemProc VARCHAR(5), IN strNumProc VARCHAR(50), IN strNossoNumero VARCHAR(20), IN intAnoProc INT,
        IN strAutor VARCHAR(250), IN strDestinatario VARCHAR(100), IN strDocInterno VARCHAR(3),
        IN strAndamento VARCHAR(250), IN strNumProcJudicial VARCHAR(50))
BEGIN
    UPDATE TbCorrespondenciaJU c
       SET c.IDRemetente = intIDRemetente, c.Especie = strEspecie, c.Numero = intNumero, c.Data = dtDataDocto,
           c.DataRecebimento = dtDataRecebimento, c.Assunto = strAssunto, c.TemProcAdmin = strTemProc,
           c.NumProcAdmin = strNumProc, c.NossoNumero = strNossoNumero, c.AnoProcAdmin = intAnoProc,
           c.Autor = strAutor, c.Destinatario = strDestinatario, c.DocInterno = strDocInterno,
           c.Andamento = strAndamento, c.NumProcJudicial = strNumProcJudicial
     WHERE c.IDCorrespondencia = intIDCorresp;
END$$

-- Registers the correspondence; returns its ID.
CREATE OR REPLACE PROCEDURE ju_IncluirCorrespondencia(IN intIDPrefeitura INT, IN intIDUsuario INT, IN intIDRemetente INT,
        IN strEspecie VARCHAR(50), IN intNumero VARCHAR(50), IN dtDataDocto DATETIME, IN dtDataRecebimento DATETIME,
        IN strAssunto VARCHAR(250), IN strTemProc VARCHAR(5), IN strNumProc VARCHAR(50), OUT intRetorno INT,
        IN strNossoNumero VARCHAR(20), IN intAnoProc INT, IN strAutor VARCHAR(250), IN strDestinatario VARCHAR(100),
        IN strDocInterno VARCHAR(3), IN strAndamento VARCHAR(250), IN strNumProcJudicial VARCHAR(50))
BEGIN
    INSERT INTO TbCorrespondenciaJU (IDPrefeitura, IDUsuario, IDRemetente, Especie, Numero, Data, DataRecebimento,
            Assunto, TemProcAdmin, NumProcAdmin, DataHora, NossoNumero, AnoProcAdmin, Autor, Destinatario,
            DocInterno, Andamento, NumProcJudicial)
    VALUES (intIDPrefeitura, intIDUsuario, intIDRemetente, strEspecie, intNumero, dtDataDocto, dtDataRecebimento,
            strAssunto, strTemProc, strNumProc, NOW(), strNossoNumero, intAnoProc, strAutor, strDestinatario,
            strDocInterno, strAndamento, strNumProcJudicial);
    SET intRetorno = LAST_INSERT_ID();
END$$

-- The correspondences registered in the user's municipality.
CREATE OR REPLACE PROCEDURE ju_PegaTotalCorrespondenciasCadastradas(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbCorrespondenciaJU c JOIN TbUsuarioJU u ON u.IDUsuario = intIDUsuario AND u.IDPrefeitura = c.IDPrefeitura;
END$$

DELIMITER ;
