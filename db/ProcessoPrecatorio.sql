-- Procedures of src/ProcessoPrecatorio.cs (precatorios, their instalments and interested
-- parties), in the order the class calls them.
-- VwPrecatorioJU (also read by db/Relatorio.sql): the precatorio's row and its interested
-- parties' names by name (Interessado).

CREATE OR REPLACE VIEW VwPrecatorioJU AS
SELECT pr.*,
       (SELECT GROUP_CONCAT(p.Nome ORDER BY p.Nome SEPARATOR ', ') FROM TbCredorPrecatorioJU c
         INNER JOIN TbParteJU p ON p.IDParte = c.IDParte WHERE c.IDPrecatorio = pr.IDPrecatorio) AS Interessado
  FROM TbPrecatorioJU pr;

DELIMITER $$

-- The currencies (rows from db/seed.sql).
CREATE OR REPLACE PROCEDURE ju_ListarMoedas()
BEGIN
    SELECT m.IDMoeda, m.Moeda, m.Descricao FROM TbMoedaJU m ORDER BY m.IDMoeda;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirParcelaPrecatorio(IN intIDPrecatorio INT, IN intParcela INT, IN intAno INT,
    IN fltValorPago DOUBLE, IN dtPgto DATETIME, IN fltValorDep DOUBLE, IN strNumDoc VARCHAR(50))
BEGIN
    INSERT INTO TbParcelaPrecatorioJU (IDPrecatorio, Parcela, Ano, ValorPago, DataPgto, ValorDep, NumDoc)
    VALUES (intIDPrecatorio, intParcela, intAno, fltValorPago, dtPgto, fltValorDep, strNumDoc);
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirTodasParcelasPrecatorio(IN intIDProcesso INT)
BEGIN
    DELETE FROM TbParcelaPrecatorioJU WHERE IDPrecatorio = intIDProcesso;
END$$

-- One instalment of the precatorio.
CREATE OR REPLACE PROCEDURE ju_ExcluirParcelasPrecatorio(IN intIDProcesso INT, IN intIDParcela INT)
BEGIN
    DELETE FROM TbParcelaPrecatorioJU WHERE IDPrecatorio = intIDProcesso AND IDParcela = intIDParcela;
END$$

-- Removes every interested party of the precatorio (the caller then adds the current ones).
CREATE OR REPLACE PROCEDURE ju_ExcluirCredorParte(IN intIDProcesso INT)
BEGIN
    DELETE FROM TbCredorPrecatorioJU WHERE IDPrecatorio = intIDProcesso;
END$$

-- Ties a party to the precatorio once.
CREATE OR REPLACE PROCEDURE ju_IncluirCredorParte(IN intIDProcesso INT, IN intIDParte INT)
BEGIN
    INSERT INTO TbCredorPrecatorioJU (IDPrecatorio, IDParte)
    SELECT intIDProcesso, intIDParte FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM TbCredorPrecatorioJU c WHERE c.IDPrecatorio = intIDProcesso AND c.IDParte = intIDParte);
END$$

-- The instalments of the precatorio by year and number.
CREATE OR REPLACE PROCEDURE ju_ListaParcelasPrecatorio(IN intIDProcesso INT)
BEGIN
    SELECT pa.* FROM TbParcelaPrecatorioJU pa WHERE pa.IDPrecatorio = intIDProcesso
    ORDER BY pa.Ano, pa.Parcela, pa.IDParcela;
END$$

-- The lists below read VwPrecatorioJU (the precatorio's row and its interested parties' names,
-- Interessado), ordered by NumOrdem.

-- Precatorios with an interested party whose name contains the text.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorInteressado(IN intIDPrefeitura INT, IN strInteressado VARCHAR(100))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v
    WHERE v.IDPrefeitura = intIDPrefeitura
      AND EXISTS (SELECT 1 FROM TbCredorPrecatorioJU c INNER JOIN TbParteJU p ON p.IDParte = c.IDParte
                  WHERE c.IDPrecatorio = v.IDPrecatorio AND p.Nome LIKE CONCAT('%', strInteressado, '%'))
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios paid off ('SIM') or not ('NAO').
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorQuitado(IN intIDPrefeitura INT, IN strQuitado VARCHAR(3))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.Quitado = strQuitado
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios whose nature contains the text.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorNatureza(IN intIDPrefeitura INT, IN strNatureza VARCHAR(20))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.Natureza LIKE CONCAT('%', strNatureza, '%')
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios whose subject contains the text.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorAssunto(IN intIDPrefeitura INT, IN strAssunto VARCHAR(100))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.Assunto LIKE CONCAT('%', strAssunto, '%')
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios by their execution number.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorNumeroExecucao(IN intIDPrefeitura INT, IN strNumero VARCHAR(20))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.NumExecucao = strNumero
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios by the court's order number.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorNumeroOrdemTribunal(IN intIDPrefeitura INT, IN strNumero VARCHAR(20))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.NumOrdemTribunal = strNumero
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- Precatorios by their order number (NumOrdem).
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioPorNumero(IN intIDPrefeitura INT, IN strNumero VARCHAR(20))
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.NumOrdem = strNumero
    ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- All precatorios of the municipality.
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioPrecatorioTodos(IN intIDPrefeitura INT)
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura ORDER BY v.NumOrdem, v.IDPrecatorio;
END$$

-- One precatorio of the municipality.
CREATE OR REPLACE PROCEDURE ju_ListarProcessoPrecatorio(IN intIDPrefeitura INT, IN intIDProcesso INT)
BEGIN
    SELECT v.* FROM VwPrecatorioJU v WHERE v.IDPrefeitura = intIDPrefeitura AND v.IDPrecatorio = intIDProcesso;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarPrecatorio(IN intIDPrecatorio INT,
    IN intNumOrdem VARCHAR(20), IN strNatureza VARCHAR(50), IN intNumOrdemTribunal VARCHAR(20),
    IN intAnoOrdemTribunal INT, IN intNumExecucao VARCHAR(20), IN intAnoExecucao INT,
    IN intNumProcJudicial VARCHAR(20), IN intAnoProcJudicial INT, IN intNumOrdemProcJudicial VARCHAR(20),
    IN intAnoOrdemProcJudicial INT, IN intNumProcAdmin VARCHAR(20), IN intAnoProcAdmin INT,
    IN strObs VARCHAR(500), IN fltValorCondenacao DOUBLE, IN fltValorRequisitado DOUBLE,
    IN fltValorDevido DOUBLE, IN dtData DATETIME, IN strAssunto VARCHAR(250), IN strTipoMoedaCond VARCHAR(5),
    IN strTipoMoedaReq VARCHAR(5), IN strTipoMoedaDev VARCHAR(5), IN strQuitado VARCHAR(3))
BEGIN
    UPDATE TbPrecatorioJU SET
        NumOrdem = intNumOrdem, Natureza = strNatureza, NumOrdemTribunal = intNumOrdemTribunal,
        AnoOrdemTribunal = intAnoOrdemTribunal, NumExecucao = intNumExecucao, AnoExecucao = intAnoExecucao,
        NumProcJudicial = intNumProcJudicial, AnoProcJudicial = intAnoProcJudicial,
        NumOrdemProcJudicial = intNumOrdemProcJudicial, AnoOrdemProcJudicial = intAnoOrdemProcJudicial,
        NumProcAdmin = intNumProcAdmin, AnoProcAdmin = intAnoProcAdmin, Obs = strObs,
        ValorCondenacao = fltValorCondenacao, ValorRequisitado = fltValorRequisitado,
        ValorDevido = fltValorDevido, Data = dtData, Assunto = strAssunto, TipoMoedaCond = strTipoMoedaCond,
        TipoMoedaReq = strTipoMoedaReq, TipoMoedaDev = strTipoMoedaDev, Quitado = strQuitado
    WHERE IDPrecatorio = intIDPrecatorio;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirPrecatorio(IN intIDPrefeitura INT, IN intIDUsuario INT,
    IN intNumOrdem VARCHAR(20), IN strNatureza VARCHAR(50), IN intNumOrdemTribunal VARCHAR(20),
    IN intAnoOrdemTribunal INT, IN intNumExecucao VARCHAR(20), IN intAnoExecucao INT,
    IN intNumProcJudicial VARCHAR(20), IN intAnoProcJudicial INT, IN intNumOrdemProcJudicial VARCHAR(20),
    IN intAnoOrdemProcJudicial INT, IN intNumProcAdmin VARCHAR(20), IN intAnoProcAdmin INT,
    IN strObs VARCHAR(500), IN fltValorCondenacao DOUBLE, IN fltValorRequisitado DOUBLE,
    IN fltValorDevido DOUBLE, IN dtData DATETIME, IN strAssunto VARCHAR(250), IN strTipoMoedaCond VARCHAR(5),
    IN strTipoMoedaReq VARCHAR(5), IN strTipoMoedaDev VARCHAR(5), IN strQuitado VARCHAR(3),
    OUT intIDProcesso INT)
BEGIN
    INSERT INTO TbPrecatorioJU (IDPrefeitura, IDUsuario,
        NumOrdem, Natureza, NumOrdemTribunal, AnoOrdemTribunal, NumExecucao, AnoExecucao, NumProcJudicial,
        AnoProcJudicial, NumOrdemProcJudicial, AnoOrdemProcJudicial, NumProcAdmin, AnoProcAdmin, Obs,
        ValorCondenacao, ValorRequisitado, ValorDevido, Data, Assunto, TipoMoedaCond, TipoMoedaReq,
        TipoMoedaDev, Quitado, DataCadastro)
    VALUES (intIDPrefeitura, intIDUsuario,
        intNumOrdem, strNatureza, intNumOrdemTribunal, intAnoOrdemTribunal, intNumExecucao, intAnoExecucao,
        intNumProcJudicial, intAnoProcJudicial, intNumOrdemProcJudicial, intAnoOrdemProcJudicial,
        intNumProcAdmin, intAnoProcAdmin, strObs, fltValorCondenacao, fltValorRequisitado, fltValorDevido,
        dtData, strAssunto, strTipoMoedaCond, strTipoMoedaReq, strTipoMoedaDev, strQuitado, NOW());
    SET intIDProcesso = LAST_INSERT_ID();
END$$

-- Number of precatorios the user registered.
CREATE OR REPLACE PROCEDURE ju_PegaTotalPrecatoriosCadastrados(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SET intRetorno = (SELECT COUNT(*) FROM TbPrecatorioJU pr WHERE pr.IDUsuario = intIDUsuario);
END$$

DELIMITER ;
