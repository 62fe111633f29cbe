/*
 * Reads and writes document records through stored procedures. Each method builds a new connection
 * from the Conexao connection string, runs one procedure, and closes and disposes in a finally
 * block, so no connection is shared between calls. Write methods return server-generated values
 * through output parameters. Read methods fill one table of a typed DataSet with a SqlDataAdapter.
 * Failures during execution reach the caller as a plain Exception that carries only the original
 * message, so the SqlException type and its stack are not kept.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    public class Documento
    {
        public Documento()
        {

        }

        public Int32 ProximoNumDocumento(Int32 IDTipo)
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_PegaProximoNumero", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDTipo = new SqlParameter("@IDTipo", SqlDbType.Int);
            SqlParameter pNumDocumento = new SqlParameter("@NumDocumento", SqlDbType.Int);

            pIDTipo.Value = IDTipo;
            // An output parameter holds a value only after the command has executed.
            pNumDocumento.Direction = ParameterDirection.Output;

            comando.Parameters.Add(pIDTipo);
            comando.Parameters.Add(pNumDocumento);

            try
            {
                conexao.Open();
                comando.ExecuteNonQuery();
                // If the procedure leaves the output as NULL, the value is DBNull and the
                // conversion throws, which the catch below turns into a generic Exception.
                return Convert.ToInt32(pNumDocumento.Value);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // The finally block runs on both return and throw. Closing a connection that never
                // opened does not throw, so this is harmless when Open itself failed.
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
            }
        }

        /// <summary>
        /// Returns every row of ju_ListarTiposDocumentos in TbTipoDocumento. An empty result gives
        /// an empty table, not null.
        /// </summary>
        public DsTipoDocumento ListaTiposDocumentos()
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_ListarTiposDocumentos", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            DsTipoDocumento ds = new DsTipoDocumento();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = comando;

            try
            {
                // Opened explicitly, so Fill leaves the connection open afterward, and it is
                // closed in finally. The filled DataSet is not disposed here, so the caller owns
                // it.
                conexao.Open();
                da.Fill(ds.TbTipoDocumento);
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
                da.Dispose();

            }
        }

        /// <summary>
        /// Overwrites the fields of the document with the given ID and returns nothing, so a
        /// nonexistent ID gives no error from this method.
        /// </summary>
        public void AlterarDocumento(Int32 IDDocumento, string Data, string Assunto, string Destinatario,
            string Andamento, string Referencia, string Recebido, string Orgao)
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_AlterarDocumento", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDDocumento = new SqlParameter("@IDDocumento", SqlDbType.Int);
            SqlParameter pData = new SqlParameter("@Data", SqlDbType.DateTime);            
            // Size 250 is the explicit length of each text parameter, and longer input strings are
            // truncated to that length when sent. A null C# string is not sent as SQL NULL,
            // because the procedure then treats the parameter as not supplied.
            SqlParameter pAssunto = new SqlParameter("@Assunto", SqlDbType.VarChar, 250);
            SqlParameter pDestinatario = new SqlParameter("@Destinatario", SqlDbType.VarChar, 250);
            SqlParameter pAndamento = new SqlParameter("@Andamento", SqlDbType.VarChar, 250);
            SqlParameter pReferencia = new SqlParameter("@Referencia", SqlDbType.VarChar, 250);
            SqlParameter pRecebido = new SqlParameter("@Recebido", SqlDbType.VarChar, 250);
            SqlParameter pOrgao = new SqlParameter("@Orgao", SqlDbType.VarChar, 250);

            pIDDocumento.Value = IDDocumento;
            // The date is parsed with the current culture, so the same day/month text can mean
            // different dates on different servers. This runs before the try block, so a
            // FormatException reaches the caller unwrapped and no connection has opened. A null
            // string gives DateTime.MinValue, which is outside the SQL datetime range and fails at
            // execution.
            pData.Value = Convert.ToDateTime(Data);
            pAssunto.Value = Assunto;
            pDestinatario.Value = Destinatario;
            pAndamento.Value = Andamento;
            pReferencia.Value = Referencia;
            pRecebido.Value = Recebido;
            pOrgao.Value = Orgao;

            comando.Parameters.Add(pIDDocumento);
            comando.Parameters.Add(pData);
            comando.Parameters.Add(pAssunto);
            comando.Parameters.Add(pDestinatario);
            comando.Parameters.Add(pAndamento);
            comando.Parameters.Add(pReferencia);
            comando.Parameters.Add(pRecebido);
            comando.Parameters.Add(pOrgao);

            try
            {
                conexao.Open();
                comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
            }            
        }

        public Int32 AdicionaDocumento(Int32 IDTipo, string Data, string Assunto, Int32 Emitente, string Destinatario,
            string Andamento, string Referencia, string Recebido, string Orgao)
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_AdicionarDocumento", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDDocumento = new SqlParameter("@IDDocumento", SqlDbType.Int);
            SqlParameter pIDTipo = new SqlParameter("@IDTipo", SqlDbType.Int);
            SqlParameter pData = new SqlParameter("@Data", SqlDbType.DateTime);
            SqlParameter pAssunto = new SqlParameter("@Assunto", SqlDbType.VarChar, 250);
            SqlParameter pEmitente = new SqlParameter("@Emitente", SqlDbType.Int);
            SqlParameter pDestinatario = new SqlParameter("@Destinatario", SqlDbType.VarChar, 250);
            SqlParameter pAndamento = new SqlParameter("@Andamento", SqlDbType.VarChar, 250);
            SqlParameter pReferencia = new SqlParameter("@Referencia", SqlDbType.VarChar, 250);
            SqlParameter pRecebido = new SqlParameter("@Recebido", SqlDbType.VarChar, 250);
            SqlParameter pOrgao = new SqlParameter("@Orgao", SqlDbType.VarChar, 250);

            pIDDocumento.Direction = ParameterDirection.Output;
            pIDTipo.Value = IDTipo;
            pData.Value = Convert.ToDateTime(Data);
            pAssunto.Value = Assunto;
            pEmitente.Value = Emitente;
            pDestinatario.Value = Destinatario;
            pAndamento.Value = Andamento;
            pReferencia.Value = Referencia;
            pRecebido.Value = Recebido;
            pOrgao.Value = Orgao;

            // SqlClient matches stored-procedure parameters by name, so the order of these Add
            // calls does not matter.
            comando.Parameters.Add(pIDDocumento);
            comando.Parameters.Add(pIDTipo);
            comando.Parameters.Add(pData);
            comando.Parameters.Add(pAssunto);
            comando.Parameters.Add(pEmitente);
            comando.Parameters.Add(pDestinatario);
            comando.Parameters.Add(pAndamento);
            comando.Parameters.Add(pReferencia);
            comando.Parameters.Add(pRecebido);
            comando.Parameters.Add(pOrgao);
            try
            {
                conexao.Open();
                comando.ExecuteNonQuery();
                return Convert.ToInt32(pIDDocumento.Value);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
            }
        }

        /// <summary>
        /// Fills TbDocumento with the rows for one document ID. An unknown ID gives an empty table.
        /// </summary>
        public DsDocumento ListaDocumentoPorID(Int32 IDDocumento)
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_ListarDocumentosPorID", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDDocumento = new SqlParameter("@IDDocumento", SqlDbType.Int);

            pIDDocumento.Value = IDDocumento;
            comando.Parameters.Add(pIDDocumento);

            DsDocumento ds = new DsDocumento();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = comando;

            try
            {
                conexao.Open();
                da.Fill(ds.TbDocumento);
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
                da.Dispose();
                
            }
        }
        
        /// <summary>
        /// Returns the rows for one type in the same TbTipoDocumento table that
        /// ListaTiposDocumentos uses. Result columns are mapped by name, and under the default
        /// schema action any column that the typed table lacks is added at fill time.
        /// </summary>
        public DsTipoDocumento ListaDocumentosPorTipo(Int32 IDTipo)
        {
            Conexao con = new Conexao();
            SqlConnection conexao = new SqlConnection(con.StringConexao());
            SqlCommand comando = new SqlCommand("ju_ListarDocumentosPorTipo", conexao);
            comando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDTipo = new SqlParameter("@IDTipo", SqlDbType.Int);
            pIDTipo.Value = IDTipo;
            comando.Parameters.Add(pIDTipo);

            DsTipoDocumento ds = new DsTipoDocumento();
            SqlDataAdapter da = new SqlDataAdapter();
            da.SelectCommand = comando;

            try
            {                
                conexao.Open();
                da.Fill(ds.TbTipoDocumento);
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                conexao.Close();
                comando.Dispose();
                conexao.Dispose();
                da.Dispose();

            }
        }
    }
}
