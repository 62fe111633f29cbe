-- Procedures that src/ProcessoAdministrativo.cs calls, in the order of the class (MariaDB).
-- Shared pieces first (also used by db/Cartorio.sql):
--   VwProcessoAJU: one row per process with its first interested party (Interessado), its last
--     sending (TbRemessaAJU: IDUsuarioCom = the user it was last sent to, or who registered it;
--     Recebido = 'NAO' while that user has not received it) and its open sending to the registry
--     office (TbRemessaCartorioJU not returned: NoCartorio = 'SIM', RecebidoCartorio).
--   VwRemessaAJU: a sending with the process number and the sender's and receiver's names.
--   ju_OrdemProcA: the sort key of the lists that take IDOrdem:
--     1 (or any other) number (year, number), 2 autuacao date, 3 subject, 4 interested party.
--   ju_Mudou: 'field: old -> new' when a value changed (audit detail of AlterarProcessoAdmin).

CREATE OR REPLACE VIEW VwProcessoAJU AS
SELECT p.IDProcessoA, p.IDPrefeitura, p.IDUsuario, p.Numero, p.Ano, p.Data, p.Qtde, p.Tipo, p.NumProcPrincipal,
       p.AnoProcPrincipal, p.Assunto, p.Obs, p.Classificacao, p.TemProcJudicial, p.NumProcJudicial, p.AnoProcJudicial,
       p.TemAnexo, p.NossoNumero, p.NumOrdem, p.Assessor, p.Status, p.ArquivoInterno, p.Arquivado, p.DataCadastro,
       (SELECT MIN(pt.Nome) FROM TbInteressadoJU i JOIN TbParteJU pt ON pt.IDParte = i.IDParte
         WHERE i.IDProcessoA = p.IDProcessoA) AS Interessado,
       r.IDRemessa, r.IDUsuario AS IDRemetente, IFNULL(r.IDDestino, p.IDUsuario) AS IDUsuarioCom, u.Nome AS UsuarioCom,
       IFNULL(r.Recebido, 'SIM') AS Recebido, r.Providencia, r.PrazoDias, r.PrazoData, r.DataEnvio, r.DataRecebimento,
       IF(c.IDRemessa IS NULL, 'NAO', 'SIM') AS NoCartorio, c.IDRemessa AS IDRemessaCartorio,
       c.IDUsuario AS IDUsuarioCartorio, c.DataEnvio AS DataEnvioCartorio, c.Recebido AS RecebidoCartorio,
       c.DataRecebimento AS DataRecebimentoCartorio
  FROM TbProcessoAJU p
  LEFT JOIN TbRemessaAJU r ON r.IDRemessa =
       (SELECT MAX(x.IDRemessa) FROM TbRemessaAJU x WHERE x.IDProcessoA = p.IDProcessoA)
  LEFT JOIN TbUsuarioJU u ON u.IDUsuario = IFNULL(r.IDDestino, p.IDUsuario)
  LEFT JOIN TbRemessaCartorioJU c ON c.IDRemessa =
       (SELECT MAX(y.IDRemessa) FROM TbRemessaCartorioJU y WHERE y.IDProcessoA = p.IDProcessoA AND IFNULL(y.Devolvido, 'NAO') <> 'SIM');

CREATE OR REPLACE VIEW VwRemessaAJU AS
SELECT r.IDRemessa, r.IDProcessoA, p.Numero, p.Ano, p.Assunto, r.IDUsuario, ur.Nome AS Remetente, r.IDDestino,
       ud.Nome AS Destino, r.Providencia, r.PrazoDias, r.PrazoData, r.ExpedirAviso, r.Recebido, r.Arquivado,
       r.DataEnvio, r.DataRecebimento
  FROM TbRemessaAJU r
  JOIN TbProcessoAJU p ON p.IDProcessoA = r.IDProcessoA
  LEFT JOIN TbUsuarioJU ur ON ur.IDUsuario = r.IDUsuario
  LEFT JOIN TbUsuarioJU ud ON ud.IDUsuario = r.IDDestino;

DELIMITER $$
CREATE OR REPLACE FUNCTION ju_OrdemProcA(o INT, pAno INT, pNumero VARCHAR(50), pData DATETIME, pAssunto VARCHAR(250),
    pInteressado VARCHAR(100)) RETURNS VARCHAR(420) DETERMINISTIC
RETURN CONCAT(CASE o WHEN 2 THEN IFNULL(DATE_FORMAT(pData, '%Y%m%d%H%i%s'), '')
                     WHEN 3 THEN RPAD(IFNULL(pAssunto, ''), 250, ' ')
                     WHEN 4 THEN RPAD(IFNULL(pInteressado, ''), 100, ' ') ELSE '' END,
              LPAD(IFNULL(pAno, 0), 4, '0'), LPAD(IFNULL(pNumero, ''), 50, '0'))$$

CREATE OR REPLACE FUNCTION ju_Mudou(pCampo VARCHAR(30), pAntes VARCHAR(250), pDepois VARCHAR(250)) RETURNS VARCHAR(600)
DETERMINISTIC
RETURN IF(pAntes <=> pDepois, NULL, CONCAT(pCampo, ': ', IFNULL(pAntes, ''), ' -> ', IFNULL(pDepois, '')))$$

-- PegaDadosPrazoAumento: the process with its current sending (deadline) for a deadline extension
CREATE OR REPLACE PROCEDURE ju_PegaDadosPrazoAumento(IN intIDProcesso INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v WHERE v.IDProcessoA = intIDProcesso;
END$$

-- PegaIDUsuarioQueEstaComOProcesso: the user the process was last sent to (or who registered it); 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaUsuarioProcessoAdmin(IN intIDProcesso INT, OUT intIDUsuario INT)
BEGIN
    SET intIDUsuario = IFNULL((SELECT v.IDUsuarioCom FROM VwProcessoAJU v WHERE v.IDProcessoA = intIDProcesso), 0);
END$$

CREATE OR REPLACE PROCEDURE ju_PegaNumeroProcAdmin(IN intIDProcesso INT, OUT strNumero VARCHAR(20))
BEGIN
    SET strNumero = (SELECT p.Numero FROM TbProcessoAJU p WHERE p.IDProcessoA = intIDProcesso);
END$$

-- PegaUsuarioQueEstaComOProcesso: name of the user holding the process with this number (latest year)
CREATE OR REPLACE PROCEDURE ju_PegaUsuarioEstaComOProcesso(IN intIDPrefeitura INT, IN intNumProcesso VARCHAR(20),
    OUT strNomeUsuario VARCHAR(100))
BEGIN
    SET strNomeUsuario = (SELECT v.UsuarioCom FROM VwProcessoAJU v
        WHERE v.IDPrefeitura = intIDPrefeitura AND v.Numero = intNumProcesso ORDER BY v.Ano DESC, v.IDProcessoA DESC LIMIT 1);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarInteressadosProcessoAdmin(IN intIDProcesso INT)
BEGIN
    SELECT i.IDInteressado, i.IDProcessoA, pt.IDParte, pt.Nome, pt.TipoPessoa, pt.CPF, pt.RG, pt.Ativar
      FROM TbInteressadoJU i JOIN TbParteJU pt ON pt.IDParte = i.IDParte
     WHERE i.IDProcessoA = intIDProcesso ORDER BY pt.Nome, i.IDInteressado;
END$$

-- ListarProcessosApensos: the processes attached to the main process numbered intNumero
CREATE OR REPLACE PROCEDURE ju_ListarProcessosAdminApensos(IN intIDPrefeitura INT, IN intNumero INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NumProcPrincipal = CAST(intNumero AS CHAR)
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

-- PegaIDProcessoPrincipal: intNumero carries the IDProcessoA of an attached process; its main process's ID, or 0
CREATE OR REPLACE PROCEDURE ju_PegaIDProcessoAdminPrincipal(IN intIDPrefeitura INT, IN intNumero INT, OUT intIDProcesso INT)
BEGIN
    SET intIDProcesso = IFNULL((SELECT q.IDProcessoA FROM TbProcessoAJU p
        JOIN TbProcessoAJU q ON q.IDPrefeitura = p.IDPrefeitura AND q.Numero = p.NumProcPrincipal
         AND (IFNULL(p.AnoProcPrincipal, 0) = 0 OR q.Ano = p.AnoProcPrincipal) AND q.IDProcessoA <> p.IDProcessoA
        WHERE p.IDProcessoA = intNumero AND p.IDPrefeitura = intIDPrefeitura ORDER BY q.IDProcessoA DESC LIMIT 1), 0);
END$$

-- PegaQtdadeProcessosQueEstaoComUsuarioNoCartorio: processes the user sent to the registry office that are there
CREATE OR REPLACE PROCEDURE ju_PegaQtdadeProcessoEstaComUsuarioNoCartorio(IN intIDUsuario INT, OUT intQtdade VARCHAR(50))
BEGIN
    SET intQtdade = (SELECT COUNT(*) FROM VwProcessoAJU v WHERE v.NoCartorio = 'SIM' AND v.IDUsuarioCartorio = intIDUsuario);
END$$

-- PegaQtdadeProcessosQueEstaoComUsuario: processes the user holds (received, not at the registry office)
CREATE OR REPLACE PROCEDURE ju_PegaQtdadeProcessoEstaComUsuario(IN intIDUsuario INT, OUT intQtdade VARCHAR(50))
BEGIN
    SET intQtdade = (SELECT COUNT(*) FROM VwProcessoAJU v
        WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO');
END$$

CREATE OR REPLACE PROCEDURE ju_PegaIDProcessoAdmin(IN intIDPrefeitura INT, IN intNumero VARCHAR(50), IN intAno INT,
    OUT intIDProcesso INT)
BEGIN
    SET intIDProcesso = IFNULL((SELECT MAX(p.IDProcessoA) FROM TbProcessoAJU p
        WHERE p.IDPrefeitura = intIDPrefeitura AND p.Numero = intNumero AND p.Ano = intAno), 0);
END$$

-- VerificaSeProcessoPodeSerAlterado: 1 while the last sending waits to be received, else 0
CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoEstaPendenteRecebimento(IN intIDProcesso INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IFNULL((SELECT IF(v.Recebido = 'NAO', 1, 0) FROM VwProcessoAJU v WHERE v.IDProcessoA = intIDProcesso), 0);
END$$

-- VerificaSeProcessoPrincipalFoiDespachado: when the main process or an attached one was already dispatched
-- (sent, or given that status), the process gets strNovoStatus and 'SIM' comes back; else 'NAO'
CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoPrincipalFoiDespachado(IN intIDProcesso INT, OUT strRetorno VARCHAR(3),
    IN strNovoStatus VARCHAR(10))
BEGIN
    IF EXISTS (SELECT 1 FROM TbProcessoAJU p JOIN TbProcessoAJU q ON q.IDPrefeitura = p.IDPrefeitura AND q.IDProcessoA <> p.IDProcessoA
                 AND ((q.Numero = p.NumProcPrincipal AND q.Ano = p.AnoProcPrincipal)
                   OR (q.NumProcPrincipal = p.Numero AND q.AnoProcPrincipal = p.Ano))
                WHERE p.IDProcessoA = intIDProcesso
                  AND (q.Status = strNovoStatus OR EXISTS (SELECT 1 FROM TbRemessaAJU r WHERE r.IDProcessoA = q.IDProcessoA))) THEN
        UPDATE TbProcessoAJU p SET p.Status = strNovoStatus WHERE p.IDProcessoA = intIDProcesso;
        SET strRetorno = 'SIM';
    ELSE
        SET strRetorno = 'NAO';
    END IF;
END$$

-- VerificaLocalFisicoProcesso: 'Br' at the registry office; else the first letter of the profile of the
-- user it was sent to (A assessor, C chefe adm., P procuradoria, S secretario); NULL if never sent
CREATE OR REPLACE PROCEDURE ju_PegaLocalFisico(IN intIDProcesso INT, OUT strLocal VARCHAR(3))
BEGIN
    SET strLocal = (SELECT CASE WHEN v.NoCartorio = 'SIM' THEN 'Br' WHEN v.IDRemessa IS NULL THEN NULL
                                ELSE UPPER(LEFT(u.Perfil, 1)) END
                      FROM VwProcessoAJU v LEFT JOIN TbUsuarioJU u ON u.IDUsuario = v.IDUsuarioCom
                     WHERE v.IDProcessoA = intIDProcesso);
END$$

-- VerificaSeProcessoAdminJaFoiEnviado: 'SIM' when the user already sent the process on (its last sending is his)
CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoAdminFoiEnviado(IN intIDProcesso INT, IN intIDUsuario INT,
    OUT strRetorno VARCHAR(5))
BEGIN
    SET strRetorno = IF(EXISTS (SELECT 1 FROM VwProcessoAJU v WHERE v.IDProcessoA = intIDProcesso AND v.IDRemetente = intIDUsuario),
                        'SIM', 'NAO');
END$$

CREATE OR REPLACE PROCEDURE ju_RemoverInteressado(IN intIDProcesso INT)
BEGIN
    DELETE FROM TbInteressadoJU WHERE IDProcessoA = intIDProcesso;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirInteressado(IN intIDProcesso INT, IN intIDInteressado INT)
BEGIN
    INSERT INTO TbInteressadoJU (IDProcessoA, IDParte)
    SELECT intIDProcesso, intIDInteressado FROM DUAL
     WHERE NOT EXISTS (SELECT 1 FROM TbInteressadoJU i WHERE i.IDProcessoA = intIDProcesso AND i.IDParte = intIDInteressado);
END$$

-- ReceberProcessoAdmin: the user receives the sending waiting for him (or for another, if he may receive for others)
CREATE OR REPLACE PROCEDURE ju_ReceberProcessoAdmin(IN intIDProcesso INT, IN intIDUsuario INT)
BEGIN
    UPDATE TbRemessaAJU r SET r.Recebido = 'SIM', r.DataRecebimento = NOW()
     WHERE r.IDProcessoA = intIDProcesso AND IFNULL(r.Recebido, 'NAO') <> 'SIM'
       AND (r.IDDestino = intIDUsuario
            OR EXISTS (SELECT 1 FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario AND u.PermiteReceber = 'SIM'));
END$$

-- Reports (DsRelatorioProcAdmin). Periods include their last day. Empty text filters select everything.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorFiltros(IN dtInicio DATETIME, IN dtFim DATETIME,
    IN strClassif VARCHAR(250), IN strAssunto VARCHAR(250), IN intIDUsuario INT, IN intIDOrdem INT, IN strObservacao VARCHAR(100))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.Data >= dtInicio AND v.Data < DATE(dtFim) + INTERVAL 1 DAY
       AND (IFNULL(strClassif, '') = '' OR v.Classificacao = strClassif)
       AND (IFNULL(strAssunto, '') = '' OR v.Assunto LIKE CONCAT('%', strAssunto, '%'))
       AND (IFNULL(intIDUsuario, 0) = 0 OR v.IDUsuarioCom = intIDUsuario)
       AND (IFNULL(strObservacao, '') = '' OR v.Obs LIKE CONCAT('%', strObservacao, '%'))
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarDadosRelatorioProcAdminPorPeriodo: deadline of the current sending within the period
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorPrazos(IN dtInicio DATETIME, IN dtFim DATETIME,
    IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.PrazoData >= dtInicio AND v.PrazoData < DATE(dtFim) + INTERVAL 1 DAY
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarDadosRelatorioProcAdminPorPeriodoAutuado: autuacao date within the period
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorAutuacao(IN dtInicio DATETIME, IN dtFim DATETIME,
    IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Data >= dtInicio AND v.Data < DATE(dtFim) + INTERVAL 1 DAY
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorObservacao(IN strObservacao VARCHAR(100), IN intIDPrefeitura INT,
    IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Obs LIKE CONCAT('%', strObservacao, '%')
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorClassific(IN strClassific VARCHAR(50), IN intIDPrefeitura INT,
    IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Classificacao = strClassific
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarDadosRelatorioProcAdminPorFaixa: numbers from strNumProcInicio to strNumProcFim (numeric)
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorFaixa(IN intIDPrefeitura INT, IN strNumProcInicio VARCHAR(50),
    IN strNumProcFim VARCHAR(50), IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Numero REGEXP '^[0-9]+$'
       AND CAST(v.Numero AS UNSIGNED) BETWEEN CAST(strNumProcInicio AS UNSIGNED) AND CAST(strNumProcFim AS UNSIGNED)
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorNumero(IN intIDPrefeitura INT, IN strNumProc VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Numero = strNumProc ORDER BY v.Ano, v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorInteressado(IN strInteressado VARCHAR(100), IN intIDPrefeitura INT,
    IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura
       AND EXISTS (SELECT 1 FROM TbInteressadoJU i JOIN TbParteJU pt ON pt.IDParte = i.IDParte
                    WHERE i.IDProcessoA = v.IDProcessoA AND pt.Nome LIKE CONCAT('%', strInteressado, '%'))
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorAssunto(IN strAssunto VARCHAR(250), IN intIDPrefeitura INT,
    IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.Assunto LIKE CONCAT('%', strAssunto, '%')
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarDadosRelatorioProcAdminPorUsuario: the processes that are with the user
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPorUsuario(IN intIDUsuario INT, IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.IDUsuarioCom = intIDUsuario
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdmin(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v WHERE v.IDPrefeitura = intIDPrefeitura
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarDetalhesProcAdmin: the last sending of the process
CREATE OR REPLACE PROCEDURE ju_ListarDetalhesProcessoAdmin(IN intIDProcesso INT)
BEGIN
    SELECT r.* FROM VwRemessaAJU r WHERE r.IDProcessoA = intIDProcesso ORDER BY r.IDRemessa DESC LIMIT 1;
END$$

-- ListarRemessaProcessoAdmin: every sending of the process, oldest first
CREATE OR REPLACE PROCEDURE ju_ListarTodasRemessasAdmin(IN intIDProcesso INT)
BEGIN
    SELECT r.* FROM VwRemessaAJU r WHERE r.IDProcessoA = intIDProcesso ORDER BY r.IDRemessa;
END$$

-- IncluirRemessaProcessoAdmin: sends the process to intIDDestino (Recebido 'NAO' until ReceberProcessoAdmin);
-- strArquivado = the sender marked it to be archived
CREATE OR REPLACE PROCEDURE ju_IncluirRemessaAdmin(IN intIDProcesso INT, IN intIDUsuario INT, IN intIDDestino INT,
    IN strProvidencia VARCHAR(2000), IN intPrazoDias INT, IN dtPrazoData DATETIME, IN strExpedirAviso VARCHAR(5),
    IN strRecebido VARCHAR(5), IN strArquivado VARCHAR(5))
BEGIN
    INSERT INTO TbRemessaAJU (IDProcessoA, IDUsuario, IDDestino, Providencia, PrazoDias, PrazoData, ExpedirAviso,
        Recebido, Arquivado, DataEnvio, DataRecebimento)
    VALUES (intIDProcesso, intIDUsuario, intIDDestino, strProvidencia, intPrazoDias, dtPrazoData, strExpedirAviso,
        strRecebido, strArquivado, NOW(), IF(strRecebido = 'SIM', NOW(), NULL));
    UPDATE TbProcessoAJU p SET p.Arquivado = strArquivado WHERE p.IDProcessoA = intIDProcesso;
END$$

-- ListarProcessoAdminPorNumero: runs the SELECT the class builds around the caller's filter
CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorFiltros(IN strFiltro VARCHAR(1000))
BEGIN
    SET @sql = tsql_rewrite(strFiltro);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END$$

-- Lists of the processes with a user (by number, year). "Enviar": received by him and not at the
-- registry office, so he can send them on; the "1" forms also hold those still waiting for his receipt.
CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvioNumero1(IN intIDUsuario INT, IN strNumero VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.NoCartorio = 'NAO' AND v.Numero = strNumero
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvioInteressado(IN intIDUsuario INT, IN strParte VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO'
       AND EXISTS (SELECT 1 FROM TbInteressadoJU i JOIN TbParteJU pt ON pt.IDParte = i.IDParte
                    WHERE i.IDProcessoA = v.IDProcessoA AND pt.Nome LIKE CONCAT('%', strParte, '%'))
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvioObserv(IN intIDUsuario INT, IN strObserv VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO'
       AND v.Obs LIKE CONCAT('%', strObserv, '%')
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvioAssunto(IN intIDUsuario INT, IN strAssunto VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO'
       AND v.Assunto LIKE CONCAT('%', strAssunto, '%')
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvioNumero(IN intIDUsuario INT, IN strNumero VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO' AND v.Numero = strNumero
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvio1(IN intIDUsuario INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.NoCartorio = 'NAO'
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuarioEnvio(IN intIDUsuario INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDUsuarioCom = intIDUsuario AND v.Recebido = 'SIM' AND v.NoCartorio = 'NAO'
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

-- ListarProcessoAdminPorUsuario: every process with the user, received or not, also at the registry office
CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdminPorUsuario(IN intIDUsuario INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v WHERE v.IDUsuarioCom = intIDUsuario
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

-- ListarProcessoAdmin: the municipality's processes (intIDProcesso = 0), or that one process
CREATE OR REPLACE PROCEDURE ju_ListarProcessoAdmin(IN intIDPrefeitura INT, IN intIDProcesso INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND (IFNULL(intIDProcesso, 0) = 0 OR v.IDProcessoA = intIDProcesso)
     ORDER BY ju_OrdemProcA(1, v.Ano, v.Numero, NULL, NULL, NULL), v.IDProcessoA;
END$$

-- AlterarProcessoAdmin: updates the process and writes an audit entry with what changed
CREATE OR REPLACE PROCEDURE ju_AlterarProcessoAdmin(IN intIDUsuario INT, IN intIDProcesso INT, IN intNumero VARCHAR(50),
    IN dtData DATETIME, IN strQtde VARCHAR(10), IN strTipo VARCHAR(20), IN intNumProcPrincipal VARCHAR(50),
    IN intAnoProcPrincipal INT, IN strAssunto VARCHAR(250), IN strObs VARCHAR(250), IN strClassificacao VARCHAR(50),
    IN strTemProcJudicial VARCHAR(5), IN intNumProcJudicial VARCHAR(50), IN strTemAnexo VARCHAR(5),
    IN strNossoNumero VARCHAR(20), IN intAnoProcJudicial INT, IN strNumOrdem VARCHAR(50), IN strAssessor VARCHAR(20))
BEGIN
    DECLARE vDetalhe VARCHAR(4000);
    DECLARE vPref INT;
    DECLARE CONTINUE HANDLER FOR NOT FOUND BEGIN END;
    SELECT p.IDPrefeitura, CONCAT_WS('; ', ju_Mudou('Numero', p.Numero, intNumero), ju_Mudou('Data', p.Data, dtData),
           ju_Mudou('Qtde', p.Qtde, strQtde), ju_Mudou('Tipo', p.Tipo, strTipo),
           ju_Mudou('NumProcPrincipal', p.NumProcPrincipal, intNumProcPrincipal),
           ju_Mudou('AnoProcPrincipal', p.AnoProcPrincipal, intAnoProcPrincipal), ju_Mudou('Assunto', p.Assunto, strAssunto),
           ju_Mudou('Obs', p.Obs, strObs), ju_Mudou('Classificacao', p.Classificacao, strClassificacao),
           ju_Mudou('TemProcJudicial', p.TemProcJudicial, strTemProcJudicial),
           ju_Mudou('NumProcJudicial', p.NumProcJudicial, intNumProcJudicial),
           ju_Mudou('AnoProcJudicial', p.AnoProcJudicial, intAnoProcJudicial), ju_Mudou('TemAnexo', p.TemAnexo, strTemAnexo),
           ju_Mudou('NossoNumero', p.NossoNumero, strNossoNumero), ju_Mudou('NumOrdem', p.NumOrdem, strNumOrdem),
           ju_Mudou('Assessor', p.Assessor, strAssessor))
      INTO vPref, vDetalhe FROM TbProcessoAJU p WHERE p.IDProcessoA = intIDProcesso;
    UPDATE TbProcessoAJU p SET p.Numero = intNumero, p.Ano = YEAR(dtData), p.Data = dtData, p.Qtde = strQtde,
           p.Tipo = strTipo, p.NumProcPrincipal = intNumProcPrincipal, p.AnoProcPrincipal = intAnoProcPrincipal,
           p.Assunto = strAssunto, p.Obs = strObs, p.Classificacao = strClassificacao, p.TemProcJudicial = strTemProcJudicial,
           p.NumProcJudicial = intNumProcJudicial, p.AnoProcJudicial = intAnoProcJudicial, p.TemAnexo = strTemAnexo,
           p.NossoNumero = strNossoNumero, p.NumOrdem = strNumOrdem, p.Assessor = strAssessor
     WHERE p.IDProcessoA = intIDProcesso;
    IF vPref IS NOT NULL THEN
        INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora, IDProcessoA, Detalhe)
        VALUES (vPref, intIDUsuario, 'Alteracao de processo administrativo', NOW(), intIDProcesso, vDetalhe);
    END IF;
END$$

-- IncluirProcessoAdmin: registers the process (Ano = year of its date), audits it, returns its ID
CREATE OR REPLACE PROCEDURE ju_IncluirProcessoAdmin(IN intIDPrefeitura INT, IN intIDUsuario INT, IN intNumero VARCHAR(50),
    IN dtData DATETIME, IN strQtde VARCHAR(10), IN strTipo VARCHAR(20), IN intNumProcPrincipal VARCHAR(50),
    IN intAnoProcPrincipal INT, IN strAssunto VARCHAR(250), IN strObs VARCHAR(250), IN strClassificacao VARCHAR(50),
    IN strTemProcJudicial VARCHAR(5), IN intNumProcJudicial VARCHAR(50), IN strTemAnexo VARCHAR(5),
    OUT intIDProcesso INT, IN strNossoNumero VARCHAR(20), IN intAnoProcJudicial INT, IN strNumOrdem VARCHAR(50),
    IN strAssessor VARCHAR(20))
BEGIN
    INSERT INTO TbProcessoAJU (IDPrefeitura, IDUsuario, Numero, Ano, Data, Qtde, Tipo, NumProcPrincipal, AnoProcPrincipal,
        Assunto, Obs, Classificacao, TemProcJudicial, NumProcJudicial, AnoProcJudicial, TemAnexo, NossoNumero, NumOrdem,
        Assessor, ArquivoInterno, Arquivado, DataCadastro)
    VALUES (intIDPrefeitura, intIDUsuario, intNumero, YEAR(dtData), dtData, strQtde, strTipo, intNumProcPrincipal,
        intAnoProcPrincipal, strAssunto, strObs, strClassificacao, strTemProcJudicial, intNumProcJudicial, intAnoProcJudicial,
        strTemAnexo, strNossoNumero, strNumOrdem, strAssessor, 'NAO', 'NAO', NOW());
    SET intIDProcesso = LAST_INSERT_ID();
    INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora, IDProcessoA, Detalhe)
    VALUES (intIDPrefeitura, intIDUsuario, 'Inclusao de processo administrativo', NOW(), intIDProcesso,
        CONCAT('Numero: ', IFNULL(intNumero, ''), '/', IFNULL(YEAR(dtData), ''), '; Assunto: ', IFNULL(strAssunto, '')));
END$$

-- PegaTipoProcesso: the process's Tipo as a number (0 when it is not one)
CREATE OR REPLACE PROCEDURE ju_PegaTipoProcessoAdministrativo(IN intIDProcesso INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IFNULL((SELECT IF(p.Tipo REGEXP '^[0-9]+$', CAST(p.Tipo AS SIGNED), 0)
                               FROM TbProcessoAJU p WHERE p.IDProcessoA = intIDProcesso), 0);
END$$

CREATE OR REPLACE PROCEDURE ju_PegaAssessorResponsavel(IN intIDPrefeitura INT, IN intIDProcesso INT, OUT strRetorno VARCHAR(20))
BEGIN
    SET strRetorno = (SELECT p.Assessor FROM TbProcessoAJU p
                       WHERE p.IDPrefeitura = intIDPrefeitura AND p.IDProcessoA = intIDProcesso);
END$$

-- PegaTotalProcessosAdministrativosCadastrados: processes the user registered
CREATE OR REPLACE PROCEDURE ju_PegaTotalProcessosAdminCadastrados(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = (SELECT COUNT(*) FROM TbProcessoAJU p WHERE p.IDUsuario = intIDUsuario);
END$$
DELIMITER ;
