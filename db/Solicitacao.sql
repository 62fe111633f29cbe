-- Procedures of src/Solicitacao.cs, in the order the class calls them.
-- A request to extend the deadline of an administrative process (TbSolicitacaoJU.IDProcessoA)
-- that a user holds: Status 'PENDENTE', then 'AUTORIZADA' or 'RECUSADA'.
DELIMITER $$

-- PegaDadosSolicitacao: one request, with the requesting user's name and the process number
CREATE OR REPLACE PROCEDURE ju_PegaDadosSolicitacao(IN intIDSolicitacao INT)
BEGIN
    SELECT s.*, u.Nome, u.Login, p.Numero, p.Ano, p.Assunto
      FROM TbSolicitacaoJU s
      LEFT JOIN TbUsuarioJU u ON u.IDUsuario = s.IDUsuario
      LEFT JOIN TbProcessoAJU p ON p.IDProcessoA = s.IDProcessoA
     WHERE s.IDSolicitacao = intIDSolicitacao;
END $$

-- ListarSolicitacoes: the municipality's requests with this status (all when none is given),
-- oldest first
CREATE OR REPLACE PROCEDURE ju_ListarSolicitacao(IN intIDPrefeitura INT, IN strStatus VARCHAR(20))
BEGIN
    SELECT s.*, u.Nome, u.Login, p.Numero, p.Ano, p.Assunto
      FROM TbSolicitacaoJU s
      LEFT JOIN TbUsuarioJU u ON u.IDUsuario = s.IDUsuario
      LEFT JOIN TbProcessoAJU p ON p.IDProcessoA = s.IDProcessoA
     WHERE s.IDPrefeitura = intIDPrefeitura
       AND (strStatus IS NULL OR strStatus = '' OR s.Status = strStatus)
     ORDER BY s.DataSolicitacao, s.IDSolicitacao;
END $$

-- RecusarSolicitacao: refuses a pending request with its observation
CREATE OR REPLACE PROCEDURE ju_RecusarSolicitacao(IN intIDSolicitacao INT, IN strObs VARCHAR(250))
BEGIN
    UPDATE TbSolicitacaoJU s SET s.Status = 'RECUSADA', s.Obs = strObs, s.DataResposta = NOW()
     WHERE s.IDSolicitacao = intIDSolicitacao AND s.Status = 'PENDENTE';
END $$

-- AutorizarSolicitacao: authorises a pending request with the granted days and date, which become
-- the deadline of the latest sending of the process to the requesting user
CREATE OR REPLACE PROCEDURE ju_AutorizarSolicitacao(IN intIDSolicitacao INT, IN intDiasNovoPrazo INT,
    IN dtNovoPrazo DATETIME, IN strObs VARCHAR(250))
BEGIN
    DECLARE processo, usuario, remessa INT;
    SET processo = (SELECT s.IDProcessoA FROM TbSolicitacaoJU s
                     WHERE s.IDSolicitacao = intIDSolicitacao AND s.Status = 'PENDENTE');
    SET usuario = (SELECT s.IDUsuario FROM TbSolicitacaoJU s WHERE s.IDSolicitacao = intIDSolicitacao);
    IF processo IS NOT NULL THEN
        UPDATE TbSolicitacaoJU s SET s.Status = 'AUTORIZADA', s.DiasNovoPrazo = intDiasNovoPrazo,
               s.DataNovoPrazo = dtNovoPrazo, s.Obs = strObs, s.DataResposta = NOW()
         WHERE s.IDSolicitacao = intIDSolicitacao;
        SET remessa = (SELECT MAX(r.IDRemessa) FROM TbRemessaAJU r
                        WHERE r.IDProcessoA = processo AND r.IDDestino = usuario);
        UPDATE TbRemessaAJU r SET r.PrazoDias = intDiasNovoPrazo, r.PrazoData = dtNovoPrazo
         WHERE r.IDRemessa = remessa;
    END IF;
END $$

-- IncluirSolicitacao: a user's request on a process, with the current and the proposed deadline
CREATE OR REPLACE PROCEDURE ju_IncluirSolicitacao(IN intIDProcesso INT, IN intIDUsuario INT, IN intDiasAtual INT,
    IN dtAtual DATETIME, IN intDiasNovo INT, IN dtNovo DATETIME, IN strMotivo VARCHAR(250))
BEGIN
    INSERT INTO TbSolicitacaoJU (IDPrefeitura, IDProcessoA, IDUsuario, DiasAtual, DataAtual, DiasNovo, DataNovo,
        Motivo, Status, DataSolicitacao)
    VALUES ((SELECT u.IDPrefeitura FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario), intIDProcesso,
        intIDUsuario, intDiasAtual, dtAtual, intDiasNovo, dtNovo, strMotivo, 'PENDENTE', NOW());
END $$

DELIMITER ;
