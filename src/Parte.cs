/*
 * Runs stored procedures that read and write party records, most of them scoped by an IDPrefeitura
 * value, with each database method using its own short-lived connection. Each of these methods
 * follows the same sequence: build a connection from Conexao.StringConexao(), attach named
 * parameters, open, execute, then close and dispose in finally. Because of this, no connection or
 * command state outlives a call, and the methods can be called in any order. List methods fill the
 * TbParteJU table of a typed DataSet and return it disconnected. Scalar methods read a procedure
 * output parameter after ExecuteNonQuery, and failures surface as a plain Exception carrying only
 * the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Has no fields, so one instance can be reused for any number of calls, and separate instances
    /// behave identically.
    /// </summary>
    public class Parte
    {
        public Parte()
        {

        }

        public DsParteJU ListarPartePorFiltro(int IDPrefeitura, string Parte)
        {
            // A fresh connection per call means concurrent callers never share a SqlConnection;
            // pooling, if enabled in the connection string, is what makes this cheap.
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartePorFiltroNome", strCon);
            // With StoredProcedure, the command text is a procedure name and parameters are sent
            // by name, so the procedure's parameter list must contain @strNome.
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar, 250);
            string strSQL = "SELECT * FROM TbParteJU WHERE IDPrefeitura = " + IDPrefeitura + " AND Ativar = 'SIM' AND Nome LIKE '%" + (Parte ?? "").Replace("'", "''") + "%'";
            paramNome.Value = strSQL;
            cmSQL.Parameters.Add(paramNome);

            // The DataSet is created before the try so that the return inside the try hands back
            // this instance after finally has closed the connection; the rows stay usable because
            // a DataSet is disconnected.
            DsParteJU p = new DsParteJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                strCon.Open();
                da.SelectCommand = cmSQL;
                // Turning constraint checking off lets rows that break the typed schema's keys or
                // non-null rules still load, instead of Fill or EndLoadData throwing
                // ConstraintException.
                p.EnforceConstraints = false;
                // BeginLoadData suspends notifications, index maintenance and constraints while
                // rows are added, and EndLoadData below must run to restore them.
                p.Tables["TbParteJU"].BeginLoadData();
                // Fill executes the procedure and appends one row per result row; a query with no
                // matches leaves an empty table rather than returning null.
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                // Rewrapping replaces the original exception type and stack trace, so callers
                // cannot catch SqlException specifically and only see the message text.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Close then Dispose runs whether the call returned or threw, so the connection is
                // released even when Open itself failed.
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        /// <summary>
        /// Same load pattern as above, but the target is the TbParteJU table inside
        /// DsParteConcatenada, so the returned columns follow that dataset's schema rather than
        /// DsParteJU's.
        /// </summary>
        public DsParteConcatenada ListarPartesConcatenandoCNPJ(int IDPrefeitura, int IDParte)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartesConcatenando", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            // Both IDs are sent as Int parameters. What rows come back for a given pair is decided
            // entirely inside ju_ListarPartesConcatenando.
            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDParte.Value = IDParte;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramIDParte);

            // Fill's default MissingSchemaAction adds any result column that the typed table
            // lacks, so extra procedure columns still appear in the returned table.
            DsParteConcatenada p = new DsParteConcatenada();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                strCon.Open();
                da.SelectCommand = cmSQL;
                p.EnforceConstraints = false;
                // The table is looked up by the name TbParteJU; if DsParteConcatenada had no table
                // of that name, this line would throw NullReferenceException before any row loads.
                p.Tables["TbParteJU"].BeginLoadData();
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }


        }

        /// <summary>
        /// Returns the parties for one process via ju_ListarPartesPorPrecatorio, in a DsParteJU,
        /// keyed by IDPrefeitura and IDProcesso.
        /// </summary>
        public DsParteJU ListarPartesPorProcessoPrecatorio(int IDPrefeitura, int IDProcesso)
        {

            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartesPorPrecatorio", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // The parameter name @intIDProcesso must match the procedure's declaration exactly,
            // because binding is by name, not position.
            SqlParameter paramIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDProcesso.Value = IDProcesso;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramIDProcesso);

            DsParteJU p = new DsParteJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                // Opening explicitly means Fill leaves the connection open after it finishes; the
                // finally block is what closes it.
                strCon.Open();
                da.SelectCommand = cmSQL;
                p.EnforceConstraints = false;
                p.Tables["TbParteJU"].BeginLoadData();
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        /// <summary>
        /// Same inputs as the precatorio variant, but calls ju_ListarPartesPorProcessoAdmin and
        /// returns a DsParteConcatenada, so callers receive a different dataset type for the same
        /// pair of IDs.
        /// </summary>
        public DsParteConcatenada ListarPartesPorProcessoAdmin(int IDPrefeitura, int IDProcesso)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartesPorProcessoAdmin", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDProcesso.Value = IDProcesso;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramIDProcesso);

            DsParteConcatenada p = new DsParteConcatenada();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                strCon.Open();
                da.SelectCommand = cmSQL;
                // Constraints are relaxed for the same reason as in the other list methods, so
                // rows that violate the dataset schema load instead of throwing.
                p.EnforceConstraints = false;
                p.Tables["TbParteJU"].BeginLoadData();
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        /// <summary>
        /// Differs from ListarParte only in the procedure it calls, ju_ListarPartesMesmoInativa.
        /// Any difference in which rows come back, such as including inactive ones, happens inside
        /// the database.
        /// </summary>
        public DsParteJU ListarParteMesmoInativa(int IDPrefeitura, int IDParte)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartesMesmoInativa", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDParte.Value = IDParte;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramIDParte);

            // A new DsParteJU per call means the caller owns the result and later calls never
            // change it.
            DsParteJU p = new DsParteJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                strCon.Open();
                da.SelectCommand = cmSQL;
                p.EnforceConstraints = false;
                p.Tables["TbParteJU"].BeginLoadData();
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }

        }

        /// <summary>
        /// Looks up parties through ju_ListarPartes with the same two Int parameters and the same
        /// loading steps as ListarParteMesmoInativa.
        /// </summary>
        public DsParteJU ListarParte(int IDPrefeitura, int IDParte)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_ListarPartes", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDParte.Value = IDParte;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramIDParte);

            DsParteJU p = new DsParteJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                strCon.Open();
                da.SelectCommand = cmSQL;
                p.EnforceConstraints = false;
                p.Tables["TbParteJU"].BeginLoadData();
                // An ID with no matching row yields an empty TbParteJU, so callers should check
                // Rows.Count before reading the first row.
                da.Fill(p.TbParteJU);
                p.Tables["TbParteJU"].EndLoadData();
                return p;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }

        }

        /// <summary>
        /// Gets one name through an output parameter rather than a result set, so no DataSet is
        /// built; IDPrefeitura is not sent here.
        /// </summary>
        public string PegaNomeParte(int IDParte)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_PegaNomeParte", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);
            // Output values are read into this parameter, which is declared as VarChar of size
            // 100.
            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar, 100);

            paramIDParte.Value = IDParte;
            // Marking the direction as Output makes SqlClient send the parameter and copy the
            // procedure's assigned value back after execution.
            paramNome.Direction = ParameterDirection.Output;

            cmSQL.Parameters.Add(paramIDParte);
            cmSQL.Parameters.Add(paramNome);

            try
            {
                strCon.Open();
                // The output value is only populated once ExecuteNonQuery has finished, which is
                // why it is read on the next line and not before.
                cmSQL.ExecuteNonQuery();
                // If the procedure leaves @strNome unset, Value is DBNull and ToString gives an
                // empty string, so an unknown ID returns "" rather than throwing.
                return paramNome.Value.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }

        }

        public int PegaIDParte(string Nome, int IDPrefeitura)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_PegaIDParte", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);
            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);

            // A null Nome leaves Value as null, which SqlClient treats as not supplied, so the
            // procedure either applies its own default or reports the parameter missing.
            paramNome.Value = Nome;
            paramIDParte.Direction = ParameterDirection.Output;
            paramIDPrefeitura.Value = IDPrefeitura;

            cmSQL.Parameters.Add(paramNome);
            cmSQL.Parameters.Add(paramIDParte);
            cmSQL.Parameters.Add(paramIDPrefeitura);

            try
            {
                strCon.Open();
                cmSQL.ExecuteNonQuery();
                // The value goes through a string before conversion. A DBNull output becomes "",
                // and Convert.ToInt32("") throws FormatException, which the catch rewraps as a
                // plain Exception.
                return Convert.ToInt32(paramIDParte.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }

        }

        /// <summary>
        /// Sends only the party ID to ju_InativarParte and returns nothing; IDPrefeitura plays no
        /// part.
        /// </summary>
        public void InativarParte(int IDParte)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_InativarParte", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            paramIDParte.Value = IDParte;

            cmSQL.Parameters.Add(paramIDParte);

            try
            {
                strCon.Open();
                // The affected row count returned by ExecuteNonQuery is discarded, so an ID that
                // matches nothing completes without any error from this method.
                cmSQL.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        /// <summary>
        /// Updates every stored field of one party in a single ju_AlterarParte call. The caller
        /// must pass current values for fields meant to stay unchanged, because each argument is
        /// sent.
        /// </summary>
        public void AlterarParte(int IDParte, string Nome, string NomeContato, string RG, string CPF, string Endereco, string Numero,
            string Complem, string CEP, string Bairro, string Cidade, string Estado, string Celular, string Fone, string FoneRecado,
            string Email, string TipoParte, string Ativado, string Obs, string Permite, string Login, string Senha)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_AlterarParte", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            // Each VarChar size caps what is sent: a longer string is cut to the size, e.g. an
            // Estado of "SP-BRA" with size 5 is sent as "SP-BR".
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);
            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter paramNomeContato = new SqlParameter("@strNomeContato", SqlDbType.VarChar, 100);
            SqlParameter paramRG = new SqlParameter("@strRG", SqlDbType.VarChar, 20);
            SqlParameter paramCPF = new SqlParameter("@strCPF", SqlDbType.VarChar, 20);
            SqlParameter paramEndereco = new SqlParameter("@strEndereco", SqlDbType.VarChar, 100);
            SqlParameter paramNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 50);
            SqlParameter paramComplemento = new SqlParameter("@strComplemento", SqlDbType.VarChar, 50);
            SqlParameter paramCEP = new SqlParameter("@strCEP", SqlDbType.VarChar, 10);
            SqlParameter paramBairro = new SqlParameter("@strBairro", SqlDbType.VarChar, 50);
            SqlParameter paramCidade = new SqlParameter("@strCidade", SqlDbType.VarChar, 100);
            SqlParameter paramEstado = new SqlParameter("@strEstado", SqlDbType.VarChar, 5);
            SqlParameter paramCelular = new SqlParameter("@strCelular", SqlDbType.VarChar, 20);
            SqlParameter paramFone = new SqlParameter("@strFone", SqlDbType.VarChar, 20);
            SqlParameter paramFoneRecado = new SqlParameter("@strFoneRecado", SqlDbType.VarChar, 20);
            SqlParameter paramEmail = new SqlParameter("@strEmail", SqlDbType.VarChar, 100);
            // TipoParte is sent under the name @strTipoPessoa, so the C# argument name and the
            // procedure parameter name differ here.
            SqlParameter paramTipoParte = new SqlParameter("@strTipoPessoa", SqlDbType.VarChar, 20);
            SqlParameter paramAtivado = new SqlParameter("@strAtivado", SqlDbType.VarChar, 5);
            SqlParameter paramObs = new SqlParameter("@strObs", SqlDbType.VarChar, 250);
            SqlParameter paramPermite = new SqlParameter("@strPermite", SqlDbType.VarChar, 3);
            SqlParameter paramLogin = new SqlParameter("@strLogin", SqlDbType.VarChar, 20);
            SqlParameter paramSenha = new SqlParameter("@strSenha", SqlDbType.VarChar, 20);

            // Any string argument passed as null is sent as not supplied, not as SQL NULL, so the
            // procedure's default or an error decides the outcome.
            paramIDParte.Value = IDParte;
            paramNome.Value = Nome;
            paramRG.Value = RG;
            paramCPF.Value = CPF;
            paramEndereco.Value = Endereco;
            paramNumero.Value = Numero;
            paramComplemento.Value = Complem;
            paramCEP.Value = CEP;
            paramBairro.Value = Bairro;
            paramCidade.Value = Cidade;
            paramEstado.Value = Estado;
            paramCelular.Value = Celular;
            paramFone.Value = Fone;
            paramFoneRecado.Value = FoneRecado;
            paramEmail.Value = Email;
            paramTipoParte.Value = TipoParte;
            paramAtivado.Value = Ativado;
            // The values here are set in a different order from the declarations, which is
            // harmless because each assignment targets a specific parameter object.
            paramNomeContato.Value = NomeContato;
            paramObs.Value = Obs;
            paramPermite.Value = Permite;
            paramLogin.Value = Login;
            paramSenha.Value = Senha;

            // The Add order also differs from the declaration order; with StoredProcedure,
            // parameters bind by name, so this order does not have to match the procedure.
            cmSQL.Parameters.Add(paramIDParte);
            cmSQL.Parameters.Add(paramNome);
            cmSQL.Parameters.Add(paramRG);
            cmSQL.Parameters.Add(paramCPF);
            cmSQL.Parameters.Add(paramEndereco);
            cmSQL.Parameters.Add(paramNumero);
            cmSQL.Parameters.Add(paramComplemento);
            cmSQL.Parameters.Add(paramCEP);
            cmSQL.Parameters.Add(paramBairro);
            cmSQL.Parameters.Add(paramCidade);
            cmSQL.Parameters.Add(paramEstado);
            cmSQL.Parameters.Add(paramCelular);
            cmSQL.Parameters.Add(paramFone);
            cmSQL.Parameters.Add(paramFoneRecado);
            cmSQL.Parameters.Add(paramEmail);
            cmSQL.Parameters.Add(paramTipoParte);
            cmSQL.Parameters.Add(paramAtivado);
            cmSQL.Parameters.Add(paramNomeContato);
            cmSQL.Parameters.Add(paramObs);
            cmSQL.Parameters.Add(paramPermite);
            cmSQL.Parameters.Add(paramLogin);
            cmSQL.Parameters.Add(paramSenha);

            try
            {
                strCon.Open();
                // The update and its outcome depend only on the procedure; a nonexistent IDParte
                // does not raise an error here.
                cmSQL.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        public int IncluirParte(int IDPrefeitura, string Tipo, string Nome, string NomeContato, string RG, string CPF, string Endereco, string Numero,
            string Complem, string CEP, string Bairro, string Cidade, string Estado, string Celular, string Fone, string FoneRecado,
            string Email, string Ativado, string Obs, string Permite, string Login, string Senha)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_IncluirParte", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // Tipo goes to @strTipo here, whereas AlterarParte sends its type argument as
            // @strTipoPessoa, so the two procedures name this field differently.
            SqlParameter paramTipo = new SqlParameter("@strTipo", SqlDbType.VarChar, 20);
            SqlParameter paramNome = new SqlParameter("@strNome", SqlDbType.VarChar, 100);
            SqlParameter paramRG = new SqlParameter("@strRG", SqlDbType.VarChar, 20);
            SqlParameter paramCPF = new SqlParameter("@strCPF", SqlDbType.VarChar, 20);
            SqlParameter paramEndereco = new SqlParameter("@strEndereco", SqlDbType.VarChar, 100);
            SqlParameter paramNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 50);
            SqlParameter paramComplemento = new SqlParameter("@strComplemento", SqlDbType.VarChar, 50);
            SqlParameter paramCEP = new SqlParameter("@strCEP", SqlDbType.VarChar, 10);
            SqlParameter paramCidade = new SqlParameter("@strCidade", SqlDbType.VarChar, 100);
            SqlParameter paramEstado = new SqlParameter("@strEstado", SqlDbType.VarChar, 5);
            SqlParameter paramCelular = new SqlParameter("@strCelular", SqlDbType.VarChar, 20);
            SqlParameter paramFone = new SqlParameter("@strFone", SqlDbType.VarChar, 20);
            SqlParameter paramFoneRecado = new SqlParameter("@strFoneRecado", SqlDbType.VarChar, 20);
            SqlParameter paramEmail = new SqlParameter("@strEmail", SqlDbType.VarChar, 100);
            SqlParameter paramAtivado = new SqlParameter("@strAtivado", SqlDbType.VarChar, 5);
            SqlParameter paramBairro = new SqlParameter("@strBairro", SqlDbType.VarChar, 50);
            SqlParameter paramNomeContato = new SqlParameter("@strNomeContato", SqlDbType.VarChar, 100);
            // This is the only parameter with no input value; it exists to carry the generated ID
            // back.
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);
            SqlParameter paramObs = new SqlParameter("@strObs", SqlDbType.VarChar, 250);
            SqlParameter paramPermite = new SqlParameter("@strPermite", SqlDbType.VarChar, 3);
            SqlParameter paramLogin = new SqlParameter("@strLogin", SqlDbType.VarChar, 20);
            SqlParameter paramSenha = new SqlParameter("@strSenha", SqlDbType.VarChar, 20);

            paramTipo.Value = Tipo;
            paramIDPrefeitura.Value = IDPrefeitura;
            paramNome.Value = Nome;
            paramRG.Value = RG;
            paramCPF.Value = CPF;
            paramEndereco.Value = Endereco;
            paramNumero.Value = Numero;
            paramComplemento.Value = Complem;
            paramCEP.Value = CEP;
            paramCidade.Value = Cidade;
            paramEstado.Value = Estado;
            paramCelular.Value = Celular;
            paramFone.Value = Fone;
            paramFoneRecado.Value = FoneRecado;
            paramEmail.Value = Email;
            paramAtivado.Value = Ativado;
            paramBairro.Value = Bairro;
            paramNomeContato.Value = NomeContato;
            // Because the direction is Output, the procedure must assign @intIDParte, or the
            // conversion after execution fails.
            paramIDParte.Direction = ParameterDirection.Output;
            paramObs.Value = Obs;
            paramPermite.Value = Permite;
            paramLogin.Value = Login;
            paramSenha.Value = Senha;

            cmSQL.Parameters.Add(paramTipo);
            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramNome);
            cmSQL.Parameters.Add(paramRG);
            cmSQL.Parameters.Add(paramCPF);
            cmSQL.Parameters.Add(paramEndereco);
            cmSQL.Parameters.Add(paramNumero);
            cmSQL.Parameters.Add(paramComplemento);
            cmSQL.Parameters.Add(paramCEP);
            cmSQL.Parameters.Add(paramCidade);
            cmSQL.Parameters.Add(paramEstado);
            cmSQL.Parameters.Add(paramCelular);
            cmSQL.Parameters.Add(paramFone);
            cmSQL.Parameters.Add(paramFoneRecado);
            cmSQL.Parameters.Add(paramEmail);
            cmSQL.Parameters.Add(paramAtivado);
            cmSQL.Parameters.Add(paramBairro);
            cmSQL.Parameters.Add(paramNomeContato);
            // The output parameter sits among the inputs in Parameters, which works because
            // binding is by name rather than position.
            cmSQL.Parameters.Add(paramIDParte);
            cmSQL.Parameters.Add(paramObs);
            cmSQL.Parameters.Add(paramPermite);
            cmSQL.Parameters.Add(paramLogin);
            cmSQL.Parameters.Add(paramSenha);

            try
            {
                strCon.Open();
                cmSQL.ExecuteNonQuery();
                // Reading the output value before ExecuteNonQuery completes would give no value,
                // so the conversion happens only after the call. A DBNull result ends in a
                // FormatException, which is then rewrapped.
                return Convert.ToInt32(paramIDParte.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

        public int PegaTotalParte(int IDPrefeitura)
        {
            Conexao objConexao = new Conexao();
            SqlConnection strCon = new SqlConnection(objConexao.StringConexao());
            SqlCommand cmSQL = new SqlCommand("ju_PegaTotalPartesCadastradas", strCon);
            cmSQL.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            // Only the value assigned by the procedure comes back. A procedure that never sets
            // @intRetorno leaves DBNull, which makes the conversion below throw.
            paramRetorno.Direction = ParameterDirection.Output;

            cmSQL.Parameters.Add(paramIDPrefeitura);
            cmSQL.Parameters.Add(paramRetorno);

            try
            {
                strCon.Open();
                cmSQL.ExecuteNonQuery();
                // A total of zero converts normally to 0; only a missing value fails conversion.
                return Convert.ToInt32(paramRetorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // Cleanup mirrors the other methods, so a failed count still releases the
                // connection before the rewrapped exception propagates.
                strCon.Close();
                strCon.Dispose();
                cmSQL.Dispose();
            }
        }

    }
}
