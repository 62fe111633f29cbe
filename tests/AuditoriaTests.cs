/*
 * Checks the audit log: actions recorded per user are listed by municipality, user and day range
 * in several orders, then deleted one at a time or all at once. Changes to administrative and
 * judicial processes leave their own audit rows with details. Users come from UsuarioTests and
 * parties from UsuarioConsultaTests, and ProcJ and ProcA create processes registered by a given
 * user.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class AuditoriaTests
    {
        // A judicial process of municipality 1 registered by the user, numbered from u.
        internal static int ProcJ(int usuario, string u, string classific = "Civel") =>
            new ProcessoJudicial().IncluirProcessoJudic(1, usuario, "J" + u, "2024-01-15", "1", "Ordinaria", "", 0, "N" + u,
                2024, "Forum Central", "1a Vara", "Assunto " + u, "", classific, "NAO", "", 0, 10.5, "NAO", "Reu", "", 0, 0,
                "", "", "");

        // An administrative process of municipality 1 registered by the user, numbered from u.
        internal static int ProcA(int usuario, string u) =>
            new ProcessoAdministrativo().IncluirProcessoAdmin(1, usuario, "A" + u, "2024-01-15", "1", "Principal", "", 0,
                "Assunto " + u, "", "Civel", "NAO", "", 0, "NAO", "", "", "");

        /// <summary>
        /// Action texts in the order the listing returns them.
        /// </summary>
        static string[] Acoes(DsAcoes ds) => ds.TbAuditoriaJU.Rows.Cast<DataRow>().Select(r => (string)r["Acao"]).ToArray();

        [Fact]
        public void A1_RecordListDelete()
        {
            var a = new Auditoria(); string u = UsuarioTests.U(), hoje = DateTime.Today.ToString("yyyy-MM-dd");
            int id = UsuarioTests.Novo(u);
            Assert.True(a.RegistrarAcaoEfetuada(1, "B " + u, id));
            a.RegistrarAcaoEfetuada(1, "A " + u, id);
            // With B recorded before A, orders 3 and 0 return A then B, while order 1 returns B
            // then A.
            Assert.Equal(new[] { "A " + u, "B " + u }, Acoes(a.ListarAcoesEfetuadas(1, id, hoje, hoje, 3)));
            Assert.Equal(new[] { "B " + u, "A " + u }, Acoes(a.ListarAcoesEfetuadas(1, id, hoje, hoje, 1)));
            Assert.Equal(new[] { "A " + u, "B " + u }, Acoes(a.ListarAcoesEfetuadas(1, id, hoje, hoje, 0)));
            // The id is found by municipality and exact action text; Excluir reports the deletion
            // as true.
            Assert.True(a.Excluir(a.PegaIDAuditoria(1, "A " + u)));
            Assert.Equal(new[] { "B " + u }, Acoes(a.ListarAcoesEfetuadas(1, id, hoje, hoje, 1)));
            Assert.True(a.ExcluirTudo("1"));
            // ExcluirTudo takes the municipality as a string, and afterwards even today's
            // all-users listing (user 0) is empty.
            Assert.Empty(Acoes(a.ListarAcoesEfetuadas(1, 0, hoje, hoje, 1)));
        }

        [Fact]
        public void A1_FiltersByUserAndPeriod_OrdersByName_UnknownActionThrows()
        {
            var a = new Auditoria(); string u = UsuarioTests.U(), hoje = DateTime.Today.ToString("yyyy-MM-dd");
            // Order 2 must list the action of user b, made with the text Aa, before that of user
            // z, made with Zz.
            int z = UsuarioTests.Novo(u + "z", "NAO", "Zz " + u), b = UsuarioTests.Novo(u + "a", "NAO", "Aa " + u);
            a.RegistrarAcaoEfetuada(1, "Z " + u, z);
            a.RegistrarAcaoEfetuada(1, "A " + u, b);
            Assert.Equal(new[] { "Z " + u }, Acoes(a.ListarAcoesEfetuadas(1, z, hoje, hoje, 1)));
            // User 0 lists every user's actions, so only this run's texts are kept.
            var todos = Acoes(a.ListarAcoesEfetuadas(1, 0, hoje, hoje, 2)).Where(x => x.EndsWith(u)).ToArray();
            Assert.Equal(new[] { "A " + u, "Z " + u }, todos);
            string ontem = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            // Yesterday's range and municipality 2 both exclude today's records of municipality 1.
            Assert.Empty(Acoes(a.ListarAcoesEfetuadas(1, z, ontem, ontem, 1)));
            Assert.Empty(Acoes(a.ListarAcoesEfetuadas(2, z, hoje, hoje, 1)));
            // Throws, unlike ThrowsAny, requires the exception type to be exactly Exception.
            Assert.Throws<Exception>(() => a.PegaIDAuditoria(1, "nenhuma " + u));
        }

        static int[] Ids(DataTable t) => t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDAuditoria"])).ToArray();

        [Fact]
        public void A2_ProcessAudit_ListsChangesAndDetails()
        {
            var a = new Auditoria(); string u = UsuarioTests.U(); int id = UsuarioTests.Novo(u);
            int pa = ProcA(id, u), pj = ProcJ(id, u);
            new ProcessoAdministrativo().AlterarProcessoAdmin(pa, "A" + u, "2024-01-15", "1", "Principal", "", 0,
                "Novo " + u, "", "Civel", "NAO", "", 0, "NAO", "", "", "", id);
            new ProcessoJudicial().AlterarProcessoJudic(id, pj, "J" + u, "2024-01-15", "1", "Ordinaria", "", 0, "N" + u,
                2024, "Forum Central", "1a Vara", "Novo " + u, "", "Civel", "NAO", "", 0, 10.5, "NAO", "Reu", "", 0, 0,
                "", "", "", "NAO");
            int[] adm = Ids(a.ListarAuditoriaProcessoAdmin(pa).TbAuditoria), jud = Ids(a.ListarAuditoriaProcessoJudicial(pj).TbAuditoria);
            Assert.Equal(2, adm.Length);
            Assert.Equal(2, jud.Length);
            // Inclusion and alteration each leave one audit row per process, listed in increasing
            // id order.
            Assert.True(adm[0] < adm[1] && jud[0] < jud[1]);
            Assert.Contains("Novo " + u, (string)a.ListarDetalheAuditoriaProcessoAdmin(adm[1]).TbAuditoria.Rows[0]["Detalhe"]);
            Assert.Contains("Novo " + u, (string)a.ListarDetalheAuditoriaProcessoJudicial(jud[1]).TbAuditoria.Rows[0]["Detalhe"]);
            // The judicial detail lookup yields nothing for an administrative audit id.
            Assert.Empty(a.ListarDetalheAuditoriaProcessoJudicial(adm[1]).TbAuditoria.Rows);
            int parte = UsuarioConsultaTests.Parte(u);
            new ProcessoAdministrativo().IncluirInteressadoProcesso(pa, parte);
            Assert.Equal("Parte " + u, a.ListarDetalheAuditoriaPartesProcessoAdmin(pa).TbPartes.Rows[0]["Nome"]);
            a.ExcluirTudo("1");
            // ExcluirTudo clears the action log but leaves the process audit rows as they were.
            Assert.Equal(adm, Ids(a.ListarAuditoriaProcessoAdmin(pa).TbAuditoria));
        }
    }
}
