/*
 * Tests requests to extend the deadline of a remitted administrative process, and their answers.
 * Pedido builds the scenario: a new user sends a process to another with a 10-day deadline, and
 * the recipient asks for 20 days. The tests then authorise or refuse the request and check its
 * status and note, which status list it appears in, and the process's deadline. Users and
 * processes come from helpers in UsuarioTests and AuditoriaTests. Rows are picked out of the
 * shared database by the motive text "Motivo "+u.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class SolicitacaoTests
    {
        // A process sent by a new user to another with a 10-day deadline, and that user's request to
        // extend it to 20 days: returns the process and the request.
        static int Pedido(string u, out int pa)
        {
            // The sender is made first; the recipient id is the one who asks for the extension.
            int chefe = UsuarioTests.Novo(u + "c"), id = UsuarioTests.Novo(u);
            pa = AuditoriaTests.ProcA(chefe, u);
            new ProcessoAdministrativo().IncluirRemessaProcessoAdmin(pa, chefe, id, "Parecer", 10, "2024-03-10", "NAO", "NAO", "NAO");
            new Solicitacao().IncluirSolicitacao(pa, id, 10, "2024-03-10", 20, "2024-03-20", "Motivo " + u);
            // The new request is looked up among pending ones by its unique motive, because the
            // call above returns nothing.
            return Convert.ToInt32(Meu(new Solicitacao().ListarSolicitacoes(1, "PENDENTE"), u)["IDSolicitacao"]);
        }

        /// <summary>
        /// SingleOrDefault gives null when no row matches, which the tests use to show a request
        /// has left a status list; it throws if the motive occurs twice.
        /// </summary>
        static DataRow Meu(DsSolicitacaoJU ds, string u) =>
            ds.TbSolicitacaoJU.Rows.Cast<DataRow>().SingleOrDefault(r => (string)r["Motivo"] == "Motivo " + u);

        /// <summary>
        /// Reads the first row of the process's deadline data; it fails if there is none.
        /// </summary>
        static DataRow Prazo(int pa) => new ProcessoAdministrativo().PegaDadosPrazoAumento(pa).TbProcessoAJU.Rows[0];

        [Fact]
        public void S1_Request_List_Read_Authorise()
        {
            var s = new Solicitacao(); string u = UsuarioTests.U(); int pa, sol = Pedido(u, out pa);
            DataRow r = s.PegaDadosSolicitacao(sol).TbSolicitacaoJU.Rows[0];
            Assert.Equal(pa, Convert.ToInt32(r["IDProcessoA"]));
            Assert.Equal(20, Convert.ToInt32(r["DiasNovo"]));
            // Authorised with 15 days rather than the 20 asked, and the test expects the process
            // deadline to become 15 days and 2024-03-15.
            s.AutorizarSolicitacao(sol, 15, "2024-03-15", "Ok " + u);
            r = s.PegaDadosSolicitacao(sol).TbSolicitacaoJU.Rows[0];
            Assert.Equal("AUTORIZADA", r["Status"]);
            Assert.Equal(15, Convert.ToInt32(r["DiasNovoPrazo"]));
            Assert.Equal("Ok " + u, r["Obs"]);
            Assert.Null(Meu(s.ListarSolicitacoes(1, "PENDENTE"), u));
            Assert.NotNull(Meu(s.ListarSolicitacoes(1, "AUTORIZADA"), u));
            Assert.Equal(15, Convert.ToInt32(Prazo(pa)["PrazoDias"]));
            Assert.Equal(new DateTime(2024, 3, 15), Prazo(pa)["PrazoData"]);
        }

        [Fact]
        public void S1_Refuse_KeepsDeadline_AnsweredRequestIsFinal()
        {
            var s = new Solicitacao(); string u = UsuarioTests.U(); int pa, sol = Pedido(u, out pa);
            s.RecusarSolicitacao(sol, "Nao " + u);
            // Authorising after a refusal must change nothing: the status stays RECUSADA and the
            // deadline stays 10 days.
            s.AutorizarSolicitacao(sol, 30, "2024-04-09", "Ok");
            DataRow r = Meu(s.ListarSolicitacoes(1, "RECUSADA"), u);
            Assert.Equal("Nao " + u, r["Obs"]);
            Assert.Null(Meu(s.ListarSolicitacoes(1, "AUTORIZADA"), u));
            Assert.Equal(10, Convert.ToInt32(Prazo(pa)["PrazoDias"]));
            // An id that cannot exist returns an empty table, not an exception.
            Assert.Empty(s.PegaDadosSolicitacao(-1).TbSolicitacaoJU.Rows);
        }
    }
}
