/*
 * Exercises ZALVERIX.Usuario end to end with a fresh login and reports the result through the exit
 * code. A script can then tell whether registration, the two login checks and the listing agree.
 */
using System;
using System.Data;
using ZALVERIX;

// Registers a user in the seeded municipality (IDPrefeitura 1), logs in with the right and a
// wrong password, and prints the new user's data from ListarUsuario.
class Program
{
    static int Main()
    {
        // Eight hex characters of a new GUID keep each run's login and password distinct from
        // those of earlier runs.
        string unico = Guid.NewGuid().ToString("N").Substring(0, 8);
        string login = "ex" + unico, senha = "s" + unico;
        Usuario u = new Usuario();

        int id = u.IncluirUsuario(1, "Administrador", login, senha, "Usuario Exemplo " + unico, "Procurador",
            "12.345.678-9", "123.456.789-09", "SP123456", "Rua das Flores", "100", "Sala 2", "01001-000",
            "Centro", "Sao Paulo", "SP", "11 99999-0000", "11 3333-0000", "11 3333-0001",
            login + "@exemplo.gov.br", "", "Secretaria de Assuntos Juridicos", "SIM", "SIM", "NAO");
        Console.WriteLine("New user ID: " + id);

        int certo = u.ValidaUsuario(1, login, senha);
        int errado = u.ValidaUsuario(1, login, senha + "x");
        Console.WriteLine("Login with the right password: " + (certo > 0 ? "accepted (ID " + certo + ")" : "refused"));
        Console.WriteLine("Login with a wrong password:   " + (errado > 0 ? "accepted (ID " + errado + ")" : "refused"));

        DataTable t = u.ListarUsuario(1, id).TbUsuarioJU;
        Console.WriteLine("ListarUsuario(1, " + id + "):");
        foreach (DataRow r in t.Rows)
            foreach (DataColumn c in t.Columns)
                if (c.ColumnName != "Senha")
                    Console.WriteLine("  " + c.ColumnName + ": " + r[c]);
        // Exit code 0 needs three things: the right password yields the new ID, the wrong one
        // yields 0, and the listing returns exactly one row. Anything else gives 1.
        return certo == id && errado == 0 && t.Rows.Count == 1 ? 0 : 1;
    }
}
