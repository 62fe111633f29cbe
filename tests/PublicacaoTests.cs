/*
 * Tests Publicacao. Publications are entered for a judicial process and user, listed per process,
 * per user and per day, and read in full. They are also counted as unread per user, and per
 * municipality over the last ten days. The helpers create a user and a process with a random
 * suffix, Dia builds a yyyy-MM-dd date relative to today, and Ids reads publication ids in row
 * order so that ordering is checked too.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class PublicacaoTests
    {
        readonly Publicacao p = new Publicacao();

        internal static int NovoUsuario(string g) =>
            new Usuario().IncluirUsuario(1, "Usuario", "pu" + g, "senha", "Usuario " + g, "Advogado", "", "", "", "", "", "", "",
                "", "", "SP", "", "", "", "", "", "Secretaria de Assuntos Juridicos", "SIM", "NAO", "NAO");

        internal static int NovoProcessoJudicial(int idUsuario, string g) =>
            new ProcessoJudicial().IncluirProcessoJudic(1, idUsuario, "J-" + g, "2020-03-05", "1", "Ordinario", "", 0, "", 0,
                "Forum Central", "1a Vara", "Assunto " + g, "", "Civel", "NAO", "", 0, 0, "NAO", "Reu", "", 0, 0, "", "", "");

        static string G() => Guid.NewGuid().ToString("N").Substring(0, 8);
        static string Dia(int dias) => DateTime.Today.AddDays(dias).ToString("yyyy-MM-dd");
        static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDPublicacao"])).ToArray();

        [Fact]
        public void PU1_PublicationsAreEnteredForAProcessListedReadAndCounted()
        {
            string g = G();
            int u = NovoUsuario(g), proc = NovoProcessoJudicial(u, g);
            // Baseline, since the ten-day unread count covers the whole municipality.
            int antes10 = p.PegaQtdadePublicNaoLidasUltimos10dias(1);

            // Dated 40 days ago, outside the ten-day window, so only nova raises that count.
            int velha = p.IncluirPublicacao(1, u, proc, Dia(-40), "Teor antigo " + g);
            int nova = p.IncluirPublicacao(1, u, proc, Dia(0), "Intime-se " + g);

            // Newest first: nova (today) comes before velha.
            Assert.Equal(new[] { nova, velha }, Ids(p.ListarPublicacao(proc).TbPublicacaoJU));
            Assert.Equal(new[] { nova, velha }, Ids(p.ListarTodasPublicacoesPorUsuario(u).TbPublicacaoJU));
            // The full text also carries the process number.
            DataRow texto = p.ListarTextoPublicacao(nova).TbPublicacaoJU.Rows[0];
            Assert.Equal("Intime-se " + g, texto["Teor"]);
            Assert.Equal("J-" + g, texto["NumProc"]);
            int[] doDia = Ids(p.ListarPublicacaoPorData(Dia(0)).TbPublicacaoJU);
            Assert.Contains(nova, doDia);
            Assert.DoesNotContain(velha, doDia);

            // Both publications are unread for this user, with no age limit.
            Assert.Equal(2, p.PegaQtdadePublicNaoLidas(u));
            Assert.Equal(antes10 + 1, p.PegaQtdadePublicNaoLidasUltimos10dias(1));
            // Marking nova as read lowers both counts by one and sets Lida to "SIM".
            p.AlterarStatusPublicacaoLida(nova, u);
            Assert.Equal(1, p.PegaQtdadePublicNaoLidas(u));
            Assert.Equal(antes10, p.PegaQtdadePublicNaoLidasUltimos10dias(1));
            Assert.Equal("SIM", p.ListarTextoPublicacao(nova).TbPublicacaoJU.Rows[0]["Lida"]);
        }

        [Fact]
        public void ListsKeepToTheirProcessUserAndDayAndAMissingPublicationIsAnEmptyTable()
        {
            string g = G();
            int u1 = NovoUsuario(g + "a"), u2 = NovoUsuario(g + "b");
            int proc1 = NovoProcessoJudicial(u1, g + "a"), proc2 = NovoProcessoJudicial(u2, g + "b");
            int a = p.IncluirPublicacao(1, u1, proc1, Dia(-1), "A " + g);
            int b = p.IncluirPublicacao(1, u2, proc2, Dia(-2), "B " + g);

            Assert.Equal(new[] { a }, Ids(p.ListarPublicacao(proc1).TbPublicacaoJU));
            Assert.Equal(new[] { b }, Ids(p.ListarTodasPublicacoesPorUsuario(u2).TbPublicacaoJU));
            // b is dated two days ago, so the list for yesterday leaves it out.
            Assert.DoesNotContain(b, Ids(p.ListarPublicacaoPorData(Dia(-1)).TbPublicacaoJU));
            // A brand-new user has no unread publications, so the count is 0.
            Assert.Equal(0, p.PegaQtdadePublicNaoLidas(NovoUsuario(g + "c")));
            // An unknown id gives an empty table rather than an error.
            Assert.Empty(p.ListarTextoPublicacao(-1).TbPublicacaoJU.Rows);
        }
    }
}
