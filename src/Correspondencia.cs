/*
 * Runs SQL Server stored procedures for correspondence records: creating and updating
 * correspondence, recording dispatches with deadlines, listing records by user, id or filter, and
 * looking up numbers, ids, species and counts. Every data method builds its own Conexao,
 * SqlConnection and SqlCommand, sets typed parameters, opens the connection inside try, runs the
 * command, and closes and disposes both in finally. Because of this the class keeps no state
 * between calls, and its methods can be called in any order on one instance or many. Single values
 * come back through output parameters, and lists come back as typed DataSets filled by a
 * SqlDataAdapter. Errors raised inside try reach the caller as a plain Exception carrying only the
 * original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace ZALVERIX
{
    public class Correspondencia
    {
        #region Construtor
        public Correspondencia()
        {
        }
        #endregion
        #region Métodos "Diversos"
        /// <summary>
        /// Função responsável pela pesquisa de número do processo judicial
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="NumeroProc"></param>
        /// <param name="AnoProc"></param>
        /// <returns></returns>
        public string PegaNumeroProcJudicial(int IDPrefeitura, string NumeroProc, int AnoProc)
        {
            // Sends the prefeitura id, the process number text (declared VarChar 20) and the year
            // to the procedure, then reads the answer from the 50-character @strRetorno output.
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            SqlCommand Comando = new SqlCommand("ju_PegaNumeroProcessoJudicialPeloAdmin", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;

            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamProc = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);
            SqlParameter ParamAno = new SqlParameter("@intAno", SqlDbType.Int);
            SqlParameter ParamRetorno = new SqlParameter("@strRetorno", SqlDbType.VarChar,50);

            ParamPref.Value = IDPrefeitura;
            ParamProc.Value = NumeroProc;
            ParamAno.Value = AnoProc;
            // Only @strRetorno is marked Output; the other three stay Input by default, so their
            // values travel to the server and are not read back.
            ParamRetorno.Direction = ParameterDirection.Output;

            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamProc);
            Comando.Parameters.Add(ParamAno);
            Comando.Parameters.Add(ParamRetorno);
            try
            {
                // The connection is opened inside try, so a failed Open is rewrapped by the catch
                // and still reaches the finally block.
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();

                // The output text "0" is mapped to an empty string. A null output also gives ""
                // because DBNull.ToString() returns "", so callers cannot tell these two cases
                // apart. Any other text is returned unchanged.
                if (ParamRetorno.Value.ToString() != "0")
                {
                    return(ParamRetorno.Value.ToString());
                }
                else
                {
                    return("");
                }
                
            }
            catch (Exception ex)
            {

                // The new Exception carries only ex.Message, so the original type (such as
                // SqlException), its error number and its stack trace do not reach the caller,
                // which can only catch Exception. Every catch block in this class does the same.
                throw (new Exception(ex.Message));

            }
            finally
            {
                // This runs whether the command succeeded or threw. Close on a connection that
                // never opened does nothing, so Dispose is reached even after a failed Open.
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Pesquisa o próximo numero de correspondencia através do tipo e prefeitura
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="IDTipo"></param>
        /// <returns></returns>
        public int ProximoNumCorrespondencia(int IDPrefeitura, int IDTipo)
        {
            // Asks the procedure for the next correspondence number for one prefeitura and one
            // type. Only the integer output @NumDocumento is read back, and nothing is written by
            // this method.
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            SqlCommand Comando = new SqlCommand("ju_PegaProximoNumeroCorrespondencia", ConexaoBanco);

            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamTipo = new SqlParameter("@IDTipo", SqlDbType.Int);
            SqlParameter ParamDocto = new SqlParameter("@NumDocumento", SqlDbType.Int);

            ParamPref.Value = IDPrefeitura;
            ParamTipo.Value = IDTipo;

            ParamDocto.Direction = ParameterDirection.Output;

            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamTipo);
            Comando.Parameters.Add(ParamDocto);

            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
                // Convert.ToInt32 gets the raw output object. If the procedure leaves
                // @NumDocumento null, DBNull cannot convert and throws InvalidCastException, which
                // the catch rewraps.
                return (Convert.ToInt32(ParamDocto.Value));

            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                Comando.Dispose();
                ConexaoBanco.Dispose();
            }
        }
        /// <summary>
        /// Lista o andamento da correspondencia
        /// </summary>
        /// <param name="IDCorrespondencia"></param>
        /// <returns></returns>
        public DsDetalhesCJU ListarDetalhesCorrespondencia(int IDCorrespondencia)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Loads the progress rows of one correspondence into the TbRemessaCJU table of a
            // DsDetalhesCJU. ListarRemessaCorrespondencia fills a table with the same name in a
            // different dataset type, so the two results are not interchangeable.
            SqlCommand Comando = new SqlCommand("ju_ListarAndamentoCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamSQL = new SqlParameter("@intIDCorresp", SqlDbType.Int);
            ParamSQL.Value = IDCorrespondencia;
            Comando.Parameters.Add(ParamSQL);

            // A new dataset is made on each call, so rows from earlier calls are never mixed into
            // the result.
            DsDetalhesCJU dsCorrespondencia = new DsDetalhesCJU();
            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                // Because the connection is already open when Fill runs, the adapter leaves it
                // open afterwards. The finally block is what closes it.
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                // With constraints off, rows that break the typed dataset's keys, null rules or
                // relations load without raising ConstraintException. BeginLoadData and
                // EndLoadData suspend change notifications and index upkeep while the rows are
                // added.
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbRemessaCJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbRemessaCJU);
                dsCorrespondencia.Tables["TbRemessaCJU"].EndLoadData();
                // When no row matches, the dataset still comes back with an empty table, so
                // callers must check the row count rather than test for null.
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Verifica se a correspondencia foi enviada
        /// </summary>
        /// <param name="IDProcesso"></param>
        /// <returns></returns>
        public bool VerificaSeCorrespondenciaJaFoiEnviada(int IDProcesso)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // The IDProcesso argument is sent as @intIDCorresp, the correspondence id the
            // procedure expects. The answer comes back as text in a VarChar 5 output.
            SqlCommand Comando = new SqlCommand("ju_VerificaSeCorrespondenciaFoiEnviada", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamCorp = new SqlParameter("@intIDCorresp", SqlDbType.Int);
            SqlParameter ParamRetorno = new SqlParameter("@strRetorno", SqlDbType.VarChar, 5);
            ParamCorp.Value = IDProcesso;
            ParamRetorno.Direction = ParameterDirection.Output;

            Comando.Parameters.Add(ParamCorp);
            Comando.Parameters.Add(ParamRetorno);
            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();

                // Only the exact text "SIM" gives true. Text such as "sim" or "NAO", an empty
                // value, or a null output (which ToString turns into "") all give false.
                if (ParamRetorno.Value.ToString() == "SIM")
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Pesquisa o ID da correspondencia pelo número
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="Numero"></param>
        /// <returns></returns>
        public int PegaIDCorrespondencia(int IDPrefeitura, int Numero)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Looks up a correspondence by prefeitura and number, and takes the id from the output
            // named @intIDProcesso.
            SqlCommand Comando = new SqlCommand("ju_PegaIDCorrespondencia", ConexaoBanco);

            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamNumero = new SqlParameter("@intNumero", SqlDbType.Int);
            SqlParameter ParamRetorno = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            ParamPref.Value = IDPrefeitura;
            ParamNumero.Value = Numero;

            ParamRetorno.Direction = ParameterDirection.Output;

            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamNumero);
            Comando.Parameters.Add(ParamRetorno);

            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
                // The output is turned into text before it is parsed. A null output therefore
                // becomes "", Convert.ToInt32("") throws FormatException, and the catch rewraps
                // it. A found id comes back as its int.
                return (Convert.ToInt32(ParamRetorno.Value.ToString()));

            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Confirma o recebimento da correspondencia
        /// </summary>
        /// <param name="IDCorrespondencia"></param>
        public void ReceberCorrespondencia(int IDCorrespondencia)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Takes one input and returns nothing. Success is shown only by the absence of an
            // exception, and no check is made here on whether the correspondence was already
            // received.
            SqlCommand Comando = new SqlCommand("ju_ReceberCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamSQL = new SqlParameter("@intIDCorrespondencia", SqlDbType.Int);

            ParamSQL.Value = IDCorrespondencia;

            Comando.Parameters.Add(ParamSQL);

            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        #endregion
        #region Métodos "Remessa"
        /// <summary>
        /// Lista uma remessa da correspondencia por ID
        /// </summary>
        /// <param name="IDCorrespondencia"></param>
        /// <returns></returns>
        public DsRemessaCorrespJU ListarRemessaCorrespondencia(int IDCorrespondencia)
        { 
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Runs the dispatch-list procedure, restricted to one correspondence id, and fills
            // DsRemessaCorrespJU.TbRemessaCJU using the same load steps as the other list methods.
            SqlCommand Comando = new SqlCommand("ju_ListarTodasRemessasCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamSQL = new SqlParameter("@intIDCorresp", SqlDbType.Int);
            ParamSQL.Value = IDCorrespondencia;
            Comando.Parameters.Add(ParamSQL);

            DsRemessaCorrespJU dsCorrespondencia = new DsRemessaCorrespJU();

            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                // Constraint checks are switched off before loading, as in the other list methods,
                // so rows that break the typed schema do not stop the fill.
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbRemessaCJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbRemessaCJU);
                dsCorrespondencia.Tables["TbRemessaCJU"].EndLoadData();
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        #endregion
        #region Métodos de Especie de Documento
        /// <summary>
        /// Inclui um tipo de documento
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="Docto"></param>
        public void IncluirTipoDeDocumento(int IDPrefeitura, string Docto)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Sends the species text as VarChar 50 for one prefeitura. This method does not check
            // for empty text or an existing species before sending, and it returns nothing.
            SqlCommand Comando = new SqlCommand("ju_InsereEspecie", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamDocto = new SqlParameter("@strEspecie", SqlDbType.VarChar, 50);
            ParamPref.Value = IDPrefeitura;
            // A string longer than the declared 50 characters is cut to that size when sent,
            // because the parameter has an explicit size.
            ParamDocto.Value = Docto;

            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamDocto);
            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));

            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Lista as especies
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <returns></returns>
        public DsEspecieDocJU ListarEspecie(int IDPrefeitura)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());

            // Lists the document species of one prefeitura into DsEspecieDocJU.TbEspecieDocJU.
            SqlCommand Comando = new SqlCommand("ju_ListaEspecie", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            ParamPref.Value = IDPrefeitura;
            Comando.Parameters.Add(ParamPref);

            DsEspecieDocJU dsEspecie = new DsEspecieDocJU();

            SqlDataAdapter DaEspecie = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaEspecie.SelectCommand = Comando;
                // The same constraint-off and load-data steps as the other list methods let the
                // typed table take whatever columns the procedure returns without throwing.
                dsEspecie.EnforceConstraints = false;
                dsEspecie.Tables["TbEspecieDocJU"].BeginLoadData();
                DaEspecie.Fill(dsEspecie.TbEspecieDocJU);
                dsEspecie.Tables["TbEspecieDocJU"].EndLoadData();
                return (dsEspecie);

            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        #endregion
        #region Métodos da Correspondencia
        /// <summary>
        /// Lista todas as correspondencias pelo usuario
        /// </summary>
        /// <param name="IDUsuario"></param>
        /// <returns></returns>
        public DsCorrespondenciaJU ListarCorrespondenciaPorUsuarioEnvio(int IDUsuario)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // This method and ListarCorrespondenciaPorUsuario send the same single user id and
            // fill the same typed table. They differ only in which procedure they run.
            SqlCommand Comando = new SqlCommand("ju_ListarCorrespondenciaPorUsuarioEnvio", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamSQL = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            ParamSQL.Value = IDUsuario;
            Comando.Parameters.Add(ParamSQL);

            DsCorrespondenciaJU dsCorrespondencia = new DsCorrespondenciaJU();

            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbCorrespondenciaJU);
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].EndLoadData();
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Lista todas as correspondencias pelo usuario
        /// </summary>
        /// <param name="IDUsuario"></param>
        /// <returns></returns>
        public DsCorrespondenciaJU ListarCorrespondenciaPorUsuario(int IDUsuario)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // The same shape as ListarCorrespondenciaPorUsuarioEnvio, but it runs the procedure
            // without the sending restriction in its name.
            SqlCommand Comando = new SqlCommand("ju_ListarCorrespondenciaPorUsuario", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamSQL = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            ParamSQL.Value = IDUsuario;
            Comando.Parameters.Add(ParamSQL);

            DsCorrespondenciaJU dsCorrespondencia = new DsCorrespondenciaJU();

            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbCorrespondenciaJU);
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].EndLoadData();
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Lista todas as correspondencias por filtros
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="IDFiltro"></param>
        /// <param name="Texto"></param>
        /// <param name="IDOrdem"></param>
        /// <returns></returns>
        public DsCorrespondenciaJU ListarCorrespondenciaPorFiltros(int IDPrefeitura, int IDFiltro, string Texto, int IDOrdem)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            SqlCommand Comando = new SqlCommand("ju_ListarCorrespondenciaPorFiltros", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            // Instead of passing each filter value as its own parameter, this method builds a
            // complete SELECT text and hands it to the procedure as @strFiltro. The declared size
            // is 2500, so a longer built text is cut to 2500 characters when sent.
            SqlParameter ParamSQL = new SqlParameter("@strFiltro", SqlDbType.VarChar,2500);

            // The selected columns come back under these names and are mapped onto
            // DsCorrespondenciaJU.TbCorrespondenciaJU by name. Nome is the sender's name, taken
            // from TbParteJU through the join on IDRemetente.
            string strSQL= "SELECT IDCorrespondencia,TbCorrespondenciaJU.IDPrefeitura,IDUsuario,IDRemetente,";
            strSQL+="Especie,TbCorrespondenciaJU.Numero,Data,DataRecebimento,Assunto,TemProcAdmin,NumProcAdmin,";
            strSQL+="TbCorrespondenciaJU.DataHora,NossoNumero,AnoProcAdmin,Autor,Destinatario,Nome ";

            strSQL+=" FROM TbCorrespondenciaJU INNER JOIN TbParteJU ON TbParteJU.IDParte=TbCorrespondenciaJU.IDRemetente ";
            // The prefeitura id is an int, so it is appended as plain digits. Every query is
            // limited to one prefeitura; for example, 3 gives "WHERE
            // TbCorrespondenciaJU.IDPrefeitura = 3".
            strSQL += " WHERE TbCorrespondenciaJU.IDPrefeitura = " + IDPrefeitura.ToString();

            // Null text becomes "". Each single quote is doubled so the text stays inside the
            // quoted literal it is pasted into; for example, "Caixa d'Água" becomes "Caixa
            // d''Água".
            string TextoFiltro = (Texto == null) ? "" : Texto.Replace("'", "''");
            // Values 1 to 7 each add exactly one AND clause, and any other value adds none,
            // leaving only the prefeitura condition. Cases 1 and 3 need an exact match. The other
            // cases use LIKE '%text%', so with empty text they match every non-null value in that
            // column.
            switch (IDFiltro)
            {
                //Pelo número
                case 1:
                    // The number is compared as a quoted text literal, matching the way Numero is
                    // sent as VarChar by the insert and update methods.
                    strSQL += " AND TbCorrespondenciaJU.Numero = '" + TextoFiltro+"'";
                    break;
                //Pelo assunto
                case 2:
                    strSQL += " AND Assunto LIKE '%" + TextoFiltro + "%'";
                    break;
                //Pela especie 
                case 3:
                    strSQL += " AND Especie = '" + TextoFiltro + "'";
                    break;
                //Pela Procedencia
                case 4:
                    // Origin is matched by sender name. The subquery collects the IDParte of every
                    // party whose Nome contains the text, and the correspondence's IDRemetente
                    // must be one of them.
                    strSQL += " AND IDRemetente IN (SELECT Remetente=IDParte FROM TbParteJU WHERE Nome LIKE '%"+TextoFiltro+"%')";
                    break;
                //Pelo responsavel pelo prazo
                case 5: //no caso aqui eh o Destinatario
                    strSQL += " AND Destinatario LIKE '%" + TextoFiltro + "%'";
                    break;
                //Pelo usuraio que recebeu a correpondencia
                case 6:
                    // Works like the origin filter, but against user names in TbUsuarioJU, keeping
                    // rows whose IDUsuario belongs to any user whose name contains the text.
                    strSQL += " AND IDUsuario IN (SELECT IDUsuario FROM TbUsuarioJU WHERE Nome LIKE '%" + TextoFiltro + "%')";
                    break;
                //Pelo andamento
                case 7:
                    strSQL += " AND Andamento LIKE '%" + TextoFiltro + "%'";
                    break;
            }

            //ORDEM
            switch (IDOrdem)
            {
                //Ordena pelo numero
                case 1:
                    // IDOrdem values 1 to 5 append one ORDER BY, and any other value appends none,
                    // leaving the row order to the server. Example: prefeitura 3, IDFiltro 2,
                    // Texto "Caixa d'Água" and IDOrdem 1 end the text with "= 3 AND Assunto LIKE
                    // '%Caixa d''Água%' ORDER BY TbCorrespondenciaJU.Numero".
                    strSQL += " ORDER BY TbCorrespondenciaJU.Numero";
                    break;
                //Pelo assunto
                case 2:
                    strSQL += " ORDER BY TbCorrespondenciaJU.Assunto";
                    break;
                //Pelo tipo
                case 3:
                    strSQL += " ORDER BY TbCorrespondenciaJU.Especie";
                    break;
                //Pelo Destinatario:
                case 4:
                    strSQL += " ORDER BY Destinatario";
                    break;
                //Pelo andamento
                case 5:
                    strSQL += " ORDER BY Andamento";
                    break;
            }

            // The parameter gets its value and is added only after both switches have finished, so
            // the procedure receives the complete text.
            ParamSQL.Value=strSQL;
            Comando.Parameters.Add(ParamSQL);

            // The result is filled with the same load steps as the other list methods.
            DsCorrespondenciaJU dsCorrespondencia = new DsCorrespondenciaJU();
           

            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbCorrespondenciaJU);
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].EndLoadData();
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Lista uma correspondencia pelo ID da Correspondencia
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="IDCorrespondencia"></param>
        /// <returns></returns>
        public DsCorrespondenciaJU ListarCorrespondencia(int IDPrefeitura, int IDCorrespondencia)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Sends both the prefeitura and the correspondence id. When no row matches, the typed
            // table comes back empty rather than the method throwing.
            SqlCommand Comando = new SqlCommand("ju_ListarCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamSQL = new SqlParameter("@intIDCorrespondencia", SqlDbType.Int);
            ParamPref.Value = IDPrefeitura;
            ParamSQL.Value = IDCorrespondencia;
            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamSQL);

            DsCorrespondenciaJU dsCorrespondencia = new DsCorrespondenciaJU();

            SqlDataAdapter DaCorrespondencia = new SqlDataAdapter();
            try
            {
                ConexaoBanco.Open();
                DaCorrespondencia.SelectCommand = Comando;
                dsCorrespondencia.EnforceConstraints = false;
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].BeginLoadData();
                DaCorrespondencia.Fill(dsCorrespondencia.TbCorrespondenciaJU);
                dsCorrespondencia.Tables["TbCorrespondenciaJU"].EndLoadData();
                return (dsCorrespondencia);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Inclui uma remeça de correspondencia
        /// </summary>
        /// <param name="IDCorresp"></param>
        /// <param name="IDUsuario"></param>
        /// <param name="IDDestino"></param>
        /// <param name="Provid"></param>
        /// <param name="PrazoDias"></param>
        /// <param name="PrazoData"></param>
        /// <param name="ExpAviso"></param>
        /// <returns></returns>
        public bool IncluirRemessaCorrespondencia(int IDCorresp, int IDUsuario, int IDDestino, string Provid, int PrazoDias, string PrazoData, string ExpAviso)
        {
            Conexao objCon = new Conexao();

            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Records one dispatch with seven inputs and no output parameter.
            SqlCommand Comando = new SqlCommand("ju_IncluirRemessaCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamCorresp = new SqlParameter("@intIDCorrespondencia", SqlDbType.Int);
            SqlParameter ParamUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter ParamDestino = new SqlParameter("@intIDDestino", SqlDbType.Int);
            SqlParameter ParamProv = new SqlParameter("@strProvidencia", SqlDbType.VarChar, 2000);
            SqlParameter ParamDias = new SqlParameter("@intPrazoDias", SqlDbType.Int);
            SqlParameter ParamData = new SqlParameter("@dtPrazoData", SqlDbType.DateTime);
            SqlParameter ParamExp = new SqlParameter("@strExpedirAviso", SqlDbType.VarChar, 5);

            ParamCorresp.Value = IDCorresp;
            ParamUsuario.Value = IDUsuario;
            ParamDestino.Value = IDDestino;
            ParamProv.Value = Provid;
            ParamDias.Value = PrazoDias;
            // This conversion runs before try and uses the current culture. Text that is not a
            // date throws FormatException straight to the caller, not rewrapped, before any
            // connection is opened. A null string converts to DateTime.MinValue instead of
            // throwing.
            ParamData.Value = Convert.ToDateTime(PrazoData);
            // ExpAviso goes as VarChar 5, and longer text is cut to five characters when sent.
            ParamExp.Value = ExpAviso;

            Comando.Parameters.Add(ParamCorresp);
            Comando.Parameters.Add(ParamUsuario);
            Comando.Parameters.Add(ParamDestino);
            Comando.Parameters.Add(ParamProv);
            Comando.Parameters.Add(ParamDias);
            Comando.Parameters.Add(ParamData);
            Comando.Parameters.Add(ParamExp);


            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
                // True is returned once ExecuteNonQuery completes. Every failure throws instead,
                // so callers never receive false from this method.
                return(true);
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Altera uma correspondencia
        /// </summary>
        /// <param name="IDCorresp"></param>
        /// <param name="IDRemetente"></param>
        /// <param name="Especie"></param>
        /// <param name="Numero"></param>
        /// <param name="Data"></param>
        /// <param name="DataRec"></param>
        /// <param name="Assunto"></param>
        /// <param name="TemProc"></param>
        /// <param name="NumProc"></param>
        /// <param name="NossoNum"></param>
        /// <param name="AnoProc"></param>
        /// <param name="Autor"></param>
        /// <param name="Destinatario"></param>
        /// <param name="DocInterno"></param>
        public void AlterarCorrespondencia(int IDCorresp, int IDRemetente, string Especie, string Numero, string Data, 
                                           string DataRec, string Assunto, string TemProc, string NumProc, string NossoNum, 
                                           int AnoProc, string Autor, string Destinatario, string DocInterno,string Andamento, 
                                            string NumProcJud)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Sends the same fields as IncluirCorrespondencia, minus the prefeitura, the user and
            // the output parameter, plus the correspondence id that selects the row to change.
            SqlCommand Comando = new SqlCommand("ju_AlterarCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
              SqlParameter ParamCorresp= new SqlParameter("@intIDCorresp", SqlDbType.Int);
                SqlParameter ParamRemetente= new SqlParameter("@intIDRemetente", SqlDbType.Int);
                SqlParameter ParamEspecie= new SqlParameter("@strEspecie", SqlDbType.VarChar,50);
                // Numero is a string and is sent as VarChar 50 even though the parameter is named
                // @intNumero. The name must stay as it is, because it has to match the procedure.
                SqlParameter ParamNumero= new SqlParameter("@intNumero", SqlDbType.VarChar,50);
                SqlParameter ParamData= new SqlParameter("@dtDataDocto", SqlDbType.DateTime);
                SqlParameter ParamDataRec= new SqlParameter("@dtDataRecebimento", SqlDbType.DateTime);
                SqlParameter ParamAssunto= new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
                SqlParameter ParamTemProc= new SqlParameter("@strTemProc", SqlDbType.VarChar,5);
                SqlParameter ParamNumProc= new SqlParameter("@strNumProc", SqlDbType.VarChar,50);
                SqlParameter ParamNossoNum= new SqlParameter("@strNossoNumero", SqlDbType.VarChar,20);
                SqlParameter ParamAnoProc= new SqlParameter("@intAnoProc", SqlDbType.Int);
                SqlParameter ParamAutor= new SqlParameter("@strAutor", SqlDbType.VarChar,250);
                SqlParameter ParamDestiantario= new SqlParameter("@strDestinatario", SqlDbType.VarChar,100);
                SqlParameter ParamDoIntero= new SqlParameter("@strDocInterno", SqlDbType.VarChar,3);
                SqlParameter ParamAndamento = new SqlParameter("@strAndamento", SqlDbType.VarChar,250);
                SqlParameter ParamProcJudicial = new SqlParameter("@strNumProcJudicial", SqlDbType.VarChar,50);

                ParamCorresp.Value=IDCorresp;
                ParamRemetente.Value=IDRemetente;
                ParamEspecie.Value=Especie;
                ParamNumero.Value=Numero;
                // Both dates are converted here, outside try. Badly formed text throws
                // FormatException unwrapped, and no command is sent.
                ParamData.Value=Convert.ToDateTime(Data);
                ParamDataRec.Value=Convert.ToDateTime(DataRec);
                ParamAssunto.Value=Assunto;
                ParamTemProc.Value=TemProc;
                ParamNumProc.Value=NumProc;
                ParamNossoNum.Value=NossoNum;
                ParamAnoProc.Value=AnoProc;
                ParamAutor.Value=Autor;
                ParamDestiantario.Value=Destinatario;
                ParamDoIntero.Value=DocInterno;
                ParamAndamento.Value = Andamento;
                ParamProcJudicial.Value = NumProcJud;

                // SqlClient binds stored procedure parameters by name, so the order of these Add
                // calls does not matter. What matters is that each name matches a parameter of the
                // procedure.
                Comando.Parameters.Add(ParamCorresp);
                Comando.Parameters.Add(ParamRemetente);
                Comando.Parameters.Add(ParamEspecie);
                Comando.Parameters.Add(ParamNumero);
                Comando.Parameters.Add(ParamData);
                Comando.Parameters.Add(ParamDataRec);
                Comando.Parameters.Add(ParamAssunto);
                Comando.Parameters.Add(ParamTemProc);
                Comando.Parameters.Add(ParamNumProc);
                Comando.Parameters.Add(ParamNossoNum);
                Comando.Parameters.Add(ParamAnoProc);
                Comando.Parameters.Add(ParamAutor);
                Comando.Parameters.Add(ParamDestiantario);
                Comando.Parameters.Add(ParamDoIntero);
                Comando.Parameters.Add(ParamAndamento);
                Comando.Parameters.Add(ParamProcJudicial);
            try
            {
                ConexaoBanco.Open();
                // Nothing is returned. The update counts as done when no exception is thrown, and
                // the number of affected rows from ExecuteNonQuery is discarded.
                Comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Inclui uma correpondencia
        /// </summary>
        /// <param name="IDPrefeitura"></param>
        /// <param name="IDUsuario"></param>
        /// <param name="IDRemetente"></param>
        /// <param name="Especie"></param>
        /// <param name="Numero"></param>
        /// <param name="Data"></param>
        /// <param name="DataRec"></param>
        /// <param name="Assunto"></param>
        /// <param name="TemProc"></param>
        /// <param name="NumProc"></param>
        /// <param name="NossoNum"></param>
        /// <param name="AnoProc"></param>
        /// <param name="Autor"></param>
        /// <param name="Destinatario"></param>
        /// <param name="DocInterno"></param>
        /// <returns></returns>
        public int IncluirCorrespondencia(int IDPrefeitura, int IDUsuario, int IDRemetente, string Especie, string Numero, string Data,
                                            string DataRec, string Assunto, string TemProc, string NumProc, string NossoNum,
                                            int AnoProc, string Autor, string Destinatario, string DocInterno,string Andamento,
                                            string NumProcJud)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Inserts one correspondence record and returns the integer the procedure writes to
            // @intRetorno.
            SqlCommand Comando = new SqlCommand("ju_IncluirCorrespondencia", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamPref =new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter ParamUsuario =new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter ParamRemetente =new SqlParameter("@intIDRemetente", SqlDbType.Int);
            SqlParameter ParamEspecie =new SqlParameter("@strEspecie", SqlDbType.VarChar,50);
            SqlParameter ParamNumero =new SqlParameter("@intNumero", SqlDbType.VarChar,50);
            SqlParameter ParamData =new SqlParameter("@dtDataDocto", SqlDbType.DateTime);
            SqlParameter ParamDataRec =new SqlParameter("@dtDataRecebimento", SqlDbType.DateTime);
            SqlParameter ParamAssunto =new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
            SqlParameter ParamTemProc =new SqlParameter("@strTemProc", SqlDbType.VarChar,5);
            SqlParameter ParamNumProc =new SqlParameter("@strNumProc", SqlDbType.VarChar,50);
            // @intRetorno is the only output, and it is read back after execution.
            SqlParameter ParamRetorno =new SqlParameter("@intRetorno", SqlDbType.Int);
            SqlParameter ParamNossoNum =new SqlParameter("@strNossoNumero", SqlDbType.VarChar,20);
            SqlParameter ParamAnoProc =new SqlParameter("@intAnoProc", SqlDbType.Int);
            SqlParameter ParamAutor =new SqlParameter("@strAutor", SqlDbType.VarChar,250);
            SqlParameter ParamDestiantario =new SqlParameter("@strDestinatario", SqlDbType.VarChar,100);
            SqlParameter ParamDoIntero =new SqlParameter("@strDocInterno", SqlDbType.VarChar,3);
            SqlParameter ParamAndamento =new SqlParameter("@strAndamento", SqlDbType.VarChar,250);
            SqlParameter ParamProcJudicial =new SqlParameter("@strNumProcJudicial", SqlDbType.VarChar,50);

            ParamPref.Value = IDPrefeitura;
            ParamUsuario.Value = IDUsuario;
            ParamEspecie.Value = Especie;
            ParamNumero.Value = Numero;
            // The document date and the received date are converted here, before try. Text in a
            // format the current culture rejects throws FormatException directly, and the database
            // is not contacted.
            ParamData.Value = Convert.ToDateTime(Data);
            ParamDataRec.Value = Convert.ToDateTime(DataRec);
            ParamAssunto.Value = Assunto;
            ParamTemProc.Value = TemProc;
            ParamNumProc.Value = NumProc;
            ParamRemetente.Value = IDRemetente;
            ParamRetorno.Direction = ParameterDirection.Output;
            ParamNossoNum.Value = NossoNum;
            ParamAnoProc.Value = AnoProc;
            ParamAutor.Value = Autor;
            ParamDestiantario.Value = Destinatario;
            ParamDoIntero.Value = DocInterno;
            ParamAndamento.Value = Andamento;
            ParamProcJudicial.Value = NumProcJud;

            // The Add order differs from the declaration order (the output sits between NumProc
            // and Remetente). This has no effect, because parameters are matched by name.
            Comando.Parameters.Add(ParamPref);
            Comando.Parameters.Add(ParamUsuario);
            Comando.Parameters.Add(ParamEspecie);
            Comando.Parameters.Add(ParamNumero);
            Comando.Parameters.Add(ParamData);
            Comando.Parameters.Add(ParamDataRec);
            Comando.Parameters.Add(ParamAssunto);
            Comando.Parameters.Add(ParamTemProc);
            Comando.Parameters.Add(ParamNumProc);
            Comando.Parameters.Add(ParamRetorno);
            Comando.Parameters.Add(ParamRemetente);
            Comando.Parameters.Add(ParamNossoNum);
            Comando.Parameters.Add(ParamAnoProc);
            Comando.Parameters.Add(ParamAutor);
            Comando.Parameters.Add(ParamDestiantario);
            Comando.Parameters.Add(ParamDoIntero);
            Comando.Parameters.Add(ParamAndamento);
            Comando.Parameters.Add(ParamProcJudicial);

            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
                // The output is turned into text and then parsed. A null @intRetorno becomes "",
                // which makes Convert.ToInt32 throw FormatException, and the catch below rewraps
                // it.
                return(Convert.ToInt32(ParamRetorno.Value.ToString()));
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        /// <summary>
        /// Pesquisa o total de correspondencias cadastradas no sistema
        /// </summary>
        /// <param name="IDUsuario"></param>
        /// <returns></returns>
        public int PegaTotalCorrespondenciasCadastradas(int IDUsuario)
        {
            Conexao objCon = new Conexao();
            SqlConnection ConexaoBanco = new SqlConnection(objCon.StringConexao());
            // Sends one user id and reads the count from the integer output @intRetorno. The scope
            // of the count is decided by the procedure, not by this method.
            SqlCommand Comando = new SqlCommand("ju_PegaTotalCorrespondenciasCadastradas", ConexaoBanco);
            Comando.CommandType = CommandType.StoredProcedure;
            SqlParameter ParamUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter ParamRetorno =new SqlParameter("@intRetorno", SqlDbType.Int);

            ParamUsuario.Value = IDUsuario;
            ParamRetorno.Direction = ParameterDirection.Output;

            Comando.Parameters.Add(ParamUsuario);
            Comando.Parameters.Add(ParamRetorno);
            try
            {
                ConexaoBanco.Open();
                Comando.ExecuteNonQuery();
                // The output goes through the same text-then-parse step as in
                // IncluirCorrespondencia, so a null output throws and is rewrapped instead of
                // returning zero.
                return(Convert.ToInt32(ParamRetorno.Value.ToString()));

            }
            catch (Exception ex)
            {
                throw (new Exception(ex.Message));
            }
            finally
            {
                ConexaoBanco.Close();
                ConexaoBanco.Dispose();
                Comando.Dispose();
            }
        }
        #endregion
    }
}
