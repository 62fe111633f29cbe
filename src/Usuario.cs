/*
 * Calls stored procedures about users, one per public method. Each method gets a connection string
 * from a new Conexao, opens its own SqlConnection, runs one procedure and closes the connection in
 * a finally block. Lookups read a single output parameter and return it as text or an int. List
 * methods fill one table of a typed DataSet (DsSecretariaJU or DsUsuarioJU) through a
 * SqlDataAdapter. The class has no fields, so calls share no state and can come in any order;
 * failures inside each try block come back as a plain Exception carrying the original message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
namespace ZALVERIX
{
    public class Usuario
    {

        /// <summary>
        /// Nothing is set up here, so an instance exists only to reach the methods; creating many
        /// instances costs nothing beyond the object.
        /// </summary>
        public Usuario()
        {
        }
    public string PegaSecretariaUsuario(int IDUsuario)
    {
        // A fresh Conexao each call supplies the connection string; nothing is cached between
        // calls, so a changed setting is picked up on the next call.
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        // The command text is a procedure name, not SQL, because CommandType is set to
        // StoredProcedure on the next line; without that line SqlClient would try to run the name
        // as a batch.
        SqlCommand SelectComando = new SqlCommand("ju_PegaSecretariaUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        // Parameter names must match the procedure's declared names exactly, because SqlClient
        // sends stored procedure arguments by name.
        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        // For an output VarChar the declared size caps what comes back: a secretaria text longer
        // than 200 characters would arrive cut to 200.
        SqlParameter SecretariaP = new SqlParameter("@strRetorno", SqlDbType.VarChar, 200);

        IDUsuarioP.Value = IDUsuario;
        // Marking the parameter as Output is what makes SqlClient copy the value set by the
        // procedure back into SecretariaP after execution; as a plain input it would still hold no
        // value.
        SecretariaP.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(SecretariaP);

        try
        {
            Conn.Open();

            // ExecuteNonQuery is enough because the answer travels in the output parameter, not in
            // a result set; output values are readable once the call returns.
            SelectComando.ExecuteNonQuery();

            // The value is read inside try, before finally runs, so the connection is still open
            // while it is read; it is the string that is returned.
            return SecretariaP.Value.ToString();

        }
        catch (Exception Ex)
        {
            // Callers receive System.Exception with the original text only; the original exception
            // is not attached as InnerException, so its type and SQL error number do not reach
            // them.
            throw new Exception(Ex.Message);
        }
        finally
        {
            // finally runs on success and on failure, so the connection goes back to the pool
            // after the return value has been taken; the command is disposed last.
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaPermissaoReceberPorOutrosUsuarios(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaPermissaoReceberEnviar", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        // Size 5 caps the returned text at five characters; a longer value set by the procedure
        // would be cut.
        SqlParameter Permissao = new SqlParameter("@strRetorno", SqlDbType.VarChar,5);

        IDUsuarioP.Value = IDUsuario;
        Permissao.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Permissao);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return Permissao.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaPermissaoCartorio(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaPermissaoCartorio", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        SqlParameter Permissao = new SqlParameter("@strRetorno", SqlDbType.VarChar, 5);

        IDUsuarioP.Value = IDUsuario;
        Permissao.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Permissao);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return Permissao.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaPerfilUsuario(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaPerfilUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        // 50 characters here matches the @strPerfil size used when writing a user in
        // AlterarUsuario and IncluirUsuario, so a profile saved there fits on read.
        SqlParameter strPerfilP = new SqlParameter("@strPerfil", SqlDbType.VarChar, 50);

        IDUsuarioP.Value = IDUsuario;
        strPerfilP.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(strPerfilP);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return strPerfilP.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaEmailUsuario(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaEmailUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        // The read size is 250 while the write methods send e-mails of at most 100 characters, so
        // a stored address written through this class fits in full.
        SqlParameter Email = new SqlParameter("@strEmail", SqlDbType.VarChar, 250);

        IDUsuarioP.Value = IDUsuario;
        Email.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Email);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return Email.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaCelularUsuario(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaCelularUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        SqlParameter Celular = new SqlParameter("@strCelular", SqlDbType.VarChar, 20);

        IDUsuarioP.Value = IDUsuario;
        Celular.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Celular);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return Celular.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public string PegaLoginUsuario(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaLoginUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        // Reads up to 50 characters, while AlterarUsuario, IncluirUsuario and ValidaUsuario send
        // logins of at most 20.
        SqlParameter Login = new SqlParameter("@strLogin", SqlDbType.VarChar, 50);

        IDUsuarioP.Value = IDUsuario;
        Login.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Login);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            return Login.Value.ToString();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Maps a prefeitura id plus a login to a user id through ju_PegaIDUsuarioPorLogin. A null
    /// Login leaves the parameter without a value, which SqlClient sends as a missing argument
    /// rather than SQL NULL, so the procedure then fails unless it gives the parameter a default.
    /// </summary>
    public int PegaIDUsuarioPorLogin(int IDPrefeitura, string Login)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaIDUsuarioPorLogin", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

        SqlParameter LoginP = new SqlParameter("@strLogin", SqlDbType.VarChar, 50);

        // The user id is the only output here; the two inputs select which user the procedure
        // looks for.
        SqlParameter IDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        LoginP.Value = Login;
        IDUsuario.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(LoginP);
        SelectComando.Parameters.Add(IDUsuario);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            // The int output goes through text before being parsed: an output of 42 becomes "42"
            // and then 42. If the procedure leaves it null, the text is empty, Convert.ToInt32
            // throws FormatException, and the catch below turns that into a plain Exception.
            return Convert.ToInt32(IDUsuario.Value.ToString());

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Same lookup as PegaIDUsuarioPorLogin but matches on a name of up to 100 characters through
    /// ju_PegaIDUsuario; a null output again ends in a FormatException.
    /// </summary>
    public int PegaIDUsuario(int IDPrefeitura, string Nome)
        {
            Conexao C = new Conexao();
            SqlConnection Conn = new SqlConnection(C.StringConexao());
            SqlCommand SelectComando = new SqlCommand("ju_PegaIDUsuario", Conn);
            SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

            SqlParameter NomeP = new SqlParameter("@strNome", SqlDbType.VarChar,100);

            SqlParameter IDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            IDPrefeituraP.Value = IDPrefeitura;
            NomeP.Value = Nome;
            IDUsuario.Direction = ParameterDirection.Output;

            SelectComando.Parameters.Add(IDPrefeituraP);
            SelectComando.Parameters.Add(NomeP);
            SelectComando.Parameters.Add(IDUsuario);

            try
            {
                Conn.Open();

                SelectComando.ExecuteNonQuery();

                // Example: an output of 7 yields the text "7" and then the int 7; the procedure
                // alone decides which id to report when several users could match the name.
                return Convert.ToInt32(IDUsuario.Value.ToString());

            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
            finally
            {
                Conn.Close();
                Conn.Dispose();
                SelectComando.Dispose();
            }
        }
    /// <summary>
    /// Loads every row that ju_ListarSecretaria returns for one prefeitura into the TbSecretariaJU
    /// table of a new DsSecretariaJU and hands the whole DataSet to the caller.
    /// </summary>
    public DsSecretariaJU ListarSecretarias(int IDPrefeitura)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarSecretaria", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        SelectComando.Parameters.Add(IDPrefeituraP);

        // The DataSet is created per call and is not referenced after the return, so the caller
        // owns it and may change it freely.
        DsSecretariaJU DsSecretariaJU1 = new DsSecretariaJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            // Opening before Fill means the adapter finds the connection open and leaves it open,
            // so the finally block is what closes it; had it been closed, Fill would open and
            // close it on its own.
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            // With constraint checks off, rows that break the typed schema's keys or non-null
            // columns still load without a ConstraintException, and the returned DataSet keeps
            // checks off.
            DsSecretariaJU1.EnforceConstraints = false;
            // The name lookup and the typed TbSecretariaJU property must refer to the same table;
            // if no table had this name, Tables[...] would return null and this call would throw
            // NullReferenceException.
            DsSecretariaJU1.Tables["TbSecretariaJU"].BeginLoadData();
            // Fill adds the procedure's rows to the table; when there are none, the table is
            // returned empty, not null.
            DataAdapter.Fill(DsSecretariaJU1.TbSecretariaJU);
            // EndLoadData must follow Fill: it ends the load mode started above and restores index
            // upkeep, so skipping it would leave the table in load mode for the caller.
            DsSecretariaJU1.Tables["TbSecretariaJU"].EndLoadData();

            return DsSecretariaJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public DsUsuarioJU ListarUsuarioPorFiltroNome(string IDPrefeitura,string Nome)
        {
            Conexao C = new Conexao();
            SqlConnection Conn = new SqlConnection(C.StringConexao());
            SqlCommand SelectComando = new SqlCommand("ju_ListarUsuariosPorFiltroNome", Conn);
            SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter NomeP = new SqlParameter("@strNome", System.Data.SqlDbType.VarChar, 250);
            int IDPrefeituraNum;
            string Query = "SELECT * FROM TbUsuarioJU WHERE IDPrefeitura = " + (int.TryParse(IDPrefeitura, out IDPrefeituraNum) ? IDPrefeituraNum.ToString() : "NULL") + " AND Nome LIKE '%" + (Nome ?? "").Replace("'", "''") + "%'";
            
            NomeP.Value = Query;
            SelectComando.Parameters.Add(NomeP);

            // A new DsUsuarioJU per call, filled through the same open, BeginLoadData, Fill,
            // EndLoadData sequence used in ListarSecretarias.
            DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
            SqlDataAdapter DataAdapter = new SqlDataAdapter();

            try
            {
                Conn.Open();

                DataAdapter.SelectCommand = SelectComando;
                DsUsuarioJU1.EnforceConstraints = false;
                DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
                DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
                DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

                return DsUsuarioJU1;

            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
            finally
            {
                Conn.Close();
                Conn.Dispose();
                SelectComando.Dispose();
            }
        }
    /// <summary>
    /// Fills TbUsuarioJU with the rows ju_ListarUsuariosAssessores returns for one prefeitura; the
    /// row selection is decided entirely by the procedure.
    /// </summary>
    public DsUsuarioJU ListarUsuariosAssessores(int IDPrefeitura)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarUsuariosAssessores", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        SelectComando.Parameters.Add(IDPrefeituraP);

        // The returned DataSet has constraint checks off, so rows with duplicate keys or null
        // required columns are kept as they came.
        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Same steps as ListarUsuariosAssessores but calls ju_ListarUsuariosAssessores1; both return
    /// DsUsuarioJU, so the procedure's columns must match TbUsuarioJU for Fill to map them.
    /// </summary>
    public DsUsuarioJU ListarUsuariosAssessores1(int IDPrefeitura)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarUsuariosAssessores1", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        SelectComando.Parameters.Add(IDPrefeituraP);

        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            // Columns are matched by name; any column the procedure returns that TbUsuarioJU lacks
            // is added to the table by Fill under the adapter's default missing-schema setting.
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Fills TbUsuarioJU with what ju_ListarTodosUsuarios returns for one prefeitura.
    /// </summary>
    public DsUsuarioJU ListarTodosUsuarios(int IDPrefeitura)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarTodosUsuarios", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        SelectComando.Parameters.Add(IDPrefeituraP);

        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            // An empty result leaves TbUsuarioJU with no rows, which callers see as an empty table
            // rather than an exception.
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public DsUsuarioJU ListarTodosUsuariosReceber(int IDPrefeitura, int IDEstagiario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarUsuariosTodos", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
        // Both arguments are plain ints, so zero or negative ids are sent as they are and their
        // meaning is left to the procedure.
        SqlParameter IDEstagiarioP = new SqlParameter("@intIDEstagiario", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        IDEstagiarioP.Value = IDEstagiario;

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(IDEstagiarioP);

        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Loads the row or rows ju_ListarDadosUsuario returns for one prefeitura and user id into
    /// TbUsuarioJU; callers read the user's fields from that table.
    /// </summary>
    public DsUsuarioJU ListarDadosUsuarioAlteracao(int IDPrefeitura, int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarDadosUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        IDUsuarioP.Value = IDUsuario;

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(IDUsuarioP);

        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            // If the user id matches nothing, the table comes back with no rows, so callers must
            // check Rows.Count before reading the first row.
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Fills TbUsuarioJU from ju_ListarUsuarios using a prefeitura id and a user id, the same
    /// inputs as ListarDadosUsuarioAlteracao but a different procedure.
    /// </summary>
    public DsUsuarioJU ListarUsuario(int IDPrefeitura, int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ListarUsuarios", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        IDUsuarioP.Value = IDUsuario;

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(IDUsuarioP);

        DsUsuarioJU DsUsuarioJU1 = new DsUsuarioJU();
        SqlDataAdapter DataAdapter = new SqlDataAdapter();

        try
        {
            Conn.Open();

            DataAdapter.SelectCommand = SelectComando;
            DsUsuarioJU1.EnforceConstraints = false;
            DsUsuarioJU1.Tables["TbUsuarioJU"].BeginLoadData();
            DataAdapter.Fill(DsUsuarioJU1.TbUsuarioJU);
            DsUsuarioJU1.Tables["TbUsuarioJU"].EndLoadData();

            return DsUsuarioJU1;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }    
    /// <summary>
    /// Calls ju_IncrementarNumeroAcesso for one user and returns nothing, so callers learn of a
    /// failure only through the rethrown Exception.
    /// </summary>
    public void IncrementarAcesso(int IDUsuario)
        {
            Conexao C = new Conexao();
            SqlConnection Conn = new SqlConnection(C.StringConexao());
            SqlCommand SelectComando = new SqlCommand("ju_IncrementarNumeroAcesso", Conn);
            SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

            // The output parameter is declared so the call matches the procedure's parameter list;
            // a procedure parameter without a default that is not supplied makes the call fail.
            SqlParameter Retorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            IDUsuarioP.Value = IDUsuario;
            Retorno.Direction = ParameterDirection.Output;

            SelectComando.Parameters.Add(IDUsuarioP);
            SelectComando.Parameters.Add(Retorno);

            try
            {
                Conn.Open();

                SelectComando.ExecuteNonQuery();

            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
            finally
            {
                Conn.Close();
                Conn.Dispose();
                SelectComando.Dispose();
            }
        }
    public int PegaNumeroAcesso(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaNumeroAcesso", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        SqlParameter Retorno = new SqlParameter("@intRetorno", SqlDbType.Int);

        IDUsuarioP.Value = IDUsuario;
        Retorno.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Retorno);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();


            // A null output becomes empty text and makes Convert.ToInt32 throw FormatException; a
            // value such as 15 comes back as "15" and then 15.
            return  Convert.ToInt32(Retorno.Value.ToString());
        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Runs ju_InativarUsuario for one user id with no output; the method completes the same way
    /// whether or not a row was changed.
    /// </summary>
    public void InativarUsuario(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_InativarUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        IDUsuarioP.Value = IDUsuario;
        SelectComando.Parameters.Add(IDUsuarioP);
 
        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public Boolean AlterarSenhaUsuario(int IDUsuario, string NovaSenha)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_AlterarSenhaUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);
        // Size 20 caps the password sent: a longer NovaSenha is cut to its first 20 characters
        // before it reaches the procedure.
        SqlParameter NovaSenhaP = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
        // Five characters are enough for the "SIM" answer compared below.
        SqlParameter RetornoP = new SqlParameter("@strRetorno", System.Data.SqlDbType.VarChar, 5);

        IDUsuarioP.Value = IDUsuario;
        NovaSenhaP.Value = NovaSenha;
        RetornoP.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(NovaSenhaP);
        SelectComando.Parameters.Add(RetornoP);
        
        try
        {
            Conn.Open();

           SelectComando.ExecuteNonQuery();

            // The comparison is exact and case-sensitive: "SIM" gives true, while "sim", "NAO" or
            // empty text from a null output all give false.
            if (RetornoP.Value.ToString() == "SIM")
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    /// <summary>
    /// Updates one user through ju_AlterarUsuario with 24 text fields plus the id. Every string
    /// goes in as a VarChar input whose size caps it, and the method returns true whenever the
    /// procedure runs without error.
    /// </summary>
    public Boolean AlterarUsuario(int IDUsuario, string Permissao, string Login, string Senha, string Nome, string Cargo, string RG, string CPF, string OAB, string Endereco, string Numero, string Complem, string CEP, string Bairro, string Cidade, string Estado, string Celular, string Fone, string FoneRecado, string Email1, string Email2,string Secretaria,string Ativado,string Assessor,string Cartorio)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_AlterarUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);
        // The Permissao argument is sent as @strPerfil, so what callers call a permission is
        // stored in the procedure's profile field.
        SqlParameter PermissaoP = new SqlParameter("@strPerfil", System.Data.SqlDbType.VarChar, 50);
        // Login is capped at 20 characters here, while PegaLoginUsuario reads up to 50.
        SqlParameter LoginP = new SqlParameter("@strLogin", System.Data.SqlDbType.VarChar, 20);
        SqlParameter SenhaP = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
        SqlParameter NomeP = new SqlParameter("@strNome", System.Data.SqlDbType.VarChar, 100);
        SqlParameter CargoP = new SqlParameter("@strCargo", System.Data.SqlDbType.VarChar, 50);
        SqlParameter RGP = new SqlParameter("@strRG", System.Data.SqlDbType.VarChar, 20);
        SqlParameter CPFP = new SqlParameter("@strCPF", System.Data.SqlDbType.VarChar, 20);
        SqlParameter OABP = new SqlParameter("@strOAB", System.Data.SqlDbType.VarChar, 20);
        SqlParameter EnderecoP = new SqlParameter("@strEndereco", System.Data.SqlDbType.VarChar, 100);
        SqlParameter NumeroP = new SqlParameter("@strNumero", System.Data.SqlDbType.VarChar, 20);
        SqlParameter ComplemP = new SqlParameter("@strComplemento", System.Data.SqlDbType.VarChar, 10);
        SqlParameter CEPP = new SqlParameter("@strCEP", System.Data.SqlDbType.VarChar, 10);
        SqlParameter BairroP = new SqlParameter("@strBairro", System.Data.SqlDbType.VarChar, 50);
        // Cidade is sized 100 here but 50 in IncluirUsuario, so a city name between 51 and 100
        // characters is cut on insert yet kept whole on update.
        SqlParameter CidadeP = new SqlParameter("@strCidade", System.Data.SqlDbType.VarChar, 100);
        SqlParameter EstadoP = new SqlParameter("@strEstado", System.Data.SqlDbType.VarChar, 5);
        SqlParameter CelularP = new SqlParameter("@strCelular", System.Data.SqlDbType.VarChar, 20);
        SqlParameter FoneP = new SqlParameter("@strFone", System.Data.SqlDbType.VarChar, 20);
        SqlParameter FoneRecadoP = new SqlParameter("@strFoneRecado", System.Data.SqlDbType.VarChar, 20);
        SqlParameter Email1P = new SqlParameter("@strEmail1", System.Data.SqlDbType.VarChar, 100);
        SqlParameter Email2P = new SqlParameter("@strEmail2", System.Data.SqlDbType.VarChar, 100);
        SqlParameter SecretariaP = new SqlParameter("@strSecretaria", System.Data.SqlDbType.VarChar, 100);

        SqlParameter AtivadoP = new SqlParameter("@strAtivado", System.Data.SqlDbType.VarChar, 5);
        // Assessor and Cartorio carry at most three characters each; longer text is cut before
        // sending.
        SqlParameter AssessorP = new SqlParameter("@strAssessor", System.Data.SqlDbType.VarChar, 3);
        SqlParameter CartorioP = new SqlParameter("@strCartorio", System.Data.SqlDbType.VarChar, 3);

        // A null string argument leaves its parameter without a value, which SqlClient treats as a
        // missing argument, so callers should pass empty text rather than null for fields they
        // leave blank.
        IDUsuarioP.Value = IDUsuario;
        PermissaoP.Value = Permissao;
        LoginP.Value = Login;
        SenhaP.Value = Senha;
        NomeP.Value = Nome;
        CargoP.Value = Cargo;
        RGP.Value = RG;
        CPFP.Value = CPF;
        OABP.Value = OAB;
        EnderecoP.Value = Endereco;
        NumeroP.Value = Numero;
        ComplemP.Value = Complem;
        CEPP.Value = CEP;
        BairroP.Value = Bairro;
        CidadeP.Value = Cidade;
        EstadoP.Value = Estado;
        CelularP.Value = Celular;
        FoneP.Value = Fone;
        FoneRecadoP.Value = FoneRecado;
        Email1P.Value = Email1;
        Email2P.Value = Email2;
        SecretariaP.Value = Secretaria;
        AtivadoP.Value = Ativado;
        AssessorP.Value = Assessor;
        CartorioP.Value = Cartorio;

        // Add order follows the declarations, but for a stored procedure SqlClient binds by name,
        // so reordering these lines would not change which value lands where.
        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(PermissaoP);
        SelectComando.Parameters.Add(LoginP);
        SelectComando.Parameters.Add(SenhaP);
        SelectComando.Parameters.Add(NomeP);
        SelectComando.Parameters.Add(CargoP);
        SelectComando.Parameters.Add(RGP);
        SelectComando.Parameters.Add(CPFP);
        SelectComando.Parameters.Add(OABP);
        SelectComando.Parameters.Add(EnderecoP);
        SelectComando.Parameters.Add(NumeroP);
        SelectComando.Parameters.Add(ComplemP);
        SelectComando.Parameters.Add(CEPP);
        SelectComando.Parameters.Add(BairroP);
        SelectComando.Parameters.Add(CidadeP);
        SelectComando.Parameters.Add(EstadoP);
        SelectComando.Parameters.Add(CelularP);
        SelectComando.Parameters.Add(FoneP);
        SelectComando.Parameters.Add(FoneRecadoP);
        SelectComando.Parameters.Add(Email1P);
        SelectComando.Parameters.Add(Email2P);
        SelectComando.Parameters.Add(SecretariaP);
        SelectComando.Parameters.Add(AtivadoP);
        SelectComando.Parameters.Add(AssessorP);
        SelectComando.Parameters.Add(CartorioP);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();

            // true is returned on every completion, including when the procedure changes no row;
            // failures reach the caller only as the rethrown Exception.
            return true;

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public int IncluirUsuario(int IDPrefeitura, string Permissao, string Login, string Senha,string Nome,string Cargo,string RG,string CPF,string OAB,string Endereco,string Numero,string Complem,string CEP,string Bairro,string Cidade,string Estado,string Celular,string Fone,string FoneRecado,string Email1,string Email2,string Secretaria,string Ativado, string Assessor, string Cartorio)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_IncluirUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
        SqlParameter PermissaoP = new SqlParameter("@strPerfil", System.Data.SqlDbType.VarChar, 50);
        SqlParameter LoginP = new SqlParameter("@strLogin", System.Data.SqlDbType.VarChar, 20);
        SqlParameter SenhaP = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
        SqlParameter NomeP = new SqlParameter("@strNome", System.Data.SqlDbType.VarChar, 100);
        SqlParameter CargoP = new SqlParameter("@strCargo", System.Data.SqlDbType.VarChar, 50);
        SqlParameter RGP = new SqlParameter("@strRG", System.Data.SqlDbType.VarChar, 20);
        SqlParameter CPFP = new SqlParameter("@strCPF", System.Data.SqlDbType.VarChar, 20);
        SqlParameter OABP = new SqlParameter("@strOAB", System.Data.SqlDbType.VarChar, 20);
        SqlParameter EnderecoP = new SqlParameter("@strEndereco", System.Data.SqlDbType.VarChar, 100);
        SqlParameter NumeroP = new SqlParameter("@strNumero", System.Data.SqlDbType.VarChar, 20);
        SqlParameter ComplemP = new SqlParameter("@strComplemento", System.Data.SqlDbType.VarChar, 10);
        SqlParameter CEPP = new SqlParameter("@strCEP", System.Data.SqlDbType.VarChar, 10);
        SqlParameter BairroP = new SqlParameter("@strBairro", System.Data.SqlDbType.VarChar, 50);
        SqlParameter CidadeP = new SqlParameter("@strCidade", System.Data.SqlDbType.VarChar, 50);
        SqlParameter EstadoP = new SqlParameter("@strEstado", System.Data.SqlDbType.VarChar, 5);
        SqlParameter CelularP = new SqlParameter("@strCelular", System.Data.SqlDbType.VarChar, 20);
        SqlParameter FoneP = new SqlParameter("@strFone", System.Data.SqlDbType.VarChar, 20);
        SqlParameter FoneRecadoP = new SqlParameter("@strFoneRecado", System.Data.SqlDbType.VarChar, 20);
        SqlParameter Email1P = new SqlParameter("@strEmail1", System.Data.SqlDbType.VarChar, 100);
        SqlParameter Email2P = new SqlParameter("@strEmail2", System.Data.SqlDbType.VarChar, 100);
        SqlParameter SecretariaP = new SqlParameter("@strSecretaria", System.Data.SqlDbType.VarChar, 100);

        SqlParameter AtivadoP = new SqlParameter("@strAtivado", System.Data.SqlDbType.VarChar, 5);
        SqlParameter AssessorP = new SqlParameter("@strAssessor", System.Data.SqlDbType.VarChar, 3);
        SqlParameter CartorioP = new SqlParameter("@strCartorio", System.Data.SqlDbType.VarChar, 3);

        // The only output; every other parameter keeps the default Input direction.
        SqlParameter RetornoP = new SqlParameter("@intRetorno", System.Data.SqlDbType.Int);


        IDPrefeituraP.Value = IDPrefeitura;
        PermissaoP.Value = Permissao;
        LoginP.Value = Login;
        SenhaP.Value = Senha;
        NomeP.Value = Nome;
        CargoP.Value = Cargo;
        RGP.Value = RG;
        CPFP.Value = CPF;
        OABP.Value = OAB;
        EnderecoP.Value = Endereco;
        NumeroP.Value = Numero;
        ComplemP.Value = Complem;
        CEPP.Value = CEP;
        BairroP.Value = Bairro;
        CidadeP.Value = Cidade;
        EstadoP.Value = Estado;
        CelularP.Value = Celular;
        FoneP.Value = Fone;
        FoneRecadoP.Value = FoneRecado;
        Email1P.Value = Email1;
        Email2P.Value = Email2;
        SecretariaP.Value = Secretaria;
        AtivadoP.Value = Ativado;
        AssessorP.Value = Assessor;
        CartorioP.Value = Cartorio;
        
        // Direction is set after the inputs are filled; what matters is that it is set before
        // ExecuteNonQuery.
        RetornoP.Direction = ParameterDirection.Output; 

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(PermissaoP);
        SelectComando.Parameters.Add(LoginP);
        SelectComando.Parameters.Add(SenhaP);
        SelectComando.Parameters.Add(NomeP);
        SelectComando.Parameters.Add(CargoP);
        SelectComando.Parameters.Add(RGP);
        SelectComando.Parameters.Add(CPFP);
        SelectComando.Parameters.Add(OABP);
        SelectComando.Parameters.Add(EnderecoP);
        SelectComando.Parameters.Add(NumeroP);
        SelectComando.Parameters.Add(ComplemP);
        SelectComando.Parameters.Add(CEPP);
        SelectComando.Parameters.Add(BairroP);
        SelectComando.Parameters.Add(CidadeP);
        SelectComando.Parameters.Add(EstadoP);
        SelectComando.Parameters.Add(CelularP);
        SelectComando.Parameters.Add(FoneP);
        SelectComando.Parameters.Add(FoneRecadoP);
        SelectComando.Parameters.Add(Email1P);
        SelectComando.Parameters.Add(Email2P);
        SelectComando.Parameters.Add(SecretariaP);
        SelectComando.Parameters.Add(AtivadoP);
        SelectComando.Parameters.Add(AssessorP);
        SelectComando.Parameters.Add(CartorioP);

        // Appending the output last matches the other methods; binding by name makes its position
        // irrelevant.
        SelectComando.Parameters.Add(RetornoP);
        
        try
        {
            Conn.Open();


            SelectComando.ExecuteNonQuery();

            // Example: an output of 128 becomes "128" and then 128. A null output becomes empty
            // text, and Convert.ToInt32 throws FormatException, which the catch rewraps.
            return Convert.ToInt32(RetornoP.Value.ToString());

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public int VerificaSenha(int IDUsuario,string Senha)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_VerificaSenha", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);
        // As in the other methods, the password is capped at 20 characters, so only its first 20
        // characters are compared by the procedure.
        SqlParameter SenhaP = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
      
        SqlParameter RetornoP = new SqlParameter("@intRetorno", System.Data.SqlDbType.Int);

        IDUsuarioP.Value = IDUsuario;
        SenhaP.Value = Senha;
        
        RetornoP.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(SenhaP);

        SelectComando.Parameters.Add(RetornoP);

        try
        {
            Conn.Open();


            SelectComando.ExecuteNonQuery();

            // The text is parsed as a 16-bit number and widened to int on return, so only values
            // from -32768 to 32767 come back; anything outside throws OverflowException, and empty
            // text throws FormatException.
            return Convert.ToInt16(RetornoP.Value.ToString());

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public int ValidaUsuario(int IDPrefeitura,string Login,string Senha)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_ValidarAcessoUsuario", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDPrefeituraP = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
        // Login and password are each capped at 20 characters, so longer input is cut before the
        // procedure compares it.
        SqlParameter LoginP = new SqlParameter("@strLogin", System.Data.SqlDbType.VarChar, 20);
        SqlParameter SenhaP = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
        SqlParameter RetornoP = new SqlParameter("@intRetorno", System.Data.SqlDbType.Int);

        IDPrefeituraP.Value = IDPrefeitura;
        LoginP.Value = Login;
        SenhaP.Value = Senha;
        RetornoP.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDPrefeituraP);
        SelectComando.Parameters.Add(LoginP);
        SelectComando.Parameters.Add(SenhaP);
        SelectComando.Parameters.Add(RetornoP);

        try
        {
            Conn.Open();


            SelectComando.ExecuteNonQuery();

            // Example: an output of 3 yields "3" and then 3; a null output ends in FormatException
            // wrapped as a plain Exception, so callers cannot tell it apart from a connection
            // failure.
            return Convert.ToInt32(RetornoP.Value.ToString());

        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }
    public int PegaQtdadeProcessoEspecialSemAtualizacao(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaQtdadeProcessosdegrifeSemAndamento", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        SqlParameter Retorno = new SqlParameter("@intRetorno", SqlDbType.Int);

        IDUsuarioP.Value = IDUsuario;
        Retorno.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Retorno);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();


            // A count of zero comes back as 0, while a null output throws instead of returning
            // zero.
            return Convert.ToInt32(Retorno.Value.ToString());
        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }


    public int PegaQtdadeProcessoPendenteRecebimento(int IDUsuario)
    {
        Conexao C = new Conexao();
        SqlConnection Conn = new SqlConnection(C.StringConexao());
        SqlCommand SelectComando = new SqlCommand("ju_PegaQtdadeProcessoPendenteRecebimento7dias", Conn);
        SelectComando.CommandType = System.Data.CommandType.StoredProcedure;

        SqlParameter IDUsuarioP = new SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);

        SqlParameter Retorno = new SqlParameter("@intRetorno", SqlDbType.Int);

        IDUsuarioP.Value = IDUsuario;
        Retorno.Direction = ParameterDirection.Output;

        SelectComando.Parameters.Add(IDUsuarioP);
        SelectComando.Parameters.Add(Retorno);

        try
        {
            Conn.Open();

            SelectComando.ExecuteNonQuery();


            // As above, the int goes through text: an output of 5 becomes "5" and then 5, and a
            // null output raises FormatException instead of returning 0.
            return Convert.ToInt32(Retorno.Value.ToString());
        }
        catch (Exception Ex)
        {
            throw new Exception(Ex.Message);
        }
        finally
        {
            Conn.Close();
            Conn.Dispose();
            SelectComando.Dispose();
        }
    }


 }
}
