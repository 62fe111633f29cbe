/*
 * Stores and reads dated agenda entries (subject, reference, action to take and a date-time) per
 * user, plus a per-user popup flag, through SQL Server stored procedures. Each method opens its
 * own connection from Conexao's string, runs one procedure and closes the connection in finally,
 * so no state is shared and calls can come in any order. Lists are filled into
 * DsAgendaJU.TbAgendaJU, while the popup flag and the entry total come back through output
 * parameters. Failures are rethrown as plain Exceptions carrying only the message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Holds no fields; every method works only from its arguments and the database.
    /// </summary>
    public class Agenda
    {
        public Agenda()
        {
        }

        /// <summary>
        /// Sends only the user ID and returns nothing, so the caller cannot tell whether any flag
        /// changed.
        /// </summary>
        public void CancelaPopup(int IDUsuario)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_CancelaPopup", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter objParam1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            objParam1.Value = IDUsuario;

            objCMD.Parameters.Add(objParam1);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                // This finally runs on success and on failure alike, so every path closes and
                // disposes the connection and the command.
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        public bool VerificaPopupUsuario(int IDUsuario)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_VerificaPopup", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@intRetorno", SqlDbType.Int);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDUsuario;
            objParam2.Direction = ParameterDirection.Output;

            //Adicionando os parâmetros
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
                // Comparing the text form treats every other outcome as false: 0, 2 or a NULL
                // output (DBNull, whose text is empty) all return false, and none of them throws.
                if (objParam2.Value.ToString() == "1")
                    return true;
                else
                    return false;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Updates one entry by its ID. DataHora is a string placed in a DateTime parameter, so it
        /// is converted when the command runs, and text that cannot be read as a date fails at
        /// ExecuteNonQuery and is rethrown by the catch.
        /// </summary>
        public void AlterarAgenda(int IDAgenda, string Assunto, string Referencia, string Providencia, string DataHora)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_AlterarAgenda", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDAgenda", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@strAssunto", SqlDbType.VarChar, 100);
            SqlParameter objParam3 = new SqlParameter("@strReferencia", SqlDbType.VarChar, 100);
            SqlParameter objParam4 = new SqlParameter("@strProvidencia", SqlDbType.VarChar, 100);
            SqlParameter objParam5 = new SqlParameter("@dtDataHora", SqlDbType.DateTime);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDAgenda;
            objParam2.Value = Assunto;
            objParam3.Value = Referencia;
            objParam4.Value = Providencia;
            objParam5.Value = DataHora;

            //Adicionando os parâmetros
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);
            objCMD.Parameters.Add(objParam3);
            objCMD.Parameters.Add(objParam4);
            objCMD.Parameters.Add(objParam5);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Adds an entry for a user rather than for an agenda ID and returns no new ID; unlike the
        /// add in Advogado, the caller cannot learn which row was created.
        /// </summary>
        public void IncluirAgenda(int IDUsuario, string Assunto, string Referencia, string Providencia, string DataHora)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_IncluirAgenda", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@strAssunto", SqlDbType.VarChar, 100);
            SqlParameter objParam3 = new SqlParameter("@strReferencia", SqlDbType.VarChar, 100);
            SqlParameter objParam4 = new SqlParameter("@strProvidencia", SqlDbType.VarChar, 100);
            SqlParameter objParam5 = new SqlParameter("@dtDataHora", SqlDbType.DateTime);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDUsuario;
            objParam2.Value = Assunto;
            objParam3.Value = Referencia;
            objParam4.Value = Providencia;
            objParam5.Value = DataHora;

            //Adicionando os parâmetros
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);
            objCMD.Parameters.Add(objParam3);
            objCMD.Parameters.Add(objParam4);
            objCMD.Parameters.Add(objParam5);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        /// <summary>
        /// Passes an agenda ID to ju_ListarAgendaUsuario and fills TbAgendaJU.
        /// </summary>
        public DsAgendaJU ListarAgenda(int IDAgenda)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarAgendaUsuario", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDAgenda", SqlDbType.Int);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDAgenda;

            //Adicionando o parâmetro
            objCMD.Parameters.Add(objParam1);

            DsAgendaJU objDS = new DsAgendaJU();
            SqlDataAdapter objDA = new SqlDataAdapter();
            try
            {
                objConn.Open();
                objDA.SelectCommand = objCMD;
                // Unlike the Advogado lists, constraints are not switched off and BeginLoadData is
                // not called, so DsAgendaJU's keys and non-null columns stay in force and a row
                // that breaks them makes Fill throw.
                objDA.Fill(objDS.TbAgendaJU);
                return objDS;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        public DsAgendaJU ListarAgendaPorUsuario(int IDUsuario, int IDOrdenacao)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarAgenda", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@intIDOrdem", SqlDbType.Int);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDUsuario;
            objParam2.Value = IDOrdenacao;

            //Adicionando o parâmetro
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);

            DsAgendaJU objDS = new DsAgendaJU();
            SqlDataAdapter objDA = new SqlDataAdapter();
            try
            {
                objConn.Open();
                objDA.SelectCommand = objCMD;
                objDA.Fill(objDS.TbAgendaJU);
                return objDS;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Deletes by agenda ID and does not report how many rows were removed.
        /// </summary>
        public void ExcluirAgenda(int IDAgenda)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ExcluirAgenda", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter objParam1 = new SqlParameter("@intIDAgenda", SqlDbType.Int);

            objParam1.Value = IDAgenda;

            objCMD.Parameters.Add(objParam1);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
        public int PegaTotalCadastros(int IDUsuario)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_PegaTotalCadastrosAgenda", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            //Criação dos parâmetros
            SqlParameter objParam1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter objParam2 = new SqlParameter("@intRetorno", SqlDbType.Int);

            //Atribuição de valor ao parâmetro
            objParam1.Value = IDUsuario;
            objParam2.Direction = ParameterDirection.Output;

            //Adicionando os parâmetros
            objCMD.Parameters.Add(objParam1);
            objCMD.Parameters.Add(objParam2);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();
                // A NULL output becomes an empty string, and Convert.ToInt32 throws a
                // FormatException that the catch rethrows, so the method never turns a missing
                // total into 0.
                return Convert.ToInt32(objParam2.Value.ToString());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }
    }
}
