-- Procedures that src/ProcessoJudicial.cs calls, in the order the class calls them, and the
-- helpers they share (ju_MudouCampoJ: one "field: old -> new" piece of an audit detail;
-- VwProcessoJJU: the process with its user's name (Usuario) and the names of its plaintiffs
-- (Requerente), defendants (Requerido) and lawyers (Advogado), also read by db/Relatorio.sql;
-- ju_RelatorioProcJudicFiltro: the one SELECT of every judicial process report).
-- A process's side (Tipo of TbParteProcessoJU / TbAdvogadoProcessoJU): 1 plaintiff, 2 defendant.
-- A report's Tipo (@intIDTipo, @intIDTipo1 in PorParte): 1 processes in progress (not archived),
-- 2 archived processes, any other value all processes.
-- A special process ("processo de grife"): Classificacao = 'Especial'.

CREATE OR REPLACE VIEW VwProcessoJJU AS
SELECT p.*, u.Nome AS Usuario,
       (SELECT GROUP_CONCAT(pa.Nome ORDER BY pa.Nome SEPARATOR ', ') FROM TbParteProcessoJU pp
           JOIN TbParteJU pa ON pa.IDParte = pp.IDParte WHERE pp.IDProcessoJ = p.IDProcessoJ AND pp.Tipo = 1) AS Requerente,
       (SELECT GROUP_CONCAT(pa.Nome ORDER BY pa.Nome SEPARATOR ', ') FROM TbParteProcessoJU pp
           JOIN TbParteJU pa ON pa.IDParte = pp.IDParte WHERE pp.IDProcessoJ = p.IDProcessoJ AND pp.Tipo = 2) AS Requerido,
       (SELECT GROUP_CONCAT(a.Nome ORDER BY a.Nome SEPARATOR ', ') FROM TbAdvogadoProcessoJU ap
           JOIN TbAdvogadoJU a ON a.IDAdvogado = ap.IDAdvogado WHERE ap.IDProcessoJ = p.IDProcessoJ) AS Advogado
  FROM TbProcessoJJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario;

DELIMITER $$

CREATE OR REPLACE FUNCTION ju_MudouCampoJ(Campo VARCHAR(50), Antes VARCHAR(5000), Depois VARCHAR(5000))
RETURNS VARCHAR(5000) DETERMINISTIC
RETURN IF(BINARY Antes <=> BINARY Depois, NULL, CONCAT(Campo, ': ', IFNULL(Antes, ''), ' -> ', IFNULL(Depois, '')))
$$

-- Every report of judicial processes: VwProcessoJJU for the municipality and Tipo asked,
-- filtered by one field (Filtro names it).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcJudicFiltro(IN pIDPrefeitura INT, IN pTipo INT, IN pFiltro VARCHAR(20),
    IN pTexto VARCHAR(250), IN pNumero INT, IN pData DATETIME)
BEGIN
    SELECT p.* FROM VwProcessoJJU p
    WHERE p.IDPrefeitura = pIDPrefeitura
      AND CASE pTipo WHEN 1 THEN IFNULL(p.Arquivado, 'NAO') <> 'SIM' WHEN 2 THEN p.Arquivado = 'SIM' ELSE TRUE END
      AND CASE pFiltro
            WHEN 'Forum' THEN p.NomeForum LIKE CONCAT('%', pTexto, '%')
            WHEN 'Assunto' THEN p.Assunto LIKE CONCAT('%', pTexto, '%')
            WHEN 'Parte' THEN EXISTS (SELECT 1 FROM TbParteProcessoJU pp JOIN TbParteJU pa ON pa.IDParte = pp.IDParte
                WHERE pp.IDProcessoJ = p.IDProcessoJ AND (pNumero = 0 OR pp.Tipo = pNumero) AND pa.Nome LIKE CONCAT('%', pTexto, '%'))
            WHEN 'Advogado' THEN EXISTS (SELECT 1 FROM TbAdvogadoProcessoJU ap JOIN TbAdvogadoJU a ON a.IDAdvogado = ap.IDAdvogado
                WHERE ap.IDProcessoJ = p.IDProcessoJ AND a.Nome LIKE CONCAT('%', pTexto, '%'))
            WHEN 'NossoNumero' THEN p.NossoNumero = pTexto
            WHEN 'NumOrdem' THEN p.NumOrdem = pTexto
            WHEN 'NumProc' THEN p.NumProc = pTexto
            WHEN 'Usuario' THEN p.IDUsuario = pNumero
            WHEN 'Data' THEN DATE(p.DataDistrib) = DATE(pData)
            ELSE TRUE END
    ORDER BY p.AnoOrdem, p.NumOrdem + 0, p.NumOrdem, p.IDProcessoJ;
END$$

-- AlterarStatusProcessoJudicial: the process's status follows its latest phase
CREATE OR REPLACE PROCEDURE ju_AlteraStatusProcessoJudicial(IN intIDProcesso INT)
BEGIN
    DECLARE vArquivado VARCHAR(5);
    SELECT f.Arquivado INTO vArquivado FROM TbFasesJU f WHERE f.IDProcessoJ = intIDProcesso
        ORDER BY f.DataCadastro DESC, f.IDFase DESC LIMIT 1;
    UPDATE TbProcessoJJU p
       SET p.Arquivado = IF(vArquivado = 'SIM', 'SIM', 'NAO'),
           p.Status = CASE WHEN NOT EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = intIDProcesso) THEN 'Sem andamento'
                           WHEN vArquivado = 'SIM' THEN 'Arquivado' ELSE 'Em andamento' END
     WHERE p.IDProcessoJ = intIDProcesso;
END$$

-- PegaQtdadePrazosASeremCumpridos: deadlines not yet passed of the user's phases; an administrator
-- (Perfil Admin...) counts those of every process of the municipality
CREATE OR REPLACE PROCEDURE ju_PegaQtdadePrazoJudicial(IN intIDUsuario INT, OUT intTotal INT)
BEGIN
    DECLARE vPerfil VARCHAR(50);
    DECLARE vIDPrefeitura INT;
    SELECT u.Perfil, u.IDPrefeitura INTO vPerfil, vIDPrefeitura FROM TbUsuarioJU u WHERE u.IDUsuario = intIDUsuario;
    SELECT COUNT(*) INTO intTotal FROM TbFasesJU f JOIN TbProcessoJJU p ON p.IDProcessoJ = f.IDProcessoJ
     WHERE f.PrazoData >= CURDATE()
       AND (f.IDUsuario = intIDUsuario OR (vPerfil LIKE 'Admin%' AND p.IDPrefeitura = vIDPrefeitura));
END$$

-- PegaIDProcessoJudicPorNumero: by our order number (the latest year's), 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaIDProcessoJudicPorNumero(IN intIDPrefeitura INT, IN intNumero VARCHAR(50), OUT intIDProcesso INT)
BEGIN
    SET intIDProcesso = IFNULL((SELECT p.IDProcessoJ FROM TbProcessoJJU p
        WHERE p.IDPrefeitura = intIDPrefeitura AND p.NumOrdem = intNumero
        ORDER BY p.AnoOrdem DESC, p.IDProcessoJ DESC LIMIT 1), 0);
END$$

-- PegaIDProcessoJudic: by our order number and its year, 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaIDProcessoJudic(IN intIDPrefeitura INT, IN intNumero VARCHAR(50), OUT intIDProcesso INT, IN intAno INT)
BEGIN
    SET intIDProcesso = IFNULL((SELECT p.IDProcessoJ FROM TbProcessoJJU p
        WHERE p.IDPrefeitura = intIDPrefeitura AND p.NumOrdem = intNumero AND p.AnoOrdem = intAno
        ORDER BY p.IDProcessoJ DESC LIMIT 1), 0);
END$$

-- ListarAdvogadosNoProcesso: the lawyers of one side of the process
CREATE OR REPLACE PROCEDURE ju_ListarAdvogadosDasPartes(IN intIDProcesso INT, IN intIDTipo INT)
BEGIN
    SELECT a.*, ap.Tipo, ap.IDProcessoJ FROM TbAdvogadoProcessoJU ap JOIN TbAdvogadoJU a ON a.IDAdvogado = ap.IDAdvogado
     WHERE ap.IDProcessoJ = intIDProcesso AND ap.Tipo = intIDTipo ORDER BY a.Nome, a.IDAdvogado;
END$$

-- ListarClassificacaoDiego: classification with its sub-classification, as one text too
CREATE OR REPLACE PROCEDURE ju_ListarClassificacaoCompleta(IN intIDPrefeitura INT)
BEGIN
    SELECT c.*, CONCAT_WS(' - ', c.Classificacao, c.Classificacao1) AS ClassificacaoCompleta
      FROM TbClassificacaoJU c WHERE c.IDPrefeitura = intIDPrefeitura ORDER BY c.Classificacao, c.Classificacao1;
END$$

-- ListarPartesDoProcesso: the parties of one side of the process
CREATE OR REPLACE PROCEDURE ju_ListarParteProcesso(IN intIDProcesso INT, IN intIDTipo INT)
BEGIN
    SELECT pa.*, pp.Tipo, pp.IDProcessoJ FROM TbParteProcessoJU pp JOIN TbParteJU pa ON pa.IDParte = pp.IDParte
     WHERE pp.IDProcessoJ = intIDProcesso AND pp.Tipo = intIDTipo ORDER BY pa.Nome, pa.IDParte;
END$$

-- RemoverAdvogadosNoProcesso: every lawyer of one side (then the page includes the new list)
CREATE OR REPLACE PROCEDURE ju_RemoverAdvogadoNoProcesso(IN intIDProcesso INT, IN intTipo INT)
BEGIN
    DELETE FROM TbAdvogadoProcessoJU WHERE IDProcessoJ = intIDProcesso AND Tipo = intTipo;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirAdvogadoNoProcesso(IN intIDProcesso INT, IN intIDAdvogado INT, IN intTipo INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM TbAdvogadoProcessoJU ap WHERE ap.IDProcessoJ = intIDProcesso AND ap.IDAdvogado = intIDAdvogado AND ap.Tipo = intTipo) THEN
        INSERT INTO TbAdvogadoProcessoJU (IDProcessoJ, IDAdvogado, Tipo) VALUES (intIDProcesso, intIDAdvogado, intTipo);
    END IF;
END$$

-- RemoverParteProcesso: every party of one side (then the page includes the new list)
CREATE OR REPLACE PROCEDURE ju_RemoverParteNoProcesso(IN intIDProcesso INT, IN intTipo INT)
BEGIN
    DELETE FROM TbParteProcessoJU WHERE IDProcessoJ = intIDProcesso AND Tipo = intTipo;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirParteNoProcesso(IN intIDProcesso INT, IN intIDParte INT, IN intTipo INT)
BEGIN
    IF NOT EXISTS (SELECT 1 FROM TbParteProcessoJU pp WHERE pp.IDProcessoJ = intIDProcesso AND pp.IDParte = intIDParte AND pp.Tipo = intTipo) THEN
        INSERT INTO TbParteProcessoJU (IDProcessoJ, IDParte, Tipo) VALUES (intIDProcesso, intIDParte, intTipo);
    END IF;
END$$

-- PegaAnoProcAdminPeloProcJudicial: the judicial process by its number and year (of distribution);
-- the year of the administrative process tied to it, 0 if none
CREATE OR REPLACE PROCEDURE ju_PegaAnoProcAdminPorJudicial(IN intIDPrefeitura INT, IN strNumProcJudic VARCHAR(50),
    IN strAnoProcJudic INT, OUT intAnoProcAdmin INT)
BEGIN
    SET intAnoProcAdmin = IFNULL((SELECT p.AnoProcAdmin FROM TbProcessoJJU p
        WHERE p.IDPrefeitura = intIDPrefeitura AND p.NumProc = strNumProcJudic AND YEAR(p.DataDistrib) = strAnoProcJudic
          AND p.TemProcAdmin = 'SIM' ORDER BY p.IDProcessoJ DESC LIMIT 1), 0);
END$$

CREATE OR REPLACE PROCEDURE ju_PegaIDForum(IN intIDPrefeitura INT, IN strForum VARCHAR(250), OUT intRetorno INT)
BEGIN
    SET intRetorno = IFNULL((SELECT f.IDForum FROM TbForumJU f WHERE f.IDPrefeitura = intIDPrefeitura AND f.Forum = strForum
        ORDER BY f.IDForum LIMIT 1), 0);
END$$

-- ListarFaseProcessoJudicEspecifica: one phase
CREATE OR REPLACE PROCEDURE ju_ListarFaseJudicial(IN intIDFase INT)
BEGIN
    SELECT f.*, u.Nome AS Usuario FROM TbFasesJU f LEFT JOIN TbUsuarioJU u ON u.IDUsuario = f.IDUsuario WHERE f.IDFase = intIDFase;
END$$

-- ListarFaseProcessoJudic: the phases of the process, the latest first
CREATE OR REPLACE PROCEDURE ju_ListarTodasFasesJudicial(IN intIDProcesso INT)
BEGIN
    SELECT f.*, u.Nome AS Usuario FROM TbFasesJU f LEFT JOIN TbUsuarioJU u ON u.IDUsuario = f.IDUsuario
     WHERE f.IDProcessoJ = intIDProcesso ORDER BY f.DataCadastro DESC, f.IDFase DESC;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirFasesJudicial(IN intIDProcesso INT, IN strAndamento VARCHAR(5000), IN intPrazoDias INT,
    IN dtPrazoData DATETIME, IN strExpedirAviso VARCHAR(5), IN strArquivado VARCHAR(5), IN dtDataCadastro DATETIME, IN intIDUsuario INT)
BEGIN
    INSERT INTO TbFasesJU (IDProcessoJ, IDUsuario, Andamento, PrazoDias, PrazoData, ExpedirAviso, Arquivado, DataCadastro)
    VALUES (intIDProcesso, intIDUsuario, strAndamento, intPrazoDias, dtPrazoData, strExpedirAviso, strArquivado, dtDataCadastro);
END$$

-- ListarProcessoJudicPorFiltro: the SELECT the class builds, run as given
CREATE OR REPLACE PROCEDURE ju_ListarProcessoJudicialPorFiltros(IN intIDPrefeitura INT, IN strFiltro VARCHAR(1000))
BEGIN
    SET @sql = tsql_rewrite(strFiltro);
    PREPARE st FROM @sql;
    EXECUTE st;
    DEALLOCATE PREPARE st;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorForum(IN intIDPrefeitura INT, IN strForum VARCHAR(250), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'Forum', strForum, 0, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorAssunto(IN intIDPrefeitura INT, IN strAssunto VARCHAR(250), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'Assunto', strAssunto, 0, NULL);
END$$

-- PorParte: @intIDTipo is the party's side (0 either side), @intIDTipo1 the report's Tipo
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorParte(IN intIDPrefeitura INT, IN strParte VARCHAR(100), IN intIDTipo INT, IN intIDTipo1 INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo1, 'Parte', strParte, intIDTipo, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorAdvogado(IN intIDPrefeitura INT, IN strAdvogado VARCHAR(100), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'Advogado', strAdvogado, 0, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorNossoNumero(IN intIDPrefeitura INT, IN strNossoNumero VARCHAR(20), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'NossoNumero', strNossoNumero, 0, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorNumeroOrdem(IN intIDPrefeitura INT, IN strNumOrdem VARCHAR(50), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'NumOrdem', strNumOrdem, 0, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorNumeroProcesso(IN intIDPrefeitura INT, IN strNumProc VARCHAR(50), IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'NumProc', strNumProc, 0, NULL);
END$$

CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorUsuario(IN intIDPrefeitura INT, IN intIDUsuario INT, IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'Usuario', NULL, intIDUsuario, NULL);
END$$

-- PorData: the processes distributed on that day
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudicPorData(IN intIDPrefeitura INT, IN dtData DATETIME, IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, 'Data', NULL, 0, dtData);
END$$

-- ListarRelatorioProcJudicSemFiltro
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcJudic(IN intIDPrefeitura INT, IN intIDTipo INT)
BEGIN
    CALL ju_RelatorioProcJudicFiltro(intIDPrefeitura, intIDTipo, '', NULL, 0, NULL);
END$$

-- ListarProcessoJudicEspecialSemAndamento: the user's special processes ("de grife") without any phase
CREATE OR REPLACE PROCEDURE ju_ListaProcessosdegrifeSemAndamento(IN intIDUsuario INT)
BEGIN
    SELECT p.* FROM TbProcessoJJU p
     WHERE p.IDUsuario = intIDUsuario AND p.Classificacao = 'Especial'
       AND NOT EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ)
     ORDER BY p.AnoOrdem, p.NumOrdem + 0, p.NumOrdem, p.IDProcessoJ;
END$$

-- ListarProcessoJudic: every process of the municipality (IDProcesso 0) or the one asked
CREATE OR REPLACE PROCEDURE ju_ListarProcessoJudicial(IN intIDPrefeitura INT, IN intIDProcesso INT)
BEGIN
    SELECT p.* FROM TbProcessoJJU p
     WHERE p.IDPrefeitura = intIDPrefeitura AND (intIDProcesso = 0 OR p.IDProcessoJ = intIDProcesso)
     ORDER BY p.AnoOrdem, p.NumOrdem + 0, p.NumOrdem, p.IDProcessoJ;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirFaseJudicial(IN intIDFase INT)
BEGIN
    DELETE FROM TbFasesJU WHERE IDFase = intIDFase;
END$$

-- AlterarFaseProcessoJudic: @strProvidencia is the phase's Andamento, @strAviso its ExpedirAviso
CREATE OR REPLACE PROCEDURE ju_AlterarFaseJudicial(IN intIDFase INT, IN strProvidencia VARCHAR(2000), IN intPrazoDias INT,
    IN dtPrazoData DATETIME, IN strAviso VARCHAR(5))
BEGIN
    UPDATE TbFasesJU SET Andamento = strProvidencia, PrazoDias = intPrazoDias, PrazoData = dtPrazoData, ExpedirAviso = strAviso
     WHERE IDFase = intIDFase;
END$$

-- AlterarProcessoJudic: writes the fields and an audit row telling what changed
CREATE OR REPLACE PROCEDURE ju_AlterarProcessoJudicial(IN intIDUsuario INT, IN intIDProcesso INT, IN intNumProc VARCHAR(50),
    IN dtDataDistrib DATETIME, IN strQtde VARCHAR(20), IN strTipoProc VARCHAR(50), IN intNumProcOrigem VARCHAR(50),
    IN intNumOrdem VARCHAR(50), IN intAnoOrdem INT, IN strNomeForum VARCHAR(100), IN strAssunto VARCHAR(250), IN strObs VARCHAR(250),
    IN strClassificacao VARCHAR(50), IN strTemProcAdmin VARCHAR(5), IN intNumProcAdmin VARCHAR(50), IN strTemAnexo VARCHAR(5),
    IN fltValor DECIMAL(18,2), IN intAnoProcOrigem INT, IN strPrefComo VARCHAR(50), IN strNossoNumero VARCHAR(20),
    IN intAnoProcAdmin INT, IN intAnoNovoNumero INT, IN intIDOrigem INT, IN strSetor VARCHAR(50), IN strRito VARCHAR(50),
    IN strClassificacao1 VARCHAR(50), IN strCartorioVara VARCHAR(250), IN strArquivado VARCHAR(3))
BEGIN
    DECLARE vDetalhe VARCHAR(4000);
    DECLARE vIDPrefeitura INT;
    SELECT p.IDPrefeitura, LEFT(CONCAT_WS('; ',
        ju_MudouCampoJ('NumProc', p.NumProc, intNumProc), ju_MudouCampoJ('DataDistrib', p.DataDistrib, dtDataDistrib),
        ju_MudouCampoJ('Qtde', p.Qtde, strQtde), ju_MudouCampoJ('TipoProc', p.TipoProc, strTipoProc),
        ju_MudouCampoJ('NumProcOrigem', p.NumProcOrigem, intNumProcOrigem), ju_MudouCampoJ('AnoProcOrigem', p.AnoProcOrigem, intAnoProcOrigem),
        ju_MudouCampoJ('NumOrdem', p.NumOrdem, intNumOrdem), ju_MudouCampoJ('AnoOrdem', p.AnoOrdem, intAnoOrdem),
        ju_MudouCampoJ('NomeForum', p.NomeForum, strNomeForum), ju_MudouCampoJ('CartorioVara', p.CartorioVara, strCartorioVara),
        ju_MudouCampoJ('Assunto', p.Assunto, strAssunto), ju_MudouCampoJ('Obs', p.Obs, strObs),
        ju_MudouCampoJ('Classificacao', p.Classificacao, strClassificacao), ju_MudouCampoJ('Classificacao1', p.Classificacao1, strClassificacao1),
        ju_MudouCampoJ('TemProcAdmin', p.TemProcAdmin, strTemProcAdmin), ju_MudouCampoJ('NumProcAdmin', p.NumProcAdmin, intNumProcAdmin),
        ju_MudouCampoJ('AnoProcAdmin', p.AnoProcAdmin, intAnoProcAdmin), ju_MudouCampoJ('TemAnexo', p.TemAnexo, strTemAnexo),
        ju_MudouCampoJ('Valor', p.Valor, fltValor), ju_MudouCampoJ('PrefComo', p.PrefComo, strPrefComo),
        ju_MudouCampoJ('NossoNumero', p.NossoNumero, strNossoNumero), ju_MudouCampoJ('AnoNovoNumero', p.AnoNovoNumero, intAnoNovoNumero),
        ju_MudouCampoJ('IDOrigem', p.IDOrigem, intIDOrigem), ju_MudouCampoJ('Setor', p.Setor, strSetor),
        ju_MudouCampoJ('Rito', p.Rito, strRito), ju_MudouCampoJ('Arquivado', p.Arquivado, strArquivado)), 4000)
      INTO vIDPrefeitura, vDetalhe FROM TbProcessoJJU p WHERE p.IDProcessoJ = intIDProcesso;
    UPDATE TbProcessoJJU SET NumProc = intNumProc, DataDistrib = dtDataDistrib, Qtde = strQtde, TipoProc = strTipoProc,
        NumProcOrigem = intNumProcOrigem, AnoProcOrigem = intAnoProcOrigem, NumOrdem = intNumOrdem, AnoOrdem = intAnoOrdem,
        NomeForum = strNomeForum, CartorioVara = strCartorioVara, Assunto = strAssunto, Obs = strObs,
        Classificacao = strClassificacao, Classificacao1 = strClassificacao1, TemProcAdmin = strTemProcAdmin,
        NumProcAdmin = intNumProcAdmin, AnoProcAdmin = intAnoProcAdmin, TemAnexo = strTemAnexo, Valor = fltValor,
        PrefComo = strPrefComo, NossoNumero = strNossoNumero, AnoNovoNumero = intAnoNovoNumero, IDOrigem = intIDOrigem,
        Setor = strSetor, Rito = strRito, Arquivado = strArquivado
     WHERE IDProcessoJ = intIDProcesso;
    IF ROW_COUNT() > 0 THEN
        INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora, IDProcessoJ, Detalhe)
        VALUES (vIDPrefeitura, intIDUsuario, 'Alteracao de processo judicial', NOW(), intIDProcesso, vDetalhe);
    END IF;
END$$

-- IncluirProcessoJudic: the new process (not archived, without phases yet) and its audit row; its ID
CREATE OR REPLACE PROCEDURE ju_IncluirProcessoJudicial(IN intIDPrefeitura INT, IN intIDUsuario INT, IN intNumProc VARCHAR(50),
    IN dtDataDistrib DATETIME, IN strQtde VARCHAR(20), IN strTipoProc VARCHAR(50), IN intNumProcOrigem VARCHAR(50),
    IN intNumOrdem VARCHAR(50), IN intAnoOrdem INT, IN strNomeForum VARCHAR(100), IN strCartorioVara VARCHAR(250),
    IN strAssunto VARCHAR(250), IN strObs VARCHAR(250), IN strClassificacao VARCHAR(50), IN strTemProcAdmin VARCHAR(5),
    IN intNumProcAdmin VARCHAR(50), IN strTemAnexo VARCHAR(5), IN fltValor DECIMAL(18,2), IN intAnoProcOrigem INT,
    IN strPrefComo VARCHAR(50), OUT intIDProcesso INT, IN strNossoNumero VARCHAR(20), IN intAnoProcAdmin INT,
    IN intAnoNovoNumero INT, IN intIDOrigem INT, IN strSetor VARCHAR(50), IN strRito VARCHAR(50), IN strClassificacao1 VARCHAR(50))
BEGIN
    INSERT INTO TbProcessoJJU (IDPrefeitura, IDUsuario, NumProc, DataDistrib, Qtde, TipoProc, NumProcOrigem, AnoProcOrigem,
        NumOrdem, AnoOrdem, NomeForum, CartorioVara, Assunto, Obs, Classificacao, Classificacao1, TemProcAdmin, NumProcAdmin,
        AnoProcAdmin, TemAnexo, Valor, PrefComo, NossoNumero, AnoNovoNumero, IDOrigem, Setor, Rito, Arquivado, Status, DataCadastro)
    VALUES (intIDPrefeitura, intIDUsuario, intNumProc, dtDataDistrib, strQtde, strTipoProc, intNumProcOrigem, intAnoProcOrigem,
        intNumOrdem, intAnoOrdem, strNomeForum, strCartorioVara, strAssunto, strObs, strClassificacao, strClassificacao1,
        strTemProcAdmin, intNumProcAdmin, intAnoProcAdmin, strTemAnexo, fltValor, strPrefComo, strNossoNumero, intAnoNovoNumero,
        intIDOrigem, strSetor, strRito, 'NAO', 'Sem andamento', NOW());
    SET intIDProcesso = LAST_INSERT_ID();
    INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora, IDProcessoJ, Detalhe)
    VALUES (intIDPrefeitura, intIDUsuario, 'Inclusao de processo judicial', NOW(), intIDProcesso,
        CONCAT('NumProc: ', IFNULL(intNumProc, ''), '; NumOrdem: ', IFNULL(intNumOrdem, ''), '/', IFNULL(intAnoOrdem, ''),
               '; Assunto: ', IFNULL(strAssunto, '')));
END$$

-- ExcluirProcessoJudic: the process with its parties, lawyers and phases; its audit rows stay
CREATE OR REPLACE PROCEDURE ju_ExcluirProcessoJudicial(IN intIDProcesso INT)
BEGIN
    DELETE FROM TbParteProcessoJU WHERE IDProcessoJ = intIDProcesso;
    DELETE FROM TbAdvogadoProcessoJU WHERE IDProcessoJ = intIDProcesso;
    DELETE FROM TbFasesJU WHERE IDProcessoJ = intIDProcesso;
    INSERT INTO TbAuditoriaJU (IDPrefeitura, IDUsuario, Acao, DataHora, IDProcessoJ, Detalhe)
    SELECT p.IDPrefeitura, p.IDUsuario, 'Exclusao de processo judicial', NOW(), p.IDProcessoJ,
           CONCAT('NumProc: ', IFNULL(p.NumProc, ''), '; NumOrdem: ', IFNULL(p.NumOrdem, ''), '/', IFNULL(p.AnoOrdem, ''))
      FROM TbProcessoJJU p WHERE p.IDProcessoJ = intIDProcesso;
    DELETE FROM TbProcessoJJU WHERE IDProcessoJ = intIDProcesso;
END$$

-- PegaTotalProcessosJudiciaisCadastrados: processes the user registered
CREATE OR REPLACE PROCEDURE ju_PegaTotalProcessosJudicCadastrados(IN intIDUsuario INT, OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno FROM TbProcessoJJU p WHERE p.IDUsuario = intIDUsuario;
END$$

-- Rites, events, prognoses of a municipality: Incluir returns the new ID, or 0 when the
-- municipality already has one of that name
CREATE OR REPLACE PROCEDURE ju_IncluirRito(IN intIDPrefeitura INT, IN strRito VARCHAR(100), OUT intRetorno INT)
BEGIN
    SET intRetorno = 0;
    IF NOT EXISTS (SELECT 1 FROM TbRitoJU r WHERE r.IDPrefeitura = intIDPrefeitura AND r.Rito = strRito) THEN
        INSERT INTO TbRitoJU (IDPrefeitura, Rito) VALUES (intIDPrefeitura, strRito);
        SET intRetorno = LAST_INSERT_ID();
    END IF;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirEvento(IN intIDPrefeitura INT, IN strEvento VARCHAR(100), OUT intRetorno INT)
BEGIN
    SET intRetorno = 0;
    IF NOT EXISTS (SELECT 1 FROM TbEventoJU e WHERE e.IDPrefeitura = intIDPrefeitura AND e.Evento = strEvento) THEN
        INSERT INTO TbEventoJU (IDPrefeitura, Evento) VALUES (intIDPrefeitura, strEvento);
        SET intRetorno = LAST_INSERT_ID();
    END IF;
END$$

CREATE OR REPLACE PROCEDURE ju_IncluirPrognostico(IN intIDPrefeitura INT, IN strPrognostico VARCHAR(100), OUT intRetorno INT)
BEGIN
    SET intRetorno = 0;
    IF NOT EXISTS (SELECT 1 FROM TbPrognosticoJU g WHERE g.IDPrefeitura = intIDPrefeitura AND g.Prognostico = strPrognostico) THEN
        INSERT INTO TbPrognosticoJU (IDPrefeitura, Prognostico) VALUES (intIDPrefeitura, strPrognostico);
        SET intRetorno = LAST_INSERT_ID();
    END IF;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarRito(IN intIDRito INT, IN strRito VARCHAR(100))
BEGIN
    UPDATE TbRitoJU SET Rito = strRito WHERE IDRito = intIDRito;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarEvento(IN intIDEvento INT, IN strEvento VARCHAR(100))
BEGIN
    UPDATE TbEventoJU SET Evento = strEvento WHERE IDEvento = intIDEvento;
END$$

CREATE OR REPLACE PROCEDURE ju_AlterarPrognostico(IN intIDPrognostico INT, IN strPrognostico VARCHAR(100))
BEGIN
    UPDATE TbPrognosticoJU SET Prognostico = strPrognostico WHERE IDPrognostico = intIDPrognostico;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirRito(IN intIDRito INT)
BEGIN
    DELETE FROM TbRitoJU WHERE IDRito = intIDRito;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirEvento(IN intIDEvento INT)
BEGIN
    DELETE FROM TbEventoJU WHERE IDEvento = intIDEvento;
END$$

CREATE OR REPLACE PROCEDURE ju_ExcluirPrognostico(IN intIDPrognostico INT)
BEGIN
    DELETE FROM TbPrognosticoJU WHERE IDPrognostico = intIDPrognostico;
END$$

-- Listar: every row of the municipality by name (ID 0) or the one asked
CREATE OR REPLACE PROCEDURE ju_ListarRito(IN intIDPrefeitura INT, IN intIDRito INT)
BEGIN
    SELECT r.* FROM TbRitoJU r WHERE r.IDPrefeitura = intIDPrefeitura AND (intIDRito = 0 OR r.IDRito = intIDRito)
     ORDER BY r.Rito, r.IDRito;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarEvento(IN intIDPrefeitura INT, IN intIDEvento INT)
BEGIN
    SELECT e.* FROM TbEventoJU e WHERE e.IDPrefeitura = intIDPrefeitura AND (intIDEvento = 0 OR e.IDEvento = intIDEvento)
     ORDER BY e.Evento, e.IDEvento;
END$$

CREATE OR REPLACE PROCEDURE ju_ListarPrognostico(IN intIDPrefeitura INT, IN intIDPrognostico INT)
BEGIN
    SELECT g.* FROM TbPrognosticoJU g WHERE g.IDPrefeitura = intIDPrefeitura AND (intIDPrognostico = 0 OR g.IDPrognostico = intIDPrognostico)
     ORDER BY g.Prognostico, g.IDPrognostico;
END$$

DELIMITER ;
