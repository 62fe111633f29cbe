/*
 * Covers subjects of municipality 1: a new subject gets a positive id, the total moves by one on
 * inclusion and inactivation, alteration and partial-text filtering are checked, and an unknown
 * text makes the id lookup throw.
 */
using System;
using System.Data;
using Xunit;

namespace ZALVERIX.Tests
{
    public class AssuntoTests
    {
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        static DataRow[] Linhas(DsAssuntoJU ds, int id) { return ds.TbAssuntoJU.Select("IDAssunto = " + id); }

        [Fact]
        public void R3_Assunto_IncluiAlteraListaFiltraEConta()
        {
            var a = new Assunto();
            int antes = a.PegaTotalAssuntoCadastrado(1);
            string texto = "Imposto " + U();
            int id = a.IncluirAssunto(1, texto);
            Assert.True(id > 0);
            Assert.Equal(antes + 1, a.PegaTotalAssuntoCadastrado(1));
            Assert.Equal(id, a.PegaIDAssunto(1, texto));

            a.AlterarAssunto(id, texto + " predial");
            Assert.Equal(texto + " predial", a.ListarAssunto(1, id).TbAssuntoJU.Rows[0]["Assunto"]);
            Assert.Single(Linhas(a.ListarAssunto(1, 0), id));
            // Substring(8) drops "Imposto ", so the Guid fragment plus " pred" matches the altered
            // text partially; this filter takes the municipality as a string.
            Assert.Single(Linhas(a.ListarAssuntoPorFiltro("1", texto.Substring(8) + " pred"), id));
            // Municipality "2" does not see it.
            Assert.Empty(Linhas(a.ListarAssuntoPorFiltro("2", texto), id));
        }

        [Fact]
        public void R3_Assunto_InativadoSaiDaListaEDoTotal_IDDesconhecidoFalha()
        {
            var a = new Assunto();
            string texto = "Taxa " + U();
            int id = a.IncluirAssunto(1, texto);
            int antes = a.PegaTotalAssuntoCadastrado(1);
            a.InativarAssunto(id);
            Assert.Equal(antes - 1, a.PegaTotalAssuntoCadastrado(1));
            Assert.Empty(Linhas(a.ListarAssunto(1, 0), id));
            // Once inactive, the subject is missing even when asked for by its own id.
            Assert.Empty(a.ListarAssunto(1, id).TbAssuntoJU.Rows);
            Assert.ThrowsAny<Exception>(() => a.PegaIDAssunto(1, "Nenhum " + U()));
        }
    }
}
