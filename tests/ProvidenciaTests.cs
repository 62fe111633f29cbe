/*
 * Checks that municipality 1's Providencia list includes a seeded entry and is sorted by name
 * ignoring case, and that municipality -1 gets an empty table.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class ProvidenciaTests
    {
        [Fact]
        public void R4_Providencia_ListaAsDaPrefeituraEmOrdem()
        {
            var nomes = new Providencia().ListarProvidencia(1).TbProvidenciaJU.Rows.Cast<DataRow>()
                .Select(r => (string)r["Providencia"]).ToList();
            Assert.Contains("Para parecer", nomes);
            Assert.Equal(nomes.OrderBy(n => n, StringComparer.OrdinalIgnoreCase), nomes);
            Assert.Empty(new Providencia().ListarProvidencia(-1).TbProvidenciaJU.Rows);
        }
    }
}
