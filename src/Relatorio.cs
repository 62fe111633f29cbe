/*
 * Runs reporting stored procedures against the database named by Conexao's connection string, and
 * in two methods runs SQL text supplied by the caller, then returns the rows in typed datasets.
 * Every public method follows one sequence: create a new connection and command, bind any
 * parameters, open the connection, turn off constraint checking, load one named table between
 * BeginLoadData and EndLoadData, and return the dataset. No state is shared between calls. Each
 * call owns its connection, and the finally block closes it after the fill, so the returned data
 * lives only in memory. A failure while opening or loading reaches the caller as a plain Exception
 * that carries only the original message.
 */
using System;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data;

namespace ZALVERIX
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of report calls, and the methods can
    /// be called in any order. Each method repeats the same open, fill and close steps on its own
    /// connection.
    /// </summary>
    public class Relatorio
    {
        /*Processos JJU*/

        #region Processos JJU

        /****ProcessoPorAdvogadoPrefeitura****/
        public DsRelatorioProcessoAdvogadoPrefeitura ListarRelatorioProcessoPorAdvogadoPrefeitura(int IDPrefeitura, int IDOrdem)
        {
            // Loads the rows from ju_RelatorioProcessosAdvogadoPrefeitura into the TbProcessoJJU
            // table of a new DsRelatorioProcessoAdvogadoPrefeitura. Both integers pass straight
            // through without checks, so the procedure decides what an unknown prefeitura id or
            // ordering value does. A query that matches nothing still returns the dataset with an
            // empty table, not null.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessosAdvogadoPrefeitura", cx);
            // With StoredProcedure, the command text is the procedure name, and SqlClient sends
            // the parameters by name. The names below must match the procedure's declared
            // parameters; their order in the collection does not matter.
            cmd.CommandType = CommandType.StoredProcedure;

            // Giving SqlDbType.Int explicitly sends the values as SQL int, without inferring a
            // type from the boxed value.
            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intOrdenar", SqlDbType.Int);
            
            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);

            DsRelatorioProcessoAdvogadoPrefeitura ds = new DsRelatorioProcessoAdvogadoPrefeitura();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // Opening here keeps the connection open through Fill. Fill opens and closes a
                // connection only when it finds one closed, so with this Open the finally block is
                // the one place that closes it.
                cx.Open();
                adp.SelectCommand = cmd;
                // With constraint checking off, rows that break the typed dataset's keys,
                // uniqueness or non-null columns are loaded instead of raising
                // ConstraintException. The caller gets the rows exactly as the procedure returned
                // them.
                ds.EnforceConstraints = false;
                // BeginLoadData suspends notifications and index upkeep for this table while Fill
                // adds rows, and EndLoadData turns them back on. The name looked up here must be
                // the same table as the typed property passed to Fill. An unknown name makes
                // Tables return null and the call throws inside the try.
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                // The finally block still runs after this return and closes the connection. The
                // returned dataset needs no open connection to be read.
                return ds;
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception whose message copies the original one. The
                // original type, such as SqlException, and its error number and inner exception
                // are not attached, so callers can only inspect the message text.
                throw new Exception(ex.Message);
            }
            finally
            {
                // This runs on success and on failure, so the connection goes back to the pool
                // even when Open or Fill throws.
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /****RelatorioAssessorResponsavel****/
        public DsRelatorioAssessor ListarRelatorioAssessorResponsavel(int IDPrefeitura, int IDOrdem)
        {
            // Same sequence as the advocate report, but it runs ju_RelatorioAssessorResponsavel
            // into a DsRelatorioAssessor. The rows also land in a table named TbProcessoJJU, so
            // code reading either dataset uses the same table name.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioAssessorResponsavel", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            // This procedure names its ordering input @intOrdenar. Other procedures here use
            // @intIDOrdem, @intOrdem or @IdOrdenacao, so the name cannot be copied from one method
            // to another.
            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intOrdenar", SqlDbType.Int);
            
            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);

            DsRelatorioAssessor ds = new DsRelatorioAssessor();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // The pattern repeats: open, disable constraints, bulk-load TbProcessoJJU, return,
                // and close in finally.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /****RelatorioCorrespondencia****/
        public DsRelatorioCorrespondencia ListarRelatorioCorrespondencia(int IDPrefeitura, int IDUsuario, string DtInicio, string DtFim, int IDOrdem)
        {
            // Returns correspondence rows for one prefeitura, one destination and a date range,
            // loaded into TbCorrespondenciaJU. IDUsuario binds to @iddestino, so the user id acts
            // as the destination filter, and IDOrdem binds to @intIDOrdem.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioCorrespondencia", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            // 600 seconds, ten minutes, replaces the 30-second default for this command only.
            // Without it, Fill stops with a timeout SqlException once the procedure runs past 30
            // seconds.
            cmd.CommandTimeout = 600;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@iddestino", SqlDbType.Int);
            SqlParameter param3 = new SqlParameter("@dtinicial", SqlDbType.DateTime);
            SqlParameter param4 = new SqlParameter("@dtfinal", SqlDbType.DateTime);
            SqlParameter param5 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = IDUsuario;
            // Parsing uses the current thread culture, so the same day-and-month text can be read
            // in a different order on a server with another culture. This happens before the try
            // block, so text that cannot be parsed throws FormatException straight to the caller,
            // without the rewrap. A null string becomes DateTime.MinValue, which is below the
            // lowest SQL datetime value, so the command then fails when it runs.
            param3.Value = Convert.ToDateTime(DtInicio);
            // The code does not compare the two dates. A range whose end is earlier than its start
            // is sent as is, and the procedure decides the result.
            param4.Value = Convert.ToDateTime(DtFim);
            param5.Value = IDOrdem;
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);
            

            DsRelatorioCorrespondencia ds = new DsRelatorioCorrespondencia();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                // This report uses TbCorrespondenciaJU, unlike the process reports around it, and
                // the name here must match the typed property in the Fill below.
                ds.Tables["TbCorrespondenciaJU"].BeginLoadData();
                adp.Fill(ds.TbCorrespondenciaJU);
                ds.Tables["TbCorrespondenciaJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        #endregion

        /*Processos AJU/JU -> cartorio*/
        #region Cartorio

        /*****Precatorio****AJU*****/
        public DsProcessoCartorio ListarRelatorioPrecatorio(int IDPrefeitura, string NumOrdem, string NumOrdemTrib, string NumProcJudic,
                string NumProcAdmin, string Nome, string Natureza, string Quitado, string Assunto)
        {
            // Filters precatorio processes in ju_RelatorioProcessoPrecatorio by the prefeitura
            // plus eight text fields, and loads TbProcessoAJU of a DsProcessoCartorio. Each string
            // is passed through unchanged, so the procedure decides whether an empty string means
            // any value or an empty value.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoPrecatorio", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // The declared sizes limit what is sent. SqlClient cuts a longer string to the
            // declared size, so a 25-character order number goes out as its first 20 characters
            // and is matched on that shorter value.
            SqlParameter param2 = new SqlParameter("@strNumOrdem", SqlDbType.VarChar,20);
            SqlParameter param3 = new SqlParameter("@strNumOrdemTrib", SqlDbType.VarChar, 20);
            SqlParameter param4 = new SqlParameter("@strNumProcJudic", SqlDbType.VarChar, 20);
            SqlParameter param5 = new SqlParameter("@strNumProcAdmin", SqlDbType.VarChar, 20);
            SqlParameter param6 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter param7 = new SqlParameter("@strNatureza", SqlDbType.VarChar, 50);
            // Quitado is capped at three characters. Any longer flag text is cut to its first
            // three characters before it reaches the procedure.
            SqlParameter param8 = new SqlParameter("@strQuitado", SqlDbType.VarChar, 3);
            SqlParameter param9 = new SqlParameter("@strAssunto", SqlDbType.VarChar, 100);

            param1.Value = IDPrefeitura;
            // A null string here is not DBNull. A parameter whose Value is null is not sent, so
            // SQL Server uses the procedure's default for it or reports the parameter as not
            // supplied.
            param2.Value = NumOrdem;
            param3.Value = NumOrdemTrib;
            param4.Value = NumProcJudic;
            param5.Value = NumProcAdmin;
            param6.Value = Nome;
            param7.Value = Natureza;
            param8.Value = Quitado;
            param9.Value = Assunto;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);
            cmd.Parameters.Add(param6);
            cmd.Parameters.Add(param7);
            cmd.Parameters.Add(param8);
            cmd.Parameters.Add(param9);

            // DsProcessoCartorio is the return type of five methods in this region. A caller
            // holding one cannot tell from the type which procedure filled it.
            DsProcessoCartorio ds = new DsProcessoCartorio();
            SqlDataAdapter adp = new SqlDataAdapter();

           try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*****ProcessosAdminSem30dias***AJU*****/
        public DsProcessoCartorio ListarRelatorioProcessoAdminSemMovto30dias(int IDPrefeitura, string Login, int IDOrdem)
        {
            // Lists administrative processes for one login through
            // ju_RelatorioProcessosAdministrativosAmaisde30diasSemMovtacao. The login is sent as
            // text of up to 100 characters and the ordering as @intIDOrdem. No timeout is set, so
            // the 30-second default applies.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessosAdministrativosAmaisde30diasSemMovtacao", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // A login longer than 100 characters is cut to 100 before it is matched.
            SqlParameter param2 = new SqlParameter("@login", SqlDbType.VarChar, 100);
            SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int);
            
            param1.Value = IDPrefeitura;
            param2.Value = Login;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            
            DsProcessoCartorio ds = new DsProcessoCartorio();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

       /*****ProcessoSem30dias***AJU*****/
        public DsProcessoCartorio ListarRelatorioProcessoSemMovto30dias(int IDPrefeitura, int IDUsuario, int IDOrdem)
        {
            // The same report family, keyed by a numeric user id instead of a login: IDUsuario
            // goes to @intIDUsuario and the ordering value to @intOrdem. The procedure name ends
            // in 1, and exactly that name must exist on the server.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoSemMovto30dias1", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter param3 = new SqlParameter("@intOrdem", SqlDbType.Int);
            
            param1.Value = IDPrefeitura;
            param2.Value = IDUsuario;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            
            DsProcessoCartorio ds = new DsProcessoCartorio();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // The connection opened here is released in the finally block whatever Fill does.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }


        /*****ProcessoArquivoInterno***AJU*****/
        public DsProcessoCartorio ListarRelatorioProcessoArquivoInterno(int IDPrefeitura, int IDOrdem)
        {
            // Sends only the prefeitura and the ordering value to
            // ju_RelatorioProcessoArquivoInterno. Any further filter lives inside the procedure,
            // and no text or date input is taken from the caller.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoArquivoInterno", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;
            
            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            

            DsProcessoCartorio ds = new DsProcessoCartorio();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // The same open, load and close sequence as the other process reports, filling
                // TbProcessoAJU.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*****ProcessoCartorio***AJU*****/
        public DsProcessoCartorio ListarRelatorioProcessoCartorio(int IDPrefeitura, int IDOrdem)
        {
            // Runs ju_RelatorioProcessoCartorio30Dias with only the prefeitura and the ordering
            // value. Any 30-day window is worked out inside the procedure; this method neither
            // computes nor sends a date.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoCartorio30Dias", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);


            DsProcessoCartorio ds = new DsProcessoCartorio();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // Without a timeout override, this call is limited to the default 30 seconds.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Envio SMS*/
        /*****ListarRelatorioEnvioSMS***AJU*****/
        public DsRelatorioSMS ListarRelatorioEnvioSMS(int IDPrefeitura, string DtInicio, string DtFim)
        {
            // Reads SMS send records for one prefeitura and date range into TbAuditoriaJU of a
            // DsRelatorioSMS. The report takes no ordering parameter, so the rows arrive in
            // whatever order the procedure produces.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioSMS", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@dtInicio", SqlDbType.DateTime);
            SqlParameter param3 = new SqlParameter("@dtFim", SqlDbType.DateTime);
            

            param1.Value = IDPrefeitura;
            // The two strings go through Convert.ToDateTime before the try block. A bad value
            // stops the call with FormatException before any connection is opened.
            param2.Value = Convert.ToDateTime(DtInicio);
            param3.Value = Convert.ToDateTime(DtFim);
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            

            DsRelatorioSMS ds = new DsRelatorioSMS();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                // TbAuditoriaJU is the table name here. ListarRelatorioAcoesNoSistema loads a
                // table of the same name into its own dataset type.
                ds.Tables["TbAuditoriaJU"].BeginLoadData();
                adp.Fill(ds.TbAuditoriaJU);
                ds.Tables["TbAuditoriaJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        #endregion

       #region Judicial

        /*****RelatorioPrazoProcJudicial***JJU*****/
        public DsRelatorioPrazoJudicial ListarRelatorioPrazoProcJudicial(int IDPrefeitura, string DtInicio, string DtFim, int IDOrdem)
        {
            // Sends a prefeitura, a deadline range and an ordering id to ju_RelatorioPrazoJudicial
            // and loads TbProcessoJJU of a DsRelatorioPrazoJudicial.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioPrazoJudicial", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            // The names here, @IntIdPrefeitura, @DtPrazoInicial, @DtPrazoFinal and @IdOrdenacao,
            // follow this procedure's own spelling. They are not the same as the @intIDPrefeitura
            // and @intIDOrdem used elsewhere in this class.
            SqlParameter param1 = new SqlParameter("@IntIdPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@DtPrazoInicial", SqlDbType.DateTime);
            SqlParameter param3 = new SqlParameter("@DtPrazoFinal", SqlDbType.DateTime);
            SqlParameter param4 = new SqlParameter("@IdOrdenacao", SqlDbType.Int);
                        
            param1.Value = IDPrefeitura;
            // As in the other dated reports, parsing happens before the try, under the current
            // culture. A null string turns into DateTime.MinValue, which SQL datetime cannot hold.
            param2.Value = Convert.ToDateTime(DtInicio);
            param3.Value = Convert.ToDateTime(DtFim);
            param4.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            

            DsRelatorioPrazoJudicial ds = new DsRelatorioPrazoJudicial();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        #endregion


        /*Indicadores Gerenciais*/
         #region Indicadores Gerenciais
        /****ListarRelatorioAcoesNoSistema****/
        public DsAcoesNoSistema ListarRelatorioAcoesNoSistema(int IDPrefeitura, string DtInicio, string DtFim, string Login, int IDOrdem)
        {
            // Lists recorded system actions for one prefeitura, period and login from
            // ju_RelatorioAcoesnoSistema, loaded into TbAuditoriaJU of a DsAcoesNoSistema. The
            // login is text of up to 100 characters and the ordering value goes to @intIDOrdem.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioAcoesnoSistema", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@IntIdprefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@dataInicial", SqlDbType.DateTime);
            SqlParameter param3 = new SqlParameter("@dataFinal", SqlDbType.DateTime);
            SqlParameter param4 = new SqlParameter("@strLogin", SqlDbType.VarChar,100);
            SqlParameter param5 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            // Both bounds are converted before the connection opens, so a date error surfaces as
            // FormatException, not as the rewrapped Exception from the catch block.
            param2.Value = Convert.ToDateTime(DtInicio);
            param3.Value = Convert.ToDateTime(DtFim);
            param4.Value = Login;
            param5.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            DsAcoesNoSistema ds = new DsAcoesNoSistema();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbAuditoriaJU"].BeginLoadData();
                adp.Fill(ds.TbAuditoriaJU);
                ds.Tables["TbAuditoriaJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        #endregion


         #region Relatorio de Produtividade J/AJU
        /****ListarRelatorioProdutividade****/
        public DsProducaoAdmin ListarRelatorioProdutividade(int IDPrefeitura, string Login, string DtInicio, string DtFim, int IDOrdenar)
        {
            // Runs ju_RelatoriodeProdutividadeUnificado and loads the rows into TbProcessoJU of a
            // DsProducaoAdmin. It is the only method here that fills TbProcessoJU. Its arguments
            // put Login before the dates, unlike ListarRelatorioAcoesNoSistema, so positional
            // callers must follow this order.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatoriodeProdutividadeUnificado", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            // @IdPrefeitura and @Login are spelled as this procedure declares them. Reusing the
            // names from other methods would leave the procedure's own parameters unsupplied.
            SqlParameter param1 = new SqlParameter("@IdPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@Login", SqlDbType.VarChar, 100);
            SqlParameter param3 = new SqlParameter("@dtinicial", SqlDbType.DateTime);
            SqlParameter param4 = new SqlParameter("@dtfinal", SqlDbType.DateTime);
            SqlParameter param5 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = Login;
            param3.Value = Convert.ToDateTime(DtInicio);
            param4.Value = Convert.ToDateTime(DtFim);
            // IDOrdenar goes to @intIDOrdem, the same name other reports use for their ordering
            // value.
            param5.Value = IDOrdenar;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            DsProducaoAdmin ds = new DsProducaoAdmin();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJU);
                ds.Tables["TbProcessoJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
       
        #endregion

        #region Gestor AJU
        /*Inconsistencia de Datas*/
        public DsInconsistenciaJ ListarRelatorio5(int IDPrefeitura, int IDOrdem)
        {
            // Runs ju_RelatorioProcessoJJUInconsistencias with a ten-minute limit and loads
            // TbProcessoJJU of a DsInconsistenciaJ. Only the prefeitura and the ordering value are
            // sent.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoJJUInconsistencias", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            // The parameter name is upper case here, @IDPREFEITURA, as this procedure and the AJU
            // inconsistency procedure declare it.
            SqlParameter param1 = new SqlParameter("@IDPREFEITURA", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            

            DsInconsistenciaJ ds = new DsInconsistenciaJ();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                // adp.SelectCommand is the same object as cmd, so this sets that command's timeout
                // to 600 seconds again and the limit stays at ten minutes.
                adp.SelectCommand.CommandTimeout = 600;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }


        /*Inconsistencia de Datas*/
        public DsInconsistenciaA ListarRelatorio4(int IDPrefeitura)
         {
            // The AJU counterpart of ListarRelatorio5. It sends only @IDPREFEITURA, with no
            // ordering value, and fills TbProcessoAJU of a DsInconsistenciaA under a 600-second
            // limit.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoAJUInconsistencias", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            SqlParameter param1 = new SqlParameter("@IDPREFEITURA", SqlDbType.Int);
          
            param1.Value = IDPrefeitura;
            
            cmd.Parameters.Add(param1);
            
            DsInconsistenciaA ds = new DsInconsistenciaA();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // The pattern holds: the connection opened here closes in finally, after the fill
                // or after a failure.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        #endregion

        #region IndicadoresGerenciais

        /// <summary>
        /// Filters by a classification text of up to 50 characters and fills TbProcessoAJU of a
        /// DsRelatorio3. Several reports in this region share that dataset type. No timeout
        /// override is set, so the 30-second default applies.
        /// </summary>
        public DsRelatorio3 ListarRelatorio9(int IDPrefeitura, string Classific1)
        {

            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ProcessosBruno", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@strClassificacao", SqlDbType.VarChar,50);
            
            param1.Value = IDPrefeitura;
            // Classific1 longer than 50 characters is cut to 50. A null value leaves the parameter
            // unsent.
            param2.Value = Classific1;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            

            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Processo sem advogado*/
        public DsRelatorio3 ListarRelatorioProcessoSemAdvogado(int IDPrefeitura, int IDOrdem)
        {
            // Lists processes with no advocate through ju_RelatorioProcessoSemAdvogado under a
            // ten-minute limit. It sends only the prefeitura and the ordering value, and returns
            // the shared DsRelatorio3 shape.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessoSemAdvogado", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;


            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);


            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Processo em nome de um advogado da Prefeitura*/
        public DsRelatorio3 ListarRelatorio21(int IDPrefeitura, string Advogado, int IDOrdem)
        {
            // Lists processes held under one advocate's name through
            // ju_ProcessosPorAdvogadoPrefeitura. The advocate is matched as text of up to 100
            // characters, and the call is allowed 600 seconds.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ProcessosPorAdvogadoPrefeitura", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@strAdvogado", SqlDbType.VarChar, 100);
            SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = Advogado;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);


            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }

        }

        /*Processo de um assessor da Prefeitura*/
        public DsRelatorio3 ListarRelatorio19(int IDPrefeitura, string Assessor)
        {
            // Lists processes for one assessor through ju_ProcessosPorAssessor with a 600-second
            // limit, and returns rows in TbProcessoAJU of a DsRelatorio3. It takes no ordering
            // value.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ProcessosPorAssessor", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // @strAssessor is capped at 20 characters, while the judicial 30-day report sends its
            // assessor as 100 characters. A name over 20 characters is cut here before matching.
            SqlParameter param2 = new SqlParameter("@strAssessor", SqlDbType.VarChar, 20);

            param1.Value = IDPrefeitura;
            param2.Value = Assessor;
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            


            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        /*Processos aguardando encaminhamento/recebimento Adm*/
        public DsProcessoPendenteRecebimento ListarRelatorioProcessoAdminPendenteRecebimento(int IDPrefeitura, string Usuario, int IDOrdem)
        {

            // Lists administrative processes waiting to be forwarded or received through
            // ju_ListarRelatorioProcAdminPendenteRecebimento, and loads them into a
            // DsProcessoPendenteRecebimento. Usuario binds to @strDestino, so the user text
            // filters by destination.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioProcAdminPendenteRecebimento", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // The destination text is limited to 20 characters. A longer user name is cut before
            // it reaches the procedure.
            SqlParameter param2 = new SqlParameter("@strDestino", SqlDbType.VarChar, 20);
            SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = Usuario;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);

            DsProcessoPendenteRecebimento ds = new DsProcessoPendenteRecebimento();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Processos judiciais sem andamento a mais de 30 dias pra um tal de assessor*/
        public DsRelatorio3 ListarRelatorioProcessoJudicialMais30Dias(int IDPrefeitura, string LoginAssessor, int IDOrdem)
        {
            // Lists judicial processes for one assessor login that have gone more than 30 days
            // without movement. The 30-day rule is applied in the procedure; this method only
            // passes the prefeitura, the login and the ordering value. The default 30-second
            // timeout applies.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioProcessosJudiciaisamaisde30diasSemMovtacao", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // The login goes to @assessor with up to 100 characters, unlike ListarRelatorio19,
            // where the assessor is capped at 20.
            SqlParameter param2 = new SqlParameter("@assessor", SqlDbType.VarChar,100);
            SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = LoginAssessor;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);

            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Processo em grife*/
        public DsRelatorio3 ListarRelatorio3(int IDPrefeitura, int IDOrdem)
        {

            // Runs ju_Processosdegrife with the prefeitura and the ordering value, and fills
            // TbProcessoAJU of a DsRelatorio3. No timeout override is set.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_Processosdegrife", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);
            
            param1.Value = IDPrefeitura;
            param2.Value = IDOrdem;
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
           

            DsRelatorio3 ds = new DsRelatorio3();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

       
        #endregion

        #region Report View

        /*Relatorio22 - Repoert Viewver*/
        public DsRelatorio2 ListarRelatorio22(int IDPrefeitura, string DtInicio, string DtFim, string Usuario, string Requerente,
                string Requerido, string Acao, string Forum, string PrefComo, string Advogado, string Classific, string Vara)
        {

            // Sends twelve filters, including a date range, to ju_Relatorio22 under a ten-minute
            // limit and fills TbProcessoJJU of a DsRelatorio2. The text filters are passed as
            // given, and the procedure decides how empty or partial values match.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_Relatorio22", cx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = 600;

            // Each parameter's size caps its text. Acao can carry 250 characters, while PrefComo,
            // Classific and Vara carry 50.
            SqlParameter param1 = new SqlParameter("@IntIdPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@DtInicio", SqlDbType.DateTime);
            SqlParameter param3 = new SqlParameter("@usuario", SqlDbType.VarChar, 100);
            SqlParameter param4 = new SqlParameter("@requerido", SqlDbType.VarChar, 100);
            SqlParameter param5 = new SqlParameter("@requerente", SqlDbType.VarChar, 100);
            SqlParameter param6 = new SqlParameter("@tipoacao", SqlDbType.VarChar, 250);
            SqlParameter param7 = new SqlParameter("@forum", SqlDbType.VarChar, 100);
            SqlParameter param8 = new SqlParameter("@DtFinal", SqlDbType.DateTime);
            SqlParameter param9 = new SqlParameter("@PrefeituraRequerida", SqlDbType.VarChar, 50);
            SqlParameter param10 = new SqlParameter("@strAdvogado", SqlDbType.VarChar, 100);
            SqlParameter param11 = new SqlParameter("@strClassific", SqlDbType.VarChar, 50);
            SqlParameter param12 = new SqlParameter("@strVara", SqlDbType.VarChar, 50);
            

            param1.Value = IDPrefeitura;
            // Both dates are parsed before the try block with the current culture. Bad text throws
            // FormatException before any connection is opened.
            param2.Value = Convert.ToDateTime(DtInicio);
            param3.Value = Usuario;
            // Requerido goes to @requerido and Requerente to @requerente, even though the method
            // signature lists Requerente first. The values follow the parameter names, not the
            // argument order.
            param4.Value = Requerido;
            param5.Value = Requerente;
            param6.Value = Acao;
            param7.Value = Forum;
            // param9 gets its value and is added before param8. Parameters bind by name, so this
            // order does not change what the procedure receives.
            param9.Value = PrefComo;
            param8.Value = Convert.ToDateTime(DtFim);
            param10.Value = Advogado;
            param11.Value = Classific;
            param12.Value = Vara;
            

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);
            cmd.Parameters.Add(param6);
            cmd.Parameters.Add(param7);
            cmd.Parameters.Add(param9);
            cmd.Parameters.Add(param8);
            cmd.Parameters.Add(param10);
            cmd.Parameters.Add(param11);
            cmd.Parameters.Add(param12);
            

            DsRelatorio2 ds = new DsRelatorio2();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Manipulação de Status SQL -> View*/
        public DsRelatorio2 ListarRelatorio2(string Query)
        {

            // Runs the SQL text passed in as Query and loads its first result set into
            // TbProcessoJJU of a DsRelatorio2, with a ten-minute limit. No parameters are
            // attached, so all values come from whatever the caller put in the text.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            // CommandText is set from Query just below, so only the caller's text is executed,
            // never the string given to this constructor.
            SqlCommand cmd = new SqlCommand("Query", cx);
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = Query;
            cmd.CommandTimeout = 600;
            
            DsRelatorio2 ds = new DsRelatorio2();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoJJU"].BeginLoadData();
                // Fill matches result columns to the table's columns by name. A column the table
                // does not have is added to it, and a table column the query does not return is
                // left empty.
                adp.Fill(ds.TbProcessoJJU);
                ds.Tables["TbProcessoJJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }


        //Manipulação de Status SQL -> View 
        public DsRelatorio1 ListarRelatorio1(string Query)
        {

            // Works like ListarRelatorio2, but loads TbProcessoAJU of a DsRelatorio1 and sets no
            // timeout. A query running longer than 30 seconds fails with a timeout SqlException.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("Query", cx);
            cmd.CommandType = CommandType.Text;
            // Only the first result set of the text is loaded into the table, even if the text
            // returns more than one.
            cmd.CommandText = Query;
            

            DsRelatorio1 ds = new DsRelatorio1();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Consulta Processos Administrativo e Judicial*/
        public DsRelatorio1 ListarRelatorioProcessoAdmineJudicialPorParte(int IDPrefeitura, string NomeParte, string Arquivado, string ArquivoInterno, int IDOrdem)
        {
            // Finds administrative and judicial processes for one party name through
            // ju_ListarRelatorioProcessoAdminJudicialPorParte. It returns rows in TbProcessoAJU of
            // a DsRelatorio1, the same type ListarRelatorio1 fills.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioProcessoAdminJudicialPorParte", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter param2 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            // Arquivado and ArquivoInterno are limited to five characters each. The procedure
            // decides which flag values it recognises.
            SqlParameter param3 = new SqlParameter("@strArquivado", SqlDbType.VarChar, 5);
            SqlParameter param4 = new SqlParameter("@strArquivoInterno", SqlDbType.VarChar, 5);
            SqlParameter param5 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = NomeParte;
            param3.Value = Arquivado;
            param4.Value = ArquivoInterno;
            param5.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);
            cmd.Parameters.Add(param4);
            cmd.Parameters.Add(param5);

            DsRelatorio1 ds = new DsRelatorio1();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Consultar Processos Administrativo e Judicial - Processo que já passou em um usuario*/
        public DsRelatorio1 ListarRelatorioProcessoAdmineJudicialPorUsuario(int IDPrefeitura, string NomeUsuario, int IDOrdem)
        {
            // Lists administrative and judicial processes linked to one user name through
            // ju_ListarRelatorioProcessoAdminJudicialPorUsuario, with the ordering sent as
            // @intIDOrdem. No timeout override is set.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioProcessoAdminJudicialPorUsuario", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // This procedure also names its text input @strNome, but here it carries a user name
            // rather than a party name.
            SqlParameter param2 = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            param1.Value = IDPrefeitura;
            param2.Value = NomeUsuario;
            param3.Value = IDOrdem;

            cmd.Parameters.Add(param1);
            cmd.Parameters.Add(param2);
            cmd.Parameters.Add(param3);

            DsRelatorio1 ds = new DsRelatorio1();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                adp.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Lista dos processo que confirmados na base do NET*/
        public DsGestor ListarRelatorioGestor(int IDPrefeitura)
        {
            // Runs ju_RelatorioGestor with only the prefeitura and fills TbProcesso of a DsGestor.
            // This method and ListarRelatorioGestor1 are the only ones here that use that table.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioGestor", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);

            param1.Value = IDPrefeitura;

            cmd.Parameters.Add(param1);

            DsGestor ds = new DsGestor();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                // The table here is TbProcesso, not one of the JJU or AJU tables. The string and
                // the typed property must name the same table.
                ds.Tables["TbProcesso"].BeginLoadData();
                adp.Fill(ds.TbProcesso);
                ds.Tables["TbProcesso"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }

        /*Lista dos processo que confirmados na tela SMS*/
        public DsGestor ListarRelatorioGestor1(int IDPrefeitura)
        {
            // Differs from ListarRelatorioGestor only in calling ju_RelatorioGestor1. Both return
            // the same DsGestor shape, so a caller can bind either result to the same display.
            Conexao conexao = new Conexao();
            SqlConnection cx = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_RelatorioGestor1", cx);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);

            param1.Value = IDPrefeitura;

            cmd.Parameters.Add(param1);

            DsGestor ds = new DsGestor();
            SqlDataAdapter adp = new SqlDataAdapter();

            try
            {
                // The connection opened here is closed in finally after TbProcesso has been
                // filled, or after a failure.
                cx.Open();
                adp.SelectCommand = cmd;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcesso"].BeginLoadData();
                adp.Fill(ds.TbProcesso);
                ds.Tables["TbProcesso"].EndLoadData();

                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                cx.Close();
                cx.Dispose();
                cmd.Dispose();
            }
        }
        #endregion
    }
}
