/*
 * Runs message operations against SQL Server, each as one stored procedure call on its own
 * connection: reading a message's text, inserting a message, listing and fetching message rows,
 * changing or deleting by ID, and reading counts. Every method takes a connection string from
 * Conexao, adds typed parameters, opens, executes, then closes and disposes in a finally block. No
 * state is shared between calls, so they can be made in any order. Results come back either as a
 * new DsMensagemJU with its TbMensagemJU table filled, or as an output parameter. Any failure
 * reaches the caller as a plain Exception carrying only the original message.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Has no fields, so instances are interchangeable and every method opens and releases its own
    /// connection.
    /// </summary>
    public class Mensagem
    {

        public Mensagem()
        {

        }

        public String TextoMensagem(int IDMensagem)
        {
            Conexao the_Conexao = new Conexao();

            // The connection is built here but opened only inside try, so a malformed connection
            // string throws from this constructor unwrapped, outside the catch below.
            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_PegaTextoMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDMensagem = new SqlParameter("@intIDMensagem", SqlDbType.Int);
            SqlParameter parMensagem = new SqlParameter("@strMensagem", SqlDbType.VarChar, 2000);

            parIDMensagem.Value = IDMensagem;
            // Marking the parameter Output is what makes its Value readable after ExecuteNonQuery;
            // without it nothing flows back from the procedure.
            parMensagem.Direction = ParameterDirection.Output;

            the_SqlCommand.Parameters.Add(parIDMensagem);
            the_SqlCommand.Parameters.Add(parMensagem);

            try
            {
                the_SqlConnection.Open();
                // ExecuteNonQuery fits because the result arrives only through the output
                // parameter; any rows the procedure selects are ignored.
                the_SqlCommand.ExecuteNonQuery();
                // The return value is computed here, before the finally block closes the
                // connection, so the text is already in hand when cleanup runs.
                return parMensagem.Value.ToString();
            }
            catch (Exception ex)
            {
                // Rethrowing as a new Exception keeps only the message text, so callers can't
                // catch SqlException by type or read the inner error.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so the connection is released even when
                // Open or the procedure throws.
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Sends the five values to ju_IncluirMensagem and returns nothing; success is only the
        /// absence of an exception, and no new ID or row count is read back.
        /// </summary>
        public void EnviarMensagem(int IDPrefeitura,int IDUsuario,string NomeDestino,string Assunto,string Mensagem)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_IncluirMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            // With an explicit Size, SqlClient sends at most that many characters, so a name or
            // subject longer than 100, or a body longer than 2000, is cut off rather than
            // rejected.
            SqlParameter parNomeDestino = new SqlParameter("@strNomeDestino", SqlDbType.VarChar, 100);
            SqlParameter parAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar, 100);
            SqlParameter parMensagem = new SqlParameter("@strMensagem", SqlDbType.VarChar, 2000);

            parIDPrefeitura.Value = IDPrefeitura;
            parIDUsuario.Value = IDUsuario;
            parNomeDestino.Value = NomeDestino;
            parAssunto.Value = Assunto;
            parMensagem.Value = Mensagem;

            the_SqlCommand.Parameters.Add(parIDPrefeitura);
            the_SqlCommand.Parameters.Add(parIDUsuario);
            the_SqlCommand.Parameters.Add(parNomeDestino);
            the_SqlCommand.Parameters.Add(parAssunto);
            the_SqlCommand.Parameters.Add(parMensagem);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }

        }
        
        /// <summary>
        /// Builds a SELECT statement as text from IDFiltro and Filtro and passes it, with
        /// IDPrefeitura, to ju_ListarMensagemPorFiltro, then fills TbMensagemJU with the returned
        /// rows. IDFiltro 1 matches subject text, 2 matches a date written as dd/mm/yyyy, and 3
        /// matches sender name. Any other value leaves the statement empty.
        /// </summary>
        public DsMensagemJU ListarMensagemPorFiltro(int IDPrefeitura,string Filtro,int IDFiltro)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_ListarMensagemPorFiltro", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parFiltro = new SqlParameter("@strFiltro", SqlDbType.VarChar, 2000);

            // Null becomes empty, and each single quote is doubled so the text stays inside the
            // quoted literal it is placed in: d'agua becomes d''agua. An empty filter gives LIKE
            // '%%', which matches every non-null value.
            string FiltroSeguro = (Filtro ?? "").Replace("'", "''");

            string strSQL = "";
            // The three checks are separate ifs, but their values exclude each other, so at most
            // one runs. Example: IDPrefeitura 7 and Filtro taxa give WHERE IDPrefeitura = 7 AND
            // Ativa = 'SIM' AND Assunto LIKE '%taxa%' ORDER BY IDMensagem DESC, newest IDs first.
            if (IDFiltro == 1)
                {                
                strSQL = "SELECT * FROM TbMensagemJU WHERE IDPrefeitura = "+IDPrefeitura.ToString();
                strSQL = strSQL + " AND Ativa = 'SIM' AND Assunto LIKE '%"+ FiltroSeguro+ "%' ORDER BY IDMensagem DESC";
                }

            // Style 103 renders Data as dd/mm/yyyy. CHAR without a length pads to 30 characters,
            // and SQL Server's = ignores trailing spaces, so the filter must be exactly that form
            // with no time part.
            if (IDFiltro == 2)
                {
                strSQL = "SELECT * FROM TbMensagemJU WHERE IDPrefeitura = " + IDPrefeitura.ToString();
                strSQL = strSQL + " AND Ativa = 'SIM' AND CONVERT(CHAR,Data,103 ) = '" + FiltroSeguro + "' ORDER BY IDMensagem DESC";
                }

            // Unlike cases 1 and 2, this joins the user table to add the sender's Nome as
            // Remetente and lists its columns explicitly. Its Ativa = 'SIM' test applies to users
            // in the subquery, not to messages.
            if (IDFiltro == 3)
                {
                strSQL = "SELECT IDMensagem,TbMensagemJU.IDUsuario,Data,Assunto,Mensagem,Status,NomeDestino,Nome 'Remetente'";
                strSQL += " FROM TbMensagemJU INNER JOIN TbUsuarioJU ON TbUsuarioJU.IDUsuario = TbMensagemJU.IDUsuario ";
                strSQL = strSQL + " WHERE TbMensagemJU.IDPrefeitura = " + IDPrefeitura.ToString() + " AND TbMensagemJU.IDUsuario IN (SELECT IDUsuario FROM TbUsuarioJU WHERE  Ativa = 'SIM' AND Nome LIKE '%" + FiltroSeguro + "%') ORDER BY IDMensagem DESC";
                }


            parIDPrefeitura.Value = IDPrefeitura;
            // The whole statement travels as the @strFiltro value, declared VarChar 2000, so
            // statement text beyond 2000 characters is cut off before the procedure receives it.
            parFiltro.Value = strSQL;

            the_SqlCommand.Parameters.Add(parIDPrefeitura);
            the_SqlCommand.Parameters.Add(parFiltro);

            // A new typed DataSet per call: the caller owns the result and nothing is kept between
            // calls.
            DsMensagemJU the_DsMensagem = new DsMensagemJU();
            SqlDataAdapter the_SqlDataAdapter = new SqlDataAdapter();

            try
            {
                the_SqlConnection.Open();
                the_SqlDataAdapter.SelectCommand = the_SqlCommand;
                // With EnforceConstraints off, neither Fill nor EndLoadData checks the typed
                // table's keys or non-null rules, so rows that break them still load.
                // BeginLoadData and EndLoadData suspend notifications and index upkeep while rows
                // are added.
                the_DsMensagem.EnforceConstraints = false;
                the_DsMensagem.Tables["TbMensagemJU"].BeginLoadData();
                // The connection is already open, so Fill leaves it open as it found it; the
                // finally block is what closes it.
                the_SqlDataAdapter.Fill(the_DsMensagem.TbMensagemJU);
                the_DsMensagem.Tables["TbMensagemJU"].EndLoadData();

                return the_DsMensagem;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Fills a fresh DsMensagemJU's TbMensagemJU with the rows ju_PegaDadosMensagem returns for
        /// one ID. When no row matches, the caller gets an empty table, not null.
        /// </summary>
        public DsMensagemJU PegaDadosMensagem(int IDMensagem)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_PegaDadosMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDMensagem = new SqlParameter("@intIDMensagem", SqlDbType.Int);

            parIDMensagem.Value = IDMensagem;

            the_SqlCommand.Parameters.Add(parIDMensagem);

            DsMensagemJU the_DsMensagem = new DsMensagemJU();
            SqlDataAdapter the_SqlDataAdapter = new SqlDataAdapter();

            try
            {
                the_SqlConnection.Open();
                the_SqlDataAdapter.SelectCommand = the_SqlCommand;
                the_DsMensagem.EnforceConstraints = false;
                the_DsMensagem.Tables["TbMensagemJU"].BeginLoadData();
                the_SqlDataAdapter.Fill(the_DsMensagem.TbMensagemJU);
                the_DsMensagem.Tables["TbMensagemJU"].EndLoadData();

                return the_DsMensagem;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Same fill pattern as PegaDadosMensagem, keyed by user; IDTipo is passed through
        /// unchecked, so any integer reaches the procedure.
        /// </summary>
        public DsMensagemJU ListarMensagem(int IDUsuario,int IDTipo)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_ListarMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter parIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);

            parIDUsuario.Value = IDUsuario;
            parIDTipo.Value = IDTipo;

            the_SqlCommand.Parameters.Add(parIDUsuario);
            the_SqlCommand.Parameters.Add(parIDTipo);

            DsMensagemJU the_DsMensagem = new DsMensagemJU();
            SqlDataAdapter the_SqlDataAdapter = new SqlDataAdapter();

            try 
	        {	        
		        the_SqlConnection.Open();
                the_SqlDataAdapter.SelectCommand = the_SqlCommand;
                the_DsMensagem.EnforceConstraints = false;
                the_DsMensagem.Tables["TbMensagemJU"].BeginLoadData();
                the_SqlDataAdapter.Fill(the_DsMensagem.TbMensagemJU);
                the_DsMensagem.Tables["TbMensagemJU"].EndLoadData();

                return the_DsMensagem;
	        }
	        catch (Exception ex)
	        {
                throw new Exception(ex.Message);
	        }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
            
        }

        /// <summary>
        /// Runs ju_AlteraStatusMensagem for one ID with no output. No status value is passed from
        /// here; only the ID is sent.
        /// </summary>
        public void AlterarStatusMensagem(int IDMensagem)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_AlteraStatusMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDMensagem = new SqlParameter("@intIDMensagem", SqlDbType.Int);

            parIDMensagem.Value = IDMensagem;

            the_SqlCommand.Parameters.Add(parIDMensagem);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Same shape as AlterarStatusMensagem but calls ju_ExcluirMensagem. An ID that matches
        /// nothing raises no error here, since the affected-row count from ExecuteNonQuery is
        /// discarded.
        /// </summary>
        public void ExcluirMensagem(int IDMensagem)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_ExcluirMensagem", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDMensagem = new SqlParameter("@intIDMensagem", SqlDbType.Int);

            parIDMensagem.Value = IDMensagem;

            the_SqlCommand.Parameters.Add(parIDMensagem);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        public int ContarMensagemRecebida(int IDUsuario)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_ContaMensagemRecebida", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter parNumMensagem = new SqlParameter("@intNumMensagem", SqlDbType.Int);

            parIDUsuario.Value = IDUsuario;
            parNumMensagem.Direction = ParameterDirection.Output;

            the_SqlCommand.Parameters.Add(parIDUsuario);
            the_SqlCommand.Parameters.Add(parNumMensagem);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
                // The value goes through ToString and then Convert.ToInt32. A NULL output becomes
                // an empty string, which fails to parse and surfaces as the wrapped Exception
                // rather than as zero.
                return Convert.ToInt32(parNumMensagem.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        public int PegaTotalMensagemEnviada(int IDUsuario)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_PegaTotalMensagensEnviadas", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter parRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            parIDUsuario.Value = IDUsuario;
            parRetorno.Direction = ParameterDirection.Output;

            the_SqlCommand.Parameters.Add(parIDUsuario);
            the_SqlCommand.Parameters.Add(parRetorno);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
                // A NULL in @intRetorno fails the same string-to-int conversion and reaches the
                // caller as an Exception, not as zero.
                return Convert.ToInt32(parRetorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

        /// <summary>
        /// Mirrors PegaTotalMensagemEnviada but calls ju_PegaTotalMensagensRecebidas. It shares the
        /// same NULL-to-exception behaviour of the string round-trip.
        /// </summary>
        public int PegaTotalMensagemRecebida(int IDUsuario)
        {
            Conexao the_Conexao = new Conexao();

            SqlConnection the_SqlConnection = new SqlConnection(the_Conexao.StringConexao());
            SqlCommand the_SqlCommand = new SqlCommand("ju_PegaTotalMensagensRecebidas", the_SqlConnection);
            the_SqlCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter parRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            parIDUsuario.Value = IDUsuario;
            parRetorno.Direction = ParameterDirection.Output;

            the_SqlCommand.Parameters.Add(parIDUsuario);
            the_SqlCommand.Parameters.Add(parRetorno);

            try
            {
                the_SqlConnection.Open();
                the_SqlCommand.ExecuteNonQuery();
                return Convert.ToInt32(parRetorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                the_SqlConnection.Close();
                the_SqlConnection.Dispose();
                the_SqlCommand.Dispose();
            }
        }

    }
}
