-- Procedures that src/Cartorio.cs calls, in the order of the class (MariaDB).
-- A process is at the registry office (cartorio) while it has a TbRemessaCartorioJU row not
-- returned (Devolvido <> 'SIM'); Recebido tells whether the office received it. The lists read
-- VwProcessoAJU and sort with ju_OrdemProcA (db/ProcessoAdministrativo.sql):
-- IDOrdem 1 number, 2 autuacao date, 3 subject, 4 interested party.

DELIMITER $$
-- AtualizaStatusArquivoInterno: 'SIM' puts the process in the internal archive, 'NAO' takes it out
CREATE OR REPLACE PROCEDURE ju_AlterarStatusArquivoInterno(IN intIDProcesso INT, IN strStatus VARCHAR(3))
BEGIN
    UPDATE TbProcessoAJU p SET p.ArquivoInterno = IFNULL(strStatus, 'NAO') WHERE p.IDProcessoA = intIDProcesso;
END$$

-- VerificaSeProcessoFoiEnviadoParaUsuarioEEstaPendenteRecebimento: 1 while its last sending to a user waits for receipt
CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoFoiEnviadoParaOutroUsuario(IN intIDProcesso INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IFNULL((SELECT IF(v.Recebido = 'NAO', 1, 0) FROM VwProcessoAJU v WHERE v.IDProcessoA = intIDProcesso), 0);
END$$

CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoEstaNoArquivoInterno(IN intIDProcesso INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IF(EXISTS (SELECT 1 FROM TbProcessoAJU p WHERE p.IDProcessoA = intIDProcesso AND p.ArquivoInterno = 'SIM'), 1, 0);
END$$

-- VerificaSeProcessoEstaNoCartorio: 1 while sent to the registry office and not returned (received there or not)
CREATE OR REPLACE PROCEDURE ju_VerificaSeProcessoEstaNoCartorio(IN intIDProcesso INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = IF(EXISTS (SELECT 1 FROM TbRemessaCartorioJU c
                                 WHERE c.IDProcessoA = intIDProcesso AND IFNULL(c.Devolvido, 'NAO') <> 'SIM'), 1, 0);
END$$

-- IncluirRemessaCartorarios: the user sends the process to the registry office (once while it is there)
CREATE OR REPLACE PROCEDURE ju_IncluirRemessaCartorio(IN intIDProcesso INT, IN intIDUsuario INT)
BEGIN
    INSERT INTO TbRemessaCartorioJU (IDProcessoA, IDUsuario, DataEnvio, Recebido, Devolvido)
    SELECT intIDProcesso, intIDUsuario, NOW(), 'NAO', 'NAO' FROM DUAL
     WHERE NOT EXISTS (SELECT 1 FROM TbRemessaCartorioJU c
                        WHERE c.IDProcessoA = intIDProcesso AND IFNULL(c.Devolvido, 'NAO') <> 'SIM');
END$$

-- DevolverProcessoCartorioParaUsuario: the caller sends the process's IDProcessoA under this name. The office
-- returns the process to the user who sent it: a sending to him that waits for his receipt (ReceberProcessoAdmin).
CREATE OR REPLACE PROCEDURE ju_DevolverProcessoCartorioParaUsuario(IN intIDRemessa INT)
BEGIN
    DECLARE vID INT;
    DECLARE vUsuario INT;
    DECLARE vRecebeu INT;
    DECLARE CONTINUE HANDLER FOR NOT FOUND BEGIN END;
    SELECT c.IDRemessa, c.IDUsuario, c.IDUsuarioRecebimento INTO vID, vUsuario, vRecebeu FROM TbRemessaCartorioJU c
     WHERE c.IDProcessoA = intIDRemessa AND IFNULL(c.Devolvido, 'NAO') <> 'SIM' ORDER BY c.IDRemessa DESC LIMIT 1;
    IF vID IS NOT NULL THEN
        UPDATE TbRemessaCartorioJU c SET c.Devolvido = 'SIM', c.DataDevolucao = NOW() WHERE c.IDRemessa = vID;
        INSERT INTO TbRemessaAJU (IDProcessoA, IDUsuario, IDDestino, Providencia, Recebido, Arquivado, DataEnvio)
        VALUES (intIDRemessa, vRecebeu, vUsuario, 'Devolvido pelo cartorio', 'NAO', 'NAO', NOW());
    END IF;
END$$

-- ReceberProcessoCartorario: the registry office's user receives the process sent to it
CREATE OR REPLACE PROCEDURE ju_ReceberProcessoCartorio(IN intIDProcesso INT, IN intIDUsuario INT)
BEGIN
    UPDATE TbRemessaCartorioJU c SET c.Recebido = 'SIM', c.IDUsuarioRecebimento = intIDUsuario, c.DataRecebimento = NOW()
     WHERE c.IDProcessoA = intIDProcesso AND IFNULL(c.Devolvido, 'NAO') <> 'SIM' AND IFNULL(c.Recebido, 'NAO') <> 'SIM';
END$$

-- ListarProcessosRemetidosPorDataAutuacao / PorAssunto / PorParte / PorNumero: processes at the registry office
CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioPorDataAutuacao(IN intIDPrefeitura INT, IN dtAutuacao DATETIME, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND DATE(v.Data) = DATE(dtAutuacao)
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioPorAssunto(IN intIDPrefeitura INT, IN strAssunto VARCHAR(250), IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.Assunto LIKE CONCAT('%', strAssunto, '%')
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioPorParte(IN intIDPrefeitura INT, IN strNomeParte VARCHAR(100), IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM'
       AND EXISTS (SELECT 1 FROM TbInteressadoJU i JOIN TbParteJU pt ON pt.IDParte = i.IDParte
                    WHERE i.IDProcessoA = v.IDProcessoA AND pt.Nome LIKE CONCAT('%', strNomeParte, '%'))
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioPorNumero(IN intIDPrefeitura INT, IN intNumProc VARCHAR(50))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.Numero = intNumProc
     ORDER BY v.Ano, v.IDProcessoA;
END$$

-- ListarProcessosRecebidosCartorio(PorNumero): received by the registry office
CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioRecebidoPorNumero(IN intIDPrefeitura INT, IN strNumero VARCHAR(20))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.RecebidoCartorio = 'SIM' AND v.Numero = strNumero
     ORDER BY v.Ano, v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioRecebido(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.RecebidoCartorio = 'SIM'
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$

-- ListarProcessosRemetidosAoCartorio(PorNumero): sent to the registry office, waiting for its receipt
CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorioReceberPorNumero(IN intIDPrefeitura INT, IN strNumero VARCHAR(20))
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.RecebidoCartorio = 'NAO' AND v.Numero = strNumero
     ORDER BY v.Ano, v.IDProcessoA;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarProcessoCartorio(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT v.* FROM VwProcessoAJU v
     WHERE v.IDPrefeitura = intIDPrefeitura AND v.NoCartorio = 'SIM' AND v.RecebidoCartorio = 'NAO'
     ORDER BY ju_OrdemProcA(intIDOrdem, v.Ano, v.Numero, v.Data, v.Assunto, v.Interessado), v.IDProcessoA;
END$$
DELIMITER ;
