/*
 * Tests importing court publications. Details are saved per municipality and publication date,
 * then read through day and period listings and per-file totals. They are edited by process number
 * and note, marked as read, and followed by the export timestamp and the five per-login export
 * listings. Each test tags its rows with a random suffix and filters every listing to those rows,
 * because other rows share the database. Publication dates are drawn from a range of about 274
 * years starting in 1800, so two tests seldom share a day.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ImportaPublicacaoTests
    {
        readonly ImportaPublicacao ip = new ImportaPublicacao();
        /// <summary>
        /// Shared by all tests of the class. Random is not thread-safe, so NovoDia locks it before
        /// each draw.
        /// </summary>
        static readonly Random rnd = new Random();

        /// <summary>
        /// Eight hex characters of a new GUID, used as the suffix that marks this test's rows.
        /// </summary>
        static string G() => Guid.NewGuid().ToString("N").Substring(0, 8);
        // A publication date of its own for each test, so the day's file and lists hold its rows.
        static DateTime NovoDia() { lock (rnd) return new DateTime(1800, 1, 1).AddDays(rnd.Next(0, 100000)); }
        /// <summary>
        /// Formats the date as yyyy-MM-dd, the form passed to every ImportaPublicacao call here.
        /// </summary>
        static string S(DateTime d) => d.ToString("yyyy-MM-dd");
        /// <summary>
        /// Keeps only rows whose NumProc ends with g, keeping the listing's own order. For example,
        /// with g = '1a2b3c4d' the row 'B-1a2b3c4d' is kept.
        /// </summary>
        static DataRow[] Meus(DataTable t, string g) =>
            t.Rows.Cast<DataRow>().Where(r => r["NumProc"].ToString().EndsWith(g)).ToArray();

        [Fact]
        public void PU2_ImportedPublicationsAreRecordedByDateReadAndAltered()
        {
            string g = G(), d = S(NovoDia());
            // B is saved before A, so save order and process-number order differ and the ordering
            // checks can tell them apart.
            ip.GravarDetalhesArquivo(1, d, "B-" + g, "Teor B " + g);
            ip.GravarDetalhesArquivo(1, d, "A-" + g, "Teor A " + g);

            // Mode 1 returns rows in save order, B then A. Mode 2 sorts them by NumProc instead,
            // as the next test checks.
            DataRow[] doDia = Meus(ip.ListarDetalhesArquivo(d, 1, 1).TbDetalhesArquivoPublicacaoJU, g);
            Assert.Equal(new[] { "B-" + g, "A-" + g }, doDia.Select(r => r["NumProc"].ToString()));
            // doDia[0] is detail B, the row that is edited and read back below.
            int id = Convert.ToInt32(doDia[0]["IDDetalhe"]);
            Assert.Equal(2, Meus(ip.ListarTeorPublicacaoPorPeriodo(1, d, d).TbDetalhesArquivoPublicacaoJU, g).Length);

            DataRow arquivo = ip.ListarInformacoesArquivoPorDataPublicacao(1, d, d).TbArquivoPublicacaoJU.Rows.Cast<DataRow>().Single();
            // The check is at least 2 rather than exactly 2, because another test can, rarely,
            // draw the same day.
            Assert.True(Convert.ToInt32(arquivo["QtdePublicacoes"]) >= 2);
            Assert.Contains(ip.ListarInformacoesArquivo(1).TbArquivoPublicacaoJU.Rows.Cast<DataRow>(),
                r => r["IDArquivo"].Equals(arquivo["IDArquivo"]));

            // Returns the number of rows changed: 1 here, and 0 for an unknown ID, as the next
            // test checks.
            Assert.Equal(1, ip.AlterarNumeroProcessoPublicacao(id, "C-" + g));
            ip.AlterarDetalhesArquivoPublicacao(id, "Obs " + g);
            DataRow teor = ip.ListarTeorPublicacao(id).TbDetalhesArquivoPublicacaoJU.Rows[0];
            // The text saved on import survives both edits; only NumProc and the note change.
            Assert.Equal("Teor B " + g, teor["Teor"]);
            Assert.Equal("C-" + g, teor["NumProc"]);
            Assert.Equal("Obs " + g, ip.PegaObservacaoPublicacao(id));

            // Unread count for municipality 1 before the read. LerPublicacaoImportada must lower
            // it by exactly one, so a newly saved detail starts unread.
            int naoLidas = ip.PegaTotalPPublicacao(1);
            ip.LerPublicacaoImportada(id);
            Assert.Equal(naoLidas - 1, ip.PegaTotalPPublicacao(1));
        }

        [Fact]
        public void DetailsOrderByProcessNumberOnAskAndPeriodsAndMissingDetailsGiveNothing()
        {
            string g = G();
            DateTime dia = NovoDia();
            // Saves '2-' before '1-' on one day and '3-' on the next day, so the sort order and
            // each period bound can be told apart.
            ip.GravarDetalhesArquivo(1, S(dia), "2-" + g, "Teor");
            ip.GravarDetalhesArquivo(1, S(dia), "1-" + g, "Teor");
            ip.GravarDetalhesArquivo(1, S(dia.AddDays(1)), "3-" + g, "Teor");

            // Mode 2 sorts by process number, so '1-' comes first even though it was saved later.
            Assert.Equal(new[] { "1-" + g, "2-" + g },
                Meus(ip.ListarDetalhesArquivo(S(dia), 1, 2).TbDetalhesArquivoPublicacaoJU, g).Select(r => r["NumProc"].ToString()));
            Assert.Equal(2, Meus(ip.ListarTeorPublicacaoPorPeriodo(1, S(dia), S(dia)).TbDetalhesArquivoPublicacaoJU, g).Length);
            // A period includes both of its ends: dia to dia gives 2 rows, and dia to dia+1 gives
            // all 3.
            Assert.Equal(3, Meus(ip.ListarTeorPublicacaoPorPeriodo(1, S(dia), S(dia.AddDays(1))).TbDetalhesArquivoPublicacaoJU, g).Length);
            // Municipality 2 sees none of municipality 1's details.
            Assert.Empty(Meus(ip.ListarTeorPublicacaoPorPeriodo(2, S(dia), S(dia)).TbDetalhesArquivoPublicacaoJU, g));
            // No details are saved for dia+2, so no file-information row exists for that day.
            Assert.Empty(ip.ListarInformacoesArquivoPorDataPublicacao(1, S(dia.AddDays(2)), S(dia.AddDays(2))).TbArquivoPublicacaoJU.Rows);

            Assert.Equal(0, ip.AlterarNumeroProcessoPublicacao(-1, "X"));
            Assert.Equal("", ip.PegaObservacaoPublicacao(-1));
        }

        [Fact]
        public void PU3_TheExportTimeIsTheServersClockAndReadsBack()
        {
            // Records an export moment for municipality 1 and a fresh user. The read-back time
            // must fall within two minutes of the test machine's clock, which allows for a small
            // gap from the server's clock.
            ip.RegistraHorarioExportacao(1, PublicacaoTests.NovoUsuario(G()));
            DateTime ultimo = DateTime.Parse(ip.PegaUltimoHorarioExportacao(1));
            Assert.InRange(ultimo, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
            // A municipality with no export gives an empty string, not an exception.
            Assert.Equal("", ip.PegaUltimoHorarioExportacao(-1));
        }

        /// <summary>
        /// Collects the CodPublicacao of each exported row, in the listing's order.
        /// </summary>
        static string[] Codigos(DsExportaPublicacao ds) =>
            ds.TbPublicacao.Rows.Cast<DataRow>().Select(r => r["CodPublicacao"].ToString()).ToArray();

        [Fact]
        public void PU4_EachProviderLoginGetsItsOwnPublicationsOfThePeriod()
        {
            // The test inserts no publications, so the database must already hold two per login
            // listing for March 2020. The last two listings expect the same pair.
            const string ini = "2020-03-01", fim = "2020-03-31";
            Assert.Equal(new[] { "EVT-0001", "EVT-0002" }, Codigos(ip.ListarExportacaoPublicacaoDiego(ini, fim)));
            Assert.Equal(new[] { "REN-0001", "REN-0002" }, Codigos(ip.ListarExportacaoPublicacaoPatrickMilton(ini, fim)));
            Assert.Equal(new[] { "ELV-0001", "ELV-0002" }, Codigos(ip.ListarExportacaoPublicacaoItapevi(ini, fim)));
            Assert.Equal(new[] { "ELV-0001", "ELV-0002" }, Codigos(ip.ListarExportacaoPublicacaoItapevi1(ini, fim)));
            Assert.Equal(new[] { "TAL-0001", "TAL-0002" }, Codigos(ip.ListarExportacaoPublicacaoJandira(ini, fim)));

            // April 2020 holds one row for this listing. Assert.Equal against a DateTime and an
            // int passes only if those columns come back as exactly those types.
            DataRow r = ip.ListarExportacaoPublicacaoDiego("2020-04-01", "2020-04-30").TbPublicacao.Rows.Cast<DataRow>().Single();
            Assert.Equal(new DateTime(2020, 4, 6), r["DataPublicacao"]);
            Assert.Equal("0001003-33.2020.8.26.0001", r["NumeroProcesso"]);
            Assert.Equal(3025, r["EdicaoDiario"]);

            // a failed read (a date SQL Server cannot hold) reaches the caller, not an empty period
            const string antes = "1700-03-01";
            Assert.ThrowsAny<Exception>(() => ip.ListarExportacaoPublicacaoDiego(antes, fim));
            Assert.ThrowsAny<Exception>(() => ip.ListarExportacaoPublicacaoPatrickMilton(antes, fim));
            Assert.ThrowsAny<Exception>(() => ip.ListarExportacaoPublicacaoItapevi(antes, fim));
            Assert.ThrowsAny<Exception>(() => ip.ListarExportacaoPublicacaoItapevi1(antes, fim));
            Assert.ThrowsAny<Exception>(() => ip.ListarExportacaoPublicacaoJandira(antes, fim));
        }
    }
}
