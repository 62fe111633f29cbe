/*
 * Follows an administrative process through the Cartorio. The sending user sends it, a Cartorio
 * user receives it, it can be flagged in the internal archive, and it is returned to the sender,
 * who must receive it before it is on his list to send again. The second test checks lookups by
 * number, party, subject and filing date over a sent, a received and a never-sent process.
 * Unqualified helpers come from ProcessoAdministrativoTests through the static using.
 */
using System;
using System.Data;
using Xunit;
using static ZALVERIX.Tests.ProcessoAdministrativoTests;

namespace ZALVERIX.Tests
{
    public class CartorioTests
    {
        [Fact]
        public void CT1_EnviaRecebeDevolveEArquivaNoCartorio()
        {
            var c = new Cartorio();
            var pa = new ProcessoAdministrativo();
            string g = G();
            int a = Usuario("Assessor", "A " + g), cart = Usuario("Cartorio", "C " + g, "SIM");
            int p = Proc(a, Num());
            // A freshly created process is not at the Cartorio.
            Assert.False(c.VerificaSeProcessoEstaNoCartorio(p));

            Assert.True(c.IncluirRemessaCartorarios(p, a));
            Assert.True(c.VerificaSeProcessoEstaNoCartorio(p));
            Assert.Equal(1, pa.PegaQtdadeProcessosQueEstaoComUsuarioNoCartorio(a));
            Assert.Equal("Br", pa.VerificaLocalFisicoProcesso(p));
            // Sending takes the process off the sender's to-send list and puts it on the sent
            // list, not yet on the received one.
            Assert.Empty(Ids(pa.ListarProcessoAdminPorUsuarioEnviar(a).TbProcessoAJU, p));
            Assert.Single(Ids(c.ListarProcessosRemetidosAoCartorio(1, 1).TbProcessoAJU, p));
            Assert.Empty(Ids(c.ListarProcessosRecebidosCartorio(1, 1).TbProcessoAJU, p));

            c.ReceberProcessoCartorario(p, cart);
            Assert.True(c.VerificaSeProcessoEstaNoCartorio(p));
            // Receiving moves it from the sent list to the received list; it stays at the
            // Cartorio.
            Assert.Empty(Ids(c.ListarProcessosRemetidosAoCartorio(1, 1).TbProcessoAJU, p));
            Assert.Single(Ids(c.ListarProcessosRecebidosCartorio(1, 1).TbProcessoAJU, p));

            c.AtualizaStatusArquivoInterno(p, "SIM");
            Assert.True(c.VerificaSeProcessoEstaNoArquivoInterno(p));
            // SIM sets the archive flag and null clears it.
            c.AtualizaStatusArquivoInterno(p, null);
            Assert.False(c.VerificaSeProcessoEstaNoArquivoInterno(p));

            // returned to the user who sent it, waiting for his receipt
            Assert.False(c.VerificaSeProcessoFoiEnviadoParaUsuarioEEstaPendenteRecebimento(p));
            c.DevolverProcessoCartorioParaUsuario(p);
            Assert.False(c.VerificaSeProcessoEstaNoCartorio(p));
            // Returning clears the Cartorio state and the sender's count of processes held there.
            Assert.Equal(0, pa.PegaQtdadeProcessosQueEstaoComUsuarioNoCartorio(a));
            Assert.Empty(Ids(c.ListarProcessosRecebidosCartorio(1, 1).TbProcessoAJU, p));
            Assert.True(c.VerificaSeProcessoFoiEnviadoParaUsuarioEEstaPendenteRecebimento(p));
            // The sender is again the recorded holder, pending his receipt.
            Assert.Equal(a, pa.PegaIDUsuarioQueEstaComOProcesso(p));
            // Receipt ends the pending state and puts the process back on his to-send list.
            pa.ReceberProcessoAdmin(p, a);
            Assert.False(c.VerificaSeProcessoFoiEnviadoParaUsuarioEEstaPendenteRecebimento(p));
            Assert.Single(Ids(pa.ListarProcessoAdminPorUsuarioEnviar(a).TbProcessoAJU, p));
        }

        [Fact]
        public void CT2_ListasDoCartorioPorNumeroParteAssuntoEData()
        {
            var c = new Cartorio();
            string g = G();
            int a = Usuario("Assessor", "A " + g), cart = Usuario("Cartorio", "C " + g, "SIM"), n = Num();
            int p1 = Proc(a, n + 1, "1986-02-10", "Beta " + g), p2 = Proc(a, n + 2, "1986-02-10", "Alfa " + g);
            // fora shares p2's filing date and subject but is never sent, so every list below must
            // leave it out; only p2 gets a party and is received.
            int fora = Proc(a, n + 3, "1986-02-10", "Alfa " + g);
            new ProcessoAdministrativo().IncluirInteressadoProcesso(p2, Parte("Parte " + g));
            c.IncluirRemessaCartorarios(p1, a);
            c.IncluirRemessaCartorarios(p2, a);
            c.ReceberProcessoCartorario(p2, cart);
            int[] m = { p1, p2, fora };

            // By number, p1 appears only among sent processes and p2 only among received ones.
            Assert.Equal(new[] { p1 }, Ids(c.ListarProcessosRemetidosAoCartorioPorNumero(1, (n + 1).ToString()).TbProcessoAJU, m));
            Assert.Empty(c.ListarProcessosRemetidosAoCartorioPorNumero(1, (n + 2).ToString()).TbProcessoAJU.Rows);
            Assert.Equal(new[] { p2 }, Ids(c.ListarProcessosRecebidosCartorioPorNumero(1, (n + 2).ToString()).TbProcessoAJU, m));
            Assert.Empty(c.ListarProcessosRecebidosCartorioPorNumero(1, (n + 1).ToString()).TbProcessoAJU.Rows);
            // ListarProcessosRemetidosPorNumero covers both sent and received processes, but not
            // the unsent one.
            Assert.Equal(new[] { p1 }, Ids(c.ListarProcessosRemetidosPorNumero(1, (n + 1).ToString()).TbProcessoAJU, m));
            Assert.Equal(new[] { p2 }, Ids(c.ListarProcessosRemetidosPorNumero(1, (n + 2).ToString()).TbProcessoAJU, m));
            Assert.Empty(c.ListarProcessosRemetidosPorNumero(1, (n + 3).ToString()).TbProcessoAJU.Rows);
            Assert.Equal(new[] { p2 }, Ids(c.ListarProcessosRemetidosPorParte(1, "Parte " + g, 1).TbProcessoAJU, m));
            Assert.Equal(new[] { p2 }, Ids(c.ListarProcessosRemetidosPorAssunto(1, "Alfa " + g, 1).TbProcessoAJU, m));
            Assert.Equal(new[] { p1, p2 }, Ids(c.ListarProcessosRemetidosPorDataAutuacao(1, "1986-02-10", 1).TbProcessoAJU, m));
            // Order 1 lists p1 before p2, and order 3 reverses them.
            Assert.Equal(new[] { p2, p1 }, Ids(c.ListarProcessosRemetidosPorDataAutuacao(1, "1986-02-10", 3).TbProcessoAJU, m));
            Assert.Empty(Ids(c.ListarProcessosRemetidosPorDataAutuacao(1, "1986-02-11", 1).TbProcessoAJU, m));
        }
    }
}
