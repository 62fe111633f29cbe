-- Procedures that src/ImportaPublicacao.cs calls, in the order the class calls them
-- (spIntegracaoPublicacoes, read by the ListarExportacaoPublicacao* methods, lives in the
-- clipping provider's database: stubs/dbAdvise.sql).
-- TbArquivoPublicacaoJU: one imported file per municipality and publication date, recorded by
-- the first GravarDetalhesArquivo of that date. TbDetalhesArquivoPublicacaoJU: one imported
-- publication; Lida = 'NAO' until LerPublicacaoImportada marks it 'SIM'.

DELIMITER $$

-- AlterarNumeroProcessoPublicacao: sets the detail's process number; returns 1 when the detail
-- exists (and was altered), 0 when there is no such detail.
CREATE OR REPLACE PROCEDURE ju_AlterarNumeroProcessoPublicacao(
    IN intIDDetalhe INT,
    IN strNumero VARCHAR(50),
    OUT intRetorno INT)
BEGIN
    UPDATE TbDetalhesArquivoPublicacaoJU SET NumProc = strNumero WHERE IDDetalhe = intIDDetalhe;
    SELECT COUNT(*) INTO intRetorno FROM TbDetalhesArquivoPublicacaoJU WHERE IDDetalhe = intIDDetalhe;
END$$

-- AlterarDetalhesArquivoPublicacao: sets the detail's observation.
CREATE OR REPLACE PROCEDURE ju_AlterarDetalhesArquivoImportacao(
    IN intIDDetalhe INT,
    IN strObs VARCHAR(250))
BEGIN
    UPDATE TbDetalhesArquivoPublicacaoJU SET Obs = strObs WHERE IDDetalhe = intIDDetalhe;
END$$

-- GravarDetalhesArquivo: records the file of that publication date for the municipality (once)
-- and adds the publication to it as an unread detail. The text is sent as varchar(max)
-- (size 80000), hence MEDIUMTEXT.
CREATE OR REPLACE PROCEDURE ju_IncluirDetalhesArquivoImportacao(
    IN intIDPrefeitura INT,
    IN strNumProc VARCHAR(50),
    IN strTeor MEDIUMTEXT,
    IN dtPublicacao DATETIME)
BEGIN
    DECLARE vIDArquivo INT DEFAULT NULL;
    SELECT a.IDArquivo INTO vIDArquivo
      FROM TbArquivoPublicacaoJU a
     WHERE a.IDPrefeitura = intIDPrefeitura AND a.DataPublicacao = DATE(dtPublicacao)
     ORDER BY a.IDArquivo LIMIT 1;
    IF vIDArquivo IS NULL THEN
        INSERT INTO TbArquivoPublicacaoJU (IDPrefeitura, DataPublicacao, DataImportacao, QtdePublicacoes)
        VALUES (intIDPrefeitura, DATE(dtPublicacao), NOW(), 0);
        SET vIDArquivo = LAST_INSERT_ID();
    END IF;
    INSERT INTO TbDetalhesArquivoPublicacaoJU (IDPrefeitura, IDArquivo, NumProc, Teor, DataPublicacao, Lida, DataCadastro)
    VALUES (intIDPrefeitura, vIDArquivo, strNumProc, strTeor, dtPublicacao, 'NAO', NOW());
    UPDATE TbArquivoPublicacaoJU
       SET QtdePublicacoes = (SELECT COUNT(*) FROM TbDetalhesArquivoPublicacaoJU d WHERE d.IDArquivo = vIDArquivo)
     WHERE IDArquivo = vIDArquivo;
END$$

-- PegaUltimoHorarioExportacao: the municipality's latest export time (NULL when none).
CREATE OR REPLACE PROCEDURE ju_PegaUltimoHorarioExportacao(
    IN intIDPrefeitura INT,
    OUT dtUltimo DATETIME)
BEGIN
    SELECT MAX(e.DataHora) INTO dtUltimo FROM TbExportacaoPublicacaoJU e WHERE e.IDPrefeitura = intIDPrefeitura;
END$$

-- RegistraHorarioExportacao: records an export now, by the server's clock.
CREATE OR REPLACE PROCEDURE ju_RegistraHorarioExportacao(
    IN intIDPrefeitura INT,
    IN intIDUsuario INT)
BEGIN
    INSERT INTO TbExportacaoPublicacaoJU (IDPrefeitura, IDUsuario, DataHora)
    VALUES (intIDPrefeitura, intIDUsuario, NOW());
END$$

-- LerPublicacaoImportada: marks the imported publication read.
CREATE OR REPLACE PROCEDURE ju_LerPublicacaoImportada(
    IN intIDDetalhe INT)
BEGIN
    UPDATE TbDetalhesArquivoPublicacaoJU SET Lida = 'SIM', DataLeitura = NOW() WHERE IDDetalhe = intIDDetalhe;
END$$

-- ListarTeorPublicacao: the one imported publication with its text.
CREATE OR REPLACE PROCEDURE ju_PegaTeorPublicacaoImportada(
    IN intIDDetalhe INT)
BEGIN
    SELECT d.IDDetalhe, d.IDPrefeitura, d.IDArquivo, d.NumProc, d.Teor, d.DataPublicacao, d.Obs,
           d.Lida, d.DataLeitura, d.DataCadastro
      FROM TbDetalhesArquivoPublicacaoJU d
     WHERE d.IDDetalhe = intIDDetalhe;
END$$

-- ListarTeorPublicacaoPorPeriodo: the municipality's imported publications dated on a day from
-- dtInicio to dtFim, both days included, by date and then in the order imported.
CREATE OR REPLACE PROCEDURE ju_ListarTeorPublicacaoPorPeriodo(
    IN intIDPrefeitura INT,
    IN dtInicio DATETIME,
    IN dtFim DATETIME)
BEGIN
    SELECT d.IDDetalhe, d.IDPrefeitura, d.IDArquivo, d.NumProc, d.Teor, d.DataPublicacao, d.Obs,
           d.Lida, d.DataLeitura, d.DataCadastro
      FROM TbDetalhesArquivoPublicacaoJU d
     WHERE d.IDPrefeitura = intIDPrefeitura
       AND d.DataPublicacao >= DATE(dtInicio)
       AND d.DataPublicacao < DATE(dtFim) + INTERVAL 1 DAY
     ORDER BY d.DataPublicacao, d.IDDetalhe;
END$$

-- PegaObservacaoPublicacao: the detail's observation (NULL when none or no such detail).
CREATE OR REPLACE PROCEDURE ju_PegaObservacaoPublicacaoImportada(
    IN intIDDetalhe INT,
    OUT strObs VARCHAR(250))
BEGIN
    SET strObs = (SELECT d.Obs FROM TbDetalhesArquivoPublicacaoJU d WHERE d.IDDetalhe = intIDDetalhe);
END$$

-- ListarDetalhesArquivo: the municipality's imported publications of the day of dtPublicacao.
-- intOrdem: 2 = by process number; any other value = in the order imported.
CREATE OR REPLACE PROCEDURE ju_ListarDetalhesArquivoImportacao(
    IN dtPublicacao DATETIME,
    IN intIDPrefeitura INT,
    IN intOrdem INT)
BEGIN
    SELECT d.IDDetalhe, d.IDPrefeitura, d.IDArquivo, d.NumProc, d.Teor, d.DataPublicacao, d.Obs,
           d.Lida, d.DataLeitura, d.DataCadastro
      FROM TbDetalhesArquivoPublicacaoJU d
     WHERE d.IDPrefeitura = intIDPrefeitura
       AND d.DataPublicacao >= DATE(dtPublicacao)
       AND d.DataPublicacao < DATE(dtPublicacao) + INTERVAL 1 DAY
     ORDER BY CASE WHEN intOrdem = 2 THEN d.NumProc END, d.IDDetalhe;
END$$

-- ListarInformacoesArquivoPorDataPublicacao: the municipality's imported files whose publication
-- date falls on a day from dtInicio to dtFim (empty: not imported yet), by date.
CREATE OR REPLACE PROCEDURE ju_ListarArquivoPorDataPublicacao(
    IN intIDPrefeitura INT,
    IN dtInicio DATETIME,
    IN dtFim DATETIME)
BEGIN
    SELECT a.IDArquivo, a.IDPrefeitura, a.DataPublicacao, a.DataImportacao, a.QtdePublicacoes
      FROM TbArquivoPublicacaoJU a
     WHERE a.IDPrefeitura = intIDPrefeitura
       AND a.DataPublicacao >= DATE(dtInicio)
       AND a.DataPublicacao < DATE(dtFim) + INTERVAL 1 DAY
     ORDER BY a.DataPublicacao, a.IDArquivo;
END$$

-- ListarInformacoesArquivo: all the municipality's imported files, latest publication date first.
CREATE OR REPLACE PROCEDURE ju_ListarArquivoPublicacao(
    IN intIDPrefeitura INT)
BEGIN
    SELECT a.IDArquivo, a.IDPrefeitura, a.DataPublicacao, a.DataImportacao, a.QtdePublicacoes
      FROM TbArquivoPublicacaoJU a
     WHERE a.IDPrefeitura = intIDPrefeitura
     ORDER BY a.DataPublicacao DESC, a.IDArquivo DESC;
END$$

-- PegaTotalPPublicacao: the municipality's imported publications not yet read (processed).
CREATE OR REPLACE PROCEDURE ju_PegaTotalPublicacoes(
    IN intPrefeitura INT,
    OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbDetalhesArquivoPublicacaoJU d
     WHERE d.IDPrefeitura = intPrefeitura AND COALESCE(d.Lida, 'NAO') <> 'SIM';
END$$

DELIMITER ;
