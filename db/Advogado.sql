-- Procedures of src/Advogado.cs (lawyers), in the order the class calls them.
-- Ativado = 'SIM' while active; InativarAdvogado sets 'NAO'.
DELIMITER $$

-- ID of the lawyer with this exact name in the municipality (the active one first);
-- NULL when there is none.
CREATE OR REPLACE PROCEDURE ju_PegaIDAdvogado(IN intIDPrefeitura INT, IN strNome VARCHAR(100), OUT intIDAdvogado INT)
BEGIN
    SET intIDAdvogado = (SELECT a.IDAdvogado FROM TbAdvogadoJU a
                         WHERE a.IDPrefeitura = intIDPrefeitura AND a.Nome = strNome
                         ORDER BY a.Ativado = 'SIM' DESC, a.IDAdvogado LIMIT 1);
END$$

-- strNome holds the SELECT that the caller builds; it runs as given.
CREATE OR REPLACE PROCEDURE ju_ListarAdvogadoPorFiltroNome(IN strNome VARCHAR(250))
BEGIN
    SET @sql = tsql_rewrite(strNome);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END$$

-- One lawyer, active or not (the form that alters it).
CREATE OR REPLACE PROCEDURE ju_ListarApenas1Advogado(IN intIDPrefeitura INT, IN intIDAdvogado INT)
BEGIN
    SELECT a.* FROM TbAdvogadoJU a
    WHERE a.IDPrefeitura = intIDPrefeitura AND a.IDAdvogado = intIDAdvogado;
END$$

-- Active lawyers of the municipality by name; IDAdvogado 0 = all of them, else that one.
CREATE OR REPLACE PROCEDURE ju_ListarAdvogados(IN intIDPrefeitura INT, IN intIDAdvogado INT)
BEGIN
    SELECT a.* FROM TbAdvogadoJU a
    WHERE a.IDPrefeitura = intIDPrefeitura AND a.Ativado = 'SIM'
      AND (IFNULL(intIDAdvogado, 0) = 0 OR a.IDAdvogado = intIDAdvogado)
    ORDER BY a.Nome, a.IDAdvogado;
END$$

CREATE OR REPLACE PROCEDURE ju_InativarAdvogado(IN intIDAdvogado INT)
BEGIN
    UPDATE TbAdvogadoJU SET Ativado = 'NAO' WHERE IDAdvogado = intIDAdvogado;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarAdvogado(IN intIDAdvogado INT, IN strNome VARCHAR(100), IN strRG VARCHAR(20),
    IN strCPF VARCHAR(20), IN strOAB VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(20),
    IN strComplemento VARCHAR(10), IN strCEP VARCHAR(10), IN strBairro VARCHAR(50), IN strCidade VARCHAR(100),
    IN strEstado VARCHAR(5), IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20),
    IN strEmail VARCHAR(100), IN strAtivado VARCHAR(5), IN strAdvogadoPrefeitura VARCHAR(3))
BEGIN
    UPDATE TbAdvogadoJU SET Nome = strNome, RG = strRG, CPF = strCPF, OAB = strOAB, Endereco = strEndereco,
        Numero = strNumero, Complemento = strComplemento, CEP = strCEP, Bairro = strBairro, Cidade = strCidade,
        Estado = strEstado, Celular = strCelular, Fone = strFone, FoneRecado = strFoneRecado, Email = strEmail,
        Ativado = strAtivado, AdvogadoPrefeitura = strAdvogadoPrefeitura
    WHERE IDAdvogado = intIDAdvogado;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirAdvogado(IN intIDPrefeitura INT, IN strNome VARCHAR(100), IN strRG VARCHAR(20),
    IN strCPF VARCHAR(20), IN strOAB VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(20),
    IN strComplemento VARCHAR(10), IN strCEP VARCHAR(10), IN strBairro VARCHAR(50), IN strCidade VARCHAR(100),
    IN strEstado VARCHAR(5), IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20),
    IN strEmail VARCHAR(100), IN strAtivado VARCHAR(5), IN strAdvogadoPrefeitura VARCHAR(3), OUT intIDAdvogado INT)
BEGIN
    INSERT INTO TbAdvogadoJU (IDPrefeitura, Nome, RG, CPF, OAB, Endereco, Numero, Complemento, CEP, Bairro, Cidade,
        Estado, Celular, Fone, FoneRecado, Email, Ativado, AdvogadoPrefeitura)
    VALUES (intIDPrefeitura, strNome, strRG, strCPF, strOAB, strEndereco, strNumero, strComplemento, strCEP, strBairro,
        strCidade, strEstado, strCelular, strFone, strFoneRecado, strEmail, strAtivado, strAdvogadoPrefeitura);
    SET intIDAdvogado = LAST_INSERT_ID();
END$$

-- Number of active lawyers of the municipality (the caller sends the ID as text).
CREATE OR REPLACE PROCEDURE ju_PegaTotalAdvogadosCadastrados(IN intIDPrefeitura VARCHAR(100))
BEGIN
    SELECT COUNT(*) AS Total FROM TbAdvogadoJU a
    WHERE a.IDPrefeitura = intIDPrefeitura AND a.Ativado = 'SIM';
END$$

DELIMITER ;
