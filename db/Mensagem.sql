-- Procedures called by src/Mensagem.cs, in the order the class calls them.
-- A message goes from a user (IDUsuario) to the user whose name is NomeDestino; Status is
-- 'NOVA' until the addressee reads it ('LIDA'); ExcluirMensagem inactivates it (Ativa = 'NAO').
DELIMITER $$

CREATE OR REPLACE PROCEDURE ju_PegaTextoMensagem(IN intIDMensagem INT, OUT strMensagem VARCHAR(2000))
BEGIN
    SET strMensagem = (SELECT m.Mensagem FROM TbMensagemJU m WHERE m.IDMensagem = intIDMensagem);
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirMensagem(IN intIDPrefeitura INT, IN intIDUsuario INT, IN strNomeDestino VARCHAR(100),
                                               IN strAssunto VARCHAR(100), IN strMensagem VARCHAR(2000))
BEGIN
    INSERT INTO TbMensagemJU (IDPrefeitura, IDUsuario, Data, Assunto, Mensagem, Status, NomeDestino, Ativa)
    VALUES (intIDPrefeitura, intIDUsuario, NOW(), strAssunto, strMensagem, 'NOVA', strNomeDestino, 'SIM');
END$$

-- The SELECT that ListarMensagemPorFiltro builds, run through the T-SQL rewrite.
CREATE OR REPLACE PROCEDURE ju_ListarMensagemPorFiltro(IN intIDPrefeitura INT, IN strFiltro VARCHAR(2000))
BEGIN
    SET @sql = tsql_rewrite(strFiltro);
    IF TRIM(COALESCE(@sql, '')) <> '' THEN
        PREPARE st FROM @sql;
        EXECUTE st;
        DEALLOCATE PREPARE st;
    END IF;
END$$

CREATE OR REPLACE PROCEDURE ju_PegaDadosMensagem(IN intIDMensagem INT)
BEGIN
    SELECT m.IDMensagem, m.IDPrefeitura, m.IDUsuario, m.Data, m.Assunto, m.Mensagem, m.Status, m.NomeDestino,
           m.Ativa, u.Nome AS Remetente
      FROM TbMensagemJU m LEFT JOIN TbUsuarioJU u ON u.IDUsuario = m.IDUsuario
     WHERE m.IDMensagem = intIDMensagem;
END$$

-- IDTipo 1: the active messages the user received; 2: those the user sent. Newest first.
CREATE OR REPLACE PROCEDURE ju_ListarMensagem(IN intIDUsuario INT, IN intIDTipo INT)
BEGIN
    SELECT m.IDMensagem, m.IDPrefeitura, m.IDUsuario, m.Data, m.Assunto, m.Mensagem, m.Status, m.NomeDestino,
           m.Ativa, r.Nome AS Remetente
      FROM TbMensagemJU m
      JOIN TbUsuarioJU me ON me.IDUsuario = intIDUsuario
      LEFT JOIN TbUsuarioJU r ON r.IDUsuario = m.IDUsuario
     WHERE m.Ativa = 'SIM'
       AND ((intIDTipo = 1 AND m.NomeDestino = me.Nome AND m.IDPrefeitura = me.IDPrefeitura)
         OR (intIDTipo = 2 AND m.IDUsuario = intIDUsuario))
     ORDER BY m.IDMensagem DESC;
END$$

-- The addressee read the message.
CREATE OR REPLACE PROCEDURE ju_AlteraStatusMensagem(IN intIDMensagem INT)
BEGIN
    UPDATE TbMensagemJU m SET m.Status = 'LIDA' WHERE m.IDMensagem = intIDMensagem;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirMensagem(IN intIDMensagem INT)
BEGIN
    UPDATE TbMensagemJU m SET m.Ativa = 'NAO' WHERE m.IDMensagem = intIDMensagem;
END$$

-- Unread active messages received by the user.
CREATE OR REPLACE PROCEDURE ju_ContaMensagemRecebida(IN intIDUsuario INT, OUT intNumMensagem INT)
BEGIN
    SELECT COUNT(*) INTO intNumMensagem
      FROM TbMensagemJU m JOIN TbUsuarioJU me ON me.IDUsuario = intIDUsuario
     WHERE m.Ativa = 'SIM' AND m.Status = 'NOVA' AND m.NomeDestino = me.Nome AND m.IDPrefeitura = me.IDPrefeitura;
END$$

CREATE OR REPLACE PROCEDURE ju_PegaTotalMensagensEnviadas(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno FROM TbMensagemJU m WHERE m.Ativa = 'SIM' AND m.IDUsuario = intIDUsuario;
END$$

CREATE OR REPLACE PROCEDURE ju_PegaTotalMensagensRecebidas(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbMensagemJU m JOIN TbUsuarioJU me ON me.IDUsuario = intIDUsuario
     WHERE m.Ativa = 'SIM' AND m.NomeDestino = me.Nome AND m.IDPrefeitura = me.IDPrefeitura;
END$$

DELIMITER ;
