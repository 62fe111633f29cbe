/*
 * Exercises lawyer records of municipality 1 through the Advogado class: each test creates a
 * lawyer whose name carries a random suffix, then checks inclusion, alteration, listing,
 * partial-name filtering, counting and inactivation. Totals are compared with a value read just
 * before the change, so rows left by other runs do not disturb the assertions.
 */
using System;
using System.Data;
using Xunit;

namespace ZALVERIX.Tests
{
    public class AdvogadoTests
    {
        /// <summary>
        /// Eight hex characters of a fresh Guid, appended to names so this run's rows stand apart
        /// from earlier ones.
        /// </summary>
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Registers a lawyer in municipality 1 with fixed contact data and the given name and OAB,
        /// returning the new identifier the tests work with.
        /// </summary>
        static int Novo(string nome, string oab)
        {
            return new Advogado().IncluirAdvogado(1, nome, "12.345.678-9", "123.456.789-00", oab, "Rua A", "10", "ap 1",
                "01000-000", "Centro", "Sao Paulo", "SP", "11 99999-0000", "11 3333-0000", "", "adv@example.com", "SIM", "NAO");
        }

        /// <summary>
        /// Keeps only one lawyer's rows, so checks hold when the table also lists other lawyers.
        /// </summary>
        static DataRow[] Linhas(DsAdvogadoJU ds, int id) { return ds.TbAdvogadoJU.Select("IDAdvogado = " + id); }

        [Fact]
        public void R1_Advogado_IncluiAlteraListaFiltraEConta()
        {
            var a = new Advogado();
            int antes = a.PegaTotalAdvogadosCadastrados(1);
            string nome = "Adv " + U();
            int id = Novo(nome, "SP1");
            Assert.True(id > 0);
            Assert.Equal(antes + 1, a.PegaTotalAdvogadosCadastrados(1));
            Assert.Equal(id, a.PegaIDAdvogado(1, nome));

            Assert.True(a.AlterarAdvogado(id, nome + " Silva", "1", "2", "SP999", "Rua B", "20", "", "02000-000", "Se",
                "Santos", "SP", "", "", "", "b@example.com", "SIM", "SIM"));
            DataRow r = a.ListarApenas1Advogado(1, id).TbAdvogadoJU.Rows[0];
            Assert.Equal(nome + " Silva", r["Nome"]);
            Assert.Equal("SP999", r["OAB"]);
            Assert.Equal("SIM", r["AdvogadoPrefeitura"]);

            // An id of 0 lists the municipality's active lawyers, while a real id returns that
            // lawyer alone.
            Assert.Single(Linhas(a.ListarAdvogado(1, 0), id));
            Assert.Single(a.ListarAdvogado(1, id).TbAdvogadoJU.Rows);
            // Substring(4) drops the leading "Adv ", so a fragment such as "1a2b3c4d Sil" still
            // finds "Adv 1a2b3c4d Silva" by partial match.
            Assert.Single(Linhas(a.ListarAdvogadoPorFiltroNome(1, nome.Substring(4) + " Sil"), id));
        }

        [Fact]
        public void R1_Advogado_InativadoSaiDasListasAtivasEDoTotal_FiltroPorPrefeituraApostrofoEBarra()
        {
            var a = new Advogado();
            // The apostrophe and backslashes must survive storage and still match the name filter
            // as plain text.
            string nome = "D'Avila C:\\Pasta\\" + U();
            int id = Novo(nome, "SP2");
            int antes = a.PegaTotalAdvogadosCadastrados(1);
            Assert.Single(Linhas(a.ListarAdvogadoPorFiltroNome(1, nome), id));
            Assert.Empty(Linhas(a.ListarAdvogadoPorFiltroNome(2, nome), id));

            a.InativarAdvogado(id);
            Assert.Equal(antes - 1, a.PegaTotalAdvogadosCadastrados(1));
            Assert.Empty(Linhas(a.ListarAdvogado(1, 0), id));
            Assert.Empty(a.ListarAdvogado(1, id).TbAdvogadoJU.Rows);
            // the form that alters it still reads it
            Assert.Equal("NAO", a.ListarApenas1Advogado(1, id).TbAdvogadoJU.Rows[0]["Ativado"]);
            // an unknown name leaves the output NULL, which the conversion rejects
            Assert.ThrowsAny<Exception>(() => a.PegaIDAdvogado(1, "Ninguem " + U()));
        }
    }
}
