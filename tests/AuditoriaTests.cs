using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class AuditoriaTests
    {
        // A judicial process of municipality 1 registered by the user, numbered from u.
        internal static int ProcJ(int usuario, string u, string classific = "Civel") =>
            new ProcessoJudicial().IncluirProcessoJudic(1, usuario, "J" + u, "2024-01-15", "1", "Ordinaria", "", 0, "N" + u,
                2024, "Forum Central", "1a Vara", "Assunto " + u, "", classific, "NAO", "", 0, 10.5, "NAO", "Reu", "", 0, 0,
                "", "", "");

        // An administrative process of municipality 1 registered by the user, numbered from u.
        internal static int ProcA(int usuario, string u) =>
            new ProcessoAdministrativo().IncluirProcessoAdmin(1, usuario, "A" + u, "2024-01-15", "1", "Principal", "", 0,
                "Assunto " + u, "", "Civel", "NAO", "", 0, "NAO", "", "", "");
    }
}
