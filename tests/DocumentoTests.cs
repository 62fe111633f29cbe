/*
 * Walks one document through its life. A new user becomes the issuer and the last listed document
 * type is used. The next number is read before adding and must rise by one afterwards. An edit
 * changes the subject and date but keeps the number. Listing by type must include the new document
 * and hold only rows of that type.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class DocumentoTests
    {
        [Fact]
        public void O6_NumeraAdicionaAlteraEListaDocumentos()
        {
            var d = new Documento();
            // Twelve hex characters of a fresh GUID keep the login, issuer name and subject unique
            // across runs.
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            int emitente = new Usuario().IncluirUsuario(1, "Administrador", "dc" + g, "senha", "Emitente " + g, "Assessor", "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", "NAO");
            DataRowCollection tipos = d.ListaTiposDocumentos().TbTipoDocumento.Rows;
            Assert.NotEmpty(tipos);
            int tipo = Convert.ToInt32(tipos[tipos.Count - 1]["IDTipo"]);

            // n is the number the add assigns. For example, if n is 7, the new row holds Numero 7
            // and the next call returns 8.
            int n = d.ProximoNumDocumento(tipo);
            int id = d.AdicionaDocumento(tipo, "2024-03-01", "Oficio " + g, emitente, "Secretaria", "Enviado", "Ref", "", "Camara");
            Assert.Equal(n + 1, d.ProximoNumDocumento(tipo));

            DataRow r = d.ListaDocumentoPorID(id).TbDocumento.Rows[0];
            Assert.Equal(n, Convert.ToInt32(r["Numero"]));
            Assert.Equal("Emitente " + g, r["NomeEmitente"]);

            d.AlterarDocumento(id, "2024-03-02", "Oficio alterado " + g, "Gabinete", "Recebido", "Ref 2", "Joao", "Camara");
            r = d.ListaDocumentoPorID(id).TbDocumento.Rows[0];
            Assert.Equal("Oficio alterado " + g, r["Assunto"]);
            Assert.Equal(new DateTime(2024, 3, 2), Convert.ToDateTime(r["Data"]));
            Assert.Equal(n, Convert.ToInt32(r["Numero"]));

            DataRow[] doTipo = d.ListaDocumentosPorTipo(tipo).TbTipoDocumento.Rows.Cast<DataRow>().ToArray();
            Assert.Contains(doTipo, x => Convert.ToInt32(x["IDDocumento"]) == id);
            Assert.All(doTipo, x => Assert.Equal(tipo, Convert.ToInt32(x["IDTipo"])));
        }
    }
}
