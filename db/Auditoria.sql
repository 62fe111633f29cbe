-- Procedures of src/Auditoria.cs, in the order the class calls them.
-- TbAuditoriaJU holds the users' actions (RegistrarAcaoEfetuada: no process) and the audit of
-- processes (IDProcessoA / IDProcessoJ set, Detalhe = what changed).
-- VwAuditoriaJU (also read by db/Relatorio.sql): an entry with its user's Nome and Login.

CREATE OR REPLACE VIEW VwAuditoriaJU AS
SELECT a.*, u.Nome, u.Login FROM TbAuditoriaJU a LEFT JOIN TbUsuarioJU u ON u.IDUsuario = a.IDUsuario;

DELIMITER $$

-- PegaIDAuditoria: the latest action of the municipality with this text (NULL when none)
CREATE OR REPLACE PROCEDURE ju_PegaIDAuditoria(IN intIDPrefeitura INT, IN strAcao VARCHAR(250), OUT intIDAuditoria INT)
BEGIN
    SELECT MAX(a.IDAuditoria) INTO intIDAuditoria FROM TbAuditoriaJU a
     WHERE a.IDPrefeitura = intIDPrefeitura AND a.Acao = strAcao;
END $$

-- ExcluirTudo: deletes every recorded action of the municipality (the audit of processes stays)
CREATE OR REPLACE PROCEDURE ju_ExcluirTodasAcoesEfetuadas(IN intIDPrefeitura INT)
BEGIN
    DELETE FROM TbAuditoriaJU
     WHERE IDPrefeitura = intIDPrefeitura AND IDProcessoA IS NULL AND IDProcessoJ IS NULL;
END $$

-- Excluir: deletes one recorded action
CREATE OR REPLACE PROCEDURE ju_ExcluirAcaoEfetuada(IN intIDAuditoria INT)
BEGIN
    DELETE FROM TbAuditoriaJU WHERE IDAuditoria = intIDAuditoria;
END $$

-- RegistrarAcaoEfetuada: records a user's action, now
CREATE OR REPLACE PROCEDURE ju_RegistraAcaoEfetuada(IN intIDPrefeitura INT, IN strAcao VARCHAR(250), IN intIDUsuario INT)
BEGIN
    INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora)
    VALUES (intIDPrefeitura, intIDUsuario, strAcao, NOW());
END $$

-- ListarAcoesEfetuadas: the municipality's recorded actions from dtInicio through the day of
-- dtFinal, of one user (all users when intIDUsuario is 0 or less), ordered by intOrdenar:
-- 1 date (oldest first), 2 user's name, 3 action; anything else the latest first
CREATE OR REPLACE PROCEDURE ju_ListarAcaoEfetuada(IN intIDPrefeitura INT, IN intIDUsuario INT,
    IN dtInicio DATETIME, IN dtFinal DATETIME, IN intOrdenar INT)
BEGIN
    SELECT a.IDAuditoria, a.IDPrefeitura, a.IDUsuario, a.Nome, a.Login, a.Acao, a.DataHora FROM VwAuditoriaJU a
     WHERE a.IDPrefeitura = intIDPrefeitura AND a.IDProcessoA IS NULL AND a.IDProcessoJ IS NULL
       AND (intIDUsuario IS NULL OR intIDUsuario <= 0 OR a.IDUsuario = intIDUsuario)
       AND a.DataHora >= DATE(dtInicio) AND a.DataHora < DATE(dtFinal) + INTERVAL 1 DAY
     ORDER BY CASE WHEN intOrdenar = 1 THEN a.DataHora END,
              CASE WHEN intOrdenar = 2 THEN a.Nome END,
              CASE WHEN intOrdenar = 3 THEN a.Acao END,
              CASE WHEN intOrdenar IN (1, 2, 3) THEN a.IDAuditoria END,
              a.DataHora DESC, a.IDAuditoria DESC;
END $$

-- ListarAuditoriaProcessoAdmin: the audit entries of an administrative process, in order
CREATE OR REPLACE PROCEDURE JU_ListaAuditoriaProcesso_P1(IN IntIdProcessoa INT)
BEGIN
    SELECT a.IDAuditoria, a.IDProcessoA, a.IDUsuario, a.Nome, a.Login, a.Acao, a.DataHora FROM VwAuditoriaJU a
     WHERE a.IDProcessoA = IntIdProcessoa
     ORDER BY a.DataHora, a.IDAuditoria;
END $$

-- ListarAuditoriaProcessoJudicial: the audit entries of a judicial process, in order
CREATE OR REPLACE PROCEDURE JU_ListaAuditoriaProcessoJudicial_P1(IN IntIdProcessoj INT)
BEGIN
    SELECT a.IDAuditoria, a.IDProcessoJ, a.IDUsuario, a.Nome, a.Login, a.Acao, a.DataHora FROM VwAuditoriaJU a
     WHERE a.IDProcessoJ = IntIdProcessoj
     ORDER BY a.DataHora, a.IDAuditoria;
END $$

-- ListarDetalheAuditoriaProcessoAdmin: what one audit entry of an administrative process changed
CREATE OR REPLACE PROCEDURE JU_ListaAuditoriaProcesso_P2(IN IntIdAuditoria INT)
BEGIN
    SELECT a.IDAuditoria, a.IDProcessoA, a.IDUsuario, a.Nome, a.Acao, a.DataHora, a.Detalhe FROM VwAuditoriaJU a
     WHERE a.IDAuditoria = IntIdAuditoria AND a.IDProcessoA IS NOT NULL;
END $$

-- ListarDetalheAuditoriaProcessoJudicial: what one audit entry of a judicial process changed
CREATE OR REPLACE PROCEDURE JU_ListaAuditoriaProcessoJudicial_P2(IN IntIdAuditoria INT)
BEGIN
    SELECT a.IDAuditoria, a.IDProcessoJ, a.IDUsuario, a.Nome, a.Acao, a.DataHora, a.Detalhe FROM VwAuditoriaJU a
     WHERE a.IDAuditoria = IntIdAuditoria AND a.IDProcessoJ IS NOT NULL;
END $$

-- ListarDetalheAuditoriaPartesProcessoAdmin: the interested parties of an administrative process
CREATE OR REPLACE PROCEDURE JU_ListaAuditoriaProcesso_P3(IN IntIdProcessoa INT)
BEGIN
    SELECT i.IDInteressado, i.IDProcessoA, p.IDParte, p.Nome, p.CPF, p.TipoPessoa
      FROM TbInteressadoJU i JOIN TbParteJU p ON p.IDParte = i.IDParte
     WHERE i.IDProcessoA = IntIdProcessoa
     ORDER BY p.Nome;
END $$

DELIMITER ;
