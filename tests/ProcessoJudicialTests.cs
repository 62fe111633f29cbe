/*
 * Exercises ProcessoJudicial against a shared data store, always in municipality 1. Each test
 * creates its own users, parties, lawyers and processes with random suffixes from U(), so names
 * and numbers do not clash with rows left by earlier runs, and counts are checked against a
 * baseline read first. The helpers wrap the long insert signatures with fixed values. Rows takes
 * the first table of a returned DataSet, and Ids turns one column into an int array in row order,
 * so array assertions also check ordering. The tests cover a process's lifecycle, party and lawyer
 * links per side, phases with deadlines and status, lookup tables, and the filtered list and
 * report queries.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ProcessoJudicialTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so every test gets its own
        /// ProcessoJudicial.
        /// </summary>
        readonly ProcessoJudicial pj = new ProcessoJudicial();

        /// <summary>
        /// The first 8 hex digits of a new GUID are enough to keep logins, names and numbers
        /// distinct from one run to the next.
        /// </summary>
        static string U() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Creates a user in municipality 1 with the given profile and returns its id. PJ3 passes
        /// "Administrador" to get a user whose deadline count also includes other users' deadlines.
        /// </summary>
        static int Usuario(string perfil)
        {
            string u = U();
            return new Usuario().IncluirUsuario(1, perfil, "pj" + u, "s", "Usuario " + u, "Advogado", "", "", "", "", "", "", "", "", "",
                "SP", "", "", "", "", "", "Secretaria de Assuntos Juridicos", "SIM", "NAO", "NAO");
        }

        /// <summary>
        /// Inserts a party in municipality 1 with only its name set and returns the id that the
        /// party-link calls take.
        /// </summary>
        static int Parte(string nome) => new Parte().IncluirParte(1, "Fisica", nome, "", "", "", "", "", "", "", "", "", "SP",
            "", "", "", "", "SIM", "", "NAO", "", "");

        /// <summary>
        /// Inserts a lawyer in municipality 1 with the given name and returns its id; PJ4 later
        /// finds a process through this name.
        /// </summary>
        static int Advogado(string nome) => new Advogado().IncluirAdvogado(1, nome, "", "", "OAB1", "", "", "", "", "", "", "SP",
            "", "", "", "", "SIM", "SIM");

        // A process of the user; numbers, subject and forum are the caller's (unique per test).
        int Processo(int usuario, string num, string ordem = "1", string assunto = "Cobranca", string forum = "Forum Central",
            string classific = "Civel", string data = "2024-03-15", string nosso = "") =>
            pj.IncluirProcessoJudic(1, usuario, num, data, "1", "Ordinaria", "", 0, ordem, 2024, forum, "1a Vara", assunto, "obs",
                classific, "SIM", "77", 2023, 1500.5, "NAO", "Re", nosso, 2024, 0, "Juridico", "Ordinario", "Sub");

        static DataRowCollection Rows(DataSet ds) => ds.Tables[0].Rows;
        /// <summary>
        /// Reads one column of every row as an int, keeping the query's row order. col defaults to
        /// the process id, and the party, lawyer and lookup lists pass their own id column.
        /// </summary>
        static int[] Ids(DataSet ds, string col = "IDProcessoJ") => Rows(ds).Cast<DataRow>().Select(r => Convert.ToInt32(r[col])).ToArray();

        [Fact]
        public void PJ1_RegistraAlteraAchaEExcluiProcesso()
        {
            // The order number is a random six-digit value because PegaIDProcessoJudicPorNumero
            // searches the whole municipality, where a fixed number could match a process from
            // another run.
            int usuario = Usuario("Advogado"), ordem = new Random().Next(100000, 999999);
            string num = "PJ1-" + U();
            // Baseline for this user: the insert must raise it by exactly one, and the delete must
            // bring it back.
            int total = pj.PegaTotalProcessosJudiciaisCadastrados(usuario);
            // The year 2023 here is what PegaAnoProcAdminPeloProcJudicial returns below; the order
            // number with its year 2024 is what the two id lookups match.
            int id = pj.IncluirProcessoJudic(1, usuario, num, "2024-03-15", "2", "Ordinaria", "55", 2020, ordem.ToString(), 2024,
                "Forum Central", "2a Vara", "Indenizacao", "obs", "Civel", "SIM", "77", 2023, 1500.5, "NAO", "Re", "N" + ordem, 2024, 1,
                "Juridico", "Ordinario", "Sub");
            Assert.True(id > 0);
            Assert.Equal(total + 1, pj.PegaTotalProcessosJudiciaisCadastrados(usuario));

            DataRow r = Rows(pj.ListarProcessoJudic(1, id))[0];
            Assert.Equal(num, r["NumProc"]);
            // Valor is converted to decimal so that 1500.5 compares exactly.
            Assert.Equal(1500.5m, Convert.ToDecimal(r["Valor"]));
            Assert.Equal("NAO", r["Arquivado"]);
            // Id 0 lists every process of the municipality, and the new one must be among them.
            Assert.Contains(id, Ids(pj.ListarProcessoJudic(1, 0)));

            // found by our order number, with and without its year; the admin process's year by the judicial number
            Assert.Equal(id, pj.PegaIDProcessoJudicPorNumero(1, ordem.ToString()));
            Assert.Equal(id, pj.PegaIDProcessoJudic(1, ordem.ToString(), 2024));
            // A wrong order year gives 0 rather than an error.
            Assert.Equal(0, pj.PegaIDProcessoJudic(1, ordem.ToString(), 2019));
            Assert.Equal("2023", pj.PegaAnoProcAdminPeloProcJudicial(1, num, 2024));
            // With a year that does not match, the administrative year comes back as an empty
            // string.
            Assert.Equal("", pj.PegaAnoProcAdminPeloProcJudicial(1, num, 2019));

            // The empty administrative number with year 0 is what makes the year lookup below
            // return "". The final "NAO" keeps the process unarchived, while PJ4 passes "SIM"
            // there to archive one.
            pj.AlterarProcessoJudic(usuario, id, num + "A", "2024-04-01", "3", "Sumaria", "55", 2020, ordem.ToString(), 2024,
                "Forum Regional", "3a Vara", "Cobranca", "nova obs", "Civel", "NAO", "", 0, 99.9, "SIM", "Autora", "N" + ordem, 2024, 1,
                "Juridico", "Sumario", "Sub", "NAO");
            r = Rows(pj.ListarProcessoJudic(1, id))[0];
            Assert.Equal(new object[] { num + "A", "Forum Regional", "Cobranca", "3a Vara", "Sumario" },
                new[] { r["NumProc"], r["NomeForum"], r["Assunto"], r["CartorioVara"], r["Rito"] });
            // DataDistrib comes back as a DateTime, so the "2024-04-01" string was stored as a
            // date.
            Assert.Equal(new DateTime(2024, 4, 1), r["DataDistrib"]);
            Assert.Equal("", pj.PegaAnoProcAdminPeloProcJudicial(1, num + "A", 2024)); // no admin process any more

            // The process has no phases yet, and the status set from them is "Sem andamento".
            pj.AlterarStatusProcessoJudicial(id);
            Assert.Equal("Sem andamento", Rows(pj.ListarProcessoJudic(1, id))[0]["Status"]);

            // Deleting frees the order number as well: the lookup falls to 0 and the user's count
            // returns to the baseline.
            pj.ExcluirProcessoJudic(id);
            Assert.Empty(Rows(pj.ListarProcessoJudic(1, id)));
            Assert.Equal(0, pj.PegaIDProcessoJudicPorNumero(1, ordem.ToString()));
            Assert.Equal(total, pj.PegaTotalProcessosJudiciaisCadastrados(usuario));
        }

        [Fact]
        public void PJ2_PartesEAdvogadosDeCadaLado()
        {
            string u = U();
            // A single process with its own user; parties and lawyers get names with the same
            // suffix.
            int id = Processo(Usuario("Advogado"), "PJ2-" + u);
            int autor = Parte("Autor " + u), reu = Parte("Reu " + u), outro = Parte("Outro " + u);
            int advA = Advogado("Adv A " + u), advR = Advogado("Adv R " + u);

            // The second argument is the side, 1 or 2, and every list below is read per side.
            pj.IncluirPartesNoProcesso(id, 1, autor);
            pj.IncluirPartesNoProcesso(id, 1, autor); // twice: still one row
            pj.IncluirPartesNoProcesso(id, 2, reu);
            pj.IncluirAdvogadosNoProcesso(id, 1, advA);
            pj.IncluirAdvogadosNoProcesso(id, 2, advR);
            Assert.Equal(new[] { autor }, Ids(pj.ListarPartesDoProcesso(id, 1), "IDParte"));
            Assert.Equal(new[] { reu }, Ids(pj.ListarPartesDoProcesso(id, 2), "IDParte"));
            Assert.Equal(new[] { advA }, Ids(pj.ListarAdvogadosNoProcesso(id, 1), "IDAdvogado"));
            Assert.Equal(new[] { advR }, Ids(pj.ListarAdvogadosNoProcesso(id, 2), "IDAdvogado"));

            // remove -> include again: only one side changes
            pj.RemoverParteProcesso(id, 1);
            // RemoverParteProcesso cleared side 1 only. After re-adding, side 1 holds just the new
            // party, while side 2 keeps the defendant.
            pj.IncluirPartesNoProcesso(id, 1, outro);
            // Lawyer removal also works per side: side 2 ends empty and side 1 keeps its lawyer.
            pj.RemoverAdvogadosNoProcesso(id, 2);
            Assert.Equal(new[] { outro }, Ids(pj.ListarPartesDoProcesso(id, 1), "IDParte"));
            Assert.Equal(new[] { reu }, Ids(pj.ListarPartesDoProcesso(id, 2), "IDParte"));
            Assert.Empty(Rows(pj.ListarAdvogadosNoProcesso(id, 2)));
            Assert.Equal(new[] { advA }, Ids(pj.ListarAdvogadosNoProcesso(id, 1), "IDAdvogado"));

            // Deleting the process also removes its party and lawyer links, so both lists for it
            // come back empty.
            pj.ExcluirProcessoJudic(id);
            Assert.Empty(Rows(pj.ListarPartesDoProcesso(id, 1)));
            Assert.Empty(Rows(pj.ListarAdvogadosNoProcesso(id, 1)));
        }

        [Fact]
        public void PJ3_FasesPrazosEStatus()
        {
            // Two ordinary users and an administrator, to show whose deadlines each count
            // includes.
            int usuario = Usuario("Advogado"), outro = Usuario("Advogado"), admin = Usuario("Administrador");
            // futuro is a plain date used as a deadline. hoje carries a time and stamps the phase,
            // and the later phases add one and two minutes so their order is fixed.
            string u = U(), futuro = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd"), hoje = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Classification "Especial" puts the process in the special list of processes without
            // progress, where it stays until it gets a phase.
            int id = Processo(usuario, "PJ3-" + u, classific: "Especial");
            // Baselines are needed because other tests and runs leave deadlines of their own.
            int antesU = pj.PegaQtdadePrazosASeremCumpridos(usuario), antesO = pj.PegaQtdadePrazosASeremCumpridos(outro);
            int antesA = pj.PegaQtdadePrazosASeremCumpridos(admin);
            Assert.Contains(id, Ids(pj.ListarProcessoJudicEspecialSemAndamento(usuario)));

            // A deadline 10 days ahead, which counts as still to be met.
            Assert.True(pj.IncluirFaseProcessoJudic(id, "Citacao", 10, futuro, "SIM", "NAO", hoje, usuario));
            // A deadline 3 days past, which does not count. Its stamp is one minute later, so it
            // is the latest phase.
            Assert.True(pj.IncluirFaseProcessoJudic(id, "Prazo vencido", 5, DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"), "NAO", "NAO",
                DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss"), usuario));
            // only the deadline still to be met counts, for its user and for an administrator
            Assert.Equal(antesU + 1, pj.PegaQtdadePrazosASeremCumpridos(usuario));
            // The other user's count does not move: counts are per user, except for an
            // administrator's.
            Assert.Equal(antesO, pj.PegaQtdadePrazosASeremCumpridos(outro));
            Assert.Equal(antesA + 1, pj.PegaQtdadePrazosASeremCumpridos(admin));
            // Once the process has phases, it leaves the special list.
            Assert.DoesNotContain(id, Ids(pj.ListarProcessoJudicEspecialSemAndamento(usuario)));

            DsFasesJU fases = pj.ListarFaseProcessoJudic(id);
            // Phases come newest stamp first: "Prazo vencido" (+1 minute) before "Citacao".
            Assert.Equal(new[] { "Prazo vencido", "Citacao" }, Rows(fases).Cast<DataRow>().Select(r => (string)r["Andamento"]));
            int vencida = Convert.ToInt32(Rows(fases)[0]["IDFase"]), citacao = Convert.ToInt32(Rows(fases)[1]["IDFase"]);

            // Moving the past deadline 20 days ahead makes it count too, giving two deadlines
            // still to be met for this user.
            pj.AlterarFaseProcessoJudic(vencida, "Prazo prorrogado", 20, DateTime.Today.AddDays(20).ToString("yyyy-MM-dd"), "SIM");
            DataRow f = Rows(pj.ListarFaseProcessoJudicEspecifica(vencida))[0];
            Assert.Equal(new object[] { "Prazo prorrogado", 20, "SIM" }, new[] { f["Andamento"], f["PrazoDias"], f["ExpedirAviso"] });
            Assert.Equal(antesU + 2, pj.PegaQtdadePrazosASeremCumpridos(usuario));

            // the status follows the latest phase
            pj.AlterarStatusProcessoJudicial(id);
            // The latest phase is an ordinary one, so the status is "Em andamento".
            Assert.Equal("Em andamento", Rows(pj.ListarProcessoJudic(1, id))[0]["Status"]);
            // This phase, stamped two minutes later, becomes the latest; after it the status
            // update sets Arquivado to "SIM" and Status to "Arquivado".
            pj.IncluirFaseProcessoJudic(id, "Arquivamento", 0, futuro, "NAO", "SIM", DateTime.Now.AddMinutes(2).ToString("yyyy-MM-dd HH:mm:ss"), usuario);
            pj.AlterarStatusProcessoJudicial(id);
            DataRow p = Rows(pj.ListarProcessoJudic(1, id))[0];
            Assert.Equal(new object[] { "SIM", "Arquivado" }, new[] { p["Arquivado"], p["Status"] });

            // Deleting one phase leaves the other two in place: the extended deadline and the
            // archiving phase.
            pj.ExcluirFaseProcessoJudic(citacao);
            Assert.Empty(Rows(pj.ListarFaseProcessoJudicEspecifica(citacao)));
            Assert.Equal(2, Rows(pj.ListarFaseProcessoJudic(id)).Count);
        }

        [Fact]
        public void R5_RitosEventosPrognosticosDaPrefeitura()
        {
            string u = U();
            // Rite, event and prognosis are lookup entries of municipality 1, and each insert
            // returns the new id.
            int rito = pj.IncluirRito(1, "Rito " + u), evento = pj.IncluirEvento(1, "Evento " + u), prog = pj.IncluirPrognostico(1, "Prog " + u);
            Assert.True(rito > 0 && evento > 0 && prog > 0);
            // the same name twice in the municipality is refused with 0
            Assert.Equal(new[] { 0, 0, 0 }, new[] { pj.IncluirRito(1, "Rito " + u), pj.IncluirEvento(1, "Evento " + u), pj.IncluirPrognostico(1, "Prog " + u) });
            Assert.Contains(rito, Ids(pj.ListarRito(1, 0), "IDRito"));
            Assert.Contains(evento, Ids(pj.ListarEvento(1, 0), "IDEvento"));
            Assert.Contains(prog, Ids(pj.ListarPrognostico(1, 0), "IDPrognostico"));
            // Listing by id under municipality 2 finds nothing, so the lists are scoped to the
            // municipality.
            Assert.Empty(Rows(pj.ListarRito(2, rito)));

            // Renaming keeps the id; each list by id then shows the new name.
            pj.AlterarRito(rito, "Rito B " + u);
            pj.AlterarEvento(evento, "Evento B " + u);
            pj.AlterarPrognostico(prog, "Prog B " + u);
            Assert.Equal("Rito B " + u, Rows(pj.ListarRito(1, rito))[0]["Rito"]);
            Assert.Equal("Evento B " + u, Rows(pj.ListarEvento(1, evento))[0]["Evento"]);
            Assert.Equal("Prog B " + u, Rows(pj.ListarPrognostico(1, prog))[0]["Prognostico"]);

            // Deleted entries drop out of the full lists (id 0).
            pj.ExcluirRito(rito);
            pj.ExcluirEvento(evento);
            pj.ExcluirPrognostico(prog);
            Assert.DoesNotContain(rito, Ids(pj.ListarRito(1, 0), "IDRito"));
            Assert.DoesNotContain(evento, Ids(pj.ListarEvento(1, 0), "IDEvento"));
            Assert.DoesNotContain(prog, Ids(pj.ListarPrognostico(1, 0), "IDPrognostico"));

            // seed look-ups: classification with its sub-classification, forum by name
            Assert.Contains("Civel - Indenizacao", Rows(pj.ListarClassificacaoDiego(1)).Cast<DataRow>().Select(r => (string)r["ClassificacaoCompleta"]));
            // A seeded forum name gives an id, and a name made up with the run's suffix gives 0.
            Assert.True(pj.PegaIDForum(1, "Forum Central") > 0);
            Assert.Equal(0, pj.PegaIDForum(1, "Forum " + u));
        }

        [Fact]
        public void PJ4_ListaPorFiltroERelatorios()
        {
            string u = U();
            int usuario = Usuario("Advogado");
            // three processes of one user, same forum and subject, order numbers 10, 9 and 2 (the last one archived)
            int a = Processo(usuario, "A" + u, "10", "Assunto " + u, "Forum " + u, data: "1999-02-03", nosso: "NA" + u.Substring(0, 6));
            // b and c share the day 1999-02-04 and a is one day earlier, so the date report must
            // return b and c but not a.
            int b = Processo(usuario, "B" + u, "9", "Assunto " + u, "Forum " + u, data: "1999-02-04");
            int c = Processo(usuario, "C" + u, "2", "Assunto " + u, "Forum " + u, data: "1999-02-04");
            // Updating c with the final argument "SIM" archives it. Tipo 1 reports then leave it
            // out, and Tipo 2 returns only it.
            pj.AlterarProcessoJudic(usuario, c, "C" + u, "1999-02-04", "1", "Ordinaria", "", 0, "2", 2024, "Forum " + u, "1a Vara",
                "Assunto " + u, "obs", "Civel", "SIM", "77", 2023, 1500.5, "NAO", "Re", "", 2024, 0, "Juridico", "Ordinario", "Sub", "SIM");
            // a gets a defendant on side 2 and b a lawyer on side 1, for the party and lawyer
            // reports.
            pj.IncluirPartesNoProcesso(a, 2, Parte("Reu " + u));
            pj.IncluirAdvogadosNoProcesso(b, 1, Advogado("Adv " + u));

            // the SELECT the class builds around the caller's filter
            Assert.Equal(new[] { b }, Ids(pj.ListarProcessoJudicPorFiltro(1, "NumProc = 'B" + u + "'")));
            // The filter may carry its own ORDER BY. NumOrdem + 0 sorts the order numbers as
            // numbers, giving 2, 9, 10 (c, b, a), where a text sort would put "10" before "2" and
            // "9".
            Assert.Equal(new[] { c, b, a }, Ids(pj.ListarProcessoJudicPorFiltro(1, "Assunto LIKE '%" + u + "%' ORDER BY NumOrdem + 0")));
            // a filter of several conditions, the statement past 250 characters
            Assert.Equal(new[] { b }, Ids(pj.ListarProcessoJudicPorFiltro(1, "NumProc <> 'A" + u + "' AND NumProc <> 'C" + u +
                "' AND Assunto = 'Assunto " + u + "' AND NomeForum = 'Forum " + u + "' AND NumOrdem = '9'" +
                " AND DataDistrib >= '1999-02-04' AND DataDistrib < '1999-02-05' AND IDUsuario = " + usuario)));

            // Tipo: 0 every process, 1 in progress, 2 archived; ordered by our order number
            Assert.Equal(new[] { c, b, a }, Ids(pj.ListarRelatorioProcJudicPorUsuario(1, usuario, 0)));
            // Tipo 1 drops the archived c and keeps b before a, since order number 9 comes before
            // 10.
            Assert.Equal(new[] { b, a }, Ids(pj.ListarRelatorioProcJudicPorUsuario(1, usuario, 1)));
            Assert.Equal(new[] { c }, Ids(pj.ListarRelatorioProcJudicPorUsuario(1, usuario, 2)));
            Assert.Equal(new[] { b, a }, Ids(pj.ListarRelatorioProcJudicPorForum(1, "Forum " + u, 1)));
            // The subject report matches part of the subject, here only the run's suffix.
            Assert.Equal(new[] { c, b, a }, Ids(pj.ListarRelatorioProcJudicPorAssunto(1, u, 0)));

            // party by side (0 either side), lawyer, numbers, date, no filter
            Assert.Equal(new[] { a }, Ids(pj.ListarRelatorioProcJudicPorParte(1, "Reu " + u, 2, 0)));
            // a's party is on side 2, so asking for side 1 finds nothing.
            Assert.Empty(Rows(pj.ListarRelatorioProcJudicPorParte(1, "Reu " + u, 1, 0)));
            Assert.Equal(new[] { a }, Ids(pj.ListarRelatorioProcJudicPorParte(1, "Reu " + u, 0, 0)));
            // The lawyer report returns the lawyer's name in an Advogado column next to the
            // process id.
            DataRow adv = Rows(pj.ListarRelatorioProcJudicPorAdvogado(1, "Adv " + u, 0))[0];
            Assert.Equal(b, Convert.ToInt32(adv["IDProcessoJ"]));
            Assert.Equal("Adv " + u, adv["Advogado"]);
            Assert.Equal(new[] { a }, Ids(pj.ListarRelatorioProcJudicPorNossoNumero(1, "NA" + u.Substring(0, 6), 0)));
            Assert.Equal(new[] { b }, Ids(pj.ListarRelatorioProcJudicPorNumero(1, "B" + u, 0)));
            // Contains rather than Equal, since other processes of municipality 1 may have order
            // number 9; a, with order number 10, must still be left out.
            Assert.Contains(b, Ids(pj.ListarRelatorioProcJudicPorNumeroOrdem(1, "9", 0)));
            Assert.DoesNotContain(a, Ids(pj.ListarRelatorioProcJudicPorNumeroOrdem(1, "9", 0)));
            // The date report matches the distribution day.
            int[] dia = Ids(pj.ListarRelatorioProcJudicPorData(1, "1999-02-04", 0));
            Assert.True(dia.Contains(b) && dia.Contains(c) && !dia.Contains(a));
            int[] todos = Ids(pj.ListarRelatorioProcJudicSemFiltro(1, 0));
            Assert.True(todos.Contains(a) && todos.Contains(b) && todos.Contains(c));
            // Without a filter, Tipo 1 again leaves out the archived process.
            Assert.DoesNotContain(c, Ids(pj.ListarRelatorioProcJudicSemFiltro(1, 1)));
        }
    }
}
