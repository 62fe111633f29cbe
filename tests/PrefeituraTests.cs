/*
 * Checks municipality lookup by name and by user and the banner path of municipality 1. Unknown
 * inputs give 0 or an empty string rather than throwing.
 */
using Xunit;

namespace ZALVERIX.Tests
{
    public class PrefeituraTests
    {
        [Fact]
        public void P1_MunicipalityByName_ByUser_Banner()
        {
            var p = new Prefeitura();
            Assert.Equal(1, p.PegaIDPrefeitura("Prefeitura de Exemplo"));
            Assert.Equal(1, p.PegaIDPrefeituraPorUsuario(UsuarioTests.Novo(UsuarioTests.U())));
            Assert.Equal("imagens/banner_exemplo.jpg", p.PegaCaminhoBannerPrefeitura(1));
        }

        [Fact]
        public void UnknownName_User_Municipality()
        {
            var p = new Prefeitura();
            Assert.Equal(0, p.PegaIDPrefeitura("Prefeitura " + UsuarioTests.U()));
            Assert.Equal(0, p.PegaIDPrefeituraPorUsuario(-1));
            Assert.Equal("", p.PegaCaminhoBannerPrefeitura(-1));
        }
    }
}
