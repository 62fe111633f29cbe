/*
 * Reads and writes records in SQL Server that hold a name, RG, CPF, OAB, address and contact
 * fields, each tied to a prefeitura ID. Every public method follows the same path: it takes a
 * connection string from Conexao, builds a stored-procedure command with typed parameters, opens
 * its own connection, runs the command and closes the connection in a finally block. The class
 * holds no state between calls, so its methods can be called in any order. Lists come back in the
 * TbAdvogadoJU table of a new DsAdvogadoJU, IDs through output parameters, and the total through
 * ExecuteScalar. Any failure reaches the caller as a plain Exception carrying only the original
 * message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// There are no fields and the constructor does nothing, so one instance can serve many calls
    /// or a new one can be made each time.
    /// </summary>
    public class Advogado
    {
        public Advogado()
        {
        }

        public int PegaIDAdvogado(int IDPrefeitura, string Nome)
        {
            Conexao objConexao = new Conexao();

            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_PegaIDAdvogado", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parametros
            SqlParameter objParam1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter objParam3 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            //Atribuição de valor aos parâmetros
            objParam1.Value = IDPrefeitura;
            objParam2.Value = Nome;
            // The output parameter gets no input value, and its Value can only be read after
            // ExecuteNonQuery has returned.
            objParam3.Direction = ParameterDirection.Output;

            //Adicionando os parâmetros para serem trabalhados
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);
            objCMD.Parameters.Add(objParam3);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
                // If the procedure leaves the output NULL, Value is DBNull, ToString gives an
                // empty string, and Convert.ToInt32 throws a FormatException, which the catch
                // below rethrows; the caller gets an exception, not 0.
                return Convert.ToInt32(objParam3.Value.ToString());
            }
            catch (Exception erro)
            {
                // Rethrowing as a new plain Exception keeps only the message, so callers cannot
                // catch SqlException by type from this method and the original stack trace is not
                // carried along.
                throw new Exception(erro.Message);
            }
            finally
            {
                // The finally runs after the return value is already computed and also when Open
                // throws; closing a connection that never opened does not throw.
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Builds a complete SELECT over TbAdvogadoJU as text and sends it as the procedure's only
        /// parameter, so IDPrefeitura reaches the database only inside that text. Single quotes in
        /// Nome are doubled and a null Nome becomes empty: for IDPrefeitura 7 and Nome d'Ouro the
        /// text ends with IDPrefeitura = 7 AND Nome LIKE '%d''Ouro%', and a null Nome gives LIKE
        /// '%%'.
        /// </summary>
        public DsAdvogadoJU ListarAdvogadoPorFiltroNome(int IDPrefeitura, string Nome)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarAdvogadoPorFiltroNome", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parametros
            SqlParameter objParam1 = new SqlParameter("@strNome", SqlDbType.VarChar, 250);

            //Variavel de trabalho
            string strSQL = "SELECT * FROM TbAdvogadoJU WHERE IDPrefeitura = " + IDPrefeitura.ToString() + " AND Nome LIKE '%" + (Nome ?? "").Replace("'", "''") + "%'";

            //Atribiução de valor aos parâmetros
            objParam1.Value = strSQL;

            //Adicionando parâmetros para serem trabalhados
            objCMD.Parameters.Add(objParam1);

            DsAdvogadoJU objDS = new DsAdvogadoJU();
            SqlDataAdapter objDataAdapter = new SqlDataAdapter();
            try
            {
                objConn.Open();
                // The adapter reuses the connection opened just above, and because Fill leaves an
                // already open connection open, the finally block is what closes it.
                objDataAdapter.SelectCommand = objCMD;
                // With constraints switched off on the typed dataset, rows that break its keys or
                // non-null columns still load instead of making Fill throw.
                objDS.EnforceConstraints = false;
                // BeginLoadData suspends notifications, index upkeep and constraint checks on the
                // table while Fill adds rows, and EndLoadData below turns them back on; the two
                // calls must stay paired around the Fill.
                objDS.Tables["TbAdvogadoJU"].BeginLoadData();
                // Fill writes the procedure's first result set into TbAdvogadoJU specifically,
                // matching columns by name, and the method returns the whole dataset with only
                // that table filled.
                objDataAdapter.Fill(objDS.TbAdvogadoJU);
                objDS.Tables["TbAdvogadoJU"].EndLoadData();
                return objDS;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Loads rows for one prefeitura ID and one ID pair into a new DsAdvogadoJU, using the same
        /// load steps as the name filter above; which rows come back is decided by the procedure.
        /// </summary>
        public DsAdvogadoJU ListarApenas1Advogado(int IDPrefeitura, int IDAdvogado)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarApenas1Advogado", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter objParam1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            objParam1.Value = IDPrefeitura;
            objParam2.Value = IDAdvogado;

            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);

            DsAdvogadoJU objDS = new DsAdvogadoJU();
            SqlDataAdapter objDA = new SqlDataAdapter();

            try
            {
                objConn.Open();
                objDA.SelectCommand = objCMD;
                objDS.EnforceConstraints = false;
                objDS.Tables["TbAdvogadoJU"].BeginLoadData();
                objDA.Fill(objDS.TbAdvogadoJU);
                objDS.Tables["TbAdvogadoJU"].EndLoadData();
                return objDS;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Same parameters and load steps as ListarApenas1Advogado; only the procedure name
        /// differs, so any difference in the rows returned comes from the procedure.
        /// </summary>
        public DsAdvogadoJU ListarAdvogado(int IDPrefeitura, int IDAdvogado)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarAdvogados", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter objParam1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            objParam1.Value = IDPrefeitura;
            objParam2.Value = IDAdvogado;

            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);

            DsAdvogadoJU objDS = new DsAdvogadoJU();
            SqlDataAdapter objDA = new SqlDataAdapter();

            try
            {
                objConn.Open();
                objDA.SelectCommand = objCMD;
                objDS.EnforceConstraints = false;
                objDS.Tables["TbAdvogadoJU"].BeginLoadData();
                objDA.Fill(objDS.TbAdvogadoJU);
                objDS.Tables["TbAdvogadoJU"].EndLoadData();
                return objDS;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Sends only the record ID, with no prefeitura ID, and returns nothing, so the caller is
        /// not told whether any row was affected.
        /// </summary>
        public void InativarAdvogado(int IDAdvogado)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_InativarAdvogado", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter objParam1 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            objParam1.Value = IDAdvogado;

            objCMD.Parameters.Add(objParam1);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Sends every field of one record, keyed by IDAdvogado, to the update procedure. It
        /// returns true whenever the procedure runs without error; a failure always throws, so
        /// false is never returned.
        /// </summary>
        public bool AlterarAdvogado(int IDAdvogado, string Nome, string RG, string CPF, string OAB, string Endereco, string Numero, string Complem, string CEP, string Bairro, string Cidade, string Estado, string Celular, string Fone, string FoneRecado, string Email, string Ativado, string AdvPref)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_AlterarAdvogado", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);
            // Each VarChar size caps what is sent: a longer value is cut to that size, so a Nome
            // of 120 characters arrives as its first 100.
            SqlParameter objParam2 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter objParam3 = new SqlParameter("@strRG", SqlDbType.VarChar, 20);
            SqlParameter objParam4 = new SqlParameter("@strCPF", SqlDbType.VarChar, 20);
            SqlParameter objParam5 = new SqlParameter("@strOAB", SqlDbType.VarChar, 20);
            SqlParameter objParam6 = new SqlParameter("@strEndereco", SqlDbType.VarChar, 100);
            SqlParameter objParam7 = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);
            SqlParameter objParam8 = new SqlParameter("@strComplemento", SqlDbType.VarChar, 10);
            SqlParameter objParam9 = new SqlParameter("@strCEP", SqlDbType.VarChar, 10);
            SqlParameter objParam10 = new SqlParameter("@strBairro", SqlDbType.VarChar, 50);
            SqlParameter objParam11 = new SqlParameter("@strCidade", SqlDbType.VarChar, 100);
            SqlParameter objParam12 = new SqlParameter("@strEstado", SqlDbType.VarChar, 5);
            SqlParameter objParam13 = new SqlParameter("@strCelular", SqlDbType.VarChar, 20);
            SqlParameter objParam14 = new SqlParameter("@strFone", SqlDbType.VarChar, 20);
            SqlParameter objParam15 = new SqlParameter("@strFoneRecado", SqlDbType.VarChar, 20);
            SqlParameter objParam16 = new SqlParameter("@strEmail", SqlDbType.VarChar, 100);
            SqlParameter objParam17 = new SqlParameter("@strAtivado", SqlDbType.VarChar, 5);
            // AdvPref goes out under the name @strAdvogadoPrefeitura and holds at most 3
            // characters, so ABCD would arrive as ABC.
            SqlParameter objParam18 = new SqlParameter("@strAdvogadoPrefeitura", SqlDbType.VarChar, 3);

            //Atribuição de valor em parâmetros
            objParam1.Value = IDAdvogado;
            // A null string leaves its parameter without a value, so the procedure's default for
            // that parameter applies, or the call fails if it has none.
            objParam2.Value = Nome;
            objParam3.Value = RG;
            objParam4.Value = CPF;
            objParam5.Value = OAB;
            objParam6.Value = Endereco;
            objParam7.Value = Numero;
            objParam8.Value = Complem;
            objParam9.Value = CEP;
            objParam10.Value = Bairro;
            objParam11.Value = Cidade;
            objParam12.Value = Estado;
            objParam13.Value = Celular;
            objParam14.Value = Fone;
            objParam15.Value = FoneRecado;
            objParam16.Value = Email;
            objParam17.Value = Ativado;
            objParam18.Value = AdvPref;

            //Adicionando parâmetros
            objCMD.Parameters.Add(objParam1);
            // Stored-procedure parameters are bound by name, so each name here must match the
            // procedure's, while the order they are added in does not matter.
            objCMD.Parameters.Add(objParam2);
            objCMD.Parameters.Add(objParam3);
            objCMD.Parameters.Add(objParam4);
            objCMD.Parameters.Add(objParam5);
            objCMD.Parameters.Add(objParam6);
            objCMD.Parameters.Add(objParam7);
            objCMD.Parameters.Add(objParam8);
            objCMD.Parameters.Add(objParam9);
            objCMD.Parameters.Add(objParam10);
            objCMD.Parameters.Add(objParam11);
            objCMD.Parameters.Add(objParam12);
            objCMD.Parameters.Add(objParam13);
            objCMD.Parameters.Add(objParam14);
            objCMD.Parameters.Add(objParam15);
            objCMD.Parameters.Add(objParam16);
            objCMD.Parameters.Add(objParam17);
            objCMD.Parameters.Add(objParam18);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
                return true;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        public int IncluirAdvogado(int IDPrefeitura, string Nome, string RG, string CPF, string OAB, string Endereco, string Numero, string Complem, string CEP, string Bairro, string Cidade, string Estado, string Celular, string Fone, string FoneRecado, string Email, string Ativado, string AdvPref)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_IncluirAdvogado", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter objParam3 = new SqlParameter("@strRG", SqlDbType.VarChar, 20);
            SqlParameter objParam4 = new SqlParameter("@strCPF", SqlDbType.VarChar, 20);
            SqlParameter objParam5 = new SqlParameter("@strOAB", SqlDbType.VarChar, 20);
            SqlParameter objParam6 = new SqlParameter("@strEndereco", SqlDbType.VarChar, 100);
            SqlParameter objParam7 = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);
            SqlParameter objParam8 = new SqlParameter("@strComplemento", SqlDbType.VarChar, 10);
            SqlParameter objParam9 = new SqlParameter("@strCEP", SqlDbType.VarChar, 10);
            SqlParameter objParam10 = new SqlParameter("@strBairro", SqlDbType.VarChar, 50);
            SqlParameter objParam11 = new SqlParameter("@strCidade", SqlDbType.VarChar, 100);
            SqlParameter objParam12 = new SqlParameter("@strEstado", SqlDbType.VarChar, 5);
            SqlParameter objParam13 = new SqlParameter("@strCelular", SqlDbType.VarChar, 20);
            SqlParameter objParam14 = new SqlParameter("@strFone", SqlDbType.VarChar, 20);
            SqlParameter objParam15 = new SqlParameter("@strFoneRecado", SqlDbType.VarChar, 20);
            SqlParameter objParam16 = new SqlParameter("@strEmail", SqlDbType.VarChar, 100);
            SqlParameter objParam17 = new SqlParameter("@strAtivado", SqlDbType.VarChar, 5);
            SqlParameter objParam18 = new SqlParameter("@strAdvogadoPrefeitura", SqlDbType.VarChar, 3);
            SqlParameter objParam19 = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            //Atribuição de valor em parâmetros
            objParam1.Value = IDPrefeitura;
            objParam2.Value = Nome;
            objParam3.Value = RG;
            objParam4.Value = CPF;
            objParam5.Value = OAB;
            objParam6.Value = Endereco;
            objParam7.Value = Numero;
            objParam8.Value = Complem;
            objParam9.Value = CEP;
            objParam10.Value = Bairro;
            objParam11.Value = Cidade;
            objParam12.Value = Estado;
            objParam13.Value = Celular;
            objParam14.Value = Fone;
            objParam15.Value = FoneRecado;
            objParam16.Value = Email;
            objParam17.Value = Ativado;
            objParam18.Value = AdvPref;
            // Only this last parameter is output; the other eighteen are inputs, with the same
            // size limits as in AlterarAdvogado.
            objParam19.Direction = ParameterDirection.Output;

            //Adicionando parâmetros
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);
            objCMD.Parameters.Add(objParam3);
            objCMD.Parameters.Add(objParam4);
            objCMD.Parameters.Add(objParam5);
            objCMD.Parameters.Add(objParam6);
            objCMD.Parameters.Add(objParam7);
            objCMD.Parameters.Add(objParam8);
            objCMD.Parameters.Add(objParam9);
            objCMD.Parameters.Add(objParam10);
            objCMD.Parameters.Add(objParam11);
            objCMD.Parameters.Add(objParam12);
            objCMD.Parameters.Add(objParam13);
            objCMD.Parameters.Add(objParam14);
            objCMD.Parameters.Add(objParam15);
            objCMD.Parameters.Add(objParam16);
            objCMD.Parameters.Add(objParam17);
            objCMD.Parameters.Add(objParam18);
            objCMD.Parameters.Add(objParam19);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
                // As in PegaIDAdvogado, a NULL output turns into an empty string here and makes
                // Convert.ToInt32 throw, and the catch below rethrows that as a plain Exception.
                return Convert.ToInt32(objParam19.Value.ToString());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Returns the first column of the first row the procedure selects, for the given
        /// prefeitura ID.
        /// </summary>
        public int PegaTotalAdvogadosCadastrados(int IDPrefeitura)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_PegaTotalAdvogadosCadastrados", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;
            SqlParameter objParam1 = new SqlParameter("@intIDPrefeitura", SqlDbType.VarChar, 100);
            objParam1.Value = IDPrefeitura;

            objCMD.Parameters.Add(objParam1);

            try
            {
                objConn.Open();
                // Convert.ToInt32 turns a null result (no rows) into 0 but throws
                // InvalidCastException on DBNull, so a NULL count surfaces as an exception, while
                // an empty result gives 0.
                return Convert.ToInt32(objCMD.ExecuteScalar());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
    }
}
