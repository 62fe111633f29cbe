/*
 * Checks correspondence: registration under a document species with per-species sequential
 * numbers, alteration, lookup by number, finding a judicial process from an administrative number,
 * sending to another user and receipt, the filter and order codes of
 * ListarCorrespondenciaPorFiltros, and species listing. Users, parties, species and texts carry a
 * 12-character Guid fragment, so each test can pick its rows out of older data.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class CorrespondenciaTests
    {
        /// <summary>
        /// Twelve hex characters of a fresh Guid.
        /// </summary>
        static string G() => Guid.NewGuid().ToString("N").Substring(0, 12);

        static int NovoUsuario(string nome) =>
            new Usuario().IncluirUsuario(1, "Administrador", "co" + G(), "senha", nome, "Assessor", "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", "NAO");

        static int NovaParte(string nome) =>
            new Parte().IncluirParte(1, "Fisica", nome, "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "SIM", "", "NAO", "", "");

        /// <summary>
        /// Fixed dates and flags; only CO3 overrides the destination and progress texts.
        /// </summary>
        static int Nova(int usuario, int parte, string especie, string numero, string assunto, string destinatario = "Juridico", string andamento = "Aguardando") =>
            new Correspondencia().IncluirCorrespondencia(1, usuario, parte, especie, numero, "2024-05-10", "2024-05-11", assunto, "NAO", "", "NN1", 0, "Autor", destinatario, "NAO", andamento, "");

        static int[] Ids(DsCorrespondenciaJU ds) => ds.TbCorrespondenciaJU.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDCorrespondencia"])).ToArray();

        /// <summary>
        /// Single throws unless exactly one species of municipality 1 has this name, so species
        /// names used here must be unique.
        /// </summary>
        static int IDEspecie(string especie) => Convert.ToInt32(new Correspondencia().ListarEspecie(1).TbEspecieDocJU.Rows.Cast<DataRow>().Single(r => (string)r["Especie"] == especie)["IDEspecie"]);

        [Fact]
        public void CO1_RegistraNumeraEAlteraCorrespondencia()
        {
            var c = new Correspondencia();
            string g = G(), esp = "Oficio circular " + g;
            int u = NovoUsuario("Usuario " + g), p = NovaParte("Parte " + g);
            c.IncluirTipoDeDocumento(1, esp);
            int tipo = IDEspecie(esp), total = c.PegaTotalCorrespondenciasCadastradas(u);

            // A new species starts numbering at 1, and registering number "1" moves the next to 2.
            Assert.Equal(1, c.ProximoNumCorrespondencia(1, tipo));
            int id = Nova(u, p, esp, "1", "Pedido " + g);
            Assert.Equal(2, c.ProximoNumCorrespondencia(1, tipo));
            Assert.Equal(total + 1, c.PegaTotalCorrespondenciasCadastradas(u));
            DataRow r = c.ListarCorrespondencia(1, id).TbCorrespondenciaJU.Rows[0];
            Assert.Equal("Pedido " + g, r["Assunto"]);
            Assert.Equal("Parte " + g, r["Nome"]);

            int num = new Random().Next(100000000, 999999999);
            c.AlterarCorrespondencia(id, p, esp, num.ToString(), "2024-05-12", "2024-05-13", "Alterado " + g, "SIM", "77", "NN2", 2024, "Autor", "Gabinete", "NAO", "Respondido", "");
            r = c.ListarCorrespondencia(1, id).TbCorrespondenciaJU.Rows[0];
            Assert.Equal("Alterado " + g, r["Assunto"]);
            Assert.Equal(esp, r["Especie"]);
            Assert.Equal("Respondido", r["Andamento"]);
            Assert.Equal(id, c.PegaIDCorrespondencia(1, num));
            // An unknown number yields 0 instead of throwing.
            Assert.Equal(0, c.PegaIDCorrespondencia(1, -1));
            // The next number follows the stored one: after altering to num it is num + 1.
            Assert.Equal(num + 1, c.ProximoNumCorrespondencia(1, tipo));
            // Municipality 2 cannot read municipality 1's correspondence.
            Assert.Empty(c.ListarCorrespondencia(2, id).TbCorrespondenciaJU.Rows);
        }

        [Fact]
        public void CO1_PegaNumeroProcJudicialPeloProcAdmin()
        {
            string g = G(), adm = new Random().Next(1000000, 9999999).ToString();
            int u = NovoUsuario("Usuario " + g);
            // A judicial process that records administrative number adm of 2023 in municipality 1.
            new ProcessoJudicial().IncluirProcessoJudic(1, u, "J" + g, "2024-01-10", "1", "Civel", "", 0, "", 0, "Forum", "1a Vara", "Cobranca", "", "", "SIM", adm, 2023, 10.5, "NAO", "Re", "", 0, 0, "", "", "");
            var c = new Correspondencia();
            Assert.Equal("J" + g, c.PegaNumeroProcJudicial(1, adm, 2023));
            // The same number with another year finds nothing and returns an empty string.
            Assert.Equal("", c.PegaNumeroProcJudicial(1, adm, 2022));
        }

        [Fact]
        public void CO2_EnviaERecebeCorrespondencia()
        {
            var c = new Correspondencia();
            string g = G();
            int de = NovoUsuario("De " + g), para = NovoUsuario("Para " + g);
            int id = Nova(de, NovaParte("Parte " + g), "Oficio", "1", "Envio " + g);
            Assert.False(c.VerificaSeCorrespondenciaJaFoiEnviada(id));
            Assert.Equal(new[] { id }, Ids(c.ListarCorrespondenciaPorUsuarioEnvio(de)));

            Assert.True(c.IncluirRemessaCorrespondencia(id, de, para, "Responder ao oficio", 5, "2024-06-01", "SIM"));
            Assert.True(c.VerificaSeCorrespondenciaJaFoiEnviada(id));
            // Sending removes it from the sender's send list and shows it as pending for the
            // recipient.
            Assert.Empty(Ids(c.ListarCorrespondenciaPorUsuarioEnvio(de)));
            Assert.Equal(new[] { id }, Ids(c.ListarCorrespondenciaPorUsuario(para)));

            c.ReceberCorrespondencia(id);
            Assert.Empty(Ids(c.ListarCorrespondenciaPorUsuario(para)));
            // Receipt moves it from the recipient's pending list to his own send list.
            Assert.Equal(new[] { id }, Ids(c.ListarCorrespondenciaPorUsuarioEnvio(para)));

            DataRow r = c.ListarRemessaCorrespondencia(id).TbRemessaCJU.Rows.Cast<DataRow>().Single();
            Assert.Equal("SIM", r["Recebido"]);
            // The details row carries the Providencia text given on sending and the recipient's
            // name as NomeDestino.
            r = c.ListarDetalhesCorrespondencia(id).TbRemessaCJU.Rows.Cast<DataRow>().Single();
            Assert.Equal("Responder ao oficio", r["Providencia"]);
            Assert.Equal("Para " + g, r["NomeDestino"]);
        }

        [Fact]
        public void CO3_FiltraEOrdenaCorrespondencias()
        {
            var c = new Correspondencia();
            string g = G(), n = new Random().Next(100000000, 999999999).ToString();
            int u = NovoUsuario("Usuario " + g), p = NovaParte("Parte " + g);
            int a = Nova(u, p, "Z" + g, n, g + " 2", "A" + g, "B" + g);
            // a has species Z, number n, subject ending 2, destination A and progress B; b has
            // species Y, number n followed by 1, subject ending 1, destination B and progress A,
            // each with the run's fragment.
            int b = Nova(u, p, "Y" + g, n + "1", g + " 1", "B" + g, "A" + g);
            Func<int, string, int, int[]> f = (filtro, texto, ordem) => Ids(c.ListarCorrespondenciaPorFiltros(1, filtro, texto, ordem));

            // Filter 1 matches the number and leaves out b, whose number only starts with n.
            Assert.Equal(new[] { a }, f(1, n, 0));
            // Filters 3, 5 and 7 match species, destination and progress, each picking the one row
            // that holds the text.
            Assert.Equal(new[] { b }, f(3, "Y" + g, 0));
            Assert.Equal(new[] { a }, f(5, "A" + g, 0));
            Assert.Equal(new[] { b }, f(7, "A" + g, 0));
            // Filters 4 and 6 match party and user names; order 1 gives a then b, and order 2
            // gives b then a.
            Assert.Equal(new[] { a, b }, f(4, "Parte " + g, 1));
            Assert.Equal(new[] { b, a }, f(6, "Usuario " + g, 2));
            // Filter 2 matches the subject fragment; orders 3 and 5 put b first, and order 4 puts
            // a first.
            Assert.Equal(new[] { b, a }, f(2, g, 3));
            Assert.Equal(new[] { a, b }, f(2, g, 4));
            Assert.Equal(new[] { b, a }, f(2, g, 5));
            // Municipality 2 returns none of these rows.
            Assert.Empty(Ids(c.ListarCorrespondenciaPorFiltros(2, 2, g, 0)));
        }

        [Fact]
        public void CO4_IncluiEListaEspecies()
        {
            var c = new Correspondencia();
            string g = G();
            c.IncluirTipoDeDocumento(1, "Z Memorando " + g);
            c.IncluirTipoDeDocumento(1, "A Memorando " + g);
            string[] esp = c.ListarEspecie(1).TbEspecieDocJU.Rows.Cast<DataRow>().Select(r => (string)r["Especie"]).Where(e => e.EndsWith(g)).ToArray();
            // Species come back in name order, A before Z, although Z was added first.
            Assert.Equal(new[] { "A Memorando " + g, "Z Memorando " + g }, esp);
            // Species of municipality 1 are not listed for municipality 2.
            Assert.DoesNotContain(c.ListarEspecie(2).TbEspecieDocJU.Rows.Cast<DataRow>(), r => ((string)r["Especie"]).EndsWith(g));
        }
    }
}
