-- Procedures that src/Publicacao.cs calls, in the order the class calls them.
-- TbPublicacaoJU: publications entered for a judicial process (IDProcesso = TbProcessoJJU.IDProcessoJ)
-- by a user; Lida = 'NAO' until AlterarStatusPublicacaoLida marks it 'SIM'.
-- The lists return VwPublicacaoJU: the publication with its process number (NumProc) and its
-- user's name (NomeUsuario).

CREATE OR REPLACE VIEW VwPublicacaoJU AS
SELECT p.IDPublicacao, p.IDPrefeitura, p.IDUsuario, p.IDProcesso, j.NumProc, p.Data, p.Teor,
       p.Lida, p.IDUsuarioLeitura, p.DataLeitura, u.Nome AS NomeUsuario
  FROM TbPublicacaoJU p
  LEFT JOIN TbProcessoJJU j ON j.IDProcessoJ = p.IDProcesso
  LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario;

DELIMITER $$

-- AlterarStatusPublicacaoLida: marks the publication read by the given user.
CREATE OR REPLACE PROCEDURE ju_AlterarStatusPublicacaoLida(
    IN intIDPublicacao INT,
    IN intIDUsuario INT)
BEGIN
    UPDATE TbPublicacaoJU
       SET Lida = 'SIM', IDUsuarioLeitura = intIDUsuario, DataLeitura = NOW()
     WHERE IDPublicacao = intIDPublicacao;
END$$

-- PegaQtdadePublicNaoLidasUltimos10dias: unread publications of the municipality dated within
-- the last ten days (today included).
CREATE OR REPLACE PROCEDURE ju_PegaQtdadePublicacoesNaoLidasUltimos10(
    IN intIDPrefeitura INT,
    OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbPublicacaoJU p
     WHERE p.IDPrefeitura = intIDPrefeitura
       AND COALESCE(p.Lida, 'NAO') <> 'SIM'
       AND p.Data >= CURDATE() - INTERVAL 10 DAY;
END$$

-- PegaQtdadePublicNaoLidas: unread publications of the user, whatever their date.
CREATE OR REPLACE PROCEDURE ju_PegaQtdadePublicacoesNaoLidas(
    IN intIDUsuario INT,
    OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbPublicacaoJU p
     WHERE p.IDUsuario = intIDUsuario
       AND COALESCE(p.Lida, 'NAO') <> 'SIM';
END$$

-- ListarTextoPublicacao: the one publication with its text.
CREATE OR REPLACE PROCEDURE ju_ListarTextoPublicacao(
    IN intIDPublicacao INT)
BEGIN
    SELECT p.* FROM VwPublicacaoJU p WHERE p.IDPublicacao = intIDPublicacao;
END$$

-- ListarPublicacaoPorData: the publications dated on the day of dtData, in the order entered.
CREATE OR REPLACE PROCEDURE ju_ListarPublicacaoPorData(
    IN dtData DATETIME)
BEGIN
    SELECT p.* FROM VwPublicacaoJU p
     WHERE p.Data >= DATE(dtData) AND p.Data < DATE(dtData) + INTERVAL 1 DAY
     ORDER BY p.IDPublicacao;
END$$

-- ListarTodasPublicacoesPorUsuario: the user's publications, newest first.
CREATE OR REPLACE PROCEDURE ju_ListarTodasPublicacaoPorUsuario(
    IN intIDUsuario INT)
BEGIN
    SELECT p.* FROM VwPublicacaoJU p
     WHERE p.IDUsuario = intIDUsuario
     ORDER BY p.Data DESC, p.IDPublicacao DESC;
END$$

-- ListarPublicacao: the publications of one process, newest first.
CREATE OR REPLACE PROCEDURE ju_ListarPublicacaoPorProcesso(
    IN intIDProcesso INT)
BEGIN
    SELECT p.* FROM VwPublicacaoJU p
     WHERE p.IDProcesso = intIDProcesso
     ORDER BY p.Data DESC, p.IDPublicacao DESC;
END$$

-- IncluirPublicacao: enters an unread publication for the process; returns its new ID.
CREATE OR REPLACE PROCEDURE ju_IncluirPublicacao(
    IN intIDPrefeitura INT,
    IN intIDUsuario INT,
    IN intIDProcesso INT,
    IN dtData DATETIME,
    IN strTeor VARCHAR(6000),
    OUT intIDPublicacao INT)
BEGIN
    INSERT INTO TbPublicacaoJU (IDPrefeitura, IDUsuario, IDProcesso, Data, Teor, Lida)
    VALUES (intIDPrefeitura, intIDUsuario, intIDProcesso, dtData, strTeor, 'NAO');
    SET intIDPublicacao = LAST_INSERT_ID();
END$$

DELIMITER ;
