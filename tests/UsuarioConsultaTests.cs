/*
 * Tests logins that give a party read access to its processes. A party gets a login and password
 * through UsuarioConsulta, and ValidaUsuario returns the party's id, or 0 when refused.
 * ConsultarProcessos lists the judicial processes where that party was added. Access ends when the
 * login is deleted, when the password is replaced, or when the party is made inactive.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class UsuarioConsultaTests
    {
        // An active party of municipality 1, named from u.
        internal static int Parte(string u) =>
            new Parte().IncluirParte(1, "Fisica", "Parte " + u, "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                "SIM", "", "SIM", "", "");

        [Fact]
        public void U4_ConsultLogin_Processes_Delete()
        {
            var uc = new UsuarioConsulta(); string u = UsuarioTests.U();
            int parte = Parte(u), pj = AuditoriaTests.ProcJ(UsuarioTests.Novo(u), u);
            // The party must be added to the process before ConsultarProcessos can return it.
            new ProcessoJudicial().IncluirPartesNoProcesso(pj, 1, parte);
            Assert.True(uc.IncluirUsuario(parte, "c" + u, "s" + u));
            Assert.Equal(parte, uc.ValidaUsuario(1, "c" + u, "s" + u));
            Assert.Equal(new[] { pj }, uc.ConsultarProcessos(parte).TbProcessoJJU.Rows.Cast<DataRow>()
                .Select(r => Convert.ToInt32(r["IDProcessoJ"])));
            // After deletion the same login and password validate to 0.
            Assert.True(uc.ExcluirUsuario(parte));
            Assert.Equal(0, uc.ValidaUsuario(1, "c" + u, "s" + u));
        }

        [Fact]
        public void ConsultLoginRefused_WrongPassword_OtherMunicipality_TakenLogin_InactiveParty()
        {
            var uc = new UsuarioConsulta(); string u = UsuarioTests.U();
            int parte = Parte(u), outra = Parte(u + "o");
            uc.IncluirUsuario(parte, "c" + u, "s" + u);
            Assert.Equal(0, uc.ValidaUsuario(1, "c" + u, "S" + u));
            // The same login and password under municipality 2 are refused.
            Assert.Equal(0, uc.ValidaUsuario(2, "c" + u, "s" + u));
            // A login already held by another party must throw exactly Exception.
            Assert.Throws<Exception>(() => uc.IncluirUsuario(outra, "c" + u, "t" + u));
            Assert.Empty(uc.ConsultarProcessos(outra).TbProcessoJJU.Rows);
            // Including the same party again with a new password replaces the old one: the old
            // password now fails and the new one validates.
            uc.IncluirUsuario(parte, "c" + u, "n" + u);
            Assert.Equal(0, uc.ValidaUsuario(1, "c" + u, "s" + u));
            Assert.Equal(parte, uc.ValidaUsuario(1, "c" + u, "n" + u));
            new Parte().InativarParte(parte);
            // Inactivating the party refuses even the current password.
            Assert.Equal(0, uc.ValidaUsuario(1, "c" + u, "n" + u));
        }
    }
}
