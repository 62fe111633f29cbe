/*
 * Checks a user's agenda: each test makes a fresh user so totals and listings start empty, adds
 * entries timed relative to today, and verifies counting, alteration, deletion, the four listing
 * orders and the reminder that CancelaPopup switches off.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class AgendaTests
    {
        /// <summary>
        /// Creates an Assessor user in municipality 1 whose login and name carry a 12-character
        /// Guid fragment, returning its id.
        /// </summary>
        static int NovoUsuario()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            return new Usuario().IncluirUsuario(1, "Administrador", "ag" + g, "senha", "Agenda " + g, "Assessor", "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", "NAO");
        }

        /// <summary>
        /// Today plus the given days at 10:00, as text; Dia(3) is three days ahead at 10:00:00.
        /// </summary>
        static string Dia(int dias) => DateTime.Today.AddDays(dias).AddHours(10).ToString("yyyy-MM-dd HH:mm:ss");

        static string[] Assuntos(int usuario, int ordem) =>
            new Agenda().ListarAgendaPorUsuario(usuario, ordem).TbAgendaJU.Rows.Cast<DataRow>().Select(r => (string)r["Assunto"]).ToArray();

        [Fact]
        public void O1_IncluiAlteraListaExcluiAgenda()
        {
            var a = new Agenda();
            int u = NovoUsuario();
            a.IncluirAgenda(u, "Audiencia", "Proc 1", "Levar pasta", Dia(3));
            a.IncluirAgenda(u, "Prazo", "Proc 2", "Contestar", Dia(5));
            Assert.Equal(2, a.PegaTotalCadastros(u));

            // Row 0 under order 1 is the Audiencia entry, as the later check that only Prazo
            // remains confirms.
            DataRow r = a.ListarAgendaPorUsuario(u, 1).TbAgendaJU.Rows[0];
            int id = Convert.ToInt32(r["IDAgenda"]);
            a.AlterarAgenda(id, "Audiencia remarcada", "Proc 1", "Levar CD", Dia(4));
            DataRow alt = a.ListarAgenda(id).TbAgendaJU.Rows[0];
            Assert.Equal("Audiencia remarcada", alt["Assunto"]);
            Assert.Equal("Levar CD", alt["Providencia"]);
            // The date passed as text must come back as the same DateTime.
            Assert.Equal(DateTime.Parse(Dia(4)), Convert.ToDateTime(alt["DataHora"]));

            a.ExcluirAgenda(id);
            Assert.Equal(1, a.PegaTotalCadastros(u));
            Assert.Equal(new[] { "Prazo" }, Assuntos(u, 1));
            Assert.Empty(a.ListarAgenda(id).TbAgendaJU.Rows);
        }

        [Fact]
        public void O1_ListaNaOrdemPedida()
        {
            var a = new Agenda();
            int u = NovoUsuario();
            a.IncluirAgenda(u, "B", "R1", "P2", Dia(1));
            a.IncluirAgenda(u, "A", "R2", "P1", Dia(2));
            // With B on day 1 and A on day 2, orders 1 and 3 give B then A, and orders 2 and 4
            // give A then B.
            Assert.Equal(new[] { "B", "A" }, Assuntos(u, 1));
            Assert.Equal(new[] { "A", "B" }, Assuntos(u, 2));
            Assert.Equal(new[] { "B", "A" }, Assuntos(u, 3));
            Assert.Equal(new[] { "A", "B" }, Assuntos(u, 4));
        }

        [Fact]
        public void O2_LembreteAteSerCancelado()
        {
            var a = new Agenda();
            int u = NovoUsuario();
            a.IncluirAgenda(u, "Futuro", "", "", Dia(2));
            // An entry two days ahead raises no reminder; one dated today does.
            Assert.False(a.VerificaPopupUsuario(u));
            a.IncluirAgenda(u, "Hoje", "", "", Dia(0));
            Assert.True(a.VerificaPopupUsuario(u));
            a.CancelaPopup(u);
            Assert.False(a.VerificaPopupUsuario(u));
            // Cancelling the reminder leaves both entries in place.
            Assert.Equal(2, a.PegaTotalCadastros(u));
        }
    }
}
