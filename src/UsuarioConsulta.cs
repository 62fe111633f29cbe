/*
 * Runs four user-access stored procedures on SQL Server: it looks up processes by party, deletes
 * and inserts consultation users, and validates a login. Each method builds its own connection
 * from Conexao.StringConexao(), binds typed parameters by name, runs one procedure and closes
 * everything in its finally block. The instance holds no state, so the methods can be called in
 * any order. Any database error reaches the caller as a plain Exception carrying only the original
 * message.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ZALVERIX
{
    public class UsuarioConsulta
    {
        public UsuarioConsulta() { }

        //Consultar
        public DsProcessoJJU ConsultarProcessos(int IDParte)
        {
            Conexao conexao = new Conexao();
            SqlConnection Cn = new SqlConnection(conexao.StringConexao());
            // With CommandType.StoredProcedure the command text is taken as a procedure name, and
            // parameters are matched by their @ names, not by the order they are added.
            SqlCommand cmd = new SqlCommand("ju_ConsultaProcessoUsuarioConsulta", Cn);
            cmd.CommandType = CommandType.StoredProcedure;

            //@intIDParte
            SqlParameter custIDParte = new SqlParameter("@intIDParte", System.Data.SqlDbType.Int);
            custIDParte.Value = IDParte;
            cmd.Parameters.Add(custIDParte);

            DsProcessoJJU dataSet = new DsProcessoJJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                // The connection is opened here, so Fill finds it open and leaves it open, and the
                // finally block stays the one place it is closed.
                Cn.Open();

                // Representa uma instrução SQL ou S.P (Stored Procedure) a ser executada sobre a fonte de dados.
                da.SelectCommand = cmd;
                // The rows go into TbProcessoJJU. An IDParte with no matching rows leaves that
                // table empty, and the method still returns the dataset rather than null.
                da.Fill(dataSet.TbProcessoJJU);

                // The finally block runs after this value is chosen. The caller therefore gets a
                // disconnected dataset whose connection is already closed.
                return dataSet;
            }
            catch (Exception ex)
            {
                // The new Exception keeps only the message, so callers cannot catch SqlException
                // by its type here.
                throw new Exception(ex.Message);
            }
            finally
            {
                // These calls run on success and on failure alike, so no connection is left open
                // by any of the four methods.
                Cn.Close();
                Cn.Dispose();
                cmd.Dispose();
            }
        }

        //Excluir
        public bool ExcluirUsuario(int IDParte)
        {
            Conexao conexao = new Conexao();
            SqlConnection Cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ExcluirUsuarioConsulta", Cn);
            cmd.CommandType = CommandType.StoredProcedure;

            //@intIDParte
            SqlParameter custIDParte = new SqlParameter("@intIDParte", System.Data.SqlDbType.Int);
            custIDParte.Value = IDParte;
            cmd.Parameters.Add(custIDParte);

            try
            {
                Cn.Open();

                // The affected-row count is not read. The method returns true whenever the
                // procedure raises no error, even if nothing was deleted.
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Cn.Close();
                Cn.Dispose();
                cmd.Dispose();
            }
        }

        //Incluir
        public bool IncluirUsuario(int IDParte, string Login, string Senha)
        {
            Conexao conexao = new Conexao();
            SqlConnection Cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_IncluirUsuarioConsulta", Cn);
            cmd.CommandType = CommandType.StoredProcedure;

            //@intIDParte
            SqlParameter custIDParte = new SqlParameter("@intIDParte", System.Data.SqlDbType.Int);
            //@strLogin
            SqlParameter custLogin = new SqlParameter("@strLogin", System.Data.SqlDbType.VarChar, 20);
            //@strSenha
            SqlParameter custSenha = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);

            // Login and Senha are declared VarChar(20), so SqlClient sends at most 20 characters
            // of each.
            custIDParte.Value = IDParte;
            custLogin.Value = Login;
            custSenha.Value = Senha;

            cmd.Parameters.Add(custIDParte);
            cmd.Parameters.Add(custLogin);
            cmd.Parameters.Add(custSenha);

            try
            {
                Cn.Open();

                cmd.ExecuteNonQuery();

                // False is never returned. A failed insert surfaces only as the exception rethrown
                // below.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Cn.Close();
                Cn.Dispose();
                cmd.Dispose();
            }
        }

        //Validar
        public int ValidaUsuario(int IDPrefeitura, string Login, string Senha)
        {
            Conexao conexao = new Conexao();
            SqlConnection Cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ValidarAcessoUsuarioConsulta", Cn);
            cmd.CommandType = CommandType.StoredProcedure;

            //@intIDPrefeitura
            SqlParameter custIDPrefeitura = new SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            //@strLogin
            SqlParameter custLogin = new SqlParameter("@strLogin", System.Data.SqlDbType.VarChar, 20);
            //@strSenha
            SqlParameter custSenha = new SqlParameter("@strSenha", System.Data.SqlDbType.VarChar, 20);
            //@intRetorno
            SqlParameter custRetorno = new SqlParameter("@intRetorno", System.Data.SqlDbType.Int);

            custIDPrefeitura.Value = IDPrefeitura;
            custLogin.Value = Login;
            custSenha.Value = Senha;
            // An output parameter gets its value from the procedure and can be read only after
            // ExecuteNonQuery has returned.
            custRetorno.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(custIDPrefeitura);
            cmd.Parameters.Add(custLogin);
            cmd.Parameters.Add(custSenha);
            cmd.Parameters.Add(custRetorno);

            try
            {
                Cn.Open();

                cmd.ExecuteNonQuery();

                // If the procedure leaves @intRetorno unset, Value is DBNull, whose ToString is
                // empty. Convert.ToInt32 then throws, and the catch below rethrows that.
                return Convert.ToInt32(custRetorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Cn.Close();
                Cn.Dispose();
                cmd.Dispose();
            }

        }

    }
}
