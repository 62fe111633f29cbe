/*
 * Attaches files to a randomly numbered process under two type codes and checks that listing and
 * removal act only on the given type and process.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ArquivoAnexoTests
    {
        static string[] Nomes(int tipo, int proc) =>
            new ArquivoAnexo().ListarArquivosAnexados(tipo, proc).TbArquivoAnexo.Rows.Cast<DataRow>().Select(r => (string)r["NomeArquivo"]).ToArray();

        [Fact]
        public void O5_AnexaListaERemoveArquivos()
        {
            var a = new ArquivoAnexo();
            // A random number of nine or ten digits keeps attachments from earlier runs out of
            // this process.
            int proc = new Random().Next(100000000, int.MaxValue);
            a.IncluirArquivoAnexo(1, proc, "peticao.pdf", "Peticao inicial");
            a.IncluirArquivoAnexo(1, proc, "procuracao.pdf", "Procuracao");
            a.IncluirArquivoAnexo(2, proc, "sentenca.pdf", "Sentenca");

            Assert.Equal(new[] { "peticao.pdf", "procuracao.pdf" }, Nomes(1, proc));
            Assert.Equal("Sentenca", a.ListarArquivosAnexados(2, proc).TbArquivoAnexo.Rows[0]["NomeReferencia"]);

            a.RemoverArquivoAnexo(1, proc);
            Assert.Empty(Nomes(1, proc));
            // Removing type 1 leaves the type 2 attachment of the same process.
            Assert.Equal(new[] { "sentenca.pdf" }, Nomes(2, proc));
        }
    }
}
