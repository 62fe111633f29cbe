-- Procedures of src/Assunto.cs (subjects), in the order the class calls them.
-- ListarAssuntoPorFiltro goes through sp_executesql (the stand-in), no procedure of its own.
-- Ativa = 'SIM' while active; InativarAssunto sets 'NAO'.
DELIMITER $$

CREATE OR REPLACE PROCEDURE ju_AlterarAssunto(IN intIDAssunto INT, IN strAcao VARCHAR(250))
BEGIN
    UPDATE TbAssuntoJU SET Assunto = strAcao WHERE IDAssunto = intIDAssunto;
END$$

CREATE OR REPLACE PROCEDURE ju_InativarAssunto(IN intIDAssunto INT)
BEGIN
    UPDATE TbAssuntoJU SET Ativa = 'NAO' WHERE IDAssunto = intIDAssunto;
END$$

-- ID of the subject with this exact text in the municipality (the active one first);
-- NULL when there is none.
CREATE OR REPLACE PROCEDURE ju_PegaIDAssunto(IN intIDPrefeitura INT, IN strAssunto VARCHAR(250), OUT intIDAssunto INT)
BEGIN
    SET intIDAssunto = (SELECT s.IDAssunto FROM TbAssuntoJU s
                        WHERE s.IDPrefeitura = intIDPrefeitura AND s.Assunto = strAssunto
                        ORDER BY s.Ativa = 'SIM' DESC, s.IDAssunto LIMIT 1);
END$$

-- Active subjects by text; IDAssunto 0 = all of the municipality, else that one.
CREATE OR REPLACE PROCEDURE ju_ListarAssunto(IN intIDPrefeitura INT, IN intIDAssunto INT)
BEGIN
    SELECT s.* FROM TbAssuntoJU s
    WHERE s.IDPrefeitura = intIDPrefeitura AND s.Ativa = 'SIM'
      AND (IFNULL(intIDAssunto, 0) = 0 OR s.IDAssunto = intIDAssunto)
    ORDER BY s.Assunto, s.IDAssunto;
END$$

-- The caller sends the municipality ID as text.
CREATE OR REPLACE PROCEDURE ju_IncluirAssunto(IN intIDPrefeitura VARCHAR(100), IN strAcao VARCHAR(250), OUT intRetorno INT)
BEGIN
    INSERT INTO TbAssuntoJU (IDPrefeitura, Assunto, Ativa) VALUES (intIDPrefeitura, strAcao, 'SIM');
    SET intRetorno = LAST_INSERT_ID();
END$$

-- Number of active subjects of the municipality (ID sent as text).
CREATE OR REPLACE PROCEDURE ju_PegaTotalAssuntosCadastrados(IN intIDPrefeitura VARCHAR(100))
BEGIN
    SELECT COUNT(*) AS Total FROM TbAssuntoJU s WHERE s.IDPrefeitura = intIDPrefeitura AND s.Ativa = 'SIM';
END$$

DELIMITER ;
