/*
 * Wraps a set of SQL Server stored procedures for judicial cases, their phases, parties and
 * lawyers, a family of report listings and three small catalogues (Rito, Evento, Prognostico).
 * Each public method is one self-contained round trip: it builds a fresh connection from the
 * string that Conexao.StringConexao() returns, binds its arguments as typed SqlParameters, opens,
 * executes and closes inside one try/finally. The class holds no state, so calls need no order
 * among themselves beyond what the data requires. Reads return either a scalar taken from an
 * output parameter or a typed DataSet filled through a SqlDataAdapter. Any failure inside the try
 * reaches the caller as a plain Exception carrying only the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ZALVERIX
{
    /// <summary>
    /// The class has no fields, and every method works only on its own locals. One instance can
    /// therefore serve any number of calls, and concurrent calls share nothing held by this class.
    /// </summary>
    public class ProcessoJudicial
    {
        /// <summary>
        /// Nothing to initialise here, because each method creates its own Conexao helper and
        /// SqlConnection when it runs.
        /// </summary>
        public ProcessoJudicial()
        {
        }

        //Vai alterar o status do processo judicial, pq, como esta no sistema, toda vez que inclui uma fase, tem q ser alterado o status
        public void AlterarStatusProcessoJudicial(int IDProcesso)
            {
                // Runs ju_AlterarStatusProcessoJudicial for one case id and returns nothing; the
                // status rule itself lives in the procedure. IncluirFaseProcessoJudic,
                // AlterarFaseProcessoJudic and ExcluirFaseProcessoJudic do not call it. Refreshing
                // the status is therefore a separate call with its own connection and no shared
                // transaction, and if it fails, the phase change is already stored.
                Conexao objConexao = new Conexao();
                // The connection is created closed and nothing reaches the server until Open
                // inside the try. A malformed connection string throws ArgumentException right
                // here, outside the try, so it reaches the caller unwrapped.
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand AlterarStatus = new System.Data.SqlClient.SqlCommand("ju_AlteraStatusProcessoJudicial", Conexao);
                // With CommandType.StoredProcedure the command text is a procedure name, and
                // SqlClient passes the parameters by name. Every SqlParameter name must therefore
                // match the procedure's declaration exactly, while the order of the Add calls does
                // not matter. This holds for every method in the class.
                AlterarStatus.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;

                // Only @intIDProcesso is sent. Any other parameter the procedure declares must
                // have a default there, or the server rejects the call as missing a parameter.
                AlterarStatus.Parameters.Add(parIDProcesso);

                try
                {
                    // Open is the first contact with the server. An unreachable server or refused
                    // login throws here and goes through the catch before anything has executed.
                    Conexao.Open();
                    // The affected-row count that ExecuteNonQuery returns is discarded. A case id
                    // that matches nothing therefore completes without error unless the procedure
                    // raises one itself.
                    AlterarStatus.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    // Rethrowing as a new Exception keeps only the message. The original type
                    // (SqlException, FormatException, InvalidOperationException and so on), its
                    // error number and its stack trace are not passed on, so callers can catch
                    // only Exception and read Message. Every method in the class ends with this
                    // same catch.
                    throw new Exception(e.Message);
                }
                finally
                {
                    // The finally block runs on success and on the rethrow alike, so the
                    // connection is always closed and disposed. Close on a connection that never
                    // opened is allowed and does nothing, so a failed Open still reaches both
                    // Dispose calls.
                    Conexao.Close();
                    Conexao.Dispose();
                    AlterarStatus.Dispose();
                }
            }

            //retorna a quantidade de prazos a vencer (e que ainda não foram excedidos), de acordo com o usuario
            //se for Admin, retorna TODOS
            public int PegaQtdadePrazosASeremCumpridos(int IDUsuario)
            {
                // Asks ju_PegaQtdadePrazoJudicial for a single count delivered through the output
                // parameter @intTotal; no rows are read. Which deadlines count, and the wider
                // scope for administrators, are decided inside the procedure from the user id
                // alone.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Pegar = new System.Data.SqlClient.SqlCommand("ju_PegaQtdadePrazoJudicial", Conexao);
                Pegar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter outTotal = new System.Data.SqlClient.SqlParameter("@intTotal", SqlDbType.Int);

                parIDUsuario.Value = IDUsuario;
                // Output direction makes SqlClient send the parameter without a value. It then
                // copies the procedure's assignment back into outTotal.Value once ExecuteNonQuery
                // finishes.
                outTotal.Direction = ParameterDirection.Output;

                Pegar.Parameters.Add(parIDUsuario);
                Pegar.Parameters.Add(outTotal);

                try
                {
                    Conexao.Open();
                    // ExecuteNonQuery is enough here because the answer travels in the output
                    // parameter, not in a result set.
                    Pegar.ExecuteNonQuery();

                    // The return value is computed before the finally block closes the connection,
                    // which is why the output is read inside the try. ToString followed by
                    // Convert.ToInt32 turns the boxed number back into an int: 5 becomes "5" and
                    // then 5. If the procedure leaves @intTotal unset, Value is DBNull, whose
                    // ToString is an empty string. Convert.ToInt32("") then throws
                    // FormatException, which the catch turns into a plain Exception.
                    return Convert.ToInt32(outTotal.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Pegar.Dispose();
                }
            }

            //Pega o IDProcesso do processo judicial, de acordo com o nosso nro de ordem
            public int PegaIDProcessoJudicPorNumero(int IDPrefeitura, string Numero)
            {
                // Looks up a case id from the municipality id and the text Numero, returned
                // through the output @intIDProcesso. The parameter named @intNumero is bound as
                // VarChar(50), so Numero travels as text. SqlClient sends only the first 50
                // characters of a longer value, without error.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand PegaID = new System.Data.SqlClient.SqlCommand("ju_PegaIDProcessoJudicPorNumero", Conexao);
                PegaID.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNumero = new System.Data.SqlClient.SqlParameter("@intNumero", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter outID = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNumero.Value = Numero;
                outID.Direction = ParameterDirection.Output;

                PegaID.Parameters.Add(parIDPrefeitura);
                PegaID.Parameters.Add(parNumero);
                PegaID.Parameters.Add(outID);

                try
                {
                    // One connection per lookup: calling this in a loop opens and closes a
                    // connection on every iteration.
                    Conexao.Open();
                    PegaID.ExecuteNonQuery();
                    // What comes back when nothing matches is the procedure's choice. Any number
                    // it assigns is returned as is. An unset output (DBNull) makes Convert.ToInt32
                    // of an empty string throw, so the caller receives an Exception instead of an
                    // id.
                    return Convert.ToInt32(outID.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    PegaID.Dispose();
                }
            }

            public int PegaIDProcessoJudic(int IDPrefeitura, string Numero, int Ano)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand PegaID = new System.Data.SqlClient.SqlCommand("ju_PegaIDProcessoJudic", Conexao);
                PegaID.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNumero = new System.Data.SqlClient.SqlParameter("@intNumero", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter outID = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parAno = new System.Data.SqlClient.SqlParameter("@intAno", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNumero.Value = Numero;
                outID.Direction = ParameterDirection.Output;
                parAno.Value = Ano;

                PegaID.Parameters.Add(parIDPrefeitura);
                PegaID.Parameters.Add(parNumero);
                // The output parameter is added between the inputs. This is fine only because
                // binding is by name, as noted for the first method.
                PegaID.Parameters.Add(outID);
                PegaID.Parameters.Add(parAno);

                try
                {
                    Conexao.Open();
                    PegaID.ExecuteNonQuery();
                    // Same conversion path as the other scalar readers: an assigned int comes back
                    // unchanged, while DBNull ends in a wrapped FormatException.
                    return Convert.ToInt32(outID.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    PegaID.Dispose();
                }
            }

        //Lista um advogados relacionados ao processo judicial
        public DsAdvogadoJU ListarAdvogadosNoProcesso(int IDProcesso, int Tipo)
            {
                // Fills the TbAdvogadoJU table of a fresh DsAdvogadoJU with the rows of
                // ju_ListarAdvogadosDasPartes for one case. Tipo is passed unchanged as
                // @intIDTipo; here the name @intIDTipo is used, while the remove and include
                // methods send the same kind of value as @intTipo.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarAdvogado = new System.Data.SqlClient.SqlCommand("ju_ListarAdvogadosDasPartes", Conexao);
                ListarAdvogado.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;
                parIDTipo.Value = Tipo;

                ListarAdvogado.Parameters.Add(parIDProcesso);
                ListarAdvogado.Parameters.Add(parIDTipo);

                // The typed DataSet is created before the try. If the procedure or the load fails,
                // the set is discarded and the caller gets the exception, never a partly filled
                // set.
                DsAdvogadoJU ds = new DsAdvogadoJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    // The connection is opened before Fill. SqlDataAdapter.Fill leaves an already
                    // open connection open, so the finally block remains responsible for closing
                    // it.
                    Conexao.Open();
                    // SelectCommand carries its own connection, so the adapter is never given a
                    // connection or connection string of its own.
                    Adapter.SelectCommand = ListarAdvogado;

                    // EnforceConstraints = false stops the typed DataSet from checking its keys,
                    // uniqueness and non-null rules. Rows that break the schema, such as duplicate
                    // keys or nulls in required columns, then load instead of throwing.
                    ds.EnforceConstraints = false;
                    // BeginLoadData suspends notifications, index maintenance and constraint
                    // checks while rows are added. The table name string must match the typed
                    // table, because Tables[...] returns null for an unknown name and this call
                    // would then throw NullReferenceException.
                    ds.Tables["TbAdvogadoJU"].BeginLoadData();
                    // Fill maps result columns to table columns by name. Result columns the typed
                    // table lacks are added to it under the default MissingSchemaAction.Add, and
                    // typed columns the result lacks stay null.
                    Adapter.Fill(ds.TbAdvogadoJU);
                    // EndLoadData resumes notifications and indexes. With constraints switched off
                    // on the DataSet, it does not reject the loaded rows. Zero rows is not an
                    // error: the caller gets the DataSet with an empty table.
                    ds.Tables["TbAdvogadoJU"].EndLoadData();

                    // The DataSet is disconnected from the database, so it stays usable after the
                    // finally block closes the connection.
                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarAdvogado.Dispose();
                }
            }

        //No lugar somente do nosso nro de ordem, aparece tbm o nro do processo. Serve pra tabelas q estao na alimentação
        public DsClassificacaoJU ListarClassificacaoDiego(int IDPrefeitura)
            {
                // Loads the rows of ju_ListarClassificacaoCompleta for one municipality into the
                // TbClassificacao1 table of a DsClassificacaoJU. The municipality id is the only
                // filter sent.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Listar = new System.Data.SqlClient.SqlCommand("ju_ListarClassificacaoCompleta", Conexao);
                Listar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;

                Listar.Parameters.Add(parIDPrefeitura);

                DsClassificacaoJU ds = new DsClassificacaoJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = Listar;

                    // Same relaxed load as the other listing methods: constraints off, and
                    // BeginLoadData/EndLoadData around Fill, here on TbClassificacao1.
                    ds.EnforceConstraints = false;
                    ds.Tables["TbClassificacao1"].BeginLoadData();
                    Adapter.Fill(ds.TbClassificacao1);
                    ds.Tables["TbClassificacao1"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Listar.Dispose();
                }
            }

        //Lista as partes de um processo judicial
        public DsParteJU ListarPartesDoProcesso(int IDProcesso, int IDTipo)
        {
            // Loads the party rows of one case, narrowed by IDTipo, into DsParteJU.TbParteJU
            // through ju_ListarParteProcesso. It takes the same kind of type value as
            // RemoverParteProcesso and IncluirPartesNoProcesso. A caller can therefore read the
            // current list for one type, remove it and write the new one back for that same type.
            Conexao objConexao = new Conexao();
            System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
            System.Data.SqlClient.SqlCommand ListarParte = new System.Data.SqlClient.SqlCommand("ju_ListarParteProcesso", Conexao);
            ListarParte.CommandType = CommandType.StoredProcedure;
            System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
            System.Data.SqlClient.SqlParameter parIDTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

            parIDProcesso.Value = IDProcesso;
            parIDTipo.Value = IDTipo;

            ListarParte.Parameters.Add(parIDProcesso);
            ListarParte.Parameters.Add(parIDTipo);

            // A new DsParteJU per call: nothing is cached between calls, and each result reflects
            // the database at the moment of the Fill.
            DsParteJU ds = new DsParteJU();
            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {

                Conexao.Open();
                Adapter.SelectCommand = ListarParte;

                ds.EnforceConstraints = false;
                ds.Tables["TbParteJU"].BeginLoadData();
                // If the procedure returns several result sets, only the first lands in TbParteJU,
                // because Fill is given a single DataTable.
                Adapter.Fill(ds.TbParteJU);
                ds.Tables["TbParteJU"].EndLoadData();

                return ds;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                Conexao.Close();
                Conexao.Dispose();
                ListarParte.Dispose();
            }
        }

        //Remove os advogados em uma lista de um processo.
        //Normalmente, segue a sequencia: Remove -> Inclui, para que se possa fazer alterações
        public void RemoverAdvogadosNoProcesso(int IDProcesso, int IDTipo)
            {
                // Clears the lawyer links of one case for one @intTipo via
                // ju_RemoverAdvogadoNoProcesso. The remove-then-include sequence runs as separate
                // calls, each with its own connection and no shared transaction. If an include
                // fails after this removal, the removed links stay gone until the list is written
                // again.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Remover = new System.Data.SqlClient.SqlCommand("ju_RemoverAdvogadoNoProcesso", Conexao);
                Remover.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intTipo", SqlDbType.Int);

                // The value received as IDTipo goes to the procedure parameter named @intTipo.
                // ListarAdvogadosNoProcesso sends the same kind of value as @intIDTipo; both names
                // belong to their own procedures.
                parIDProcesso.Value = IDProcesso;
                parTipo.Value = IDTipo;

                Remover.Parameters.Add(parIDProcesso);
                Remover.Parameters.Add(parTipo);

                try
                {
                    Conexao.Open();
                    // No output and no row count are kept, so removing from a case that has no
                    // links of that type completes silently.
                    Remover.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Remover.Dispose();
                }
            }

        //Inclui os advogados de um processo judicial específico
            public void IncluirAdvogadosNoProcesso(int IDProcesso, int IDTipo, int IDAdvogado)
            {
                // Adds one lawyer link per call, so a list of n lawyers means n calls and n
                // connections after one RemoverAdvogadosNoProcesso. Whether adding the same
                // IDAdvogado twice is rejected or stored twice is decided by
                // ju_IncluirAdvogadoNoProcesso, not here.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirAdvogadoNoProcesso", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDAdvogado = new System.Data.SqlClient.SqlParameter("@intIDAdvogado", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intTipo", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;
                parIDAdvogado.Value = IDAdvogado;
                parTipo.Value = IDTipo;

                // The parameters are added in the order processo, advogado, tipo, which differs
                // from the argument order of the method. Because binding is by name, each value
                // still reaches its own procedure parameter.
                Incluir.Parameters.Add(parIDProcesso);
                Incluir.Parameters.Add(parIDAdvogado);
                Incluir.Parameters.Add(parTipo);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

            //Remove as partes (requerente ou requerido) de um processo.
            //Normalmente, segue a sequencia: Remove -> Inclui, para que se possa fazer alterações
        public void RemoverParteProcesso(int IDProcesso, int IDTipo)
            {
                // The counterpart of RemoverAdvogadosNoProcesso for parties. It deletes the party
                // links of one case for one @intTipo in its own connection, ahead of the
                // IncluirPartesNoProcesso calls that rebuild the list.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Remover = new System.Data.SqlClient.SqlCommand("ju_RemoverParteNoProcesso", Conexao);
                Remover.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intTipo", SqlDbType.Int);

                // As with lawyers, IDTipo goes out as @intTipo here, and the listing method sends
                // it as @intIDTipo.
                parIDProcesso.Value = IDProcesso;
                parTipo.Value = IDTipo;

                Remover.Parameters.Add(parIDProcesso);
                Remover.Parameters.Add(parTipo);

                try
                {
                    Conexao.Open();
                    Remover.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Remover.Dispose();
                }
            }

        //Inclui uma parte (requerente ou requerido) de um processo judicial específico
            public void IncluirPartesNoProcesso(int IDProcesso, int IDTipo, int IDRequer)
            {
                // Adds one party link per call through ju_IncluirParteNoProcesso. A list of n
                // parties costs n separate connections and commands, none of them sharing a
                // transaction.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirParteNoProcesso", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDParte = new System.Data.SqlClient.SqlParameter("@intIDParte", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intTipo", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;
                // The argument named IDRequer is sent as @intIDParte.
                parIDParte.Value = IDRequer;
                parTipo.Value = IDTipo;

                Incluir.Parameters.Add(parIDProcesso);
                Incluir.Parameters.Add(parIDParte);
                Incluir.Parameters.Add(parTipo);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

            //O usuario digita o numero do processo judicial, e a função retorna, se houver, o ano do processo administrativo q existe atrelado ao judicial
            public string PegaAnoProcAdminPeloProcJudicial(int IDPrefeitura, string NumeroProcJudic, int AnoProcJudic)
            {
                // Reads, through the output @intAnoProcAdmin, the year of the administrative case
                // tied to a judicial case. The judicial case is identified by municipality, number
                // and year. The judicial year goes in as Int under the parameter named
                // @strAnoProcJudic, and the number as VarChar(50).
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Pega = new System.Data.SqlClient.SqlCommand("ju_PegaAnoProcAdminPorJudicial", Conexao);
                Pega.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNums = new System.Data.SqlClient.SqlParameter("@strNumProcJudic", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parAno = new System.Data.SqlClient.SqlParameter("@strAnoProcJudic", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parRetorno = new System.Data.SqlClient.SqlParameter("@intAnoProcAdmin", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNums.Value = NumeroProcJudic;
                parAno.Value = AnoProcJudic;
                parRetorno.Direction = ParameterDirection.Output;

                Pega.Parameters.Add(parIDPrefeitura);
                Pega.Parameters.Add(parNums);
                Pega.Parameters.Add(parAno);
                Pega.Parameters.Add(parRetorno);

                try
                {
                    Conexao.Open();
                    // ExecuteNonQuery completes the call and fills parRetorno.Value. Any result
                    // sets the procedure might also produce are discarded.
                    Pega.ExecuteNonQuery();

                    // The output is compared as text. "0" means no linked case and becomes an
                    // empty string; any other number is returned as its digits, so 7 comes back as
                    // "7". An unset output is DBNull, whose ToString is already empty, so it also
                    // yields an empty string, through the first branch. Callers therefore test for
                    // "" before parsing.
                    if (parRetorno.Value.ToString() != "0")
                        return parRetorno.Value.ToString();
                    else
                        return "";
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Pega.Dispose();
                }
            }

        //Pega o IDForum, de acordo com a descrição
            public int PegaIDForum(int IDPrefeitura, string Forum)
            {
                // Maps a forum description to its id for one municipality, returned through
                // @intRetorno. The description is VarChar(250), so longer text is cut to 250
                // characters. Whether the match is exact or partial, and what an unknown
                // description returns, is up to ju_PegaIDForum.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand PegaID = new System.Data.SqlClient.SqlCommand("ju_PegaIDForum", Conexao);
                PegaID.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parForum = new System.Data.SqlClient.SqlParameter("@strForum", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parForum.Value = Forum;
                parRetorno.Direction = ParameterDirection.Output;

                PegaID.Parameters.Add(parIDPrefeitura);
                PegaID.Parameters.Add(parForum);
                PegaID.Parameters.Add(parRetorno);

                try
                {
                    Conexao.Open();
                    // Only the output parameter carries the answer, so the command is run as a
                    // non-query.
                    PegaID.ExecuteNonQuery();

                    // An unset output ends in the FormatException path shared by the scalar
                    // readers; an assigned number, whatever it is, comes back unchanged.
                    return Convert.ToInt32(parRetorno.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    PegaID.Dispose();
                }
            }

        //Lista uma fase específica de um processo judicial
            public DsFasesJU ListarFaseProcessoJudicEspecifica(int IDFase)
            {
                // Loads a single phase, by its id, into DsFasesJU.TbFasesJU, the same table that
                // ListarFaseProcessoJudic fills with all phases of a case. Both results can
                // therefore be read with the same column access. An id with no phase leaves the
                // table empty rather than throwing.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarFase = new System.Data.SqlClient.SqlCommand("ju_ListarFaseJudicial", Conexao);
                ListarFase.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDFase = new System.Data.SqlClient.SqlParameter("@intIDFase", SqlDbType.Int);

                parIDFase.Value = IDFase;

                ListarFase.Parameters.Add(parIDFase);

                DsFasesJU ds = new DsFasesJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarFase;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbFasesJU"].BeginLoadData();
                    // The same typed table filled with at most what the procedure returns for one
                    // id. Constraints are off, so even duplicate rows would load.
                    Adapter.Fill(ds.TbFasesJU);
                    ds.Tables["TbFasesJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarFase.Dispose();
                }
            }

        //Pega todas as fases do processo informado
            public DsFasesJU ListarFaseProcessoJudic(int IDProcesso)
            {
                // Loads all phases of one case from ju_ListarTodasFasesJudicial. Row order is
                // whatever the procedure returns, because Fill preserves the order of the result
                // set.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarFase = new System.Data.SqlClient.SqlCommand("ju_ListarTodasFasesJudicial", Conexao);
                ListarFase.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;

                ListarFase.Parameters.Add(parIDProcesso);

                // A new DsFasesJU each time, so rows from an earlier call never mix with this
                // result.
                DsFasesJU ds = new DsFasesJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarFase;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbFasesJU"].BeginLoadData();
                    Adapter.Fill(ds.TbFasesJU);
                    ds.Tables["TbFasesJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarFase.Dispose();
                }
            }

        //Inclui uma nova fase em um processo judicial
        public bool IncluirFaseProcessoJudic(int IDProcesso, string Andamento, int Dias, string Prazo, string ExpedirAviso, string Arquivado, string DtCadastro, int IDUsuario)
            {
                // Inserts one phase through ju_IncluirFasesJudicial. The method returns true only
                // after ExecuteNonQuery completes and throws otherwise, so false never occurs and
                // the bool carries no extra information. Inserting a phase does not refresh the
                // case status; that is done separately by AlterarStatusProcessoJudicial.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirFasesJudicial", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                // Andamento is bound as VarChar(5000). Text past 5000 characters is cut by
                // SqlClient before sending, without any error.
                System.Data.SqlClient.SqlParameter parAndamento = new System.Data.SqlClient.SqlParameter("@strAndamento", SqlDbType.VarChar, 5000);
                System.Data.SqlClient.SqlParameter parPrazoDias = new System.Data.SqlClient.SqlParameter("@intPrazoDias", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrazoData = new System.Data.SqlClient.SqlParameter("@dtPrazoData", SqlDbType.DateTime);
                // ExpedirAviso and Arquivado are short strings of at most 5 characters each. Their
                // allowed values are not checked here, only by whatever the procedure or table
                // enforces.
                System.Data.SqlClient.SqlParameter parExpedirAviso = new System.Data.SqlClient.SqlParameter("@strExpedirAviso", SqlDbType.VarChar, 5);
                System.Data.SqlClient.SqlParameter parArquivado = new System.Data.SqlClient.SqlParameter("@strArquivado", SqlDbType.VarChar, 5);
                System.Data.SqlClient.SqlParameter parDtCadastro = new System.Data.SqlClient.SqlParameter("@dtDataCadastro", SqlDbType.DateTime);
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);

                parIDProcesso.Value = IDProcesso;
                parAndamento.Value = Andamento;
                parPrazoDias.Value = Dias;
                // Both date strings are parsed with Convert.ToDateTime under the thread's current
                // culture before the try block. An unparsable text, for example an empty string,
                // throws FormatException directly to the caller, unwrapped, and no connection is
                // opened. The same text can give different dates under different cultures, because
                // day and month positions follow the culture.
                parPrazoData.Value = Convert.ToDateTime(Prazo);
                parExpedirAviso.Value = ExpedirAviso;
                parArquivado.Value = Arquivado;
                // DtCadastro is taken from the caller rather than from the server clock, so the
                // recorded registration moment is whatever text was passed in.
                parDtCadastro.Value = Convert.ToDateTime(DtCadastro);
                parIDUsuario.Value = IDUsuario;

                Incluir.Parameters.Add(parIDProcesso);
                Incluir.Parameters.Add(parAndamento);
                Incluir.Parameters.Add(parPrazoDias);
                Incluir.Parameters.Add(parPrazoData);
                Incluir.Parameters.Add(parExpedirAviso);
                Incluir.Parameters.Add(parArquivado);
                Incluir.Parameters.Add(parDtCadastro);
                Incluir.Parameters.Add(parIDUsuario);

                try
                {
                    Conexao.Open();
                    // The phase row and the later status refresh are two separate statements on
                    // two connections; nothing here ties them together.
                    Incluir.ExecuteNonQuery();
                    return true;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

        //Pega todos os processos judiciais, seguindo um filtro (a string com a consulta), passado pelos parametros
            public DsProcessoJJU ListarProcessoJudicPorFiltro(int IDPrefeitura, string Filtro)
            {
                // Sends a whole SELECT statement, not just a condition, as @strFiltro to
                // ju_ListarProcessoJudicialPorFiltros, and sends the municipality id separately as
                // well. How the procedure uses that text is not visible from this method.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarProcessoJudicialPorFiltros", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                // The statement travels in a VarChar(1000) parameter. With IDPrefeitura 3, the
                // fixed prefix plus " AND " takes 55 characters, leaving 945 for Filtro. Anything
                // beyond 1000 is cut, which leaves a truncated condition.
                System.Data.SqlClient.SqlParameter parFiltro = new System.Data.SqlClient.SqlParameter("@strFiltro", SqlDbType.VarChar, 1000);

                // Filtro is appended verbatim after AND, so it must be a complete SQL condition on
                // TbProcessoJJU columns. With IDPrefeitura 3 and Filtro "X = 1" the text becomes
                // SELECT * FROM TbProcessoJJU WHERE IDPrefeitura = 3 AND X = 1. An empty Filtro
                // leaves the statement ending in AND, which is not valid SQL.
                string Consulta = "SELECT * FROM TbProcessoJJU WHERE IDPrefeitura = " + IDPrefeitura.ToString() + " AND " + Filtro;

                parIDPrefeitura.Value = IDPrefeitura;
                parFiltro.Value = Consulta;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parFiltro);

                // DsProcessoJJU is the same type returned by ListarProcessoJudic and
                // ListarProcessoJudicEspecialSemAndamento. Whatever columns the SELECT * yields
                // are mapped onto TbProcessoJJU by name.
                DsProcessoJJU ds = new DsProcessoJJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do forum informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorForum(int IDPrefeitura, string Forum, int Tipo)
            {
                // Loads report rows filtered by forum text (VarChar 250) and Tipo into the
                // TbProcessoJJU table of DsRelatorioProcJudic. That DataSet shares its table name
                // with DsProcessoJJU but is a separate typed DataSet, so results of the two
                // families are not interchangeable objects.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorForum", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parForum = new System.Data.SqlClient.SqlParameter("@strForum", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parForum.Value = Forum;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parForum);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    // Unlike most listing methods, this one fills without switching constraints
                    // off or bracketing Fill with BeginLoadData/EndLoadData. The typed table's
                    // keys and non-null rules therefore stay in force, and rows that break them
                    // make the load fail. That failure reaches the caller wrapped like any other.
                    Adapter.Fill(ds.TbProcessoJJU);

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro de assunto informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorAssunto(int IDPrefeitura, string Assunto, int Tipo)
            {
                // Report rows filtered by subject text (VarChar 250) and Tipo, through
                // ju_ListarRelatorioProcJudicPorAssunto, into DsRelatorioProcJudic.TbProcessoJJU.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorAssunto", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parAssunto = new System.Data.SqlClient.SqlParameter("@strAssunto", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parAssunto.Value = Assunto;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parAssunto);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    // Same direct Fill as the forum report: the typed constraints stay on during
                    // the load.
                    Adapter.Fill(ds.TbProcessoJJU);

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com a parte da ação (requerente/requerido) informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorParte(int IDPrefeitura, string Parte, int IDTipo, int Tipo)
            {
                // Report rows filtered by party name (VarChar 100, longer text cut to 100)
                // together with two type values, through ju_ListarRelatorioProcJudicPorParte.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorParte", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parParte = new System.Data.SqlClient.SqlParameter("@strParte", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parIDTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo1", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parParte.Value = Parte;
                // Here IDTipo fills @intIDTipo and Tipo fills @intIDTipo1, while in the other
                // report methods Tipo is the value sent as @intIDTipo. Swapping the two arguments
                // changes which procedure parameter each one reaches.
                parIDTipo.Value = IDTipo;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parParte);
                ListarProcesso.Parameters.Add(parIDTipo);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    // This report also fills with constraints on, like the forum and subject
                    // reports.
                    Adapter.Fill(ds.TbProcessoJJU);

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do advogado informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorAdvogado(int IDPrefeitura, string Advogado, int Tipo)
            {
                // Report rows filtered by lawyer name (VarChar 100) and Tipo. This one uses the
                // relaxed load, with constraints off and BeginLoadData/EndLoadData around Fill.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorAdvogado", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parAdvogado = new System.Data.SqlClient.SqlParameter("@strAdvogado", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parAdvogado.Value = Advogado;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parAdvogado);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do nossoNumero informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorNossoNumero(int IDPrefeitura, string NumOrdem, int Tipo)
            {
                // @strNossoNumero is VarChar(20), the same width IncluirProcessoJudic and
                // AlterarProcessoJudic use to store NossoNum. A search text longer than 20
                // characters is cut to its first 20 before it reaches the procedure.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorNossoNumero", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNossoNumero = new System.Data.SqlClient.SqlParameter("@strNossoNumero", SqlDbType.VarChar, 20);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNossoNumero.Value = NumOrdem;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parNossoNumero);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do nroOrdem informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorNumeroOrdem(int IDPrefeitura, string NumOrdem, int Tipo)
            {
                // Report rows filtered by the internal order number, sent as VarChar(50), the
                // width of @intNumOrdem when a case is stored or updated.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorNumeroOrdem", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNumOrdem = new System.Data.SqlClient.SqlParameter("@strNumOrdem", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNumOrdem.Value = NumOrdem;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parNumOrdem);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do nro do processo informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorNumero(int IDPrefeitura, string NumProc, int Tipo)
            {
                // Calls ju_ListarRelatorioProcJudicPorNumeroProcesso, whose name differs from the
                // method's. The number goes as VarChar(50), the same width as @intNumProc when a
                // case is stored.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorNumeroProcesso", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNumProc = new System.Data.SqlClient.SqlParameter("@strNumProc", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parNumProc.Value = NumProc;
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parNumProc);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do usuario informado, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorUsuario(int IDPrefeitura, int IDUsuario, int Tipo)
            {
                // Report rows filtered by user id and Tipo; all three values are Int, so no
                // truncation or parsing applies here.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorUsuario", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDUsuario.Value = IDUsuario;
                parIDTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parIDUsuario);
                ListarProcesso.Parameters.Add(parIDTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos, de acordo com o filtro do da ação informada, no Relatorio dos Processos Judiciais
            public DsRelatorioProcJudic ListarRelatorioProcJudicPorData(int IDPrefeitura, string Data, int Tipo)
            {
                // Report rows filtered by one date and Tipo through
                // ju_ListarRelatorioProcJudicPorData.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudicPorData", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parData = new System.Data.SqlClient.SqlParameter("@dtData", SqlDbType.DateTime);
                System.Data.SqlClient.SqlParameter parTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                // Data is parsed with Convert.ToDateTime before the try, so a bad or empty date
                // throws FormatException unwrapped. A text with no time part parses to midnight of
                // that day; whether the procedure matches the whole day or that exact instant is
                // its own rule.
                parData.Value = Convert.ToDateTime(Data);
                parTipo.Value = Tipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parData);
                ListarProcesso.Parameters.Add(parTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista os processos do sistema, se não tiver filtro algum
            public DsRelatorioProcJudic ListarRelatorioProcJudicSemFiltro(int IDPrefeitura, int IDTipo)
            {
                // Report rows for a whole municipality, narrowed only by IDTipo, via
                // ju_ListarRelatorioProcJudic. This is the unfiltered counterpart of the report
                // methods above.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarRelatorioProcJudic", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDTipo = new System.Data.SqlClient.SqlParameter("@intIDTipo", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDTipo.Value = IDTipo;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parIDTipo);

                DsRelatorioProcJudic ds = new DsRelatorioProcJudic();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Lista OS PROCESSOS DE GRIFE, que não possuem observação alguma
            public DsProcessoJJU ListarProcessoJudicEspecialSemAndamento(int IDUsuario)
            {
                // Keyed only by user id; no municipality parameter is sent, so any municipality
                // scoping happens inside ju_ListaProcessosdegrifeSemAndamento. Results land in
                // DsProcessoJJU, the same DataSet type as the case listings.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListaProcessosdegrifeSemAndamento", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);

                parIDUsuario.Value = IDUsuario;

                ListarProcesso.Parameters.Add(parIDUsuario);

                DsProcessoJJU ds = new DsProcessoJJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Pega todos os processos judiciais
            public DsProcessoJJU ListarProcessoJudic(int IDPrefeitura, int IDProcesso)
            {
                // Sends both the municipality id and a case id to ju_ListarProcessoJudicial. How
                // IDProcesso shapes the rows returned is decided by the procedure, not by this
                // method.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand ListarProcesso = new System.Data.SqlClient.SqlCommand("ju_ListarProcessoJudicial", Conexao);
                ListarProcesso.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDProcesso.Value = IDProcesso;

                ListarProcesso.Parameters.Add(parIDPrefeitura);
                ListarProcesso.Parameters.Add(parIDProcesso);

                // Loads into the same DsProcessoJJU type as the filtered listing, so the caller
                // can treat both results alike.
                DsProcessoJJU ds = new DsProcessoJJU();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarProcesso;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbProcessoJJU"].BeginLoadData();
                    Adapter.Fill(ds.TbProcessoJJU);
                    ds.Tables["TbProcessoJJU"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarProcesso.Dispose();
                }
            }

        //Exclui uma fase de um processo judicial
        public void ExcluirFaseProcessoJudic(int IDFase)
            {
                // Deletes one phase by id. Like the phase insert, it does not call
                // AlterarStatusProcessoJudicial, so the case status is refreshed only if the
                // caller does so separately.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Excluir = new System.Data.SqlClient.SqlCommand("ju_ExcluirFaseJudicial", Conexao);
                Excluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDFase = new System.Data.SqlClient.SqlParameter("@intIDFase", SqlDbType.Int);

                parIDFase.Value = IDFase;

                Excluir.Parameters.Add(parIDFase);

                try
                {
                    Conexao.Open();
                    // The affected-row count is discarded, so deleting an id that does not exist
                    // ends without error unless the procedure raises one.
                    Excluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Excluir.Dispose();
                }
            }

        //Altera uma fase de um processo judicial
            public void AlterarFaseProcessoJudic(int IDFase, string Providencia, int PrazoDias, string PrazoData, string Aviso)
            {
                // Updates the text, deadline in days, deadline date and notice flag of one phase.
                // The text is sent as @strProvidencia with a limit of 2000 characters, while the
                // insert's Andamento allows 5000.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Alterar = new System.Data.SqlClient.SqlCommand("ju_AlterarFaseJudicial", Conexao);
                Alterar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDFase = new System.Data.SqlClient.SqlParameter("@intIDFase", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parProvidencia = new System.Data.SqlClient.SqlParameter("@strProvidencia", SqlDbType.VarChar, 2000);
                System.Data.SqlClient.SqlParameter parPrazoDias = new System.Data.SqlClient.SqlParameter("@intPrazoDias", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrazoData = new System.Data.SqlClient.SqlParameter("@dtPrazoData", SqlDbType.DateTime);
                System.Data.SqlClient.SqlParameter parAviso = new System.Data.SqlClient.SqlParameter("@strAviso", SqlDbType.VarChar, 5);

                parIDFase.Value = IDFase;
                parProvidencia.Value = Providencia;
                parPrazoDias.Value = PrazoDias;
                // PrazoData is parsed before the try, as in the insert: an unparsable string
                // throws FormatException to the caller without wrapping, and no connection is
                // opened.
                parPrazoData.Value = Convert.ToDateTime(PrazoData);
                parAviso.Value = Aviso;

                Alterar.Parameters.Add(parIDFase);
                Alterar.Parameters.Add(parProvidencia);
                Alterar.Parameters.Add(parPrazoDias);
                Alterar.Parameters.Add(parPrazoData);
                Alterar.Parameters.Add(parAviso);

                try
                {
                    Conexao.Open();
                    Alterar.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Alterar.Dispose();
                }
            }

        //Altera os dados de um processo judicial
        public void AlterarProcessoJudic(int IDUsuario, int IDProcesso, string NumProc, string DataDistrib, string QtdeVol,
                                         string TipoProc, string NumProcOrigem, int AnoProcOrigem, string NumOrdem, int AnoOrdem, string Forum, string CartorioVara, string Assunto, string Obs, string Classific,
                                         string TemProcAdmin, string NumProcAdmin, int AnoProcAdmin, double Valor, string TemAnexo, string PrefComo, string NossoNum, int AnoNovoNumero, int IDOrigem, string Setor, string Rito, string Classific1, string Arquivado)
            {
                // Rewrites one case record with 28 values through ju_AlterarProcessoJudicial. It
                // takes the insert's fields, except that IDProcesso replaces IDPrefeitura as the
                // target, and it adds Arquivado. Lawyers and parties are not part of this
                // statement; they change only through their own remove and include methods.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Alterar = new System.Data.SqlClient.SqlCommand("ju_AlterarProcessoJudicial", Conexao);
                Alterar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                // Every string parameter has a fixed size, and longer input is cut silently: an
                // Obs of 300 characters reaches the procedure as its first 250. A null string
                // leaves Value null, which SqlClient treats as not supplied, so the procedure's
                // default applies or the call fails for a required parameter.
                System.Data.SqlClient.SqlParameter parNumProc = new System.Data.SqlClient.SqlParameter("@intNumProc", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parDataDistrib = new System.Data.SqlClient.SqlParameter("@dtDataDistrib", SqlDbType.DateTime);
                System.Data.SqlClient.SqlParameter parQtdeVol = new System.Data.SqlClient.SqlParameter("@strQtde", SqlDbType.VarChar, 20);
                System.Data.SqlClient.SqlParameter parTipoProc = new System.Data.SqlClient.SqlParameter("@strTipoProc", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parNumProcOrigem = new System.Data.SqlClient.SqlParameter("@intNumProcOrigem", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parNumOrdem = new System.Data.SqlClient.SqlParameter("@intNumOrdem", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parAnoOrdem = new System.Data.SqlClient.SqlParameter("@intAnoOrdem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parForum = new System.Data.SqlClient.SqlParameter("@strNomeForum", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parAssunto = new System.Data.SqlClient.SqlParameter("@strAssunto", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parObs = new System.Data.SqlClient.SqlParameter("@strObs", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parClassific = new System.Data.SqlClient.SqlParameter("@strClassificacao", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTemProcAdmin = new System.Data.SqlClient.SqlParameter("@strTemProcAdmin", SqlDbType.VarChar, 5);
                System.Data.SqlClient.SqlParameter parNumProcAdmin = new System.Data.SqlClient.SqlParameter("@intNumProcAdmin", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTemAnexo = new System.Data.SqlClient.SqlParameter("@strTemAnexo", SqlDbType.VarChar, 5);
                // The 2 is the Size argument of this SqlParameter constructor. Precision and Scale
                // are not set on the client, so rounding of Valor follows the procedure or column
                // declaration.
                System.Data.SqlClient.SqlParameter parValor = new System.Data.SqlClient.SqlParameter("@fltValor", SqlDbType.Decimal, 2);
                System.Data.SqlClient.SqlParameter parAnoProcOrigem = new System.Data.SqlClient.SqlParameter("@intAnoProcOrigem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrefComo = new System.Data.SqlClient.SqlParameter("@strPrefComo", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parNossoNum = new System.Data.SqlClient.SqlParameter("@strNossoNumero", SqlDbType.VarChar, 20);
                System.Data.SqlClient.SqlParameter parAnoProcAdmin = new System.Data.SqlClient.SqlParameter("@intAnoProcAdmin", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parAnoNovoNumero = new System.Data.SqlClient.SqlParameter("@intAnoNovoNumero", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDOrigem = new System.Data.SqlClient.SqlParameter("@intIDOrigem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parSetor = new System.Data.SqlClient.SqlParameter("@strSetor", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parRito = new System.Data.SqlClient.SqlParameter("@strRito", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parClassific1 = new System.Data.SqlClient.SqlParameter("@strClassificacao1", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parCartorio = new System.Data.SqlClient.SqlParameter("@strCartorioVara", SqlDbType.VarChar, 250);
                // Arquivado is limited to 3 characters here, while the phase insert allows 5 for
                // its own @strArquivado.
                System.Data.SqlClient.SqlParameter parArquivado = new System.Data.SqlClient.SqlParameter("@strArquivado", SqlDbType.VarChar, 3);

                parIDUsuario.Value = IDUsuario;
                parIDProcesso.Value = IDProcesso;
                parNumProc.Value = NumProc;
                // DataDistrib is assigned as a string to a DateTime parameter, so no parsing
                // happens at this point. SqlClient converts it when the command runs, inside the
                // try, and a bad date arrives as the wrapped Exception.
                parDataDistrib.Value = DataDistrib;
                parQtdeVol.Value = QtdeVol;
                parTipoProc.Value = TipoProc;
                parNumProcOrigem.Value = NumProcOrigem;
                parNumOrdem.Value = NumOrdem;
                parAnoOrdem.Value = AnoOrdem;
                parForum.Value = Forum;
                parAssunto.Value = Assunto;
                parObs.Value = Obs;
                parClassific.Value = Classific;
                parTemProcAdmin.Value = TemProcAdmin;
                parNumProcAdmin.Value = NumProcAdmin;
                parTemAnexo.Value = TemAnexo;
                // Convert.ToDecimal on a double keeps at most 15 significant digits, so 1234.5
                // stays 1234.5.
                parValor.Value = Convert.ToDecimal(Valor);
                parAnoProcOrigem.Value = AnoProcOrigem;
                parPrefComo.Value = PrefComo;
                parNossoNum.Value = NossoNum;
                parAnoProcAdmin.Value = AnoProcAdmin;
                parAnoNovoNumero.Value = AnoNovoNumero;
                parIDOrigem.Value = IDOrigem;
                parSetor.Value = Setor;
                parRito.Value = Rito;
                parClassific1.Value = Classific1;
                parCartorio.Value = CartorioVara;
                parArquivado.Value = Arquivado;

                Alterar.Parameters.Add(parIDUsuario);
                Alterar.Parameters.Add(parIDProcesso);
                Alterar.Parameters.Add(parNumProc);
                Alterar.Parameters.Add(parDataDistrib);
                Alterar.Parameters.Add(parQtdeVol);
                Alterar.Parameters.Add(parTipoProc);
                Alterar.Parameters.Add(parNumProcOrigem);
                Alterar.Parameters.Add(parNumOrdem);
                Alterar.Parameters.Add(parAnoOrdem);
                Alterar.Parameters.Add(parForum);
                Alterar.Parameters.Add(parAssunto);
                Alterar.Parameters.Add(parObs);
                Alterar.Parameters.Add(parClassific);
                Alterar.Parameters.Add(parTemProcAdmin);
                Alterar.Parameters.Add(parNumProcAdmin);
                Alterar.Parameters.Add(parTemAnexo);
                Alterar.Parameters.Add(parValor);
                Alterar.Parameters.Add(parAnoProcOrigem);
                Alterar.Parameters.Add(parPrefComo);
                Alterar.Parameters.Add(parNossoNum);
                Alterar.Parameters.Add(parAnoProcAdmin);
                Alterar.Parameters.Add(parAnoNovoNumero);
                Alterar.Parameters.Add(parIDOrigem);
                Alterar.Parameters.Add(parSetor);
                Alterar.Parameters.Add(parRito);
                Alterar.Parameters.Add(parClassific1);
                Alterar.Parameters.Add(parCartorio);
                Alterar.Parameters.Add(parArquivado);

                try
                {
                    Conexao.Open();
                    // One statement updates the whole record, so every column listed is
                    // overwritten with the value passed. A caller changing only one field must
                    // pass all the others unchanged.
                    Alterar.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Alterar.Dispose();
                }
            }

        //Inclui um novo processo judicial
        public int IncluirProcessoJudic(int    IDPrefeitura,          int IDUsuario,   string NumProc,     string       DataDistrib, string    QtdeVol,
                                        string TipoProc,              string NumProcOrigem, int AnoProcOrigem, string NumOrdem, int AnoOrdem, string Forum, string CartorioVara, string Assunto, string Obs, string Classific,
                                        string TemProcAdmin,          string NumProcAdmin,  int AnoProcAdmin,  double Valor,    string TemAnexo, string PrefComo, string NossoNum, int AnoNovoNumero,
                                        int IDOrigem,          string Setor,           string Rito,    string Classific1)
            {
                // Creates a case and returns the id that ju_IncluirProcessoJudicial writes into
                // the output @intIDProcesso. That id is the key the party, lawyer, phase and
                // status methods of this class take as IDProcesso.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirProcessoJudicial", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNumProc = new System.Data.SqlClient.SqlParameter("@intNumProc", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parDataDistrib = new System.Data.SqlClient.SqlParameter("@dtDataDistrib", SqlDbType.DateTime);
                System.Data.SqlClient.SqlParameter parQtdeVol = new System.Data.SqlClient.SqlParameter("@strQtde", SqlDbType.VarChar, 20);
                System.Data.SqlClient.SqlParameter parTipoProc = new System.Data.SqlClient.SqlParameter("@strTipoProc", SqlDbType.VarChar, 50);
                // Same fixed widths as the update: text past each size is cut silently, and a null
                // string counts as a parameter not supplied.
                System.Data.SqlClient.SqlParameter parNumProcOrigem = new System.Data.SqlClient.SqlParameter("@intNumProcOrigem", SqlDbType.VarChar, 50);                
                System.Data.SqlClient.SqlParameter parNumOrdem = new System.Data.SqlClient.SqlParameter("@intNumOrdem", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parAnoOrdem = new System.Data.SqlClient.SqlParameter("@intAnoOrdem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parForum = new System.Data.SqlClient.SqlParameter("@strNomeForum", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parCartorio = new System.Data.SqlClient.SqlParameter("@strCartorioVara", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parAssunto = new System.Data.SqlClient.SqlParameter("@strAssunto", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parObs = new System.Data.SqlClient.SqlParameter("@strObs", SqlDbType.VarChar, 250);
                System.Data.SqlClient.SqlParameter parClassific = new System.Data.SqlClient.SqlParameter("@strClassificacao", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTemProcAdmin = new System.Data.SqlClient.SqlParameter("@strTemProcAdmin", SqlDbType.VarChar, 5);
                System.Data.SqlClient.SqlParameter parNumProcAdmin = new System.Data.SqlClient.SqlParameter("@intNumProcAdmin", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parTemAnexo = new System.Data.SqlClient.SqlParameter("@strTemAnexo", SqlDbType.VarChar, 5);
                System.Data.SqlClient.SqlParameter parValor = new System.Data.SqlClient.SqlParameter("@fltValor", SqlDbType.Decimal, 2);
                System.Data.SqlClient.SqlParameter parAnoProcOrigem = new System.Data.SqlClient.SqlParameter("@intAnoProcOrigem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrefComo = new System.Data.SqlClient.SqlParameter("@strPrefComo", SqlDbType.VarChar, 50);
                // The only output parameter among the 28. It is declared and added in the middle
                // of the list, which the by-name binding accepts.
                System.Data.SqlClient.SqlParameter parIDProcesso  = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parNossoNum = new System.Data.SqlClient.SqlParameter("@strNossoNumero", SqlDbType.VarChar, 20);
                System.Data.SqlClient.SqlParameter parAnoProcAdmin = new System.Data.SqlClient.SqlParameter("@intAnoProcAdmin", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parAnoNovoNumero = new System.Data.SqlClient.SqlParameter("@intAnoNovoNumero", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDOrigem            = new System.Data.SqlClient.SqlParameter("@intIDOrigem", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parSetor             = new System.Data.SqlClient.SqlParameter("@strSetor", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parRito              = new System.Data.SqlClient.SqlParameter("@strRito", SqlDbType.VarChar, 50);
                System.Data.SqlClient.SqlParameter parClassific1        = new System.Data.SqlClient.SqlParameter("@strClassificacao1", SqlDbType.VarChar, 50);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDUsuario.Value = IDUsuario;
                parNumProc.Value = NumProc;
                // As in the update, DataDistrib stays a string until execution, so a bad date
                // fails inside the try, not before the connection opens.
                parDataDistrib.Value = DataDistrib;
                parQtdeVol.Value = QtdeVol;
                parTipoProc.Value = TipoProc;
                parNumProcOrigem.Value = NumProcOrigem;
                parNumOrdem.Value = NumOrdem;
                parAnoOrdem.Value = AnoOrdem;
                parForum.Value = Forum;
                parCartorio.Value = CartorioVara;
                parAssunto.Value = Assunto;
                parObs.Value = Obs;
                parClassific.Value = Classific;
                parTemProcAdmin.Value = TemProcAdmin;
                parNumProcAdmin.Value = NumProcAdmin;
                parTemAnexo.Value = TemAnexo;
                // Valor goes through the same double-to-decimal conversion as in the update, with
                // the same 15-significant-digit limit.
                parValor.Value = Convert.ToDecimal(Valor);
                parAnoProcOrigem.Value = AnoProcOrigem;
                parPrefComo.Value = PrefComo;
                parIDProcesso.Direction = ParameterDirection.Output;
                parNossoNum.Value = NossoNum;
                parAnoProcAdmin.Value = AnoProcAdmin;
                parAnoNovoNumero.Value = AnoNovoNumero;
                parIDOrigem.Value = IDOrigem;
                parSetor.Value = Setor;
                parRito.Value = Rito;
                parClassific1.Value = Classific1;

                Incluir.Parameters.Add(parIDPrefeitura);
                Incluir.Parameters.Add(parIDUsuario);
                Incluir.Parameters.Add(parNumProc);
                Incluir.Parameters.Add(parDataDistrib);
                Incluir.Parameters.Add(parQtdeVol);
                Incluir.Parameters.Add(parTipoProc);
                Incluir.Parameters.Add(parNumProcOrigem);
                Incluir.Parameters.Add(parNumOrdem);
                Incluir.Parameters.Add(parAnoOrdem);
                Incluir.Parameters.Add(parForum);
                Incluir.Parameters.Add(parCartorio);
                Incluir.Parameters.Add(parAssunto);
                Incluir.Parameters.Add(parObs);
                Incluir.Parameters.Add(parClassific);
                Incluir.Parameters.Add(parTemProcAdmin);
                Incluir.Parameters.Add(parNumProcAdmin);
                Incluir.Parameters.Add(parTemAnexo);
                Incluir.Parameters.Add(parValor);
                Incluir.Parameters.Add(parAnoProcOrigem);
                Incluir.Parameters.Add(parPrefComo);
                // The output is added without a value; only its Direction was set, so SqlClient
                // sends it as an output slot.
                Incluir.Parameters.Add(parIDProcesso);
                Incluir.Parameters.Add(parNossoNum);
                Incluir.Parameters.Add(parAnoProcAdmin);
                Incluir.Parameters.Add(parAnoNovoNumero);
                Incluir.Parameters.Add(parIDOrigem);
                Incluir.Parameters.Add(parSetor);
                Incluir.Parameters.Add(parRito);
                Incluir.Parameters.Add(parClassific1);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                    // Read before the finally block closes the connection. If ExecuteNonQuery
                    // completes but the procedure leaves the output unset, Convert.ToInt32 of an
                    // empty string throws, and the caller gets an Exception instead of the id.
                    return Convert.ToInt32(parIDProcesso.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

        //Exclui um processo judicial
            public void ExcluirProcessoJudic(int IDProcessoJ)
            {
                // Deletes one case by id. This method removes none of the case's phases, parties
                // or lawyers itself; what happens to them is left to ju_ExcluirProcessoJudicial or
                // to database rules.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Excluir = new System.Data.SqlClient.SqlCommand("ju_ExcluirProcessoJudicial", Conexao);
                Excluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", SqlDbType.Int);

                parIDProcesso.Value = IDProcessoJ;

                Excluir.Parameters.Add(parIDProcesso);

                try
                {
                    Conexao.Open();
                    // The affected-row count is discarded, so an id already gone is deleted again
                    // silently unless the procedure raises an error.
                    Excluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Excluir.Dispose();
                }
            }

        //Pega o total de processos judiciais que o usuario cadastrou
            public int PegaTotalProcessosJudiciaisCadastrados(int IDUsuario)
            {
                // Reads a count through the output @intRetorno, a name different from the
                // @intTotal of PegaQtdadePrazosASeremCumpridos; each name must match its own
                // procedure.
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Pegar = new System.Data.SqlClient.SqlCommand("ju_PegaTotalProcessosJudicCadastrados", Conexao);
                Pegar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter outTotal = new System.Data.SqlClient.SqlParameter("@intRetorno", SqlDbType.Int);

                parIDUsuario.Value = IDUsuario;
                outTotal.Direction = ParameterDirection.Output;

                Pegar.Parameters.Add(parIDUsuario);
                Pegar.Parameters.Add(outTotal);

                try
                {
                    Conexao.Open();
                    Pegar.ExecuteNonQuery();
                    // Same conversion as the other counters: an assigned int comes back unchanged,
                    // and DBNull becomes a wrapped FormatException.
                    return Convert.ToInt32(outTotal.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Pegar.Dispose();
                }
            }

            #region TABELAS DA ALIMENTAÇÃO
            public int IncluirRito(int IDPrefeitura, string Rito)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirRito", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parRito = new System.Data.SqlClient.SqlParameter("@strRito", SqlDbType.VarChar, 100);
                // The Rito text is limited to 100 characters here, while IncluirProcessoJudic and
                // AlterarProcessoJudic send @strRito as VarChar(50). A name of 51 to 100
                // characters is accepted here but reaches those two methods cut to its first 50.
                System.Data.SqlClient.SqlParameter parRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parRito.Value = Rito;
                parRetorno.Direction = ParameterDirection.Output;

                Incluir.Parameters.Add(parIDPrefeitura);
                Incluir.Parameters.Add(parRito);
                Incluir.Parameters.Add(parRetorno);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                    // The output must be assigned by the procedure. If it is left unset, the usual
                    // empty-string conversion fails, and the caller gets an Exception even though
                    // the insert statement ran.
                    return Convert.ToInt32(parRetorno.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

            public int IncluirEvento(int IDPrefeitura, string Evento)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirEvento", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parEvento = new System.Data.SqlClient.SqlParameter("@strEvento", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parEvento.Value = Evento;
                parRetorno.Direction = ParameterDirection.Output;

                Incluir.Parameters.Add(parIDPrefeitura);
                Incluir.Parameters.Add(parEvento);
                Incluir.Parameters.Add(parRetorno);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                    // Same output handling as IncluirRito, so the meaning of the returned number
                    // is set by ju_IncluirEvento.
                    return Convert.ToInt32(parRetorno.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

            public int IncluirPrognostico(int IDPrefeitura, string Prognostico)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Incluir = new System.Data.SqlClient.SqlCommand("ju_IncluirPrognostico", Conexao);
                Incluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrognostico = new System.Data.SqlClient.SqlParameter("@strPrognostico", SqlDbType.VarChar, 100);
                System.Data.SqlClient.SqlParameter parRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parPrognostico.Value = Prognostico;
                parRetorno.Direction = ParameterDirection.Output;

                Incluir.Parameters.Add(parIDPrefeitura);
                Incluir.Parameters.Add(parPrognostico);
                Incluir.Parameters.Add(parRetorno);

                try
                {
                    Conexao.Open();
                    Incluir.ExecuteNonQuery();
                    // As with the other two catalogues, an unset output ends in a wrapped
                    // FormatException after the statement has run.
                    return Convert.ToInt32(parRetorno.Value.ToString());
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Incluir.Dispose();
                }
            }

            /// <summary>
            /// Renames a Rito entry by its id. The municipality is not passed, so the id alone
            /// selects the row.
            /// </summary>
            public void AlterarRito(int IDRito, string Rito)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Alterar = new System.Data.SqlClient.SqlCommand("ju_AlterarRito", Conexao);
                Alterar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDRito = new System.Data.SqlClient.SqlParameter("@intIDRito", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parRito = new System.Data.SqlClient.SqlParameter("@strRito", SqlDbType.VarChar, 100);

                parIDRito.Value = IDRito;
                parRito.Value = Rito;

                Alterar.Parameters.Add(parIDRito);
                Alterar.Parameters.Add(parRito);

                try
                {
                    Conexao.Open();
                    // The affected-row count is discarded, so an unknown IDRito completes silently
                    // unless the procedure raises an error.
                    Alterar.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Alterar.Dispose();
                }
            }

            /// <summary>
            /// Renames an event by id alone, with the text again limited to 100 characters.
            /// </summary>
            public void AlterarEvento(int IDEvento, string Evento)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Alterar = new System.Data.SqlClient.SqlCommand("ju_AlterarEvento", Conexao);
                Alterar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDEvento = new System.Data.SqlClient.SqlParameter("@intIDEvento", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parEvento = new System.Data.SqlClient.SqlParameter("@strEvento", SqlDbType.VarChar, 100);

                parIDEvento.Value = IDEvento;
                parEvento.Value = Evento;

                Alterar.Parameters.Add(parIDEvento);
                Alterar.Parameters.Add(parEvento);

                try
                {
                    Conexao.Open();
                    Alterar.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Alterar.Dispose();
                }
            }

            /// <summary>
            /// Renames a prognosis entry by id alone, with the same 100-character limit as its
            /// insert.
            /// </summary>
            public void AlterarPrognostico(int IDPrognostico, string Prognostico)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Alterar = new System.Data.SqlClient.SqlCommand("ju_AlterarPrognostico", Conexao);
                Alterar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrognostico = new System.Data.SqlClient.SqlParameter("@intIDPrognostico", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parPrognostico = new System.Data.SqlClient.SqlParameter("@strPrognostico", SqlDbType.VarChar, 100);

                parIDPrognostico.Value = IDPrognostico;
                parPrognostico.Value = Prognostico;

                Alterar.Parameters.Add(parIDPrognostico);
                Alterar.Parameters.Add(parPrognostico);

                try
                {
                    Conexao.Open();
                    Alterar.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Alterar.Dispose();
                }
            }

            /// <summary>
            /// Deletes a Rito entry by id only. Whether an entry still referenced elsewhere can be
            /// removed is left to the procedure or the database.
            /// </summary>
            public void ExcluirRito(int IDRito)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Excluir = new System.Data.SqlClient.SqlCommand("ju_ExcluirRito", Conexao);
                Excluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDRito = new System.Data.SqlClient.SqlParameter("@intIDRito", SqlDbType.Int);

                parIDRito.Value = IDRito;

                Excluir.Parameters.Add(parIDRito);

                try
                {
                    Conexao.Open();
                    Excluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Excluir.Dispose();
                }
            }

            /// <summary>
            /// Deletes an event by id only, under the same rules as ExcluirRito.
            /// </summary>
            public void ExcluirEvento(int IDEvento)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Excluir = new System.Data.SqlClient.SqlCommand("ju_ExcluirEvento", Conexao);
                Excluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDEvento = new System.Data.SqlClient.SqlParameter("@intIDEvento", SqlDbType.Int);

                parIDEvento.Value = IDEvento;

                Excluir.Parameters.Add(parIDEvento);

                try
                {
                    Conexao.Open();
                    Excluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Excluir.Dispose();
                }
            }

            /// <summary>
            /// Deletes a prognosis entry by id only, under the same rules as ExcluirRito.
            /// </summary>
            public void ExcluirPrognostico(int IDPrognostico)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Excluir = new System.Data.SqlClient.SqlCommand("ju_ExcluirPrognostico", Conexao);
                Excluir.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrognostico = new System.Data.SqlClient.SqlParameter("@intIDPrognostico", SqlDbType.Int);

                parIDPrognostico.Value = IDPrognostico;

                Excluir.Parameters.Add(parIDPrognostico);

                try
                {
                    Conexao.Open();
                    Excluir.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Excluir.Dispose();
                }
            }

            /// <summary>
            /// Lists Rito rows for a municipality and an IDRito into DsRito.TbRito; how IDRito
            /// narrows the list is up to ju_ListarRito.
            /// </summary>
            public DsRito ListarRito(int IDPrefeitura, int IDRito)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                // The local SqlCommand carries the same name as the method, ListarRito; inside the
                // body that name refers to the command.
                System.Data.SqlClient.SqlCommand ListarRito = new System.Data.SqlClient.SqlCommand("ju_ListarRito", Conexao);
                ListarRito.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDRito = new System.Data.SqlClient.SqlParameter("@intIDRito", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDRito.Value = IDRito;

                ListarRito.Parameters.Add(parIDPrefeitura);
                ListarRito.Parameters.Add(parIDRito);

                DsRito ds = new DsRito();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = ListarRito;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbRito"].BeginLoadData();
                    // Relaxed load as in the other listings: constraints off on DsRito, with
                    // BeginLoadData/EndLoadData around the Fill.
                    Adapter.Fill(ds.TbRito);
                    ds.Tables["TbRito"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    ListarRito.Dispose();
                }
            }

            /// <summary>
            /// Lists event rows for a municipality and an IDEvento into DsEvento.TbEvento; the
            /// narrowing by IDEvento is decided by ju_ListarEvento.
            /// </summary>
            public DsEvento ListarEvento(int IDPrefeitura, int IDEvento)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Listar = new System.Data.SqlClient.SqlCommand("ju_ListarEvento", Conexao);
                Listar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDEvento = new System.Data.SqlClient.SqlParameter("@intIDEvento", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDEvento.Value = IDEvento;

                Listar.Parameters.Add(parIDPrefeitura);
                Listar.Parameters.Add(parIDEvento);

                DsEvento ds = new DsEvento();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = Listar;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbEvento"].BeginLoadData();
                    // An empty result leaves TbEvento empty, and the DataSet is still returned.
                    Adapter.Fill(ds.TbEvento);
                    ds.Tables["TbEvento"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Listar.Dispose();
                }
            }

            /// <summary>
            /// Lists prognosis rows for a municipality and an IDPrognostico into
            /// DsPrognostico.TbPrognostico, using the same relaxed load as the other catalogue
            /// listings.
            /// </summary>
            public DsPrognostico ListarPrognostico(int IDPrefeitura, int IDPrognostico)
            {
                Conexao objConexao = new Conexao();
                System.Data.SqlClient.SqlConnection Conexao = new System.Data.SqlClient.SqlConnection(objConexao.StringConexao());
                System.Data.SqlClient.SqlCommand Listar = new System.Data.SqlClient.SqlCommand("ju_ListarPrognostico", Conexao);
                Listar.CommandType = CommandType.StoredProcedure;
                System.Data.SqlClient.SqlParameter parIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", SqlDbType.Int);
                System.Data.SqlClient.SqlParameter parIDPrognostico = new System.Data.SqlClient.SqlParameter("@intIDPrognostico", SqlDbType.Int);

                parIDPrefeitura.Value = IDPrefeitura;
                parIDPrognostico.Value = IDPrognostico;

                Listar.Parameters.Add(parIDPrefeitura);
                Listar.Parameters.Add(parIDPrognostico);

                DsPrognostico ds = new DsPrognostico();
                SqlDataAdapter Adapter = new SqlDataAdapter();

                try
                {

                    Conexao.Open();
                    Adapter.SelectCommand = Listar;

                    ds.EnforceConstraints = false;
                    ds.Tables["TbPrognostico"].BeginLoadData();
                    // The table name string must match the typed table TbPrognostico, or the
                    // BeginLoadData and EndLoadData calls on either side of this Fill fail on a
                    // null reference.
                    Adapter.Fill(ds.TbPrognostico);
                    ds.Tables["TbPrognostico"].EndLoadData();

                    return ds;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    Conexao.Close();
                    Conexao.Dispose();
                    Listar.Dispose();
                }
            }

            #endregion
    }
}
