/*
 * Wraps the stored-procedure calls for imported publication records. Each public method builds its
 * own connection from a Conexao connection string, binds typed parameters, runs one procedure and
 * then closes and disposes in finally, so calls share no state and can come in any order. Writes
 * use ExecuteNonQuery, and single values come back through output parameters. Listings fill a
 * fresh typed dataset table with constraints switched off. Five export listings run the same
 * integration procedure over four other connection strings, and every failure reaches the caller
 * as a plain Exception carrying only the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Has no fields, so an instance carries nothing from one call to the next; creating a new one
    /// per call or reusing one gives the same results.
    /// </summary>
    public class ImportaPublicacao
    {
        /// <summary>
        /// Método que altera o número do processo la tabela detalhes do arquivo
        /// na table detalhes de arquivo publicacao jurios
        /// </summary>
        /// <param name="IDDetalhe">Codigo da tabela detalhes do arquivo</param>
        /// <param name="NumProc">Número do processo para alteração.</param>
        public int AlterarNumeroProcessoPublicacao(int IDDetalhe, string NumProc)
        {
            // A new SqlConnection is built per call from the Conexao string; nothing in this class
            // keeps it after the finally block.
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // The command text is only the procedure name, and CommandType.StoredProcedure makes
            // SqlClient call it with the bound parameters, so argument values are never spliced
            // into SQL text.
            SqlCommand cmd = new SqlCommand("ju_AlterarNumeroProcessoPublicacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            // Stored-procedure parameters bind by name, so the @ names here must match the
            // procedure's own names; the order they are added in does not matter.
            SqlParameter paramDetalhe = new SqlParameter("@intIDDetalhe", SqlDbType.Int);
            SqlParameter paramNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 50);
            SqlParameter paramRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramDetalhe.Value = IDDetalhe;
            paramNumero.Value = NumProc;
            // The return code is read only after ExecuteNonQuery, since SqlClient fills output
            // parameters when the command completes.
            paramRetorno.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(paramDetalhe);
            cmd.Parameters.Add(paramNumero);
            cmd.Parameters.Add(paramRetorno);

            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
                // The output goes through a string and Convert.ToInt16, so a code outside
                // -32768..32767 raises OverflowException and a NULL output (DBNull, which prints
                // as an empty string) raises FormatException; both go to the catch below. A code
                // of 1, for example, comes back as 1 widened to int.
                return Convert.ToInt16(paramRetorno.Value.ToString());
            }
            catch (Exception ex)
            {
                // Rethrowing as a new plain Exception keeps only the message, so callers cannot
                // catch SqlException, FormatException or OverflowException by type, and no inner
                // exception is attached.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and on failure; Close is a no-op on a connection that never
                // opened, so a failed Open still reaches the Dispose calls.
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Altera os detalhe do arquivo de publicação, como a observação.
        /// </summary>
        /// <param name="IDDetalhe">Código da tabela Detalhes do arquivo.</param>
        /// <param name="Observacao">Observação a ser gravada.</param>
        public void AlterarDetalhesArquivoPublicacao(int IDDetalhe, string Observacao)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // Updates by detail key; PegaObservacaoPublicacao reads the observation back through
            // the same @intIDDetalhe key and the same 250-character VarChar size.
            SqlCommand cmd = new SqlCommand("ju_AlterarDetalhesArquivoImportacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramDetalhe = new SqlParameter("@intIDDetalhe", SqlDbType.Int);
            SqlParameter paramObs = new SqlParameter("@strObs", SqlDbType.VarChar, 250);
            paramDetalhe.Value = IDDetalhe;
            // A null Observacao leaves the parameter Value null, which SqlClient does not send as
            // SQL NULL: the argument is omitted, so the procedure's default applies or the call
            // fails. DBNull.Value is what sends NULL.
            paramObs.Value = Observacao;

            cmd.Parameters.Add(paramDetalhe);
            cmd.Parameters.Add(paramObs);

            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Grava os detalhes do arquivo na table detalhes de arquivos de importação
        /// na table detalhes de arquivo publicacao jurios
        /// </summary>
        /// <param name="IDPrefeitura">Cod. Prefeitura</param>
        /// <param name="DtPublicacao">Data da publicacao</param>
        /// <param name="NumProc">Número do processo</param>
        /// <param name="Teor">Teor da publicacao</param>
        public void GravarDetalhesArquivo(int IDPrefeitura, string DtPublicacao, string NumProc, string Teor)
        {
            // Returns nothing, so the caller gets no key for the inserted detail row and must find
            // it later through a listing.
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_IncluirDetalhesArquivoImportacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            // The prefeitura id, process number, text and publication date all go to the insert
            // procedure in one call; nothing is checked here before sending.
            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramNumProc = new SqlParameter("@strNumProc", SqlDbType.VarChar, 50);
            SqlParameter paramTeor = new SqlParameter("@strTeor", SqlDbType.VarChar, 80000);
            SqlParameter paramData = new SqlParameter("@dtPublicacao", SqlDbType.DateTime);

            paramPrefeitura.Value = IDPrefeitura;
            paramNumProc.Value = NumProc;
            paramTeor.Value = Teor;
            // DtPublicacao is parsed with the current culture before the try, so a day/month
            // string reads as month/day under a US culture. A string that cannot be parsed throws
            // FormatException straight to the caller without the message-only rewrap, and a null
            // string becomes DateTime.MinValue, which is below the SQL datetime range, so the call
            // then fails at execution.
            paramData.Value = Convert.ToDateTime(DtPublicacao);

            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramNumProc);
            cmd.Parameters.Add(paramTeor);
            cmd.Parameters.Add(paramData);

            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Busca o ultimo horario de exportação realizado.
        /// </summary>
        public string PegaUltimoHorarioExportacao(int IDPrefeitura)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // Takes only the prefeitura id in and returns one DateTime through an output
            // parameter; no rows are read.
            SqlCommand cmd = new SqlCommand("ju_PegaUltimoHorarioExportacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramData = new SqlParameter("@dtUltimo", SqlDbType.DateTime);

            paramPrefeitura.Value = IDPrefeitura;
            paramData.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramData);
            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
                // The DateTime is turned into text with the current culture, so a caller parsing
                // it back with Convert.ToDateTime must run under the same culture. A NULL output
                // becomes an empty string, which Convert.ToDateTime rejects with FormatException.
                return paramData.Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Registra o horario de exportação atual no banco de dados.
        /// </summary>
        /// <param name="IDPrefeitura">Código da prefeitura</param>
        /// <param name="IDUsuario">Código do usuário que exportou.</param>
        public void RegistraHorarioExportacao(int IDPrefeitura, int IDUsuario)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // Only the prefeitura and user ids are sent; no time value goes from this code, so the
            // moment stored is chosen on the database side.
            SqlCommand cmd = new SqlCommand("ju_RegistraHorarioExportacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            paramPrefeitura.Value = IDPrefeitura;
            paramUsuario.Value = IDUsuario;

            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramUsuario);
            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Busca as publicações do período informado e armazena em um dataset
        /// de exportação de publicação.
        /// </summary>
        /// <returns>DsExportaPublicacao</returns>
        public DsExportaPublicacao ListarExportacaoPublicacaoDiego(string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            // Reads from a separate connection string instead of StringConexao. The five export
            // listings differ only in that string, the command timeout and whether constraints and
            // load mode are switched.
            SqlConnection cn = new SqlConnection(C.StringConexaoAdviseEvtator());
            SqlCommand cmd = new SqlCommand("spIntegracaoPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;            

            SqlParameter paramAcao = new SqlParameter("@chrAcao", SqlDbType.Char, 1);
            SqlParameter paramDtIni = new SqlParameter("@dteDataInicial", SqlDbType.DateTime);
            SqlParameter paramDtFim = new SqlParameter("@dteDataFinal", SqlDbType.DateTime);

            // The one-character action code is fixed, so every export listing runs the procedure
            // in the same mode; only the date range changes between calls.
            paramAcao.Value = "S";
            // The dates are parsed with the current culture before the try block. An unparsable
            // string therefore throws FormatException to the caller; a later failure reaches the
            // caller from the catch below.
            paramDtIni.Value = Convert.ToDateTime(DtInicio);
            // The end date is passed as given, so whether the range includes rows on the end day
            // is decided by the procedure's comparison, not here.
            paramDtFim.Value = Convert.ToDateTime(DtFim);

            cmd.Parameters.Add(paramAcao);
            cmd.Parameters.Add(paramDtIni);
            cmd.Parameters.Add(paramDtFim);

            // A new typed dataset per call, so TbPublicacao starts empty and holds only this
            // period's rows; a period with no publications returns the dataset with zero rows,
            // never null.
            DsExportaPublicacao ds = new DsExportaPublicacao();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                // The connection is already open, so Fill leaves it open and the finally block is
                // what closes it.
                da.SelectCommand = cmd;
                // With constraints off at dataset level, keys or non-null columns in the typed
                // schema cannot reject rows the procedure returns. BeginLoadData suspends
                // notifications and index upkeep until EndLoadData turns them back on.
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacao"].BeginLoadData();
                da.Fill(ds.TbPublicacao);
                ds.Tables["TbPublicacao"].EndLoadData();
                // The returned dataset is disconnected; it stays usable after the connection and
                // command are disposed in finally.
                return ds;
            }
            catch (Exception ex)
            {
                // Any failure while opening or filling reaches the caller, so a failed query is
                // not taken for an empty period.
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();

            }
        }

        /// <summary>
        /// Same query as ListarExportacaoPublicacaoDiego against another source database, with a
        /// longer timeout. Failures reach the caller.
        /// </summary>
        public DsExportaPublicacao ListarExportacaoPublicacaoPatrickMilton(string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexaoAdviseRennevik());
            SqlCommand cmd = new SqlCommand("spIntegracaoPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            // CommandTimeout is in seconds: 3000 is 50 minutes, against the 30-second default that
            // the other export listings keep.
            cmd.CommandTimeout = 3000;

            SqlParameter paramAcao = new SqlParameter("@chrAcao", SqlDbType.Char, 1);
            SqlParameter paramDtIni = new SqlParameter("@dteDataInicial", SqlDbType.DateTime);
            SqlParameter paramDtFim = new SqlParameter("@dteDataFinal", SqlDbType.DateTime);

            paramAcao.Value = "S";
            paramDtIni.Value = Convert.ToDateTime(DtInicio);
            paramDtFim.Value = Convert.ToDateTime(DtFim);

            cmd.Parameters.Add(paramAcao);
            cmd.Parameters.Add(paramDtIni);
            cmd.Parameters.Add(paramDtFim);

            DsExportaPublicacao ds = new DsExportaPublicacao();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacao"].BeginLoadData();
                da.Fill(ds.TbPublicacao);
                ds.Tables["TbPublicacao"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();

            }
        }

        /// <summary>
        /// Same query against a further source database. Failures reach the caller.
        /// </summary>
        public DsExportaPublicacao ListarExportacaoPublicacaoItapevi(string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            // This connection string is also used by the next method, whose body is the same line
            // for line, so a change made to one of the two does not reach the other.
            SqlConnection cn = new SqlConnection(C.StringConexaoAdviseElvitec());
            SqlCommand cmd = new SqlCommand("spIntegracaoPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramAcao = new SqlParameter("@chrAcao", SqlDbType.Char, 1);
            SqlParameter paramDtIni = new SqlParameter("@dteDataInicial", SqlDbType.DateTime);
            SqlParameter paramDtFim = new SqlParameter("@dteDataFinal", SqlDbType.DateTime);

            paramAcao.Value = "S";
            paramDtIni.Value = Convert.ToDateTime(DtInicio);
            paramDtFim.Value = Convert.ToDateTime(DtFim);

            cmd.Parameters.Add(paramAcao);
            cmd.Parameters.Add(paramDtIni);
            cmd.Parameters.Add(paramDtFim);

            DsExportaPublicacao ds = new DsExportaPublicacao();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacao"].BeginLoadData();
                da.Fill(ds.TbPublicacao);
                ds.Tables["TbPublicacao"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();

            }
        }

        /// <summary>
        /// Same connection string and query as ListarExportacaoPublicacaoItapevi. Failures are
        /// rethrown instead of being answered with a partial dataset, so callers can tell a failed
        /// read from an empty period.
        /// </summary>
        public DsExportaPublicacao ListarExportacaoPublicacaoItapevi1(string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexaoAdviseElvitec());
            SqlCommand cmd = new SqlCommand("spIntegracaoPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramAcao = new SqlParameter("@chrAcao", SqlDbType.Char, 1);
            SqlParameter paramDtIni = new SqlParameter("@dteDataInicial", SqlDbType.DateTime);
            SqlParameter paramDtFim = new SqlParameter("@dteDataFinal", SqlDbType.DateTime);

            paramAcao.Value = "S";
            paramDtIni.Value = Convert.ToDateTime(DtInicio);
            paramDtFim.Value = Convert.ToDateTime(DtFim);

            cmd.Parameters.Add(paramAcao);
            cmd.Parameters.Add(paramDtIni);
            cmd.Parameters.Add(paramDtFim);

            DsExportaPublicacao ds = new DsExportaPublicacao();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacao"].BeginLoadData();
                da.Fill(ds.TbPublicacao);
                ds.Tables["TbPublicacao"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();

            }
        }

        /// <summary>
        /// Same query against another source database. Failures reach the caller.
        /// </summary>
        public DsExportaPublicacao ListarExportacaoPublicacaoJandira(string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            // Uses its own connection string; apart from the load steps noted below, the
            // parameters and result table match the other export listings.
            SqlConnection cn = new SqlConnection(C.StringConexaoAdviseTalrefen());
            SqlCommand cmd = new SqlCommand("spIntegracaoPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter paramAcao = new SqlParameter("@chrAcao", SqlDbType.Char, 1);
            SqlParameter paramDtIni = new SqlParameter("@dteDataInicial", SqlDbType.DateTime);
            SqlParameter paramDtFim = new SqlParameter("@dteDataFinal", SqlDbType.DateTime);

            paramAcao.Value = "S";
            paramDtIni.Value = Convert.ToDateTime(DtInicio);
            paramDtFim.Value = Convert.ToDateTime(DtFim);

            cmd.Parameters.Add(paramAcao);
            cmd.Parameters.Add(paramDtIni);
            cmd.Parameters.Add(paramDtFim);

            DsExportaPublicacao ds = new DsExportaPublicacao();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                // This variant fills without disabling constraints or calling BeginLoadData. A row
                // that breaks the typed table's schema raises an error, which the catch below
                // passes on to the caller.
                da.Fill(ds.TbPublicacao);
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();

            }
        }

        /// <summary>
        /// Marca como lida a publicação importada selecionada.
        /// </summary>
        /// <param name="IDDetalhe">Código da publicação a ser lida.</param>
        public void LerPublicacaoImportada(int IDDetalhe)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // Sends only the detail key and reads no output, so marking a key that matches no row
            // gives no error here unless the procedure raises one.
            SqlCommand cmd = new SqlCommand("ju_LerPublicacaoImportada", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramDetalhe = new SqlParameter("@intIDDetalhe", SqlDbType.Int);
            paramDetalhe.Value = IDDetalhe;

            cmd.Parameters.Add(paramDetalhe);

            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Retorna o conteúdo da publicação de acordo com 
        /// o código da publicação informado
        /// </summary>
        /// <param name="IDDetalhe">Cod da Publicação</param> 
        public DsDetalheArquivo ListarTeorPublicacao(int IDDetalhe)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            // Fills the same typed table, TbDetalhesArquivoPublicacaoJU, as
            // ListarTeorPublicacaoPorPeriodo and ListarDetalhesArquivo, so all three return
            // DsDetalheArquivo in the same shape.
            SqlCommand cmd = new SqlCommand("ju_PegaTeorPublicacaoImportada", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramDetalhe = new SqlParameter("@intIDDetalhe", SqlDbType.Int);
            paramDetalhe.Value = IDDetalhe;
            cmd.Parameters.Add(paramDetalhe);
            DsDetalheArquivo ds = new DsDetalheArquivo();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbDetalhesArquivoPublicacaoJU);
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].EndLoadData();
                // A key that matches nothing returns the dataset with an empty table, not null and
                // not an exception.
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Retorna o teor das publicações da prefeitura informada
        /// dentro do período informado.
        /// </summary>
        public DsDetalheArquivo ListarTeorPublicacaoPorPeriodo(int IDPrefeitura, string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarTeorPublicacaoPorPeriodo", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIni = new SqlParameter("@dtInicio", SqlDbType.DateTime);
            SqlParameter paramFim = new SqlParameter("@dtFim", SqlDbType.DateTime);
            paramPrefeitura.Value = IDPrefeitura;
            // Both dates are parsed with the current culture before the try, so a string that
            // cannot be parsed throws FormatException to the caller directly; only failures from
            // Open or Fill are rewrapped.
            paramIni.Value = Convert.ToDateTime(DtInicio);
            paramFim.Value = Convert.ToDateTime(DtFim);
            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramIni);
            cmd.Parameters.Add(paramFim);
            DsDetalheArquivo ds = new DsDetalheArquivo();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbDetalhesArquivoPublicacaoJU);
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Pega a observação da publicação importada.
        /// </summary>
        /// <param name="IDDetalhe">Código da Tabela de Detalhe da Publicação.</param>
        /// <returns>String com a observação.</returns>
        public string PegaObservacaoPublicacao(int IDDetalhe)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_PegaObservacaoPublicacaoImportada", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramDetalhes = new SqlParameter("@intIDDetalhe", SqlDbType.Int);
            // The output is declared with Size 250, the same size AlterarDetalhesArquivoPublicacao
            // uses to write the observation.
            SqlParameter paramObs = new SqlParameter("@strObs",SqlDbType.VarChar,250);
            paramDetalhes.Value = IDDetalhe;
            paramObs.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(paramDetalhes);
            cmd.Parameters.Add(paramObs);
            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
                // A NULL output becomes an empty string through DBNull.ToString, so callers cannot
                // tell a missing observation from an empty one.
                return paramObs.Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Busca os dados da table de detalhes do arquivo de publicação de acordo com
        /// a data e a importação e a ordem.
        /// </summary>
        /// <param name="DtPublicacao">Dara de Publicação</param>
        /// <param name="IDPrefeitura">Cod da Prefeitura</param>
        /// <param name="Ordem">Ordem da Publicação</param>
        public DsDetalheArquivo ListarDetalhesArquivo(string DtPublicacao, int IDPrefeitura, int Ordem)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarDetalhesArquivoImportacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramData = new SqlParameter("@dtPublicacao", SqlDbType.DateTime);
            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura",SqlDbType.Int);
            SqlParameter paramOrdem = new SqlParameter("@intOrdem",SqlDbType.Int);
            // Same current-culture parse as the other date parameters; a failure here is thrown
            // before the connection is created.
            paramData.Value = Convert.ToDateTime(DtPublicacao);
            paramPrefeitura.Value = IDPrefeitura;
            // Ordem passes through unchanged; there is no range check, so zero or a negative value
            // goes to the procedure as is.
            paramOrdem.Value = Ordem;
            cmd.Parameters.Add(paramData);
            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramOrdem);
            DsDetalheArquivo ds = new DsDetalheArquivo();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbDetalhesArquivoPublicacaoJU);
                ds.Tables["TbDetalhesArquivoPublicacaoJU"].EndLoadData();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
            // The return sits after finally rather than inside try. Because the catch always
            // throws, it is reached only on success, with the same result as the listings that
            // return from inside try.
            return ds;
        }

        /// <summary>
        /// Retorna informações da table informações de arquivos de importação de acordo 
        /// com a Data da Publicação do arquivo, com o objetivo de saber se o arquivo
        /// em questão já foi importado.
        /// </summary>
        /// <param name="IDPrefeitura">Cod. da Prefeitura</param>
        /// <param name="DtInicio">Data inicial da publicação</param>
        /// <param name="DtFim">Data final da publicação</param>
        public DsArquivoJU ListarInformacoesArquivoPorDataPublicacao(int IDPrefeitura, string DtInicio, string DtFim)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarArquivoPorDataPublicacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramInicio = new SqlParameter("@dtInicio", SqlDbType.DateTime);
            SqlParameter paramFim = new SqlParameter("@dtFim", SqlDbType.DateTime);
            paramPrefeitura.Value = IDPrefeitura;
            paramInicio.Value = Convert.ToDateTime(DtInicio);
            // The range is sent as two parsed DateTime values; the procedure decides which file
            // records fall inside it.
            paramFim.Value = Convert.ToDateTime(DtFim);
            cmd.Parameters.Add(paramPrefeitura);
            cmd.Parameters.Add(paramInicio);
            cmd.Parameters.Add(paramFim);
            DsArquivoJU ds = new DsArquivoJU();
            SqlDataAdapter da	=	new SqlDataAdapter();
            try
            {
                cn.Open ();
                da.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbArquivoPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbArquivoPublicacaoJU);
                ds.Tables["TbArquivoPublicacaoJU"].EndLoadData();
                // The dataset goes back with an empty TbArquivoPublicacaoJU table when nothing
                // matched, so callers can test the row count instead of checking for null.
                return ds;
            }
            catch (Exception ex)
	        {				
		        throw new Exception(ex.Message);
	        }
            finally
            {
                cn.Close ();
                cn.Dispose ();
                cmd.Dispose ();
            }
        }

        /// <summary>
        /// Lists the file records of one prefeitura with no date filter, filling the same
        /// TbArquivoPublicacaoJU table as ListarInformacoesArquivoPorDataPublicacao.
        /// </summary>
        public DsArquivoJU ListarInformacoesArquivo(int IDPrefeitura)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarArquivoPublicacao", cn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter paramPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            paramPrefeitura.Value = IDPrefeitura;
            cmd.Parameters.Add(paramPrefeitura);
            DsArquivoJU ds = new DsArquivoJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cn.Open();
                da.SelectCommand = cmd;
                // Same load pattern as the other listings: constraints off, then Fill between
                // BeginLoadData and EndLoadData.
                ds.EnforceConstraints = false;
                ds.Tables["TbArquivoPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbArquivoPublicacaoJU);
                ds.Tables["TbArquivoPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Pega o total de publicações que não foram importadas.
        /// </summary> 
        public int PegaTotalPPublicacao(int IDPrefeitura)
        {
            Conexao C = new Conexao();
            SqlConnection cn = new SqlConnection(C.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_PegaTotalPublicacoes", cn);
            cmd.CommandType = CommandType.StoredProcedure;

            // This parameter is named @intPrefeitura, unlike @intIDPrefeitura in the other
            // methods; stored-procedure parameters bind by name, so it must match this procedure's
            // own name.
            SqlParameter paramPref = new SqlParameter("@intPrefeitura", SqlDbType.Int);
            SqlParameter paramRet = new SqlParameter("@intRetorno", SqlDbType.Int);
            paramPref.Value = IDPrefeitura;
            paramRet.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(paramPref);
            cmd.Parameters.Add(paramRet);

            try
            {
                cn.Open();
                cmd.ExecuteNonQuery();
                // Convert.ToInt32 accepts the full int range, unlike the Int16 conversion in
                // AlterarNumeroProcessoPublicacao. A NULL output becomes an empty string and
                // raises FormatException, which the catch rethrows; a count of 0 comes back as 0.
                return Convert.ToInt32(paramRet.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmd.Dispose();
            }
        }
    }
}
