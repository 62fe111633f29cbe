/*
 * Supplies connection strings by name. Each public method looks up a connectionStrings entry with
 * its own name through Configurada and, when that entry is absent, returns a literal built into
 * the method. The class keeps no state, so any instance, including the new one Cartorio creates on
 * every call, gives the same values.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace ZALVERIX
{
    public class Conexao
    {

        public Conexao()
        {
        }

        // Each string comes from the caller's configuration (connectionStrings, as in web.config),
        // under the name of its method.
        static string Configurada(string nome)
        {
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[nome];
            // A missing entry yields null, which is what lets the ?? in each public method fall
            // back to its literal; an entry that exists is returned exactly as stored.
            return cs == null ? null : cs.ConnectionString;
        }

        /// <summary>
        /// Cartorio takes the string for every one of its stored procedure calls from here.
        /// </summary>
        public string StringConexao()
        {
            return Configurada("StringConexao") ?? "Server=sqlserver02.dbhost.example;Database=dbprocessos;User ID=app_user;Password=<password>;Trusted_Connection=False";
        }

        /// <summary>
        /// This method and the three after it differ only in the configuration name they look up
        /// and in their fallback literal.
        /// </summary>
        public string StringConexaoAdviseEvtator()
        {
            return Configurada("StringConexaoAdviseEvtator") ?? "Server=203.0.113.10;Database=dbAdvise;User ID=advise_user1;Password=<password>;Trusted_Connection=False";
        }

        public string StringConexaoAdviseRennevik()
        {
            return Configurada("StringConexaoAdviseRennevik") ?? "Server=203.0.113.10;Database=dbAdvise;User ID=advise_user2;Password=<password>;Trusted_Connection=False";
        }

        public string StringConexaoAdviseElvitec()
        {
            return Configurada("StringConexaoAdviseElvitec") ?? "Server=203.0.113.10;Database=dbAdvise;User ID=advise_user3;Password=<password>;Trusted_Connection=False";
        }

        public string StringConexaoAdviseTalrefen()
        {
            return Configurada("StringConexaoAdviseTalrefen") ?? "Server=203.0.113.10;Database=dbAdvise;User ID=advise_user4;Password=<password>;Trusted_Connection=False";
        }
    }
}
