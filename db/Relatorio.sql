-- Procedures of src/Relatorio.cs (reports), in the order the class calls them.
-- They only read the rows the other jobs write. Conventions shared by the reports:
-- * an empty text filter (or 0 for an id) selects every row; names match by part (LIKE);
-- * a period runs from the first day's start to the end of the last day;
-- * the holder of an administrative process is the receiver of its last sending (TbRemessaAJU),
--   or the user who registered it while it was never sent; its last movement is the later of
--   its Data and its last sending/receipt; a judicial process's last movement is its last
--   phase (TbFasesJU.DataCadastro) or, without phases, its DataDistrib;
-- * the assessor of a judicial process is the user responsible for it (TbProcessoJJU.IDUsuario,
--   a user with Assessor = 'SIM'); an administrative process names its assessor (Assessor);
-- * archived processes (Arquivado = 'SIM') leave the reports of open processes.
-- IDOrdem/IDOrdenar: 1 = process number (the default for any other value), 2 = date, 3 = the
-- report's person (lawyer, assessor, user, holder); each report says where it differs.

DELIMITER $$

-- Judicial processes with a lawyer of the municipality (AdvogadoPrefeitura = 'SIM'), one row per
-- process and lawyer: the same report as ju_ProcessosPorAdvogadoPrefeitura for every lawyer.
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessosAdvogadoPrefeitura(IN intIDPrefeitura INT, IN intOrdenar INT)
BEGIN
    CALL ju_ProcessosPorAdvogadoPrefeitura(intIDPrefeitura, '', intOrdenar);
END$$

-- Judicial processes with the assessor responsible for each (3 = by assessor's name).
CREATE OR REPLACE PROCEDURE ju_RelatorioAssessorResponsavel(IN intIDPrefeitura INT, IN intOrdenar INT)
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.CartorioVara, p.Assunto, p.Classificacao,
           u.Login AS LoginAssessor, u.Nome AS Assessor
    FROM TbProcessoJJU p JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario AND u.Assessor = 'SIM'
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
    ORDER BY CASE WHEN intOrdenar = 3 THEN u.Nome END, CASE WHEN intOrdenar = 2 THEN p.DataDistrib END,
             p.NumProc, p.IDProcessoJ;
END$$

-- Correspondence sent to a user (iddestino; 0 = any user) in the period of sending
-- (1 = number, 2 = date sent, 3 = receiver's name); the sendings come from VwRemessaCJU
-- (db/Correspondencia.sql).
CREATE OR REPLACE PROCEDURE ju_RelatorioCorrespondencia(IN intIDPrefeitura INT, IN iddestino INT,
        IN dtinicial DATETIME, IN dtfinal DATETIME, IN intIDOrdem INT)
BEGIN
    SELECT c.IDCorrespondencia, c.Especie, c.Numero, c.Data, c.Assunto, pt.Nome AS Remetente,
           r.NomeOrigem AS Enviou, r.NomeDestino AS Destino, r.Providencia, r.DataEnvio, r.Recebido, r.DataRecebimento
    FROM VwRemessaCJU r JOIN TbCorrespondenciaJU c ON c.IDCorrespondencia = r.IDCorrespondencia
         LEFT JOIN TbParteJU pt ON pt.IDParte = c.IDRemetente
    WHERE c.IDPrefeitura = intIDPrefeitura AND (iddestino = 0 OR r.IDDestino = iddestino)
      AND r.DataEnvio >= DATE(dtinicial) AND r.DataEnvio < DATE(dtfinal) + INTERVAL 1 DAY
    ORDER BY CASE WHEN intIDOrdem = 3 THEN r.NomeDestino END, CASE WHEN intIDOrdem = 2 THEN r.DataEnvio END,
             c.Numero, r.IDRemessa;
END$$

-- Precatorios selected by every filter given (numbers exactly, creditor's name, nature,
-- subject by part, paid-off 'SIM'/'NAO'), by order number; Credores lists the creditors
-- (VwPrecatorioJU, db/ProcessoPrecatorio.sql).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoPrecatorio(IN intIDPrefeitura INT, IN strNumOrdem VARCHAR(20),
        IN strNumOrdemTrib VARCHAR(20), IN strNumProcJudic VARCHAR(20), IN strNumProcAdmin VARCHAR(20),
        IN strNome VARCHAR(100), IN strNatureza VARCHAR(50), IN strQuitado VARCHAR(3), IN strAssunto VARCHAR(100))
BEGIN
    SELECT p.IDPrecatorio, p.NumOrdem, p.Natureza, p.NumOrdemTribunal, p.AnoOrdemTribunal, p.NumProcJudicial,
           p.AnoProcJudicial, p.NumProcAdmin, p.AnoProcAdmin, p.Data, p.Assunto, p.ValorCondenacao,
           p.ValorRequisitado, p.ValorDevido, p.Quitado, p.Interessado AS Credores
    FROM VwPrecatorioJU p
    WHERE p.IDPrefeitura = intIDPrefeitura
      AND (COALESCE(strNumOrdem, '') = '' OR p.NumOrdem = strNumOrdem)
      AND (COALESCE(strNumOrdemTrib, '') = '' OR p.NumOrdemTribunal = strNumOrdemTrib)
      AND (COALESCE(strNumProcJudic, '') = '' OR p.NumProcJudicial = strNumProcJudic)
      AND (COALESCE(strNumProcAdmin, '') = '' OR p.NumProcAdmin = strNumProcAdmin)
      AND (COALESCE(strNatureza, '') = '' OR p.Natureza = strNatureza)
      AND (COALESCE(strQuitado, '') = '' OR COALESCE(p.Quitado, 'NAO') = strQuitado)
      AND (COALESCE(strAssunto, '') = '' OR p.Assunto LIKE CONCAT('%', strAssunto, '%'))
      AND (COALESCE(strNome, '') = '' OR EXISTS (SELECT 1 FROM TbCredorPrecatorioJU c JOIN TbParteJU pt
              ON pt.IDParte = c.IDParte WHERE c.IDPrecatorio = p.IDPrecatorio AND pt.Nome LIKE CONCAT('%', strNome, '%')))
    ORDER BY p.NumOrdem, p.IDPrecatorio;
END$$

-- Administrative processes with a user (by login; '' = any) and without movement for more than
-- 30 days: ju_RelatorioProcessoSemMovto30dias1 for that user (an unknown login selects none).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessosAdministrativosAmaisde30diasSemMovtacao(IN intIDPrefeitura INT,
        IN login VARCHAR(100), IN intIDOrdem INT)
BEGIN
    CALL ju_RelatorioProcessoSemMovto30dias1(intIDPrefeitura, IF(COALESCE(login, '') = '', 0,
        COALESCE((SELECT u.IDUsuario FROM TbUsuarioJU u WHERE u.IDPrefeitura = intIDPrefeitura AND u.Login = login
                  LIMIT 1), -1)), intIDOrdem);
END$$

-- Open administrative processes whose holder is the user (0 = any) and whose last movement is
-- more than 30 days old (2 = oldest movement first, 3 = holder's name).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoSemMovto30dias1(IN intIDPrefeitura INT, IN intIDUsuario INT,
        IN intOrdem INT)
BEGIN
    SELECT x.*, DATEDIFF(NOW(), x.UltimaMovimentacao) AS Dias, u.Login, u.Nome AS Usuario
    FROM (SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Tipo, p.Assunto, p.Classificacao, p.Assessor,
                 COALESCE((SELECT r.IDDestino FROM TbRemessaAJU r WHERE r.IDProcessoA = p.IDProcessoA
                           ORDER BY r.IDRemessa DESC LIMIT 1), p.IDUsuario) AS IDUsuario,
                 GREATEST(COALESCE(p.Data, '1900-01-01'),
                          COALESCE((SELECT MAX(GREATEST(COALESCE(r.DataEnvio, '1900-01-01'), COALESCE(r.DataRecebimento,
                              '1900-01-01'))) FROM TbRemessaAJU r WHERE r.IDProcessoA = p.IDProcessoA), '1900-01-01'))
                     AS UltimaMovimentacao
          FROM TbProcessoAJU p
          WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM') x
         LEFT JOIN TbUsuarioJU u ON u.IDUsuario = x.IDUsuario
    WHERE x.UltimaMovimentacao < NOW() - INTERVAL 30 DAY AND (intIDUsuario = 0 OR x.IDUsuario = intIDUsuario)
    ORDER BY CASE WHEN intOrdem = 3 THEN u.Nome END, CASE WHEN intOrdem = 2 THEN x.UltimaMovimentacao END,
             x.Ano, x.Numero, x.IDProcessoA;
END$$

-- Administrative processes kept in the internal archive (ArquivoInterno = 'SIM').
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoArquivoInterno(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Tipo, p.Assunto, p.Classificacao, p.Assessor, p.ArquivoInterno
    FROM TbProcessoAJU p
    WHERE p.IDPrefeitura = intIDPrefeitura AND p.ArquivoInterno = 'SIM'
    ORDER BY CASE WHEN intIDOrdem = 2 THEN p.Data END, p.Ano, p.Numero, p.IDProcessoA;
END$$

-- Administrative processes sent to the registry office in the last 30 days and still there
-- (not returned), with who sent them and how long they have been there (2 = date sent).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoCartorio30Dias(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Assunto, p.Classificacao, u.Nome AS Usuario,
           c.DataEnvio, c.Recebido, c.DataRecebimento, DATEDIFF(NOW(), c.DataEnvio) AS Dias
    FROM TbRemessaCartorioJU c JOIN TbProcessoAJU p ON p.IDProcessoA = c.IDProcessoA
         LEFT JOIN TbUsuarioJU u ON u.IDUsuario = c.IDUsuario
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(c.Devolvido, 'NAO') <> 'SIM'
      AND c.DataEnvio >= NOW() - INTERVAL 30 DAY
    ORDER BY CASE WHEN intIDOrdem = 2 THEN c.DataEnvio END, p.Ano, p.Numero, c.IDRemessa;
END$$

-- SMS sendings recorded among the actions (Acao mentions SMS) in the period, by time
-- (VwAuditoriaJU, db/Auditoria.sql, as the next report).
CREATE OR REPLACE PROCEDURE ju_RelatorioSMS(IN intIDPrefeitura INT, IN dtInicio DATETIME, IN dtFim DATETIME)
BEGIN
    SELECT a.IDAuditoria, a.DataHora, a.Acao, a.Login, a.Nome AS Usuario FROM VwAuditoriaJU a
    WHERE a.IDPrefeitura = intIDPrefeitura AND a.Acao LIKE '%SMS%'
      AND a.DataHora >= DATE(dtInicio) AND a.DataHora < DATE(dtFim) + INTERVAL 1 DAY
    ORDER BY a.DataHora, a.IDAuditoria;
END$$

-- Deadlines of judicial phases falling in the period, open phases of open processes
-- (1 = deadline date, the default; 2 = process number; 3 = user's name).
CREATE OR REPLACE PROCEDURE ju_RelatorioPrazoJudicial(IN IntIdPrefeitura INT, IN DtPrazoInicial DATETIME,
        IN DtPrazoFinal DATETIME, IN IdOrdenacao INT)
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.NomeForum, p.CartorioVara, p.Assunto, f.IDFase, f.Andamento, f.PrazoDias,
           f.PrazoData, f.ExpedirAviso, u.Nome AS Usuario
    FROM TbFasesJU f JOIN TbProcessoJJU p ON p.IDProcessoJ = f.IDProcessoJ
         LEFT JOIN TbUsuarioJU u ON u.IDUsuario = f.IDUsuario
    WHERE p.IDPrefeitura = IntIdPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
      AND COALESCE(f.Arquivado, 'NAO') <> 'SIM'
      AND f.PrazoData >= DATE(DtPrazoInicial) AND f.PrazoData < DATE(DtPrazoFinal) + INTERVAL 1 DAY
    ORDER BY CASE WHEN IdOrdenacao = 3 THEN u.Nome END, CASE WHEN IdOrdenacao = 2 THEN p.NumProc END,
             f.PrazoData, f.IDFase;
END$$

-- Actions done in the system in the period by a user (login; '' = everyone)
-- (1 = time, the default; 2 = login; 3 = action).
CREATE OR REPLACE PROCEDURE ju_RelatorioAcoesnoSistema(IN IntIdprefeitura INT, IN dataInicial DATETIME,
        IN dataFinal DATETIME, IN strLogin VARCHAR(100), IN intIDOrdem INT)
BEGIN
    SELECT a.IDAuditoria, a.DataHora, a.Acao, a.Login, a.Nome AS Usuario FROM VwAuditoriaJU a
    WHERE a.IDPrefeitura = IntIdprefeitura AND (COALESCE(strLogin, '') = '' OR a.Login = strLogin)
      AND a.DataHora >= DATE(dataInicial) AND a.DataHora < DATE(dataFinal) + INTERVAL 1 DAY
    ORDER BY CASE WHEN intIDOrdem = 2 THEN a.Login END, CASE WHEN intIDOrdem = 3 THEN a.Acao END,
             a.DataHora, a.IDAuditoria;
END$$

-- Productivity of each user (login; '' = everyone) in the period, administrative and judicial work
-- counted together: processes registered, phases recorded, processes sent, correspondence
-- registered; users with no work in the period are left out (1 = name, 2 = total, most first).
CREATE OR REPLACE PROCEDURE ju_RelatoriodeProdutividadeUnificado(IN IdPrefeitura INT, IN Login VARCHAR(100),
        IN dtinicial DATETIME, IN dtfinal DATETIME, IN intIDOrdem INT)
BEGIN
    DECLARE d1 DATETIME DEFAULT DATE(dtinicial);
    DECLARE d2 DATETIME DEFAULT DATE(dtfinal) + INTERVAL 1 DAY;
    SELECT x.*, x.ProcAdmin + x.ProcJudicial + x.Andamentos + x.Remessas + x.Correspondencias AS Total
    FROM (SELECT u.IDUsuario, u.Login, u.Nome,
            (SELECT COUNT(*) FROM TbProcessoAJU a WHERE a.IDUsuario = u.IDUsuario
               AND COALESCE(a.DataCadastro, a.Data) >= d1 AND COALESCE(a.DataCadastro, a.Data) < d2) AS ProcAdmin,
            (SELECT COUNT(*) FROM TbProcessoJJU j WHERE j.IDUsuario = u.IDUsuario
               AND COALESCE(j.DataCadastro, j.DataDistrib) >= d1 AND COALESCE(j.DataCadastro, j.DataDistrib) < d2)
               AS ProcJudicial,
            (SELECT COUNT(*) FROM TbFasesJU f WHERE f.IDUsuario = u.IDUsuario
               AND f.DataCadastro >= d1 AND f.DataCadastro < d2) AS Andamentos,
            (SELECT COUNT(*) FROM TbRemessaAJU r WHERE r.IDUsuario = u.IDUsuario
               AND r.DataEnvio >= d1 AND r.DataEnvio < d2) AS Remessas,
            (SELECT COUNT(*) FROM TbCorrespondenciaJU c WHERE c.IDUsuario = u.IDUsuario
               AND COALESCE(c.DataHora, c.Data) >= d1 AND COALESCE(c.DataHora, c.Data) < d2) AS Correspondencias
          FROM TbUsuarioJU u
          WHERE u.IDPrefeitura = IdPrefeitura AND (COALESCE(Login, '') = '' OR u.Login = Login)) x
    WHERE x.ProcAdmin + x.ProcJudicial + x.Andamentos + x.Remessas + x.Correspondencias > 0
    ORDER BY CASE WHEN intIDOrdem = 2 THEN -(x.ProcAdmin + x.ProcJudicial + x.Andamentos + x.Remessas
             + x.Correspondencias) END, x.Nome, x.IDUsuario;
END$$

-- Judicial processes whose dates do not agree: no distribution date, distribution in the future,
-- a phase recorded before the distribution, a deadline before its phase (2 = distribution date).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoJJUInconsistencias(IN IDPREFEITURA INT, IN intIDOrdem INT)
BEGIN
    SELECT x.* FROM (
        SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.Assunto, u.Nome AS Usuario,
            CONCAT_WS('; ',
                IF(p.DataDistrib IS NULL, 'Sem data de distribuicao', NULL),
                IF(p.DataDistrib >= CURDATE() + INTERVAL 1 DAY, 'Distribuicao em data futura', NULL),
                IF(EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ
                           AND f.DataCadastro < DATE(p.DataDistrib)), 'Andamento anterior a distribuicao', NULL),
                IF(EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ
                           AND f.PrazoData < DATE(f.DataCadastro)), 'Prazo anterior ao andamento', NULL))
                AS Inconsistencia
        FROM TbProcessoJJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario
        WHERE p.IDPrefeitura = IDPREFEITURA) x
    WHERE x.Inconsistencia <> ''
    ORDER BY CASE WHEN intIDOrdem = 2 THEN x.DataDistrib END, x.NumProc, x.IDProcessoJ;
END$$

-- Administrative processes whose dates do not agree: no date, a date in the future, a sending
-- before the process's date; by number.
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoAJUInconsistencias(IN IDPREFEITURA INT)
BEGIN
    SELECT x.* FROM (
        SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Assunto, u.Nome AS Usuario,
            CONCAT_WS('; ',
                IF(p.Data IS NULL, 'Sem data', NULL),
                IF(p.Data >= CURDATE() + INTERVAL 1 DAY, 'Data futura', NULL),
                IF(EXISTS (SELECT 1 FROM TbRemessaAJU r WHERE r.IDProcessoA = p.IDProcessoA
                           AND r.DataEnvio < DATE(p.Data)), 'Remessa anterior a data do processo', NULL))
                AS Inconsistencia
        FROM TbProcessoAJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario
        WHERE p.IDPrefeitura = IDPREFEITURA) x
    WHERE x.Inconsistencia <> ''
    ORDER BY x.Ano, x.Numero, x.IDProcessoA;
END$$

-- Management indicator: open judicial processes of a sub-classification (Classificacao1;
-- '' = all), by classification, sub-classification and number.
CREATE OR REPLACE PROCEDURE ju_ProcessosBruno(IN intIDPrefeitura INT, IN strClassificacao VARCHAR(50))
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.Assunto, p.Classificacao, p.Classificacao1,
           p.Valor, u.Nome AS Usuario
    FROM TbProcessoJJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
      AND (COALESCE(strClassificacao, '') = '' OR p.Classificacao1 = strClassificacao)
    ORDER BY p.Classificacao, p.Classificacao1, p.NumProc, p.IDProcessoJ;
END$$

-- Open judicial processes with no lawyer (2 = distribution date).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessoSemAdvogado(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.CartorioVara, p.Assunto, p.Classificacao,
           u.Nome AS Usuario
    FROM TbProcessoJJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
      AND NOT EXISTS (SELECT 1 FROM TbAdvogadoProcessoJU ap WHERE ap.IDProcessoJ = p.IDProcessoJ)
    ORDER BY CASE WHEN intIDOrdem = 2 THEN p.DataDistrib END, p.NumProc, p.IDProcessoJ;
END$$

-- Open judicial processes in the name of a lawyer of the municipality (name by part; '' = every
-- such lawyer), one row per process and lawyer (2 = distribution date, 3 = lawyer's name).
CREATE OR REPLACE PROCEDURE ju_ProcessosPorAdvogadoPrefeitura(IN intIDPrefeitura INT, IN strAdvogado VARCHAR(100),
        IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.CartorioVara, p.Assunto, p.Classificacao,
           p.PrefComo, a.IDAdvogado, a.Nome AS Advogado, a.OAB
    FROM TbProcessoJJU p JOIN TbAdvogadoProcessoJU ap ON ap.IDProcessoJ = p.IDProcessoJ
         JOIN TbAdvogadoJU a ON a.IDAdvogado = ap.IDAdvogado AND a.AdvogadoPrefeitura = 'SIM'
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
      AND (COALESCE(strAdvogado, '') = '' OR a.Nome LIKE CONCAT('%', strAdvogado, '%'))
    ORDER BY CASE WHEN intIDOrdem = 3 THEN a.Nome END, CASE WHEN intIDOrdem = 2 THEN p.DataDistrib END,
             p.NumProc, p.IDProcessoJ, a.Nome;
END$$

-- Open administrative processes of an assessor (their Assessor), by number.
CREATE OR REPLACE PROCEDURE ju_ProcessosPorAssessor(IN intIDPrefeitura INT, IN strAssessor VARCHAR(20))
BEGIN
    SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Tipo, p.Assunto, p.Classificacao, p.Assessor
    FROM TbProcessoAJU p
    WHERE p.IDPrefeitura = intIDPrefeitura AND p.Assessor = strAssessor AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
    ORDER BY p.Ano, p.Numero, p.IDProcessoA;
END$$

-- Administrative processes sent to a user (login; '' = anyone) and not yet received: their last
-- sending is pending (2 = date sent, 3 = receiver's name).
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcAdminPendenteRecebimento(IN intIDPrefeitura INT,
        IN strDestino VARCHAR(20), IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoA, p.Numero, p.Ano, p.Data, p.Assunto, us.Nome AS Remetente, ud.Login, ud.Nome AS Destino,
           r.Providencia, r.PrazoData, r.DataEnvio, DATEDIFF(NOW(), r.DataEnvio) AS Dias
    FROM TbRemessaAJU r JOIN TbProcessoAJU p ON p.IDProcessoA = r.IDProcessoA
         LEFT JOIN TbUsuarioJU us ON us.IDUsuario = r.IDUsuario
         LEFT JOIN TbUsuarioJU ud ON ud.IDUsuario = r.IDDestino
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(r.Recebido, 'NAO') <> 'SIM'
      AND r.IDRemessa = (SELECT MAX(r2.IDRemessa) FROM TbRemessaAJU r2 WHERE r2.IDProcessoA = r.IDProcessoA)
      AND (COALESCE(strDestino, '') = '' OR ud.Login = strDestino)
    ORDER BY CASE WHEN intIDOrdem = 3 THEN ud.Nome END, CASE WHEN intIDOrdem = 2 THEN r.DataEnvio END,
             p.Ano, p.Numero, p.IDProcessoA;
END$$

-- Open judicial processes of an assessor (login; '' = every assessor) whose last movement is
-- more than 30 days old (2 = oldest movement first, 3 = assessor's name).
CREATE OR REPLACE PROCEDURE ju_RelatorioProcessosJudiciaisamaisde30diasSemMovtacao(IN intIDPrefeitura INT,
        IN assessor VARCHAR(100), IN intIDOrdem INT)
BEGIN
    SELECT x.*, DATEDIFF(NOW(), x.UltimaMovimentacao) AS Dias FROM (
        SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.Assunto, u.Login, u.Nome AS Assessor,
               COALESCE((SELECT MAX(f.DataCadastro) FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ),
                        p.DataDistrib) AS UltimaMovimentacao
        FROM TbProcessoJJU p JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario AND u.Assessor = 'SIM'
        WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM'
          AND (COALESCE(assessor, '') = '' OR u.Login = assessor)) x
    WHERE x.UltimaMovimentacao < NOW() - INTERVAL 30 DAY
    ORDER BY CASE WHEN intIDOrdem = 3 THEN x.Assessor END, CASE WHEN intIDOrdem = 2 THEN x.UltimaMovimentacao END,
             x.NumProc, x.IDProcessoJ;
END$$

-- "Processos de grife": the open special judicial processes (Classificacao 'Especial'), by number (2 = distribution date).
CREATE OR REPLACE PROCEDURE ju_Processosdegrife(IN intIDPrefeitura INT, IN intIDOrdem INT)
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.Assunto, p.Classificacao, p.Valor,
           u.Nome AS Usuario
    FROM TbProcessoJJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario
    WHERE p.IDPrefeitura = intIDPrefeitura AND COALESCE(p.Arquivado, 'NAO') <> 'SIM' AND p.Classificacao = 'Especial'
    ORDER BY CASE WHEN intIDOrdem = 2 THEN p.DataDistrib END, p.NumProc, p.IDProcessoJ;
END$$

-- Judicial processes selected by every filter given: distribution period, the user's name, a
-- defendant's (Tipo 2) and a plaintiff's (Tipo 1) name, the action (subject), forum, how the
-- municipality takes part (PrefComo), a lawyer's name, classification and court (by part); by number.
-- The names come from VwProcessoJJU (db/ProcessoJudicial.sql).
CREATE OR REPLACE PROCEDURE ju_Relatorio22(IN IntIdPrefeitura INT, IN DtInicio DATETIME, IN usuario VARCHAR(100),
        IN requerido VARCHAR(100), IN requerente VARCHAR(100), IN tipoacao VARCHAR(250), IN forum VARCHAR(100),
        IN DtFinal DATETIME, IN PrefeituraRequerida VARCHAR(50), IN strAdvogado VARCHAR(100),
        IN strClassific VARCHAR(50), IN strVara VARCHAR(50))
BEGIN
    SELECT p.IDProcessoJ, p.NumProc, p.DataDistrib, p.NomeForum, p.CartorioVara, p.Assunto, p.Classificacao,
           p.PrefComo, p.Valor, p.Usuario, p.Requerente, p.Requerido, p.Advogado AS Advogados
    FROM VwProcessoJJU p
    WHERE p.IDPrefeitura = IntIdPrefeitura
      AND p.DataDistrib >= DATE(DtInicio) AND p.DataDistrib < DATE(DtFinal) + INTERVAL 1 DAY
      AND (COALESCE(usuario, '') = '' OR p.Usuario LIKE CONCAT('%', usuario, '%'))
      AND (COALESCE(tipoacao, '') = '' OR p.Assunto LIKE CONCAT('%', tipoacao, '%'))
      AND (COALESCE(forum, '') = '' OR p.NomeForum LIKE CONCAT('%', forum, '%'))
      AND (COALESCE(PrefeituraRequerida, '') = '' OR p.PrefComo = PrefeituraRequerida)
      AND (COALESCE(strClassific, '') = '' OR p.Classificacao LIKE CONCAT('%', strClassific, '%'))
      AND (COALESCE(strVara, '') = '' OR p.CartorioVara LIKE CONCAT('%', strVara, '%'))
      AND (COALESCE(requerente, '') = '' OR EXISTS (SELECT 1 FROM TbParteProcessoJU pp JOIN TbParteJU pt
              ON pt.IDParte = pp.IDParte WHERE pp.IDProcessoJ = p.IDProcessoJ AND pp.Tipo = 1
              AND pt.Nome LIKE CONCAT('%', requerente, '%')))
      AND (COALESCE(requerido, '') = '' OR EXISTS (SELECT 1 FROM TbParteProcessoJU pp JOIN TbParteJU pt
              ON pt.IDParte = pp.IDParte WHERE pp.IDProcessoJ = p.IDProcessoJ AND pp.Tipo = 2
              AND pt.Nome LIKE CONCAT('%', requerido, '%')))
      AND (COALESCE(strAdvogado, '') = '' OR EXISTS (SELECT 1 FROM TbAdvogadoProcessoJU ap JOIN TbAdvogadoJU a
              ON a.IDAdvogado = ap.IDAdvogado WHERE ap.IDProcessoJ = p.IDProcessoJ
              AND a.Nome LIKE CONCAT('%', strAdvogado, '%')))
    ORDER BY p.NumProc, p.IDProcessoJ;
END$$

-- Administrative and judicial processes with a party whose name has the text (interested party /
-- party of the judicial process), filtered by archived and internal archive ('SIM'/'NAO'; ''
-- or 'TODOS' = any; a judicial process is never in the internal archive) (2 = date, 3 = party).
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcessoAdminJudicialPorParte(IN intIDPrefeitura INT,
        IN strNome VARCHAR(100), IN strArquivado VARCHAR(5), IN strArquivoInterno VARCHAR(5), IN intIDOrdem INT)
BEGIN
    SELECT x.* FROM (
        SELECT 'Administrativo' AS TipoProcesso, p.IDProcessoA AS IDProcesso, CONCAT_WS('/', p.Numero, p.Ano) AS Numero,
               p.Data, p.Assunto, pt.Nome AS Parte, COALESCE(p.Arquivado, 'NAO') AS Arquivado,
               COALESCE(p.ArquivoInterno, 'NAO') AS ArquivoInterno
        FROM TbProcessoAJU p JOIN TbInteressadoJU i ON i.IDProcessoA = p.IDProcessoA
             JOIN TbParteJU pt ON pt.IDParte = i.IDParte
        WHERE p.IDPrefeitura = intIDPrefeitura AND pt.Nome LIKE CONCAT('%', COALESCE(strNome, ''), '%')
        UNION ALL
        SELECT 'Judicial', p.IDProcessoJ, p.NumProc, p.DataDistrib, p.Assunto, pt.Nome,
               COALESCE(p.Arquivado, 'NAO'), 'NAO'
        FROM TbProcessoJJU p JOIN TbParteProcessoJU pp ON pp.IDProcessoJ = p.IDProcessoJ
             JOIN TbParteJU pt ON pt.IDParte = pp.IDParte
        WHERE p.IDPrefeitura = intIDPrefeitura AND pt.Nome LIKE CONCAT('%', COALESCE(strNome, ''), '%')) x
    WHERE (COALESCE(strArquivado, '') IN ('', 'TODOS') OR x.Arquivado = strArquivado)
      AND (COALESCE(strArquivoInterno, '') IN ('', 'TODOS') OR x.ArquivoInterno = strArquivoInterno)
    ORDER BY CASE WHEN intIDOrdem = 3 THEN x.Parte END, CASE WHEN intIDOrdem = 2 THEN x.Data END,
             x.TipoProcesso, x.Numero, x.IDProcesso;
END$$

-- Administrative and judicial processes that went through a user (name by part): registered by
-- the user, sent by or to the user, or with a phase recorded by the user (2 = date, 3 = user).
CREATE OR REPLACE PROCEDURE ju_ListarRelatorioProcessoAdminJudicialPorUsuario(IN intIDPrefeitura INT,
        IN strNome VARCHAR(100), IN intIDOrdem INT)
BEGIN
    SELECT x.* FROM (
        SELECT 'Administrativo' AS TipoProcesso, p.IDProcessoA AS IDProcesso, CONCAT_WS('/', p.Numero, p.Ano) AS Numero,
               p.Data, p.Assunto, u.Nome AS Usuario
        FROM TbProcessoAJU p JOIN TbUsuarioJU u ON u.IDPrefeitura = p.IDPrefeitura
        WHERE p.IDPrefeitura = intIDPrefeitura AND u.Nome LIKE CONCAT('%', COALESCE(strNome, ''), '%')
          AND (p.IDUsuario = u.IDUsuario OR EXISTS (SELECT 1 FROM TbRemessaAJU r WHERE r.IDProcessoA = p.IDProcessoA
                  AND u.IDUsuario IN (r.IDUsuario, r.IDDestino)))
        UNION ALL
        SELECT 'Judicial', p.IDProcessoJ, p.NumProc, p.DataDistrib, p.Assunto, u.Nome
        FROM TbProcessoJJU p JOIN TbUsuarioJU u ON u.IDPrefeitura = p.IDPrefeitura
        WHERE p.IDPrefeitura = intIDPrefeitura AND u.Nome LIKE CONCAT('%', COALESCE(strNome, ''), '%')
          AND (p.IDUsuario = u.IDUsuario OR EXISTS (SELECT 1 FROM TbFasesJU f WHERE f.IDProcessoJ = p.IDProcessoJ
                  AND f.IDUsuario = u.IDUsuario))) x
    ORDER BY CASE WHEN intIDOrdem = 3 THEN x.Usuario END, CASE WHEN intIDOrdem = 2 THEN x.Data END,
             x.TipoProcesso, x.Numero, x.IDProcesso;
END$$

-- Manager's list: administrative sendings whose receipt was confirmed in the system
-- (Recebido = 'SIM'), latest receipt first.
CREATE OR REPLACE PROCEDURE ju_RelatorioGestor(IN intIDPrefeitura INT)
BEGIN
    SELECT p.IDProcessoA, p.Numero, p.Ano, p.Assunto, us.Nome AS Remetente, ud.Nome AS Destino, r.Providencia,
           r.DataEnvio, r.DataRecebimento
    FROM TbRemessaAJU r JOIN TbProcessoAJU p ON p.IDProcessoA = r.IDProcessoA
         LEFT JOIN TbUsuarioJU us ON us.IDUsuario = r.IDUsuario
         LEFT JOIN TbUsuarioJU ud ON ud.IDUsuario = r.IDDestino
    WHERE p.IDPrefeitura = intIDPrefeitura AND r.Recebido = 'SIM'
    ORDER BY r.DataRecebimento DESC, r.IDRemessa DESC;
END$$

-- Manager's list: the sendings of administrative processes and the phases of judicial ones
-- confirmed with a notice to be sent by SMS (ExpedirAviso = 'SIM'), latest first.
CREATE OR REPLACE PROCEDURE ju_RelatorioGestor1(IN intIDPrefeitura INT)
BEGIN
    SELECT x.* FROM (
        SELECT 'Administrativo' AS TipoProcesso, p.IDProcessoA AS IDProcesso, CONCAT_WS('/', p.Numero, p.Ano) AS Numero,
               p.Assunto, r.Providencia, r.PrazoData, u.Nome AS Destino, r.DataEnvio AS DataHora
        FROM TbRemessaAJU r JOIN TbProcessoAJU p ON p.IDProcessoA = r.IDProcessoA
             LEFT JOIN TbUsuarioJU u ON u.IDUsuario = r.IDDestino
        WHERE p.IDPrefeitura = intIDPrefeitura AND r.ExpedirAviso = 'SIM'
        UNION ALL
        SELECT 'Judicial', p.IDProcessoJ, p.NumProc, p.Assunto, f.Andamento, f.PrazoData, u.Nome, f.DataCadastro
        FROM TbFasesJU f JOIN TbProcessoJJU p ON p.IDProcessoJ = f.IDProcessoJ
             LEFT JOIN TbUsuarioJU u ON u.IDUsuario = f.IDUsuario
        WHERE p.IDPrefeitura = intIDPrefeitura AND f.ExpedirAviso = 'SIM') x
    ORDER BY x.DataHora DESC, x.TipoProcesso, x.IDProcesso;
END$$

DELIMITER ;
