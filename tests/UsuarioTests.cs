/*
 * Tests user accounts: registration, login, password change, access count, edits, lists and
 * single-field lookups. Each test registers fresh users through Novo with a random u, so logins
 * are unique in the shared database. Lists are checked by containment or by difference in count,
 * never by absolute size. Other test classes call Novo and U to create their own users.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class UsuarioTests
    {
        /// <summary>
        /// Ten hex characters of a new GUID, used to derive unique logins, names and emails.
        /// </summary>
        internal static string U() => Guid.NewGuid().ToString("N").Substring(0, 10);

        // Registers an active user of municipality 1: login "l"+u, password "s"+u, name "Nome "+u.
        internal static int Novo(string u, string assessor = "NAO", string nome = null) =>
            new Usuario().IncluirUsuario(1, "Procurador", "l" + u, "s" + u, nome ?? "Nome " + u, "Cargo", "RG", "CPF", "OAB",
                "Rua", "1", "", "01000-000", "Centro", "Cidade", "SP", "cel" + u, "fone", "recado", u + "@ex.gov.br", "",
                "Secretaria de Financas", "SIM", assessor, "SIM");

        /// <summary>
        /// Ids in the table's row order, so IndexOf on the result reflects the list's sort.
        /// </summary>
        static int[] Ids(DsUsuarioJU ds) =>
            ds.TbUsuarioJU.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDUsuario"])).ToArray();

        [Fact]
        public void U1_LogIn_ChangePassword_CountAccesses()
        {
            var us = new Usuario(); string u = U(); int id = Novo(u);
            Assert.True(id > 0);
            // ValidaUsuario returns the user's id on success, and 0 on any refusal.
            Assert.Equal(id, us.ValidaUsuario(1, "l" + u, "s" + u));
            // VerificaSenha returns 1 for the right password and 0 otherwise.
            Assert.Equal(1, us.VerificaSenha(id, "s" + u));
            Assert.Equal(0, us.VerificaSenha(id, "x" + u));
            Assert.True(us.AlterarSenhaUsuario(id, "n" + u));
            Assert.Equal(id, us.ValidaUsuario(1, "l" + u, "n" + u));
            Assert.Equal(0, us.ValidaUsuario(1, "l" + u, "s" + u));
            us.IncrementarAcesso(id);
            us.IncrementarAcesso(id);
            // A new user starts at 0, so two increments read back as 2.
            Assert.Equal(2, us.PegaNumeroAcesso(id));
        }

        [Fact]
        public void LoginRefused_WrongPassword_UnknownLogin_OtherMunicipality_InactiveUser()
        {
            var us = new Usuario(); string u = U(); int id = Novo(u);
            Assert.Equal(0, us.ValidaUsuario(1, "l" + u, "S" + u));
            Assert.Equal(0, us.ValidaUsuario(1, "x" + u, "s" + u));
            Assert.Equal(0, us.ValidaUsuario(2, "l" + u, "s" + u));
            // Changing the password of an id that cannot exist returns false.
            Assert.False(us.AlterarSenhaUsuario(-1, "n" + u));
            us.InativarUsuario(id);
            Assert.Equal(0, us.ValidaUsuario(1, "l" + u, "s" + u));
        }

        [Fact]
        public void U2_Register_Alter_List()
        {
            var us = new Usuario(); string u = U();
            // Counted before inserting, because other tests add users too; only the difference is
            // checked.
            int todos = us.ListarTodosUsuarios(1).TbUsuarioJU.Rows.Count;
            int id = Novo(u);
            // Registering the same login again returns 0 and adds no row, so the count grows by
            // exactly one.
            Assert.Equal(0, Novo(u));
            Assert.Equal(todos + 1, us.ListarTodosUsuarios(1).TbUsuarioJU.Rows.Count);
            Assert.Equal("Nome " + u, us.ListarUsuario(1, id).TbUsuarioJU.Rows[0]["Nome"]);
            // Changes name and secretariat; the old name must no longer match the name filter.
            Assert.True(us.AlterarUsuario(id, "Assessor", "l" + u, "s" + u, "Outro " + u, "Cargo", "RG", "CPF", "OAB", "Rua",
                "1", "", "01000-000", "Centro", "Cidade", "SP", "cel", "fone", "recado", "e@ex.gov.br", "",
                "Secretaria de Saude", "SIM", "SIM", "NAO"));
            DataRow r = us.ListarDadosUsuarioAlteracao(1, id).TbUsuarioJU.Rows[0];
            Assert.Equal("Outro " + u, r["Nome"]);
            Assert.Equal("Secretaria de Saude", r["Secretaria"]);
            Assert.Equal(new[] { id }, Ids(us.ListarUsuarioPorFiltroNome("1", "Outro " + u)));
            Assert.Empty(Ids(us.ListarUsuarioPorFiltroNome("1", "Nome " + u)));
            Assert.Contains(id, Ids(us.ListarUsuariosAssessores(1)));
            Assert.Contains(id, Ids(us.ListarUsuariosAssessores1(1)));
            Assert.Contains(id, Ids(us.ListarTodosUsuariosReceber(1, 0)));
            // Passing a user's id leaves that user out of the list of possible recipients; 0
            // leaves nobody out.
            Assert.DoesNotContain(id, Ids(us.ListarTodosUsuariosReceber(1, id)));
            Assert.Contains("Secretaria de Saude",
                us.ListarSecretarias(1).TbSecretariaJU.Rows.Cast<DataRow>().Select(s => (string)s["Secretaria"]));
        }

        [Fact]
        public void Lists_OrderByName_InactiveUserLeavesActiveLists()
        {
            var us = new Usuario(); string u = U();
            // b is created before a, but "Aa" sorts before "Zz", so a coming first shows the lists
            // sort by name, not by creation.
            int b = Novo(u + "b", "SIM", "Zz " + u), a = Novo(u + "a", "SIM", "Aa " + u);
            var ativos = Ids(us.ListarUsuariosAssessores(1)).ToList();
            Assert.True(ativos.IndexOf(a) < ativos.IndexOf(b));
            var lista = Ids(us.ListarUsuario(1, 0)).ToList();
            Assert.True(lista.IndexOf(a) >= 0 && lista.IndexOf(a) < lista.IndexOf(b));
            // After inactivation b leaves the active lists and the receiver list, but stays in
            // Assessores1 and in ListarTodosUsuarios, marked Ativa "NAO".
            us.InativarUsuario(b);
            Assert.Empty(us.ListarUsuario(1, b).TbUsuarioJU.Rows);
            Assert.DoesNotContain(b, Ids(us.ListarUsuario(1, 0)));
            Assert.DoesNotContain(b, Ids(us.ListarUsuariosAssessores(1)));
            Assert.DoesNotContain(b, Ids(us.ListarTodosUsuariosReceber(1, a)));
            Assert.Contains(b, Ids(us.ListarUsuariosAssessores1(1)));
            Assert.Contains(b, Ids(us.ListarTodosUsuarios(1)));
            Assert.Equal("NAO", us.ListarDadosUsuarioAlteracao(1, b).TbUsuarioJU.Rows[0]["Ativa"]);
        }

        [Fact]
        public void U3_LookUps()
        {
            var us = new Usuario(); string u = U(); int id = Novo(u);
            Assert.Equal(id, us.PegaIDUsuario(1, "Nome " + u));
            Assert.Equal(id, us.PegaIDUsuarioPorLogin(1, "l" + u));
            Assert.Equal("l" + u, us.PegaLoginUsuario(id));
            Assert.Equal("Procurador", us.PegaPerfilUsuario(id));
            Assert.Equal(u + "@ex.gov.br", us.PegaEmailUsuario(id));
            Assert.Equal("cel" + u, us.PegaCelularUsuario(id));
            Assert.Equal("Secretaria de Financas", us.PegaSecretariaUsuario(id));
            Assert.Equal("SIM", us.PegaPermissaoCartorio(id));
            Assert.Equal("NAO", us.PegaPermissaoReceberPorOutrosUsuarios(id));
            // Failed lookups return 0 for ids and "" for logins instead of throwing.
            Assert.Equal(0, us.PegaIDUsuario(1, "x" + u));
            Assert.Equal(0, us.PegaIDUsuarioPorLogin(2, "l" + u));
            Assert.Equal("", us.PegaLoginUsuario(-1));
        }

        [Fact]
        public void ProcessCounts_SpecialWithoutPhase_PendingReceipt()
        {
            var us = new Usuario(); string u = U(); int id = Novo(u), outro = Novo(u + "o");
            // Only the "Especial" process counts as lacking an update; the one made with the
            // default classification does not.
            int pj = AuditoriaTests.ProcJ(id, u, "Especial");
            AuditoriaTests.ProcJ(id, u + "c");
            Assert.Equal(1, us.PegaQtdadeProcessoEspecialSemAtualizacao(id));
            // Adding a phase to the special process brings its count to 0.
            new ProcessoJudicial().IncluirFaseProcessoJudic(pj, "Citacao", 10, "2024-02-01", "NAO", "NAO", "2024-01-20", id);
            Assert.Equal(0, us.PegaQtdadeProcessoEspecialSemAtualizacao(id));
            Assert.Equal(0, us.PegaQtdadeProcessoPendenteRecebimento(id));
            int pa = AuditoriaTests.ProcA(outro, u);
            new ProcessoAdministrativo().IncluirRemessaProcessoAdmin(pa, outro, id, "Parecer", 10, "2024-02-01", "NAO", "NAO", "NAO");
            // A remittance counts as pending for the recipient, not for the sender, until it is
            // received.
            Assert.Equal(1, us.PegaQtdadeProcessoPendenteRecebimento(id));
            Assert.Equal(0, us.PegaQtdadeProcessoPendenteRecebimento(outro));
            new ProcessoAdministrativo().ReceberProcessoAdmin(pa, id);
            Assert.Equal(0, us.PegaQtdadeProcessoPendenteRecebimento(id));
        }
    }
}
