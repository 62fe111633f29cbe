-- Procedures that src/Pesquisa.cs calls, in the order the class calls them.
-- intIDTipo tells which kind of process is searched: 1 = administrative (TbProcessoAJU),
-- 2 = judicial (TbProcessoJJU), 3 = precatorio (TbPrecatorioJU); any other value finds nothing.
-- The searches return, for each kind, the same columns (DsProcessos.TbProcessos): IDTipo,
-- IDProcesso, IDPrefeitura, Numero (administrative Numero, judicial NumProc, precatorio NumOrdem),
-- Ano (administrative Ano, else the year of the process's date), Data (administrative Data,
-- judicial DataDistrib, precatorio Data), Assunto, Obs, IDUsuario and NomeUsuario (the user the
-- process was registered to), ordered by Ano, Numero and IDProcesso: VwPesquisaProcessoJU gives
-- those columns for every kind (and, to filter on, the judicial NossoNumero and the administrative
-- and precatorio NumProcJudicial); ju_PesquisaProcessosFiltro is the one SELECT of the searches.

CREATE OR REPLACE VIEW VwPesquisaProcessoJU AS
SELECT 1 AS IDTipo, a.IDProcessoA AS IDProcesso, a.IDPrefeitura, a.Numero, COALESCE(a.Ano, YEAR(a.Data)) AS Ano,
       a.Data, a.Assunto, a.Obs, a.IDUsuario, u.Nome AS NomeUsuario, NULL AS NossoNumero, a.NumProcJudicial
  FROM TbProcessoAJU a LEFT JOIN TbUsuarioJU u ON u.IDUsuario = a.IDUsuario
UNION ALL
SELECT 2, j.IDProcessoJ, j.IDPrefeitura, j.NumProc, YEAR(j.DataDistrib), j.DataDistrib, j.Assunto, j.Obs, j.IDUsuario,
       u.Nome, j.NossoNumero, NULL
  FROM TbProcessoJJU j LEFT JOIN TbUsuarioJU u ON u.IDUsuario = j.IDUsuario
UNION ALL
SELECT 3, p.IDPrecatorio, p.IDPrefeitura, p.NumOrdem, YEAR(p.Data), p.Data, p.Assunto, p.Obs, p.IDUsuario,
       u.Nome, NULL, p.NumProcJudicial
  FROM TbPrecatorioJU p LEFT JOIN TbUsuarioJU u ON u.IDUsuario = p.IDUsuario;

DELIMITER $$

-- The searches' SELECT: the municipality's processes of the kind pTipo that meet the condition
-- pFiltro names, on pID (an ID or the year) or pTexto (a text, or for 'Numero' a pattern).
CREATE OR REPLACE PROCEDURE ju_PesquisaProcessosFiltro(IN pIDPrefeitura INT, IN pTipo INT, IN pFiltro VARCHAR(20),
    IN pID INT, IN pTexto VARCHAR(250))
BEGIN
    IF pTipo IN (1, 2, 3) THEN
        SELECT v.IDTipo, v.IDProcesso, v.IDPrefeitura, v.Numero, v.Ano, v.Data, v.Assunto, v.Obs, v.IDUsuario, v.NomeUsuario
          FROM VwPesquisaProcessoJU v
         WHERE v.IDTipo = pTipo AND v.IDPrefeitura = pIDPrefeitura
           AND CASE pFiltro
                 WHEN 'Usuario' THEN v.IDUsuario = pID
                 WHEN 'Assunto' THEN v.Assunto LIKE CONCAT('%', pTexto, '%')
                 WHEN 'Ano' THEN v.Ano = pID
                 WHEN 'Numero' THEN TRIM(v.Numero) REGEXP pTexto OR TRIM(v.NossoNumero) REGEXP pTexto
                 WHEN 'Advogado' THEN IF(v.IDTipo = 2,
                     EXISTS (SELECT 1 FROM TbAdvogadoProcessoJU ap WHERE ap.IDProcessoJ = v.IDProcesso AND ap.IDAdvogado = pID),
                     v.NumProcJudicial IN (SELECT j.NumProc FROM TbProcessoJJU j
                           JOIN TbAdvogadoProcessoJU ap ON ap.IDProcessoJ = j.IDProcessoJ
                          WHERE j.IDPrefeitura = pIDPrefeitura AND ap.IDAdvogado = pID))
                 WHEN 'Parte' THEN CASE v.IDTipo
                     WHEN 1 THEN EXISTS (SELECT 1 FROM TbInteressadoJU i WHERE i.IDProcessoA = v.IDProcesso AND i.IDParte = pID)
                     WHEN 2 THEN EXISTS (SELECT 1 FROM TbParteProcessoJU pp WHERE pp.IDProcessoJ = v.IDProcesso AND pp.IDParte = pID)
                     ELSE EXISTS (SELECT 1 FROM TbCredorPrecatorioJU c WHERE c.IDPrecatorio = v.IDProcesso AND c.IDParte = pID) END
               END
         ORDER BY v.Ano, v.Numero, v.IDProcesso;
    END IF;
END$$

-- PegarNumeroPrazoSerCumprido: the user's judicial deadlines still to be met: phases the user
-- entered whose deadline date is today or later, on phases not archived.
CREATE OR REPLACE PROCEDURE ju_PegaQtdadePrazosSeremCumpridos(
    IN intIDUsuario INT,
    OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbFasesJU f
     WHERE f.IDUsuario = intIDUsuario
       AND f.PrazoData >= CURDATE()
       AND COALESCE(f.Arquivado, 'NAO') <> 'SIM';
END$$

-- PegarNumeroProcessosAReceber: administrative processes sent to the user and not received yet.
CREATE OR REPLACE PROCEDURE ju_PegaQtdadeProcessoAReceber(
    IN intIDUsuario INT,
    OUT intRetorno INT)
BEGIN
    SELECT COUNT(*) INTO intRetorno
      FROM TbRemessaAJU r
     WHERE r.IDDestino = intIDUsuario
       AND COALESCE(r.Recebido, 'NAO') <> 'SIM';
END$$

-- ListarAndamentoProcesso: the history of one process, oldest first (DsAndamento.TbAndamento):
-- administrative: its sendings between users (Andamento = the providencia, NomeUsuario = sender,
-- NomeDestino = receiver); judicial: its phases; precatorio: its instalments paid.
CREATE OR REPLACE PROCEDURE ju_ListarExtratoProcessos(
    IN intIDProcesso INT,
    IN intIDTipo INT)
BEGIN
    IF intIDTipo = 1 THEN
        SELECT r.IDRemessa AS IDAndamento, r.DataEnvio AS Data, r.Providencia AS Andamento,
               r.IDUsuario, u.Nome AS NomeUsuario, r.IDDestino, d.Nome AS NomeDestino,
               r.PrazoDias, r.PrazoData, r.Recebido, r.DataRecebimento, r.Arquivado
          FROM TbRemessaAJU r
          LEFT JOIN TbUsuarioJU u ON u.IDUsuario = r.IDUsuario
          LEFT JOIN TbUsuarioJU d ON d.IDUsuario = r.IDDestino
         WHERE r.IDProcessoA = intIDProcesso
         ORDER BY r.DataEnvio, r.IDRemessa;
    ELSEIF intIDTipo = 2 THEN
        SELECT f.IDFase AS IDAndamento, f.DataCadastro AS Data, f.Andamento,
               f.IDUsuario, u.Nome AS NomeUsuario, NULL AS IDDestino, NULL AS NomeDestino,
               f.PrazoDias, f.PrazoData, NULL AS Recebido, NULL AS DataRecebimento, f.Arquivado
          FROM TbFasesJU f
          LEFT JOIN TbUsuarioJU u ON u.IDUsuario = f.IDUsuario
         WHERE f.IDProcessoJ = intIDProcesso
         ORDER BY f.DataCadastro, f.IDFase;
    ELSEIF intIDTipo = 3 THEN
        SELECT c.IDParcela AS IDAndamento, c.DataPgto AS Data,
               CONCAT('Parcela ', c.Parcela, '/', c.Ano, ': pago ', c.ValorPago, ', depositado ', c.ValorDep,
                      ', documento ', COALESCE(c.NumDoc, '')) AS Andamento,
               NULL AS IDUsuario, NULL AS NomeUsuario, NULL AS IDDestino, NULL AS NomeDestino,
               NULL AS PrazoDias, NULL AS PrazoData, NULL AS Recebido, NULL AS DataRecebimento, NULL AS Arquivado
          FROM TbParcelaPrecatorioJU c
         WHERE c.IDPrecatorio = intIDProcesso
         ORDER BY c.DataPgto, c.Parcela, c.IDParcela;
    END IF;
END$$

-- PesquisarProcessoPorUsuario: the municipality's processes of the kind registered to the user.
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorUsuario(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN intIDUsuario INT)
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Usuario', intIDUsuario, NULL);
END$$

-- PesquisarProcessoPorAssunto: the municipality's processes of the kind whose subject contains
-- the text given.
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorAssunto(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN strAssunto VARCHAR(250))
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Assunto', NULL, strAssunto);
END$$

-- PesquisarProcessoPorAdvogado: judicial processes the lawyer is in; administrative processes and
-- precatorios whose judicial process (NumProcJudicial) is one the lawyer is in.
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorAdvogado(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN intIDAdvogado INT)
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Advogado', intIDAdvogado, NULL);
END$$

-- PesquisarProcessoPorParte: processes of the kind the party is in: an administrative process's
-- interested parties, a judicial process's parties, a precatorio's creditors.
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorParte(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN intIDParte INT)
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Parte', intIDParte, NULL);
END$$

-- PesquisarProcessoPorAno: the municipality's processes of the kind of that year (the Ano column).
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorAno(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN intAno INT)
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Ano', intAno, NULL);
END$$

-- PesquisaProcesso: the caller's filter is a condition on the columns of the kind's table
-- (TbProcessoAJU, TbProcessoJJU or TbPrecatorioJU), run as given (through tsql_rewrite); an
-- empty filter lists every process of the kind. Rows come back with all the table's columns
-- plus IDTipo and IDProcesso, in the order registered (DsPesquisa.TbProcessoJU).
CREATE OR REPLACE PROCEDURE ju_ListarProcessos(
    IN intIDTipo INT,
    IN strFiltro VARCHAR(2000))
BEGIN
    DECLARE vTabela VARCHAR(30);
    DECLARE vChave VARCHAR(20);
    IF intIDTipo IN (1, 2, 3) THEN
        SET vTabela = ELT(intIDTipo, 'TbProcessoAJU', 'TbProcessoJJU', 'TbPrecatorioJU');
        SET vChave = ELT(intIDTipo, 'IDProcessoA', 'IDProcessoJ', 'IDPrecatorio');
        SET @ju_pesquisa_sql = CONCAT('SELECT ? AS IDTipo, p.', vChave, ' AS IDProcesso, p.* FROM ', vTabela, ' p',
            IF(TRIM(COALESCE(strFiltro, '')) = '', '', CONCAT(' WHERE ', tsql_rewrite(strFiltro))),
            ' ORDER BY p.', vChave);
        PREPARE st FROM @ju_pesquisa_sql;
        EXECUTE st USING intIDTipo;
        DEALLOCATE PREPARE st;
    END IF;
END$$

-- PesquisaProcessoPorNumero: the municipality's processes of the kind whose number is the number
-- given (leading zeros and what follows the digits, such as /year or -check digits, aside);
-- a judicial process also by its NossoNumero.
CREATE OR REPLACE PROCEDURE ju_ListarProcessosPorNumero(
    IN intIDPrefeitura INT,
    IN intIDTipo INT,
    IN intNumero INT)
BEGIN
    CALL ju_PesquisaProcessosFiltro(intIDPrefeitura, intIDTipo, 'Numero', NULL,
        CONCAT('^0*', intNumero, '([^0-9]|$)'));
END$$

DELIMITER ;
