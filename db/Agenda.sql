-- Procedures called by src/Agenda.cs, in the order the class calls them.
DELIMITER $$

-- Stops the reminder: the user's entries already due are no longer shown as a popup.
CREATE OR REPLACE PROCEDURE ju_CancelaPopup(IN intIDUsuario INT)
BEGIN
    UPDATE TbAgendaJU a SET a.Popup = 'NAO'
     WHERE a.IDUsuario = intIDUsuario AND a.Popup = 'SIM' AND DATE(a.DataHora) <= CURDATE();
END$$

-- 1 when the user has an entry for today or earlier whose reminder was not cancelled, else 0.
CREATE OR REPLACE PROCEDURE ju_VerificaPopup(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IF(EXISTS(SELECT 1 FROM TbAgendaJU a
                                WHERE a.IDUsuario = intIDUsuario AND a.Popup = 'SIM'
                                  AND DATE(a.DataHora) <= CURDATE()), 1, 0);
END$$

-- A changed date reminds again.
CREATE OR REPLACE PROCEDURE ju_AlterarAgenda(IN intIDAgenda INT, IN strAssunto VARCHAR(100), IN strReferencia VARCHAR(100),
                                             IN strProvidencia VARCHAR(100), IN dtDataHora DATETIME)
BEGIN
    UPDATE TbAgendaJU a
       SET a.Assunto = strAssunto, a.Referencia = strReferencia, a.Providencia = strProvidencia,
           a.Popup = IF(a.DataHora <=> dtDataHora, a.Popup, 'SIM'), a.DataHora = dtDataHora
     WHERE a.IDAgenda = intIDAgenda;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirAgenda(IN intIDUsuario INT, IN strAssunto VARCHAR(100), IN strReferencia VARCHAR(100),
                                             IN strProvidencia VARCHAR(100), IN dtDataHora DATETIME)
BEGIN
    INSERT INTO TbAgendaJU (IDUsuario, Assunto, Referencia, Providencia, DataHora, Popup)
    VALUES (intIDUsuario, strAssunto, strReferencia, strProvidencia, dtDataHora, 'SIM');
END$$

-- One entry (ListarAgenda).
CREATE OR REPLACE PROCEDURE ju_ListarAgendaUsuario(IN intIDAgenda INT)
BEGIN
    SELECT a.IDAgenda, a.IDUsuario, a.Assunto, a.Referencia, a.Providencia, a.DataHora, a.Popup
      FROM TbAgendaJU a WHERE a.IDAgenda = intIDAgenda;
END$$

-- The user's entries (ListarAgendaPorUsuario). IDOrdem: 1 date/time, 2 subject, 3 reference,
-- 4 providence, otherwise newest first.
CREATE OR REPLACE PROCEDURE ju_ListarAgenda(IN intIDUsuario INT, IN intIDOrdem INT)
BEGIN
    SELECT a.IDAgenda, a.IDUsuario, a.Assunto, a.Referencia, a.Providencia, a.DataHora, a.Popup
      FROM TbAgendaJU a WHERE a.IDUsuario = intIDUsuario
     ORDER BY CASE WHEN intIDOrdem = 2 THEN a.Assunto
                   WHEN intIDOrdem = 3 THEN a.Referencia
                   WHEN intIDOrdem = 4 THEN a.Providencia END,
              CASE WHEN intIDOrdem = 1 THEN a.DataHora END,
              CASE WHEN intIDOrdem NOT IN (1, 2, 3, 4) THEN a.DataHora END DESC,
              a.IDAgenda;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirAgenda(IN intIDAgenda INT)
BEGIN
    DELETE FROM TbAgendaJU WHERE IDAgenda = intIDAgenda;
END$$

CREATE OR REPLACE PROCEDURE ju_PegaTotalCadastrosAgenda(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno FROM TbAgendaJU a WHERE a.IDUsuario = intIDUsuario;
END$$

DELIMITER ;
