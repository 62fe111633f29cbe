/*
 * Checks the report queries of Relatorio against rows that each test first creates through the
 * other classes: users, parties, lawyers, judicial and administrative processes, remittances, the
 * registry, correspondence, precatórios and the audit log. Every test draws a random tag and
 * builds its names, logins and process numbers from it. This lets assertions find the test's own
 * rows in a database that other tests also fill, instead of counting rows. Dates are built
 * relative to today, so age and period filters give the same result on any day. Within a test the
 * order matters: a process must exist before lawyers, parties or remittances are attached, and
 * each report is read after the step it should reflect.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    // The reports read rows that the other jobs make through their own classes.
    public class RelatorioTests
    {
        /// <summary>
        /// Municipality id passed to every insert and report here; the SQL in RE3 also writes
        /// IDPrefeitura = 1 literally.
        /// </summary>
        const int Pref = 1;
        /// <summary>
        /// One instance of each class is shared by all tests and helpers in this class.
        /// </summary>
        static readonly Relatorio R = new Relatorio();
        static readonly ProcessoJudicial PJ = new ProcessoJudicial();
        static readonly ProcessoAdministrativo PA = new ProcessoAdministrativo();
        static readonly Cartorio Ct = new Cartorio();

        /// <summary>
        /// First 8 hex characters of a new GUID, e.g. "3f9a0c1b", so each test's names and logins
        /// differ from every other run's.
        /// </summary>
        static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Date d days from today as a yyyy-MM-dd string, e.g. Dia(-90) is 90 days ago, so filters
        /// such as "more than 30 days" hold whatever day the tests run.
        /// </summary>
        static string Dia(int d) => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
        /// <summary>
        /// Eight-digit numeric string: the hash's absolute value mod 90000000 is 0..89999999, and
        /// adding 10000000 gives 10000000..99999999; e.g. a hash of 12345 gives "10012345".
        /// </summary>
        static string Num() => (Math.Abs(Guid.NewGuid().GetHashCode()) % 90000000 + 10000000).ToString();

        /// <summary>
        /// Registers a user of Pref with password "senha" and name "Rel "+login, which RE1 later
        /// searches by; returns the new id.
        /// </summary>
        static int Usuario(string login, string assessor = "NAO") =>
            new Usuario().IncluirUsuario(Pref, "Usuario", login, "senha", "Rel " + login, "", "", "", "", "", "", "", "",
                "", "", "SP", "", "", "", "", "", "", "SIM", assessor, "NAO");

        /// <summary>
        /// A physical party; the by-party and precatório reports search for it by this name.
        /// </summary>
        static int Parte(string nome) =>
            new Parte().IncluirParte(Pref, "Fisica", nome, "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "SIM", "", "NAO", "", "");

        /// <summary>
        /// A lawyer; reports 21 and 22 search for it by this name, so the tag keeps matches to this
        /// test.
        /// </summary>
        static int Advogado(string nome) =>
            new Advogado().IncluirAdvogado(Pref, nome, "", "", "1", "", "", "", "", "", "", "SP", "", "", "", "", "SIM", "SIM");

        /// <summary>
        /// The number fills two fields; "Cobranca" in the last argument is what
        /// ListarRelatorio9(Pref, "Cobranca") is expected to match in RE1.
        /// </summary>
        static int Judicial(int user, string num, string data, string classific = "Civel") =>
            PJ.IncluirProcessoJudic(Pref, user, num, data, "1", "Ordinario", "", 0, num, 2024, "Forum Central", "1a Vara",
                "Acao " + num, "", classific, "NAO", "", 0, 0, "NAO", "Requerida", "", 0, 0, "", "", "Cobranca");

        /// <summary>
        /// The optional assessor goes in the last argument; RE1 passes the user's login there.
        /// </summary>
        static int Admin(int user, string num, string data, string assessor = "") =>
            PA.IncluirProcessoAdmin(Pref, user, num, data, "1", "Principal", "", 0, "Assunto " + num, "", "Geral",
                "NAO", "", 0, "NAO", "", "", assessor);

        /// <summary>
        /// Sends proc from de to para with a 5-day deadline due Dia(5); aviso is passed through,
        /// and RE2 sets it to "SIM".
        /// </summary>
        static void Enviar(int proc, int de, int para, string aviso = "NAO") =>
            PA.IncluirRemessaProcessoAdmin(proc, de, para, "Para ciencia", 5, Dia(5), aviso, "NAO", "NAO");

        /// <summary>
        /// Compares values as text so an int id matches whatever numeric type the column holds;
        /// returns false, without throwing, when the column is absent.
        /// </summary>
        static bool Has(DataTable t, string col, object v) =>
            t.Columns.Contains(col) && t.Rows.Cast<DataRow>().Any(r => r[col].ToString() == v.ToString());

        /// <summary>
        /// Values come back in the table's row order, so Assert.Equal on the result also checks the
        /// report's sort.
        /// </summary>
        static string[] Col(DataTable t, string col, Func<DataRow, bool> onde) =>
            t.Rows.Cast<DataRow>().Where(onde).Select(r => r[col].ToString()).ToArray();

        [Fact]
        public void RE1_RelatoriosDeProcessos()
        {
            // The "ra" and "rb" logins are both derived from t, so the by-login and by-name
            // reports can target just these users.
            string t = Tag(), login = "ra" + t;
            int u = Usuario(login, "SIM"), outro = Usuario("rb" + t);
            int parte = Parte("Parte " + t);
            // Dated 90 days ago and classified "Especial", so it is old enough for the 30-day
            // report and carries a lawyer and a party.
            int j = Judicial(u, "J" + t, Dia(-90), "Especial");
            PJ.IncluirAdvogadosNoProcesso(j, 2, Advogado("Adv " + t));
            PJ.IncluirPartesNoProcesso(j, 1, parte);
            // Dated 400 days ahead and given no lawyer; it is expected in the no-lawyer report and
            // report 5, and outside report 22's range.
            int jSem = Judicial(u, "K" + t, Dia(400));
            // Sixty days old with u's login as assessor; the party and the internal-archive flag
            // put it in the archive and by-party reports.
            int a = Admin(u, Num(), Dia(-60), login);
            PA.IncluirInteressadoProcesso(a, parte);
            Ct.AtualizaStatusArquivoInterno(a, "SIM");
            // Sent to outro and never received, so it should show as pending receipt for "rb"+t
            // and in outro's by-user report.
            int aFut = Admin(u, Num(), Dia(400));
            Enviar(aFut, u, outro);
            // Sent to the registry only, for the registry report.
            int aCart = Admin(u, Num(), Dia(0));
            Ct.IncluirRemessaCartorarios(aCart, u);

            Assert.True(Has(R.ListarRelatorioProcessoPorAdvogadoPrefeitura(Pref, 1).TbProcessoJJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorio21(Pref, "Adv " + t, 1).TbProcessoAJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorioAssessorResponsavel(Pref, 3).TbProcessoJJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorioProcessoSemAdvogado(Pref, 1).TbProcessoAJU, "IDProcessoJ", jSem));
            Assert.True(Has(R.ListarRelatorioProcessoJudicialMais30Dias(Pref, login, 1).TbProcessoAJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorioProcessoSemMovto30dias(Pref, u, 1).TbProcessoAJU, "IDProcessoA", a));
            Assert.True(Has(R.ListarRelatorioProcessoAdminSemMovto30dias(Pref, login, 1).TbProcessoAJU, "IDProcessoA", a));
            Assert.True(Has(R.ListarRelatorioProcessoAdminPendenteRecebimento(Pref, "rb" + t, 1).TbProcessoAJU, "IDProcessoA", aFut));
            Assert.True(Has(R.ListarRelatorioProcessoArquivoInterno(Pref, 1).TbProcessoAJU, "IDProcessoA", a));
            Assert.True(Has(R.ListarRelatorioProcessoCartorio(Pref, 1).TbProcessoAJU, "IDProcessoA", aCart));
            var porParte = R.ListarRelatorioProcessoAdmineJudicialPorParte(Pref, "Parte " + t, "", "", 1).TbProcessoAJU;
            // With empty filters both of the party's processes come back, administrative first;
            // the exact array also proves no other rows match the tagged name.
            Assert.Equal(new[] { "Administrativo", "Judicial" }, Col(porParte, "TipoProcesso", r => true));
            porParte = R.ListarRelatorioProcessoAdmineJudicialPorParte(Pref, "Parte " + t, "NAO", "SIM", 1).TbProcessoAJU;
            // With filters "NAO" and "SIM" only the administrative process a remains.
            Assert.Equal(new[] { a.ToString() }, Col(porParte, "IDProcesso", r => true));
            var porUsuario = R.ListarRelatorioProcessoAdmineJudicialPorUsuario(Pref, "Rel rb" + t, 1).TbProcessoAJU;
            // outro's full name is "Rel rb"+t; only aFut was sent to outro.
            Assert.Equal(new[] { aFut.ToString() }, Col(porUsuario, "IDProcesso", r => true));
            Assert.True(Has(R.ListarRelatorio3(Pref, 1).TbProcessoAJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorio4(Pref).TbProcessoAJU, "IDProcessoA", aFut));
            Assert.True(Has(R.ListarRelatorio5(Pref, 1).TbProcessoJJU, "IDProcessoJ", jSem));
            Assert.True(Has(R.ListarRelatorio9(Pref, "Cobranca").TbProcessoAJU, "IDProcessoJ", j));
            Assert.True(Has(R.ListarRelatorio19(Pref, login).TbProcessoAJU, "IDProcessoA", a));
            // The range Dia(-100)..Dia(0) covers j at Dia(-90) and excludes jSem at Dia(400); the
            // party and lawyer names narrow the result to exactly j.
            var r22 = R.ListarRelatorio22(Pref, Dia(-100), Dia(0), "", "Parte " + t, "", "", "", "", "Adv " + t, "", "").TbProcessoJJU;
            Assert.Equal(new[] { j.ToString() }, Col(r22, "IDProcessoJ", r => true));
        }

        [Fact]
        public void RE2_RelatoriosDeAtividades()
        {
            string t = Tag(), login = "rc" + t;
            int u = Usuario(login), dest = Usuario("rd" + t);
            int parte = Parte("Credor " + t);
            var co = new Correspondencia();
            // Correspondence from u to the party, forwarded to dest below, so dest's report for
            // today should list it.
            int c = co.IncluirCorrespondencia(Pref, u, parte, "Oficio", "C" + t, Dia(0), Dia(0), "Assunto " + t, "NAO", "",
                "", 0, "", "", "NAO", "", "");
            co.IncluirRemessaCorrespondencia(c, u, dest, "Para ciencia", 5, Dia(5), "NAO");
            var pr = new ProcessoPrecatorio();
            // Precatório made today with the party as interested, so the report finds it by
            // "Credor "+t.
            int p = pr.IncluirProcessoPrecatorio(Pref, u, "P" + t, "Alimentar", "", 0, "", 0, "", 0, "", 0, "", 0, "", 10, 10, 10,
                Dia(0), "Assunto " + t, "R$", "R$", "R$", "NAO");
            pr.IncluirInteressadoProcesso(p, parte);
            // One audit entry that both the SMS report and the actions report for u's login should
            // return.
            new Auditoria().RegistrarAcaoEfetuada(Pref, "Envio de SMS " + t, u);
            int j = Judicial(u, "J" + t, Dia(0));
            // Phase due Dia(5), inside the Dia(0)..Dia(10) deadline window read below.
            PJ.IncluirFaseProcessoJudic(j, "Andamento " + t, 5, Dia(5), "SIM", "NAO", Dia(0), u);
            int a = Admin(u, Num(), Dia(0));
            // Sent with aviso "SIM" and then received by dest, feeding the productivity and
            // manager reports.
            Enviar(a, u, dest, "SIM");
            PA.ReceberProcessoAdmin(a, dest);

            Assert.True(Has(R.ListarRelatorioCorrespondencia(Pref, dest, Dia(0), Dia(0), 1).TbCorrespondenciaJU, "IDCorrespondencia", c));
            Assert.True(Has(R.ListarRelatorioPrecatorio(Pref, "", "", "", "", "Credor " + t, "", "NAO", "").TbProcessoAJU, "IDPrecatorio", p));
            Assert.True(Has(R.ListarRelatorioEnvioSMS(Pref, Dia(0), Dia(0)).TbAuditoriaJU, "Acao", "Envio de SMS " + t));
            Assert.True(Has(R.ListarRelatorioPrazoProcJudicial(Pref, Dia(0), Dia(10), 1).TbProcessoJJU, "Andamento", "Andamento " + t));
            Assert.True(Has(R.ListarRelatorioAcoesNoSistema(Pref, Dia(0), Dia(0), login, 1).TbAuditoriaJU, "Acao", "Envio de SMS " + t));
            // Productivity for u today: the test expects a single row with one each of
            // administrative process, judicial process, phase, remittance and correspondence, and
            // Total 5 = 1+1+1+1+1.
            var prod = R.ListarRelatorioProdutividade(Pref, login, Dia(0), Dia(0), 1).TbProcessoJU;
            Assert.Single(prod.Rows);
            Assert.Equal("1 1 1 1 1 5", string.Join(" ", new[] { "ProcAdmin", "ProcJudicial", "Andamentos", "Remessas",
                "Correspondencias", "Total" }.Select(k => prod.Rows[0][k])));
            Assert.True(Has(R.ListarRelatorioGestor(Pref).TbProcesso, "IDProcessoA", a));
            var g1 = R.ListarRelatorioGestor1(Pref).TbProcesso;
            // Gestor1 should list a and show the phase text in its Providencia column.
            Assert.True(Has(g1, "IDProcesso", a) && Has(g1, "Providencia", "Andamento " + t));
        }

        [Fact]
        public void RE3_ConsultasLivres()
        {
            string t = Tag();
            int u = Usuario("re" + t);
            string n = Num();
            int a = Admin(u, n, Dia(0));
            int j = Judicial(u, "J" + t, Dia(0));
            // Report 1 runs the given SQL; n is the 8-digit number from Num, so exactly one row,
            // for a, is expected.
            var r1 = R.ListarRelatorio1("SELECT IDProcessoA, Numero, Assunto FROM TbProcessoAJU WHERE IDPrefeitura = 1 AND Numero = '" + n + "'").TbProcessoAJU;
            Assert.Equal(new[] { a.ToString() }, Col(r1, "IDProcessoA", r => true));
            // The computed column 'Proc ' + NumProc, aliased Titulo, is read back for j's row
            // only.
            var r2 = R.ListarRelatorio2("SELECT p.IDProcessoJ, 'Proc ' + p.NumProc AS Titulo FROM TbProcessoJJU p WHERE p.NumProc = 'J" + t + "'").TbProcessoJJU;
            Assert.Equal(new[] { "Proc J" + t }, Col(r2, "Titulo", r => r["IDProcessoJ"].ToString() == j.ToString()));
        }

        // IDOrdem: 1 by process number, 3 by the lawyer's name.
        [Fact]
        public void Ordem_PorNumeroOuPorAdvogado()
        {
            string t = Tag();
            int u = Usuario("rf" + t);
            // Two processes whose numbers differ only in the suffix -1 and -2.
            int j1 = Judicial(u, "J" + t + "-1", Dia(0)), j2 = Judicial(u, "J" + t + "-2", Dia(0));
            // The lawyers are swapped against number order: j1 gets "… B" and j2 "… A", so sorting
            // by number and sorting by lawyer give opposite results.
            PJ.IncluirAdvogadosNoProcesso(j1, 2, Advogado("Adv " + t + " B"));
            PJ.IncluirAdvogadosNoProcesso(j2, 2, Advogado("Adv " + t + " A"));
            // Both lawyers' names start with "Adv "+t, so report 21 returns both processes.
            Func<int, string[]> ordem = o => Col(R.ListarRelatorio21(Pref, "Adv " + t, o).TbProcessoAJU, "IDProcessoJ", r => true);
            Assert.Equal(new[] { j1.ToString(), j2.ToString() }, ordem(1));
            // Order 3 sorts by lawyer name, so j2 (lawyer "A") comes before j1 (lawyer "B").
            Assert.Equal(new[] { j2.ToString(), j1.ToString() }, ordem(3));
        }

        // A period takes in its first and last day and nothing outside them.
        [Fact]
        public void Periodo_DeixaDeForaOQueEstaFora()
        {
            string t = Tag(), login = "rg" + t;
            int u = Usuario(login);
            int j = Judicial(u, "J" + t, Dia(0));
            // Due Dia(5), exactly the first day of the window read below, so it must be included.
            PJ.IncluirFaseProcessoJudic(j, "Cedo " + t, 5, Dia(5), "NAO", "NAO", Dia(0), u);
            // Due Dia(40), outside Dia(5)..Dia(10), so it must not appear.
            PJ.IncluirFaseProcessoJudic(j, "Tarde " + t, 40, Dia(40), "NAO", "NAO", Dia(0), u);
            var prazos = R.ListarRelatorioPrazoProcJudicial(Pref, Dia(5), Dia(10), 1).TbProcessoJJU;
            Assert.Equal(new[] { "Cedo " + t }, Col(prazos, "Andamento", r => r["IDProcessoJ"].ToString() == j.ToString()));
            new Auditoria().RegistrarAcaoEfetuada(Pref, "Acao " + t, u);
            // The action is logged today, so a range ending yesterday or one starting tomorrow
            // must return no rows for this new login.
            Assert.Empty(R.ListarRelatorioAcoesNoSistema(Pref, Dia(-5), Dia(-1), login, 1).TbAuditoriaJU.Rows);
            Assert.Empty(R.ListarRelatorioAcoesNoSistema(Pref, Dia(1), Dia(5), login, 1).TbAuditoriaJU.Rows);
            Assert.True(Has(R.ListarRelatorioAcoesNoSistema(Pref, Dia(0), Dia(0), login, 1).TbAuditoriaJU, "Acao", "Acao " + t));
        }

        // What moves a process takes it out of the reports of processes waiting for that move.
        [Fact]
        public void Filtros_ProcessoSaiQuandoSeMove()
        {
            string t = Tag(), login = "rh" + t;
            int u = Usuario(login), outro = Usuario("ri" + t);
            // Sixty days old and never moved, so it starts in the no-movement report.
            int a = Admin(u, Num(), Dia(-60));
            Assert.True(Has(R.ListarRelatorioProcessoAdminSemMovto30dias(Pref, login, 1).TbProcessoAJU, "IDProcessoA", a));
            Enviar(a, u, outro);
            // Once sent, a must leave the no-movement list, checked here with user 0.
            Assert.False(Has(R.ListarRelatorioProcessoSemMovto30dias(Pref, 0, 1).TbProcessoAJU, "IDProcessoA", a));
            Assert.True(Has(R.ListarRelatorioProcessoAdminPendenteRecebimento(Pref, "", 1).TbProcessoAJU, "IDProcessoA", a));
            // Receiving it must take a out of the pending-receipt report.
            PA.ReceberProcessoAdmin(a, outro);
            Assert.False(Has(R.ListarRelatorioProcessoAdminPendenteRecebimento(Pref, "", 1).TbProcessoAJU, "IDProcessoA", a));
            Ct.IncluirRemessaCartorarios(a, outro);
            // Sent to the registry and returned to the user, so the registry report must not list
            // a.
            Ct.DevolverProcessoCartorioParaUsuario(a);
            Assert.False(Has(R.ListarRelatorioProcessoCartorio(Pref, 1).TbProcessoAJU, "IDProcessoA", a));
            int j = Judicial(u, "J" + t, Dia(0));
            PJ.IncluirAdvogadosNoProcesso(j, 1, Advogado("Adv " + t));
            // A process with a lawyer attached must not appear in the no-lawyer report.
            Assert.False(Has(R.ListarRelatorioProcessoSemAdvogado(Pref, 1).TbProcessoAJU, "IDProcessoJ", j));
            // A party name nobody has yields an empty precatório report.
            Assert.Empty(R.ListarRelatorioPrecatorio(Pref, "", "", "", "", "Ninguem " + t, "", "", "").TbProcessoAJU.Rows);
        }
    }
}
