-- Procedures of src/Parte.cs (parties), in the order the class calls them.
-- Ativar = 'SIM' while active; InativarParte sets 'NAO'.
DELIMITER $$

-- strNome holds the SELECT that the caller builds; it runs as given.
CREATE OR REPLACE PROCEDURE ju_ListarPartePorFiltroNome(IN strNome VARCHAR(250))
BEGIN
    SET @sql = tsql_rewrite(strNome);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END$$

-- Active parties as "Nome - CPF/CNPJ" (Nome alone when the number is empty);
-- IDParte 0 = all of the municipality, else that one.
CREATE OR REPLACE PROCEDURE ju_ListarPartesConcatenando(IN intIDPrefeitura INT, IN intIDParte INT)
BEGIN
    SELECT p.IDParte, CONCAT_WS(' - ', p.Nome, NULLIF(p.CPF, '')) AS Nome
    FROM TbParteJU p
    WHERE p.IDPrefeitura = intIDPrefeitura AND p.Ativar = 'SIM'
      AND (IFNULL(intIDParte, 0) = 0 OR p.IDParte = intIDParte)
    ORDER BY p.Nome, p.IDParte;
END$$

-- The interested parties (creditors) of a precatorio.
CREATE OR REPLACE PROCEDURE ju_ListarPartesPorPrecatorio(IN intIDPrefeitura INT, IN intIDProcesso INT)
BEGIN
    SELECT p.* FROM TbParteJU p
    INNER JOIN TbCredorPrecatorioJU c ON c.IDParte = p.IDParte
    WHERE c.IDPrecatorio = intIDProcesso AND p.IDPrefeitura = intIDPrefeitura
    ORDER BY p.Nome, p.IDParte;
END$$

-- The interested parties of an administrative process, as "Nome - CPF/CNPJ".
CREATE OR REPLACE PROCEDURE ju_ListarPartesPorProcessoAdmin(IN intIDPrefeitura INT, IN intIDProcesso INT)
BEGIN
    SELECT p.IDParte, CONCAT_WS(' - ', p.Nome, NULLIF(p.CPF, '')) AS Nome
    FROM TbParteJU p
    INNER JOIN TbInteressadoJU i ON i.IDParte = p.IDParte
    WHERE i.IDProcessoA = intIDProcesso AND p.IDPrefeitura = intIDPrefeitura
    ORDER BY p.Nome, p.IDParte;
END$$

-- Parties active or not; IDParte 0 = all of the municipality, else that one.
CREATE OR REPLACE PROCEDURE ju_ListarPartesMesmoInativa(IN intIDPrefeitura INT, IN intIDParte INT)
BEGIN
    SELECT p.* FROM TbParteJU p
    WHERE p.IDPrefeitura = intIDPrefeitura
      AND (IFNULL(intIDParte, 0) = 0 OR p.IDParte = intIDParte)
    ORDER BY p.Nome, p.IDParte;
END$$

-- Active parties; IDParte 0 = all of the municipality, else that one.
CREATE OR REPLACE PROCEDURE ju_ListarPartes(IN intIDPrefeitura INT, IN intIDParte INT)
BEGIN
    SELECT p.* FROM TbParteJU p
    WHERE p.IDPrefeitura = intIDPrefeitura AND p.Ativar = 'SIM'
      AND (IFNULL(intIDParte, 0) = 0 OR p.IDParte = intIDParte)
    ORDER BY p.Nome, p.IDParte;
END$$

-- The party's name; NULL when there is none.
CREATE OR REPLACE PROCEDURE ju_PegaNomeParte(IN intIDParte INT, OUT strNome VARCHAR(100))
BEGIN
    SET strNome = (SELECT p.Nome FROM TbParteJU p WHERE p.IDParte = intIDParte);
END$$

-- ID of the party with this exact name in the municipality (the active one first);
-- NULL when there is none.
CREATE OR REPLACE PROCEDURE ju_PegaIDParte(IN strNome VARCHAR(100), OUT intIDParte INT, IN intIDPrefeitura INT)
BEGIN
    SET intIDParte = (SELECT p.IDParte FROM TbParteJU p
                      WHERE p.IDPrefeitura = intIDPrefeitura AND p.Nome = strNome
                      ORDER BY p.Ativar = 'SIM' DESC, p.IDParte LIMIT 1);
END$$

CREATE OR REPLACE PROCEDURE ju_InativarParte(IN intIDParte INT)
BEGIN
    UPDATE TbParteJU SET Ativar = 'NAO' WHERE IDParte = intIDParte;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarParte(IN intIDParte INT, IN strNome VARCHAR(100), IN strNomeContato VARCHAR(100),
    IN strRG VARCHAR(20), IN strCPF VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(50),
    IN strComplemento VARCHAR(50), IN strCEP VARCHAR(10), IN strBairro VARCHAR(50), IN strCidade VARCHAR(100),
    IN strEstado VARCHAR(5), IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20),
    IN strEmail VARCHAR(100), IN strTipoPessoa VARCHAR(20), IN strAtivado VARCHAR(5), IN strObs VARCHAR(250),
    IN strPermite VARCHAR(3), IN strLogin VARCHAR(20), IN strSenha VARCHAR(20))
BEGIN
    UPDATE TbParteJU SET Nome = strNome, NomeContato = strNomeContato, RG = strRG, CPF = strCPF,
        Endereco = strEndereco, Numero = strNumero, Complemento = strComplemento, CEP = strCEP, Bairro = strBairro,
        Cidade = strCidade, Estado = strEstado, Celular = strCelular, Fone = strFone, FoneRecado = strFoneRecado,
        Email = strEmail, TipoPessoa = strTipoPessoa, Ativar = strAtivado, Obs = strObs, Permite = strPermite,
        Login = strLogin, Senha = strSenha
    WHERE IDParte = intIDParte;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirParte(IN strTipo VARCHAR(20), IN intIDPrefeitura INT, IN strNome VARCHAR(100),
    IN strRG VARCHAR(20), IN strCPF VARCHAR(20), IN strEndereco VARCHAR(100), IN strNumero VARCHAR(50),
    IN strComplemento VARCHAR(50), IN strCEP VARCHAR(10), IN strCidade VARCHAR(100), IN strEstado VARCHAR(5),
    IN strCelular VARCHAR(20), IN strFone VARCHAR(20), IN strFoneRecado VARCHAR(20), IN strEmail VARCHAR(100),
    IN strAtivado VARCHAR(5), IN strBairro VARCHAR(50), IN strNomeContato VARCHAR(100), OUT intIDParte INT,
    IN strObs VARCHAR(250), IN strPermite VARCHAR(3), IN strLogin VARCHAR(20), IN strSenha VARCHAR(20))
BEGIN
    INSERT INTO TbParteJU (IDPrefeitura, TipoPessoa, Nome, NomeContato, RG, CPF, Endereco, Numero, Complemento, CEP,
        Bairro, Cidade, Estado, Celular, Fone, FoneRecado, Email, Ativar, Obs, Permite, Login, Senha)
    VALUES (intIDPrefeitura, strTipo, strNome, strNomeContato, strRG, strCPF, strEndereco, strNumero, strComplemento,
        strCEP, strBairro, strCidade, strEstado, strCelular, strFone, strFoneRecado, strEmail, strAtivado, strObs,
        strPermite, strLogin, strSenha);
    SET intIDParte = LAST_INSERT_ID();
END$$

-- Number of active parties of the municipality.
CREATE OR REPLACE PROCEDURE ju_PegaTotalPartesCadastradas(IN intIDPrefeitura INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = (SELECT COUNT(*) FROM TbParteJU p WHERE p.IDPrefeitura = intIDPrefeitura AND p.Ativar = 'SIM');
END$$

DELIMITER ;
