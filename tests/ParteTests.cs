/*
 * Tests the party registry of municipality 1: adding, editing, counting, lookups by name or ID,
 * filtering, and listing with the document appended to the name. It also covers deactivation and
 * listing the parties of an administrative process. A deactivated party drops out of every list
 * and count here except ListarParteMesmoInativa. Names carry a random suffix so that a lookup by
 * name finds one row.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ParteTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID.
        /// </summary>
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Adds a party of type 'Fisica' with the given name and CPF plus fixed contact data, and
        /// returns the new ID.
        /// </summary>
        internal static int Nova(string nome, string cpf)
        {
            return new Parte().IncluirParte(1, "Fisica", nome, "Contato", "12.345.678-9", cpf, "Rua A", "10", "",
                "01000-000", "Centro", "Sao Paulo", "SP", "", "11 3333-0000", "", "p@example.com", "SIM", "obs", "NAO", "", "");
        }

        /// <summary>
        /// Uses a DataTable.Select expression to pick this party's row from a list that also holds
        /// every other party.
        /// </summary>
        static DataRow[] Linhas(DataTable t, int id) { return t.Select("IDParte = " + id); }

        [Fact]
        public void R2_Parte_IncluiAlteraListaFiltraEConta()
        {
            var p = new Parte();
            // Takes the count before adding, so parties made by other tests do not affect the
            // check.
            int antes = p.PegaTotalParte(1);
            string nome = "Parte " + U();
            int id = Nova(nome, "111.222.333-44");
            Assert.True(id > 0);
            Assert.Equal(antes + 1, p.PegaTotalParte(1));
            Assert.Equal(id, p.PegaIDParte(nome, 1));
            Assert.Equal(nome, p.PegaNomeParte(id));

            // After this edit, '12.345.678/0001-90' is the document that
            // ListarPartesConcatenandoCNPJ appends below.
            p.AlterarParte(id, nome + " Ltda", "Outro", "", "12.345.678/0001-90", "Rua B", "5", "sala 2", "02000-000",
                "Se", "Santos", "SP", "", "", "", "q@example.com", "Juridica", "SIM", "nova", "SIM", "login", "senha");
            DataRow r = p.ListarParte(1, id).TbParteJU.Rows[0];
            Assert.Equal(nome + " Ltda", r["Nome"]);
            Assert.Equal("Juridica", r["TipoPessoa"]);
            Assert.Equal("Outro", r["NomeContato"]);

            // ID 0 lists every party of the municipality, and a positive ID lists only that party.
            Assert.Single(Linhas(p.ListarParte(1, 0).TbParteJU, id));
            // Substring(6) drops 'Parte ', so the search text starts mid-name, which shows the
            // filter matches inside names.
            Assert.Single(Linhas(p.ListarPartePorFiltro(1, nome.Substring(6) + " Lt").TbParteJU, id));
            // Name and document are joined as 'name - document'.
            Assert.Equal(nome + " Ltda - 12.345.678/0001-90",
                p.ListarPartesConcatenandoCNPJ(1, id).TbParteJU.Rows[0]["Nome"]);
        }

        [Fact]
        public void R2_Parte_InativadaSaiDasListasMasNaoDaMesmoInativa()
        {
            var p = new Parte();
            string nome = "Parte " + U();
            int id = Nova(nome, "");
            int antes = p.PegaTotalParte(1);
            // With an empty CPF, the name comes back on its own with no ' - ' suffix.
            Assert.Equal(nome, p.ListarPartesConcatenandoCNPJ(1, id).TbParteJU.Rows[0]["Nome"]);

            p.InativarParte(id);
            Assert.Equal(antes - 1, p.PegaTotalParte(1));
            Assert.Empty(Linhas(p.ListarParte(1, 0).TbParteJU, id));
            Assert.Empty(p.ListarParte(1, id).TbParteJU.Rows);
            Assert.Empty(Linhas(p.ListarPartePorFiltro(1, nome).TbParteJU, id));
            Assert.Empty(Linhas(p.ListarPartesConcatenandoCNPJ(1, 0).TbParteJU, id));
            Assert.Single(Linhas(p.ListarParteMesmoInativa(1, 0).TbParteJU, id));
            // Deactivation sets Ativar to 'NAO' and keeps the row.
            Assert.Equal("NAO", p.ListarParteMesmoInativa(1, id).TbParteJU.Rows[0]["Ativar"]);

            // outputs for a missing row: an empty name, an ID the conversion rejects
            Assert.Equal("", p.PegaNomeParte(-1));
            Assert.ThrowsAny<Exception>(() => p.PegaIDParte("Ninguem " + U(), 1));
        }

        [Fact]
        public void R2_PartesPorProcessoAdmin_ListaOsInteressadosDoProcesso()
        {
            int usuario = new Usuario().IncluirUsuario(1, "Advogado", "pa" + U(), "s", "Usuario " + U(), "", "", "", "", "",
                "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", "NAO");
            int proc = new ProcessoAdministrativo().IncluirProcessoAdmin(1, usuario, U(), "2020-02-03", "1", "Principal", "",
                0, "Assunto", "", "", "NAO", "", 0, "NAO", "", "", "");
            string u = U();
            // Bruno is created and linked first, yet the list is ordered by name: Ana comes first,
            // then Bruno with his CPF '1' appended.
            int b = Nova("Bruno " + u, "1"), a = Nova("Ana " + u, "");
            new ProcessoAdministrativo().IncluirInteressadoProcesso(proc, b);
            new ProcessoAdministrativo().IncluirInteressadoProcesso(proc, a);
            var t = new Parte().ListarPartesPorProcessoAdmin(1, proc).TbParteJU;
            Assert.Equal(new[] { "Ana " + u, "Bruno " + u + " - 1" }, t.Rows.Cast<DataRow>().Select(r => (string)r["Nome"]));
        }
    }
}
