/*
 * Runs three stored procedures on attachment records of a process, each keyed by a type ID and a
 * process ID: one fills a typed table with rows, and the other two send a command and return
 * nothing. Every method builds its own connection from the string Conexao supplies and opens it
 * only inside the try. The finally block closes and disposes it, so calls share no state and can
 * be made in any order. Any failure reaches the caller as a plain Exception holding only the
 * original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    public class ArquivoAnexo
    {
        public ArquivoAnexo()
        {
        }

        /// <summary>
        /// Fills the TbArquivoAnexo table of a new typed dataset from ju_ListarAnexosDoProcesso;
        /// the dataset is disconnected, so it stays usable after the finally block closes the
        /// connection that filled it.
        /// </summary>
        public DsArquivoAnexo ListarArquivosAnexados(int IDTipo, int IDProcesso)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_ListarAnexosDoProcesso", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);
            SqlParameter parmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            parmIDTipo.Value = IDTipo;
            parmIDProcesso.Value = IDProcesso;            

            cmdSearch.Parameters.Add(parmIDTipo);
            cmdSearch.Parameters.Add(parmIDProcesso);

            DsArquivoAnexo ds = new DsArquivoAnexo();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;
                da.Fill(ds.TbArquivoAnexo);

                return ds;
            }
            catch (Exception erro)
            {
                // Only the message is kept; the original exception type and stack trace are not
                // passed on, so callers cannot catch SqlException from this method.
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        /// <summary>
        /// Sends only the type and process IDs, with no file name, so those two values alone tell
        /// ju_RemoverAnexoNoProcesso what to act on.
        /// </summary>
        public void RemoverArquivoAnexo(int IDTipo, int IDProcesso)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_RemoverAnexoNoProcesso", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);
            SqlParameter parmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            parmIDTipo.Value = IDTipo;
            parmIDProcesso.Value = IDProcesso;

            cmdSearch.Parameters.Add(parmIDTipo);
            cmdSearch.Parameters.Add(parmIDProcesso);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        public void IncluirArquivoAnexo(int IDTipo, int IDProcesso, string NomeArquivo, string Referencia)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_IncluirAnexoNoProcesso", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);
            SqlParameter parmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            // Both text parameters are VarChar of size 100; SqlClient sends at most that many
            // characters, so a 130-character name reaches the procedure as its first 100.
            SqlParameter parmStrNomeArquivo = new SqlParameter("@strNomeArquivo", SqlDbType.VarChar, 100);
            SqlParameter parmStrNomeReferencia = new SqlParameter("@strNomeReferencia", SqlDbType.VarChar, 100);

            parmIDTipo.Value = IDTipo;
            parmIDProcesso.Value = IDProcesso;
            parmStrNomeArquivo.Value = NomeArquivo;
            parmStrNomeReferencia.Value = Referencia;

            cmdSearch.Parameters.Add(parmIDTipo);
            cmdSearch.Parameters.Add(parmIDProcesso);
            cmdSearch.Parameters.Add(parmStrNomeArquivo);
            cmdSearch.Parameters.Add(parmStrNomeReferencia);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }
    }
}
