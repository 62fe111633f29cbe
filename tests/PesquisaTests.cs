/*
 * Tests process searching across three kinds, chosen by an int. Casos builds one case of each kind
 * around shared people and a shared subject, and Encontra runs every search of one kind against
 * it. Other tests cover the free filter given to PesquisaProcesso, the history list of each kind,
 * and the counters of open deadlines and processes waiting to be received.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class PesquisaTests
    {
        readonly Pesquisa pq = new Pesquisa();
        /// <summary>
        /// Shared by all Casos instances. Random is not thread-safe, so each draw takes a lock on
        /// it.
        /// </summary>
        static readonly Random rnd = new Random();

        // One process of each kind (1 administrative, 2 judicial, 3 precatorio) of a new user, with
        // the same unique subject, a unique number, one party and, through the judicial process,
        // one lawyer.
        class Casos
        {
            /// <summary>
            /// Suffix that goes into the subject and all names, so a subject search finds only this
            /// case.
            /// </summary>
            public string G = Guid.NewGuid().ToString("N").Substring(0, 8);
            /// <summary>
            /// Numero is a random seven-digit value from 1000000 to 9999999.
            /// </summary>
            public int Numero, Usuario, Parte, Advogado, Admin, Judicial, Precatorio;

            public Casos()
            {
                lock (rnd) Numero = rnd.Next(1000000, 9999999);
                // Judicial processes take the number with a year; for example, 1234567 becomes
                // '1234567/2020'.
                string numJ = Numero + "/2020", assunto = "Assunto " + G;
                Usuario = PublicacaoTests.NovoUsuario(G);
                Parte = new Parte().IncluirParte(1, "Fisica", "Parte " + G, "", "", "", "", "", "", "", "", "", "SP", "", "", "",
                    "", "SIM", "", "NAO", "", "");
                Advogado = new Advogado().IncluirAdvogado(1, "Advogado " + G, "", "", "OAB" + G, "", "", "", "", "", "", "SP", "", "",
                    "", "", "SIM", "NAO");
                var pa = new ProcessoAdministrativo();
                // Dated 2017-04-03, so Encontra searches year 2017 for kind 1.
                Admin = pa.IncluirProcessoAdmin(1, Usuario, Numero.ToString(), "2017-04-03", "1", "Normal", "", 0, assunto, "",
                    "Civel", "SIM", numJ, 2020, "NAO", "", "", "NAO");
                pa.IncluirInteressadoProcesso(Admin, Parte);
                var pj = new ProcessoJudicial();
                // Dated 2020-03-05, the year Encontra searches for kind 2.
                Judicial = pj.IncluirProcessoJudic(1, Usuario, numJ, "2020-03-05", "1", "Ordinario", "", 0, "", 0, "Forum Central",
                    "1a Vara", assunto, "", "Civel", "NAO", "", 0, 0, "NAO", "Reu", "", 0, 0, "", "", "");
                pj.IncluirPartesNoProcesso(Judicial, 1, Parte);
                pj.IncluirAdvogadosNoProcesso(Judicial, 1, Advogado);
                var pr = new ProcessoPrecatorio();
                // Encontra is called with year 2019 for kind 3, the year of the 2019-06-01
                // argument.
                Precatorio = pr.IncluirProcessoPrecatorio(1, Usuario, Numero.ToString(), "Comum", "", 0, "", 0, numJ, 2020, "", 0,
                    "", 0, "", 0, 0, 0, "2019-06-01", assunto, "R$", "R$", "R$", "NAO");
                pr.IncluirInteressadoProcesso(Precatorio, Parte);
            }
        }

        /// <summary>
        /// Collects the IDProcesso of every row, in listing order.
        /// </summary>
        static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDProcesso"])).ToArray();

        // Every search of the kind finds the one process of that kind (the year and number ones among others).
        void Encontra(Casos c, int tipo, int id, int ano)
        {
            // These exact single-ID arrays hold because the user, suffix, lawyer and party are all
            // new and belong to this case alone.
            Assert.Equal(new[] { id }, Ids(pq.PesquisarProcessoPorUsuario(1, tipo, c.Usuario).TbProcessos));
            Assert.Equal(new[] { id }, Ids(pq.PesquisarProcessoPorAssunto(1, tipo, c.G).TbProcessos));
            Assert.Equal(new[] { id }, Ids(pq.PesquisarProcessoPorAdvogado(1, tipo, c.Advogado).TbProcessos));
            Assert.Equal(new[] { id }, Ids(pq.PesquisarProcessoPorParte(1, tipo, c.Parte).TbProcessos));
            Assert.Contains(id, Ids(pq.PesquisarProcessoPorAno(1, tipo, ano).TbProcessos));
            // The following year must not match, so the year search matches a single year and is
            // not a lower bound.
            Assert.DoesNotContain(id, Ids(pq.PesquisarProcessoPorAno(1, tipo, ano + 1).TbProcessos));
            Assert.Contains(id, Ids(pq.PesquisaProcessoPorNumero(1, tipo, c.Numero).TbProcessos));
        }

        [Fact]
        public void PE1_ProcessesAreSearchedAndTheirHistoryAndCountersRead()
        {
            var c = new Casos();
            Encontra(c, 2, c.Judicial, 2020);
            // The second argument is a condition on process columns. Here it narrows the results
            // to this case's subject in municipality 1.
            DataRow achado = pq.PesquisaProcesso(2, "IDPrefeitura = 1 AND Assunto = 'Assunto " + c.G + "'").TbProcessoJU.Rows.Cast<DataRow>().Single();
            Assert.Equal(c.Judicial, Convert.ToInt32(achado["IDProcesso"]));

            int outro = PublicacaoTests.NovoUsuario(c.G + "b");
            // Baseline count. A phase due 15 days ahead with 'SIM' must raise it by exactly one.
            int prazos = pq.PegarNumeroPrazoSerCumprido(c.Usuario);
            new ProcessoJudicial().IncluirFaseProcessoJudic(c.Judicial, "Contestacao " + c.G, 15,
                DateTime.Today.AddDays(15).ToString("yyyy-MM-dd"), "SIM", "NAO", DateTime.Today.ToString("yyyy-MM-dd"), c.Usuario);
            Assert.Equal(prazos + 1, pq.PegarNumeroPrazoSerCumprido(c.Usuario));
            // Row 0 is the only history entry of this judicial process.
            Assert.Equal("Contestacao " + c.G, pq.ListarAndamentoProcesso(2, c.Judicial).TbAndamento.Rows[0]["Andamento"]);

            // Sending the administrative process to the other user leaves it waiting for them, so
            // their to-receive count is 1.
            new ProcessoAdministrativo().IncluirRemessaProcessoAdmin(c.Admin, c.Usuario, outro, "Para parecer", 5,
                DateTime.Today.AddDays(5).ToString("yyyy-MM-dd"), "NAO", "NAO", "NAO");
            Assert.Equal(1, pq.PegarNumeroProcessosAReceber(outro));
        }

        [Fact]
        public void AdministrativeProcessesAndPrecatoriosAreSearchedInTheirOwnTablesAndAnUnknownKindFindsNothing()
        {
            var c = new Casos();
            Encontra(c, 1, c.Admin, 2017);
            Encontra(c, 3, c.Precatorio, 2019);
            // Kind 4 is none of the three, so nothing is found. Municipality 2 finds nothing for
            // municipality 1's user.
            Assert.Empty(pq.PesquisarProcessoPorUsuario(1, 4, c.Usuario).TbProcessos.Rows);
            Assert.Empty(pq.PesquisarProcessoPorUsuario(2, 1, c.Usuario).TbProcessos.Rows);
        }

        [Fact]
        public void TheFilterIsRunAsGivenInTSqlAndAnEmptyOneListsTheKind()
        {
            var c = new Casos();
            // The filter runs as T-SQL, so the server evaluates the concatenation 'Assunto ' +
            // '...' and the result equals the case's subject.
            DataTable t = pq.PesquisaProcesso(1, "Assunto = 'Assunto ' + '" + c.G + "'").TbProcessoJU;
            Assert.Equal(new[] { c.Admin }, Ids(t));
            // Numero comes back as text equal to the number's decimal string.
            Assert.Equal(c.Numero.ToString(), t.Rows[0]["Numero"]);
            // An empty filter lists every precatorio, including this one.
            Assert.Contains(c.Precatorio, Ids(pq.PesquisaProcesso(3, "").TbProcessoJU));
            Assert.Empty(pq.PesquisaProcesso(3, "Assunto = 'nenhum " + c.G + "'").TbProcessoJU.Rows);
        }

        [Fact]
        public void HistoryIsOldestFirstAndCountersLeaveReceivedProcessesAndPastDeadlines()
        {
            var c = new Casos();
            int destino = PublicacaoTests.NovoUsuario(c.G + "d");
            var pa = new ProcessoAdministrativo();
            pa.IncluirRemessaProcessoAdmin(c.Admin, c.Usuario, destino, "Primeira " + c.G, 0, "2030-01-01", "NAO", "NAO", "NAO");
            Assert.Equal(1, pq.PegarNumeroProcessosAReceber(destino));
            // Receiving the process clears it from the destination's to-receive count.
            pa.ReceberProcessoAdmin(c.Admin, destino);
            Assert.Equal(0, pq.PegarNumeroProcessosAReceber(destino));
            // The process is sent back to its owner, giving two history entries listed oldest
            // first.
            pa.IncluirRemessaProcessoAdmin(c.Admin, destino, c.Usuario, "Segunda " + c.G, 0, "2030-01-01", "NAO", "NAO", "NAO");
            Assert.Equal(new[] { "Primeira " + c.G, "Segunda " + c.G },
                pq.ListarAndamentoProcesso(1, c.Admin).TbAndamento.Rows.Cast<DataRow>().Select(r => r["Andamento"].ToString()));

            var pr = new ProcessoPrecatorio();
            // Installments are added with 2021 first, but the precatorio history lists them by
            // date with 2020 first.
            pr.IncluirParcelaProcessoPrecatorio(c.Precatorio, 2, 2021, 100, "2021-02-10", 100, "D2");
            pr.IncluirParcelaProcessoPrecatorio(c.Precatorio, 1, 2020, 100, "2020-02-10", 100, "D1");
            DataTable parcelas = pq.ListarAndamentoProcesso(3, c.Precatorio).TbAndamento;
            Assert.Equal(new[] { 2020, 2021 }, parcelas.Rows.Cast<DataRow>().Select(r => ((DateTime)r["Data"]).Year));

            // The deadline 2020-03-06 is past, so this phase is not counted and the new user's
            // count stays 0.
            new ProcessoJudicial().IncluirFaseProcessoJudic(c.Judicial, "Vencida", 1, "2020-03-06", "NAO", "NAO", "2020-03-05", c.Usuario);
            Assert.Equal(0, pq.PegarNumeroPrazoSerCumprido(c.Usuario));
        }
    }
}
