-- Procedures of src/UsuarioConsulta.cs, in the order the class calls them: a party's (TbParteJU)
-- login to consult its judicial processes, one login per party, unique in the municipality.
DELIMITER $$

-- ConsultarProcessos: the judicial processes in which the party takes part, latest first
CREATE OR REPLACE PROCEDURE ju_ConsultaProcessoUsuarioConsulta(IN intIDParte INT)
BEGIN
    SELECT p.* FROM TbProcessoJJU p
     WHERE p.IDProcessoJ IN (SELECT pp.IDProcessoJ FROM TbParteProcessoJU pp WHERE pp.IDParte = intIDParte)
     ORDER BY p.DataDistrib DESC, p.IDProcessoJ DESC;
END $$

-- ExcluirUsuario: removes the party's consult login
CREATE OR REPLACE PROCEDURE ju_ExcluirUsuarioConsulta(IN intIDParte INT)
BEGIN
    DELETE FROM TbUsuarioConsultaJU WHERE IDParte = intIDParte;
END $$

-- IncluirUsuario: gives the party its consult login (replacing one it had); a login that another
-- party of the municipality already uses is refused with an error
CREATE OR REPLACE PROCEDURE ju_IncluirUsuarioConsulta(IN intIDParte INT, IN strLogin VARCHAR(20), IN strSenha VARCHAR(20))
BEGIN
    DECLARE prefeitura INT;
    SET prefeitura = (SELECT p.IDPrefeitura FROM TbParteJU p WHERE p.IDParte = intIDParte);
    IF prefeitura IS NULL THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Parte inexistente';
    END IF;
    IF EXISTS (SELECT 1 FROM TbUsuarioConsultaJU c
                WHERE c.IDPrefeitura = prefeitura AND c.Login = strLogin AND c.IDParte <> intIDParte) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Login ja utilizado';
    END IF;
    DELETE FROM TbUsuarioConsultaJU WHERE IDParte = intIDParte;
    INSERT INTO TbUsuarioConsultaJU (IDPrefeitura, IDParte, Login, Senha, DataCadastro)
    VALUES (prefeitura, intIDParte, strLogin, strSenha, NOW());
END $$

-- ValidaUsuario: intRetorno = the IDParte whose login and password these are in the municipality
-- (the party still active), else 0
CREATE OR REPLACE PROCEDURE ju_ValidarAcessoUsuarioConsulta(IN intIDPrefeitura INT, IN strLogin VARCHAR(20),
    IN strSenha VARCHAR(20), OUT intRetorno INT)
BEGIN
    SELECT COALESCE(MAX(c.IDParte), 0) INTO intRetorno FROM TbUsuarioConsultaJU c
      JOIN TbParteJU p ON p.IDParte = c.IDParte
     WHERE c.IDPrefeitura = intIDPrefeitura AND c.Login = strLogin AND c.Senha = BINARY strSenha
       AND p.Ativar = 'SIM';
END $$

DELIMITER ;
