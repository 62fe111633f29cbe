/*
 * Looks up prefeitura data through stored procedures, following the same pattern as the search
 * class. Each method builds its own connection from Conexao, sends one input parameter and reads
 * the answer from an output parameter. The connection and command are closed and disposed in a
 * finally block. Errors come back as a plain Exception with only the message.
 */
using System;

using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    public class Prefeitura
    {
        public Prefeitura()
        { 
        }

        public int PegaIDPrefeituraPorUsuario(int IDUsuario)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_PegarIDPrefeituraPorUsuario", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter paramretorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramIDUsuario.Value = IDUsuario;            
            paramretorno.Direction = ParameterDirection.Output;

            SqlCom.Parameters.Add(paramIDUsuario);
            SqlCom.Parameters.Add(paramretorno);

            try
            {
                SqlCon.Open();
                SqlCom.ExecuteNonQuery();

                // A DBNull output turns into empty text, which Convert.ToInt32 rejects; that
                // FormatException is then rewrapped by the catch.
                return Convert.ToInt32(paramretorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Looks up a prefeitura ID by name. Names longer than 100 characters are cut to that size
        /// before they are sent.
        /// </summary>
        public int PegaIDPrefeitura(string NomePrefeitura)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_PegarIDPrefeitura", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar,100);
            SqlParameter paramretorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramNome.Value = NomePrefeitura;            
            paramretorno.Direction = ParameterDirection.Output;

            SqlCom.Parameters.Add(paramNome);
            SqlCom.Parameters.Add(paramretorno);

            try
            {
                SqlCon.Open();
                SqlCom.ExecuteNonQuery();

                return Convert.ToInt32(paramretorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Returns the text output of ju_PegaLogotipoPrefeitura for one prefeitura ID.
        /// </summary>
        public string PegaCaminhoBannerPrefeitura(int IDPrefeitura)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_PegaLogotipoPrefeitura", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // The output size of 50 limits how many characters come back. A longer value from the
            // procedure arrives truncated.
            SqlParameter paramretorno = new SqlParameter("@strRetorno", SqlDbType.VarChar, 50);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramretorno.Direction = ParameterDirection.Output;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramretorno);

            try
            {
                SqlCon.Open();
                SqlCom.ExecuteNonQuery();

                // When the output is DBNull, ToString yields an empty string, so callers get an
                // empty string rather than null.
                return paramretorno.Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }

        }
    }
}
