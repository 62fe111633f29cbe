/*
 * Tests administrative processes from registration onward. This covers editing with an audit
 * trail, lookup by number and year, appended processes under a main process, and interested
 * parties. It also covers sending and receiving between users, which changes the holder and the
 * physical location, plus per-user lists, filters and report queries with their sort modes. Static
 * helpers build users, parties, processes and sends with random numbers and names, so each test
 * reads only its own rows. Ids filters a listing down to given IDs while keeping its order, and
 * every ordering check rests on that.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ProcessoAdministrativoTests
    {
        /// <summary>
        /// Shared generator for process numbers. Random is not thread-safe, so Num locks it before
        /// each draw.
        /// </summary>
        static readonly Random R = new Random();
        internal static string G() => Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Returns a nine-digit number from 100000000 to 899999999. The tests also use n + 1 to n +
        /// 4, which stay within nine digits.
        /// </summary>
        internal static int Num() { lock (R) return R.Next(100000000, 900000000); }

        /// <summary>
        /// Creates a user of municipality 1 with the given profile and name and returns the new ID.
        /// The cartorio argument is passed through as the last parameter.
        /// </summary>
        internal static int Usuario(string perfil, string nome, string cartorio = "NAO") =>
            new Usuario().IncluirUsuario(1, perfil, "pa" + G(), "s", nome, "", "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", cartorio);

        internal static int Parte(string nome) =>
            new Parte().IncluirParte(1, "Fisica", nome, "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "SIM", "", "NAO", "", "");

        /// <summary>
        /// Registers a process in municipality 1 with the given number and date. When principal and
        /// anoPrincipal are set, it becomes an appended process of that main number and year.
        /// 'Assessor1' is the adviser that PegaAssessorResponsavel later reads back.
        /// </summary>
        internal static int Proc(int usuario, int numero, string data = "2015-03-04", string assunto = "Assunto", string obs = "",
            string classif = "", string principal = "", int anoPrincipal = 0) =>
            new ProcessoAdministrativo().IncluirProcessoAdmin(1, usuario, numero.ToString(), data, "1", "1", principal, anoPrincipal,
                assunto, obs, classif, "NAO", "", 0, "NAO", "", "", "Assessor1");

        /// <summary>
        /// Sends the process from one user to another with a five-day deadline. With recebido
        /// 'SIM', the process counts as already received by the destination in the per-user lists.
        /// </summary>
        internal static void Enviar(int proc, int de, int para, string recebido = "NAO", string prazo = "2015-04-10") =>
            new ProcessoAdministrativo().IncluirRemessaProcessoAdmin(proc, de, para, "Para parecer", 5, prazo, "NAO", recebido, "NAO");

        // the IDs of the given processes, in the order the list returns them
        internal static int[] Ids(DataTable t, params int[] meus) =>
            t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDProcessoA"])).Where(meus.Contains).ToArray();

        [Fact]
        public void PA1_RegistraAlteraAchaPorNumeroEApensa()
        {
            var pa = new ProcessoAdministrativo();
            int a = Usuario("Assessor", "Usuario " + G()), n = Num();
            int id = Proc(a, n, "1991-03-04");
            // The year comes from the process date. A process dated 1991-03-04 is found under
            // 1991, and the 1992 lookup gives 0.
            Assert.Equal(id, pa.PegaIDProcessoAdmin(1, n.ToString(), 1991));
            Assert.Equal(0, pa.PegaIDProcessoAdmin(1, n.ToString(), 1992));
            Assert.Equal(n.ToString(), pa.PegaNumeroProcessoAdmin(id));
            // Registration passes '1' and the type reads 1; the edit below passes '2' and the type
            // becomes 2.
            Assert.Equal(1, pa.PegaTipoProcesso(id));
            Assert.Equal("Assessor1", pa.PegaAssessorResponsavel(1, id));

            pa.AlterarProcessoAdmin(id, n.ToString(), "1991-03-05", "2", "2", "", 0, "Novo assunto", "obs", "Civel", "NAO", "", 0,
                "SIM", "NN", "", "Assessor2", a);
            DataRow r = pa.ListarProcessoAdmin(1, id).TbProcessoAJU.Rows.Cast<DataRow>().Single();
            Assert.Equal("Novo assunto", r["Assunto"]);
            Assert.Equal("Civel", r["Classificacao"]);
            Assert.Equal(new DateTime(1991, 3, 5), r["Data"]);
            Assert.Equal(2, pa.PegaTipoProcesso(id));
            Assert.Equal("Assessor2", pa.PegaAssessorResponsavel(1, id));
            // The registration and the single edit leave two audit rows for the process.
            Assert.Equal(2, new Auditoria().ListarAuditoriaProcessoAdmin(id).TbAuditoria.Rows.Count);

            // ap names n and 1991 as its main process, so PegaIDProcessoPrincipal maps it to id.
            // id has no main process, so it gives 0.
            int ap = Proc(a, n + 1, "1991-06-01", principal: n.ToString(), anoPrincipal: 1991);
            Assert.Equal(id, pa.PegaIDProcessoPrincipal(1, ap));
            Assert.Equal(0, pa.PegaIDProcessoPrincipal(1, id));
            // Appended processes are listed by the main process's number n, and the main process
            // itself is not among them.
            Assert.Equal(new[] { ap }, Ids(pa.ListarProcessosApensos(1, n).TbProcessoAJU, id, ap));
            // ID 0 lists every process of the municipality, with id before ap.
            Assert.Equal(new[] { id, ap }, Ids(pa.ListarProcessoAdmin(1, 0).TbProcessoAJU, id, ap));
            // The user is new, so it has registered exactly these two processes.
            Assert.Equal(2, pa.PegaTotalProcessosAdministrativosCadastrados(a));
        }

        [Fact]
        public void PA2_IncluiListaERemoveInteressados()
        {
            var pa = new ProcessoAdministrativo();
            string g = G();
            int id = Proc(Usuario("Assessor", "Usuario " + g), Num());
            int b = Parte("Bruno " + g), a = Parte("Ana " + g);
            pa.IncluirInteressadoProcesso(id, b);
            pa.IncluirInteressadoProcesso(id, a);
            // Adding the same party twice still lists it once. The list is ordered by name, so Ana
            // comes before Bruno even though Bruno was added first.
            pa.IncluirInteressadoProcesso(id, a);
            var t = pa.ListarInteressadosDoProcesso(id).TbInteressadoJU;
            Assert.Equal(new[] { "Ana " + g, "Bruno " + g }, t.Rows.Cast<DataRow>().Select(r => (string)r["Nome"]));
            // Removes every interested party of the process in one call.
            pa.RemoverInteressadosProcesso(id);
            Assert.Empty(pa.ListarInteressadosDoProcesso(id).TbInteressadoJU.Rows);
        }

        [Fact]
        public void PA3_EnviaRecebeEDizOndeEstaOProcesso()
        {
            var pa = new ProcessoAdministrativo();
            string g = G();
            int a = Usuario("Chefe Adm", "Chefe " + g), b = Usuario("Procuradoria", "Procurador " + g), n = Num();
            int id = Proc(a, n), ap = Proc(a, Num(), principal: n.ToString(), anoPrincipal: 2015);
            // Before any send, the process is held by the user who registered it and has no
            // physical location ('').
            Assert.Equal(a, pa.PegaIDUsuarioQueEstaComOProcesso(id));
            Assert.Equal("", pa.VerificaLocalFisicoProcesso(id));
            Assert.False(pa.VerificaSeProcessoAdminJaFoiEnviado(id, a));
            // The appended process follows its main process: 'NAO' before the send, then 'SIM' and
            // status 'Despachado' after it.
            Assert.Equal("NAO", pa.VerificaSeProcessoPrincipalFoiDespachado(ap, "Despachado"));
            // Baseline of processes held by b. It rises only when b receives the process, not when
            // the process is sent.
            int comB = pa.PegaQtdadeProcessosQueEstaoComUsuario(b);

            Assert.True(pa.IncluirRemessaProcessoAdmin(id, a, b, "Para parecer", 5, "2015-04-10", "SIM", "NAO", "NAO"));
            // Gives 1 while the send is not yet received and 0 once b has received it.
            Assert.Equal(1, pa.VerificaSeProcessoPodeSerAlterado(id));
            Assert.True(pa.VerificaSeProcessoAdminJaFoiEnviado(id, a));
            // The sent check depends on the sender: true for a and false for b.
            Assert.False(pa.VerificaSeProcessoAdminJaFoiEnviado(id, b));
            // The holder changes to b as soon as the process is sent, before b receives it.
            Assert.Equal(b, pa.PegaIDUsuarioQueEstaComOProcesso(id));
            // Lookup by municipality and number gives the holder's name.
            Assert.Equal("Procurador " + g, pa.PegaUsuarioQueEstaComOProcesso(1, n.ToString()));
            Assert.Equal(comB, pa.PegaQtdadeProcessosQueEstaoComUsuario(b));
            Assert.Equal("SIM", pa.VerificaSeProcessoPrincipalFoiDespachado(ap, "Despachado"));
            Assert.Equal("Despachado", pa.ListarProcessoAdmin(1, ap).TbProcessoAJU.Rows[0]["Status"]);

            pa.ReceberProcessoAdmin(id, b);
            Assert.Equal(0, pa.VerificaSeProcessoPodeSerAlterado(id));
            Assert.Equal(comB + 1, pa.PegaQtdadeProcessosQueEstaoComUsuario(b));
            // After b's receipt the location reads 'P'; after the following send to a it reads
            // 'C', before a receives it.
            Assert.Equal("P", pa.VerificaLocalFisicoProcesso(id));
            // The deadline data come from the send: the 2015-04-10 date and the 5 days passed to
            // IncluirRemessaProcessoAdmin.
            DataRow prazo = pa.PegaDadosPrazoAumento(id).TbProcessoAJU.Rows[0];
            Assert.Equal(new DateTime(2015, 4, 10), prazo["PrazoData"]);
            Assert.Equal(5, Convert.ToInt32(prazo["PrazoDias"]));

            Enviar(id, b, a);
            // Sends are listed in order. b's receipt marked the first one 'SIM', and the second is
            // not yet received.
            var rem = pa.ListarRemessaProcessoAdmin(id).TbRemessaAJU.Rows.Cast<DataRow>().ToArray();
            Assert.Equal(new[] { "Procurador " + g, "Chefe " + g }, rem.Select(r => (string)r["Destino"]));
            Assert.Equal(new[] { "SIM", "NAO" }, rem.Select(r => (string)r["Recebido"]));
            // The details hold only the latest send, from b to a.
            DataRow det = pa.ListarDetalhesProcAdmin(id).TbRemessaAJU.Rows.Cast<DataRow>().Single();
            Assert.Equal("Procurador " + g, det["Remetente"]);
            Assert.Equal("Chefe " + g, det["Destino"]);
            Assert.Equal("C", pa.VerificaLocalFisicoProcesso(id));
        }

        [Fact]
        public void PA4_ListasDoUsuarioEFiltroDoNumero()
        {
            var pa = new ProcessoAdministrativo();
            string g = G();
            int a = Usuario("Assessor", "A " + g), b = Usuario("Assessor", "B " + g), n = Num();
            // The numbers are out of creation order (p1 = n+2, p2 = n+1, p3 = n+3), so lists
            // sorted by number return p2, p1, p3.
            int p1 = Proc(a, n + 2, assunto: "Licitacao " + g), p2 = Proc(a, n + 1, obs: "Urgente " + g), p3 = Proc(a, n + 3);
            int outro = Proc(a, n + 4, assunto: "Licitacao " + g);
            // p1 and p2 reach b as received. p3 is sent but not received. outro is never sent and
            // stays with a.
            Enviar(p1, a, b, "SIM");
            Enviar(p2, a, b, "SIM");
            Enviar(p3, a, b);
            pa.IncluirInteressadoProcesso(p2, Parte("Parte " + g));
            int[] todos = { p1, p2, p3, outro };

            // The Enviar list holds only processes b has received, so p3 is absent. The Enviar1
            // list and the plain list also include the pending p3. a's list holds only outro.
            Assert.Equal(new[] { p2, p1 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviar(b).TbProcessoAJU, todos));
            Assert.Equal(new[] { p2, p1, p3 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviar1(b).TbProcessoAJU, todos));
            Assert.Equal(new[] { p2, p1, p3 }, Ids(pa.ListarProcessoAdminPorUsuario(b).TbProcessoAJU, todos));
            Assert.Equal(new[] { outro }, Ids(pa.ListarProcessoAdminPorUsuarioEnviar(a).TbProcessoAJU, todos));
            // Searching for n+3, the received-only variant finds nothing and the '1' variant finds
            // the pending p3. Searching for n+2 finds p1.
            Assert.Empty(pa.ListarProcessoAdminPorUsuarioEnviarPorNumero(b, (n + 3).ToString()).TbProcessoAJU.Rows);
            Assert.Equal(new[] { p3 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviarPorNumero1(b, (n + 3).ToString()).TbProcessoAJU, todos));
            Assert.Equal(new[] { p1 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviarPorNumero(b, (n + 2).ToString()).TbProcessoAJU, todos));
            // The subject filter returns p1 but not outro, which has the same subject but is not
            // with b.
            Assert.Equal(new[] { p1 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviarPorAssunto(b, "Licitacao " + g).TbProcessoAJU, todos));
            Assert.Equal(new[] { p2 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviarPorInteressado(b, "Parte " + g).TbProcessoAJU, todos));
            Assert.Equal(new[] { p2 }, Ids(pa.ListarProcessoAdminPorUsuarioEnviarPorObservacao(b, "Urgente " + g).TbProcessoAJU, todos));

            // the SELECT the class builds around the caller's filter
            DataRow r = pa.ListarProcessoAdminPorNumero(1, "Nome = 'Parte " + g + "'").TbProcessoAJU.Rows.Cast<DataRow>().Single();
            // The condition can name a column of the linked party, here Nome, and the row returns
            // that party as Interessado.
            Assert.Equal(p2, Convert.ToInt32(r["IDProcessoA"]));
            Assert.Equal("Parte " + g, r["Interessado"]);
            // Without a user argument, every matching process of the municipality is returned,
            // whoever holds it: p1 and outro.
            Assert.Equal(new[] { p1, outro }, Ids(pa.ListarProcessoAdminPorNumero(1, "Assunto LIKE 'Licitacao " + g + "%'").TbProcessoAJU, todos));
        }

        [Fact]
        public void PA5_RelatoriosPorCadaFiltroEOrdem()
        {
            var pa = new ProcessoAdministrativo();
            string g = G();
            int a = Usuario("Assessor", "A " + g), b = Usuario("Assessor", "B " + g), n = Num();
            // The dates, subjects and parties are chosen so that each sort mode gives a different
            // order. By number: p1, p2, p3. By date: p2, p1, p3. By subject (Alfa, Beta, Zeta):
            // p2, p3, p1. By party (Ana, Bia, Caio): p1, p3, p2.
            int p1 = Proc(a, n + 1, "1987-05-03", "Zeta " + g, "obs " + g, "Cls" + g);
            int p2 = Proc(a, n + 2, "1987-05-01", "Alfa " + g, "", "Cls" + g);
            int p3 = Proc(a, n + 3, "1987-06-20", "Beta " + g, "obs " + g);
            pa.IncluirInteressadoProcesso(p1, Parte("Ana " + g));
            pa.IncluirInteressadoProcesso(p2, Parte("Caio " + g));
            pa.IncluirInteressadoProcesso(p3, Parte("Bia " + g));
            // Only p2 and p3 are sent to b, with deadlines in August and September 1987.
            Enviar(p2, a, b, "SIM", "1987-08-10");
            Enviar(p3, a, b, "SIM", "1987-09-10");
            int[] m = { p1, p2, p3 };

            Assert.Equal(new[] { p1, p2, p3 }, Ids(pa.ListarDadosRelatorioProcAdmin(1, 1).TbProcessoAJU, m));
            Assert.Equal(new[] { p2, p1, p3 }, Ids(pa.ListarDadosRelatorioProcAdmin(1, 2).TbProcessoAJU, m));
            Assert.Equal(new[] { p2, p3, p1 }, Ids(pa.ListarDadosRelatorioProcAdmin(1, 3).TbProcessoAJU, m));
            Assert.Equal(new[] { p1, p3, p2 }, Ids(pa.ListarDadosRelatorioProcAdmin(1, 4).TbProcessoAJU, m));
            // The registration period from 1987-05-01 to 1987-05-03 includes both ends, so it
            // holds p2 and p1, sorted by date in mode 2.
            Assert.Equal(new[] { p2, p1 }, Ids(pa.ListarDadosRelatorioProcAdminPorPeriodoAutuado(1, "1987-05-01", "1987-05-03", 2).TbProcessoAJU, m));
            // August 1987 matches only p2's send deadline of 1987-08-10, not any registration
            // date.
            Assert.Equal(new[] { p2 }, Ids(pa.ListarDadosRelatorioProcAdminPorPeriodo(1, "1987-08-01", "1987-08-31", 1).TbProcessoAJU, m));
            // Mode 3 sorts by subject, so Beta (p3) comes before Zeta (p1); p2 has no note and is
            // left out.
            Assert.Equal(new[] { p3, p1 }, Ids(pa.ListarDadosRelatorioProcAdminPorObservacao(1, "obs " + g, 3).TbProcessoAJU, m));
            Assert.Equal(new[] { p1, p2 }, Ids(pa.ListarDadosRelatorioProcAdminPorClassific(1, "Cls" + g, 1).TbProcessoAJU, m));
            // The number range n+2 to n+3 includes both ends.
            Assert.Equal(new[] { p2, p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorFaixa(1, (n + 2).ToString(), (n + 3).ToString(), 1).TbProcessoAJU, m));
            Assert.Equal(new[] { p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorNumero(1, (n + 3).ToString()).TbProcessoAJU, m));
            Assert.Equal(new[] { p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorInteressado(1, "Bia " + g, 1).TbProcessoAJU, m));
            Assert.Equal(new[] { p2 }, Ids(pa.ListarDadosRelatorioProcAdminPorAssunto(1, "Alfa " + g, 1).TbProcessoAJU, m));
            // The user filter for b finds the two processes sent to b, in subject order.
            Assert.Equal(new[] { p2, p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorUsuario(1, b, 3).TbProcessoAJU, m));
            // The arguments are period, classification, subject, user, sort mode and note. An
            // empty text or user 0 drops that criterion. Here g matches all three subjects, and
            // user b leaves p2 and p3 in date order.
            Assert.Equal(new[] { p2, p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorTodosFiltros("1987-05-01", "1987-06-20", "", g, b, 2, "").TbProcessoAJU, m));
            Assert.Equal(new[] { p3 }, Ids(pa.ListarDadosRelatorioProcAdminPorTodosFiltros("1987-01-01", "1987-12-31", "", "Beta", b, 1, "obs " + g).TbProcessoAJU, m));
            // 'obs' matches inside 'obs ' + g, so the note filter is a partial match. With the
            // classification it leaves only p1, which was never sent, so user 0 imposes no holder.
            Assert.Equal(new[] { p1 }, Ids(pa.ListarDadosRelatorioProcAdminPorTodosFiltros("1987-01-01", "1987-12-31", "Cls" + g, "", 0, 1, "obs").TbProcessoAJU, m));
        }
    }
}
