/*
 * Tests ProcessoPrecatorio in municipality 1: inserting and updating a record, linking interested
 * parties, adding and deleting parcelas, and the list queries by party, payment flag, nature,
 * subject and the several numbers. Every test makes its own user and random numbers through U().
 * Linhas picks one record's rows out of a returned dataset by id, so rows that other runs left in
 * the shared store do not disturb the checks.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ProcessoPrecatorioTests
    {
        static string U() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

        static int Usuario()
        {
            // Each U() call draws a new suffix, so the login and the name differ; the user is
            // created in municipality 1 and its id returned.
            return new Usuario().IncluirUsuario(1, "Advogado", "pr" + U(), "senha", "Usuario " + U(), "Procurador", "", "",
                "", "", "", "", "", "", "", "SP", "", "", "", "u@example.com", "", "Secretaria de Financas", "SIM", "NAO", "NAO");
        }

        // Numbers: ordem = u, tribunal = "T" + u, execucao = "E" + u.
        static int Novo(int idUsuario, string u, string natureza, string assunto, string quitado)
        {
            // The other fields are fixed: the values 1000.5, 900.25 and 800, the date 2020-05-10
            // and the currencies "R$", "R$", "UFIR". PR1 reads 900.25 back as ValorRequisitado and
            // the date as Data.
            return new ProcessoPrecatorio().IncluirProcessoPrecatorio(1, idUsuario, u, natureza, "T" + u, 2019, "E" + u,
                2018, "J" + u, 2017, "O" + u, 2017, "A" + u, 2016, "obs", 1000.5, 900.25, 800, "2020-05-10", assunto,
                "R$", "R$", "UFIR", quitado);
        }

        /// <summary>
        /// Filters the table in memory by id, so lists that also hold other records can be checked
        /// for a single record.
        /// </summary>
        static DataRow[] Linhas(DsProcessoPrecatorioJU ds, int id) { return ds.TbPrecatorioJU.Select("IDPrecatorio = " + id); }

        [Fact]
        public void PR1_Precatorio_IncluiAlteraComInteressadosEConta()
        {
            var pp = new ProcessoPrecatorio();
            int usuario = Usuario();
            string u = U();
            int id = Novo(usuario, u, "Alimentar", "Desapropriacao", "NAO");
            Assert.True(id > 0);
            // The user is fresh, so its total is exactly 1.
            Assert.Equal(1, pp.PegaTotalProcessosPrecatoriosCadastrados(usuario));
            DataRow r = pp.ListarProcessoPrecatorio(1, id).TbPrecatorioJU.Rows[0];
            Assert.Equal(u, r["NumOrdem"]);
            Assert.Equal(900.25, (double)r["ValorRequisitado"]);
            Assert.Equal(new DateTime(2020, 5, 10), r["Data"]);

            // Changes the nature to "Comum", Quitado to "SIM" and the third value to 0, which
            // comes back as ValorDevido 0.0.
            pp.AlterarProcessoPrecatorio(id, u, "Comum", "T" + u, 2019, "E" + u, 2018, "J" + u, 2017, "O" + u, 2017,
                "A" + u, 2016, "pago", 1000.5, 900.25, 0, "2021-01-31", "Desapropriacao", "R$", "R$", "R$", "SIM");
            r = pp.ListarProcessoPrecatorio(1, id).TbPrecatorioJU.Rows[0];
            Assert.Equal("Comum", r["Natureza"]);
            Assert.Equal("SIM", r["Quitado"]);
            Assert.Equal(0.0, (double)r["ValorDevido"]);
            // Under municipality 2 the same id lists nothing.
            Assert.Empty(pp.ListarProcessoPrecatorio(2, id).TbPrecatorioJU.Rows);

            int p1 = ParteTests.Nova("Credor " + U(), ""), p2 = ParteTests.Nova("Credor " + U(), "");
            pp.IncluirInteressadoProcesso(id, p1);
            pp.IncluirInteressadoProcesso(id, p2);
            // p1 is added twice, but the party list shows two rows with p2 once, so a repeated
            // party is not stored again.
            pp.IncluirInteressadoProcesso(id, p1);
            var partes = new Parte().ListarPartesPorProcessoPrecatorio(1, id).TbParteJU;
            Assert.Equal(2, partes.Rows.Count);
            Assert.Single(partes.Select("IDParte = " + p2));
            // Called with only the process id, it removes every interested party of that process.
            pp.ExcluirInteressadoProcesso(id);
            Assert.Empty(new Parte().ListarPartesPorProcessoPrecatorio(1, id).TbParteJU.Rows);
        }

        [Fact]
        public void PR2_Parcelas_IncluiListaExcluiUmaETodas_Moedas()
        {
            var pp = new ProcessoPrecatorio();
            int id = Novo(Usuario(), U(), "Comum", "Indenizacao", "NAO");
            // Parcela 2 is added before parcela 1, yet the list comes back ordered by parcela
            // number.
            pp.IncluirParcelaProcessoPrecatorio(id, 2, 2021, 250.75, "2021-06-30", 250.75, "DOC-2");
            pp.IncluirParcelaProcessoPrecatorio(id, 1, 2021, 1234.56, "2021-03-15", 1000, "DOC-1");
            var t = pp.ListarParcelasPrecatorio(id).TbParcelaPrecatorioJU;
            Assert.Equal(new[] { 1, 2 }, t.Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x["Parcela"])));
            Assert.Equal(1234.56, (double)t.Rows[0]["ValorPago"]);
            Assert.Equal(new DateTime(2021, 3, 15), t.Rows[0]["DataPgto"]);
            Assert.Equal("DOC-1", t.Rows[0]["NumDoc"]);

            // The first delete passes the right process id. The second passes -1, and the row left
            // is DOC-2, so a delete takes effect only when both ids match.
            pp.ExcluirParcelaProcessoPrecatorio(id, Convert.ToInt32(t.Rows[0]["IDParcela"]));
            pp.ExcluirParcelaProcessoPrecatorio(-1, Convert.ToInt32(t.Rows[1]["IDParcela"]));
            t = pp.ListarParcelasPrecatorio(id).TbParcelaPrecatorioJU;
            Assert.Equal("DOC-2", t.Rows.Cast<DataRow>().Single()["NumDoc"]);
            // Removes every remaining parcela of the process.
            pp.ExcluirTodasParcelasProcessoPrecatorio(id);
            Assert.Empty(pp.ListarParcelasPrecatorio(id).TbParcelaPrecatorioJU.Rows);

            // The currency list includes the codes that Novo uses.
            var moedas = pp.ListarMoedas().TbMoedaJU.Rows.Cast<DataRow>().Select(x => (string)x["Moeda"]);
            Assert.Contains("R$", moedas);
            Assert.Contains("UFIR", moedas);
        }

        [Fact]
        public void PR3_Listas_PorInteressadoQuitadoNaturezaAssuntoENumeros()
        {
            var pp = new ProcessoPrecatorio();
            string u = U(), credor = "Credor " + U();
            // This record's nature and subject carry u, and it is marked paid ("SIM"); outro is
            // unpaid and has different values.
            int id = Novo(Usuario(), u, "Alimentar " + u, "Assunto " + u, "SIM");
            int outro = Novo(Usuario(), U(), "Comum", "Outro", "NAO");
            pp.IncluirInteressadoProcesso(id, ParteTests.Nova(credor, ""));

            Assert.Single(Linhas(pp.ListarTodosPrecatorios(1), id));
            Assert.Single(Linhas(pp.ListarTodosPrecatorios(1), outro));
            // credor.Substring(7) skips "Credor ", so a search by part of the name still finds id
            // and returns the full name in Interessado.
            Assert.Equal(credor, Linhas(pp.ListarPrecatorioPorInteressado(1, credor.Substring(7)), id)[0]["Interessado"]);
            Assert.Empty(Linhas(pp.ListarPrecatorioPorInteressado(1, credor), outro));
            Assert.Single(Linhas(pp.ListarPrecatorioPorQuitado(1, "SIM"), id));
            Assert.Empty(Linhas(pp.ListarPrecatorioPorQuitado(1, "NAO"), id));
            Assert.Single(Linhas(pp.ListarPrecatorioPorQuitado(1, "NAO"), outro));
            // A nature search by u alone matches "Alimentar " + u, so the search matches part of
            // the text.
            Assert.Single(Linhas(pp.ListarPrecatorioPorNatureza(1, u), id));
            Assert.Empty(Linhas(pp.ListarPrecatorioPorNatureza(1, u), outro));
            Assert.Single(Linhas(pp.ListarPrecatorioPorAssunto(1, "Assunto " + u), id));
            Assert.Empty(Linhas(pp.ListarPrecatorioPorAssunto(1, "Assunto " + u), outro));
            // By order number, u matches only this record.
            Assert.Single(pp.ListarPrecatoriosPorNumero(1, u).TbPrecatorioJU.Rows);
            Assert.Single(Linhas(pp.ListarPrecatoriosPorNumeroExecucao(1, "E" + u), id));
            Assert.Single(Linhas(pp.ListarPrecatoriosPorNumeroOrdemTribunal(1, "T" + u), id));
            // The tribunal-number search does not match the execution number.
            Assert.Empty(pp.ListarPrecatoriosPorNumeroOrdemTribunal(1, "E" + u).TbPrecatorioJU.Rows);
            Assert.Empty(pp.ListarTodosPrecatorios(2).TbPrecatorioJU.Select("IDPrecatorio = " + id));
        }
    }
}
