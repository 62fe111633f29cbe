using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Stateless: every method builds its own connection from Conexao, runs one stored procedure
    /// and closes the connection before returning.
    /// </summary>
    public class Solicitacao
    {
        public Solicitacao() { }

        /// <summary>
        /// Returns the typed dataset with TbSolicitacaoJU filled by ju_PegaDadosSolicitacao; if no
        /// row matches the id, the table is empty and no exception is raised.
        /// </summary>
        public DsSolicitacaoJU PegaDadosSolicitacao(int IDSolicitacao)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(
                                    objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_PegaDadosSolicitacao", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDSolicitacao = new SqlParameter("@intIDSolicitacao", SqlDbType.Int);
            paramIDSolicitacao.Value = IDSolicitacao;
            objCMD.Parameters.Add(paramIDSolicitacao);

            DsSolicitacaoJU objDS = new DsSolicitacaoJU();
            SqlDataAdapter objAdapter = new SqlDataAdapter();

            try
            {
                objConn.Open();
                objAdapter.SelectCommand = objCMD;
                objAdapter.Fill(objDS.TbSolicitacaoJU);

                // The dataset is disconnected, so it stays usable after the finally block closes
                // the connection.
                return (objDS);
            }
            catch (Exception exc)
            {
                // Only the message survives here, so callers always get a plain Exception and
                // cannot inspect SqlException details such as the error number.
                throw (new Exception(exc.Message));
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Status is passed as given; this code does no check that it is a known status value.
        /// </summary>
        public DsSolicitacaoJU ListarSolicitacoes(int IDPrefeitura, string Status)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(
                                    objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_ListarSolicitacao", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // With an explicit size of 20, ADO.NET cuts a longer Status to its first 20
            // characters, which can change which rows match.
            SqlParameter paramStatus = new SqlParameter("@strStatus", SqlDbType.VarChar, 20);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramStatus.Value = Status;

            objCMD.Parameters.Add(paramIDPrefeitura);
            objCMD.Parameters.Add(paramStatus);

            DsSolicitacaoJU objDS = new DsSolicitacaoJU();
            SqlDataAdapter objAdapter = new SqlDataAdapter();

            try
            {
                objConn.Open();
                objAdapter.SelectCommand = objCMD;
                objAdapter.Fill(objDS.TbSolicitacaoJU);

                return (objDS);
            }
            catch (Exception exc)
            {
                throw (new Exception(exc.Message));
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        public void RecusarSolicitacao(int IDSolicitacao, string Obs)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(
                                    objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_RecusarSolicitacao", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDSolicitacao = new SqlParameter("@intIDSolicitacao", SqlDbType.Int);
            // Notes longer than 250 characters are cut to 250 by the parameter size. A null Obs
            // leaves the parameter without a value, and ADO.NET then does not send it to the
            // procedure.
            SqlParameter paramObs = new SqlParameter("@strObs", SqlDbType.VarChar, 250);

            paramIDSolicitacao.Value = IDSolicitacao;
            paramObs.Value = Obs;

            objCMD.Parameters.Add(paramIDSolicitacao);
            objCMD.Parameters.Add(paramObs);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();

                return;
            }
            catch (Exception exc)
            {
                throw (new Exception(exc.Message));
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        public void AutorizarSolicitacao(int IDSolicitacao, int DiasNovo, string DtNova, string Obs)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(
                                    objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_AutorizarSolicitacao", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDSolicitacao = new SqlParameter("@intIDSolicitacao", SqlDbType.Int);
            SqlParameter paramDiasNovo = new SqlParameter("@intDiasNovoPrazo", SqlDbType.Int);
            SqlParameter paramDtNova = new SqlParameter("@dtNovoPrazo", SqlDbType.DateTime);
            SqlParameter paramObs = new SqlParameter("@strObs", SqlDbType.VarChar, 250);

            paramIDSolicitacao.Value = IDSolicitacao;
            paramDiasNovo.Value = DiasNovo;
            // Parsing happens before the try block, so a malformed date string throws
            // FormatException straight to the caller and nothing reaches the database. Parsing
            // follows the current thread culture, so "03/04/2020" means different days under
            // different cultures.
            paramDtNova.Value = Convert.ToDateTime(DtNova);
            paramObs.Value = Obs;

            objCMD.Parameters.Add(paramIDSolicitacao);
            objCMD.Parameters.Add(paramDiasNovo);
            objCMD.Parameters.Add(paramDtNova);
            objCMD.Parameters.Add(paramObs);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();

                return;
            }
            catch (Exception exc)
            {
                throw (new Exception(exc.Message));
            }
            finally
            {
                objConn.Close();
                objConn.Dispose();
                objCMD.Dispose();
            }
        }

        /// <summary>
        /// Records a request holding both the current deadline (days and date) and the proposed
        /// one. The two date strings must parse under the current culture.
        /// </summary>
        public void IncluirSolicitacao(int IDProcesso, int IDUsuario, int DiasAtuais, string DtAtual, int DiasNovo, string DtNova, string Motivo)
        {
            Conexao objConexao = new Conexao();
            SqlConnection objConn = new SqlConnection(
                                    objConexao.StringConexao());
            SqlCommand objCMD = new SqlCommand("ju_IncluirSolicitacao", objConn);
            objCMD.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter paramIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter paramDiasAtuais = new SqlParameter("@intDiasAtual", SqlDbType.Int);
            SqlParameter paramDtAtual = new SqlParameter("@dtAtual", SqlDbType.DateTime);
            SqlParameter paramDiasNovo = new SqlParameter("@intDiasNovo", SqlDbType.Int);
            SqlParameter paramDtNova = new SqlParameter("@dtNovo", SqlDbType.DateTime);
            SqlParameter paramMotivo = new SqlParameter("@strMotivo", SqlDbType.VarChar, 250);

            paramIDProcesso.Value = IDProcesso;
            paramIDUsuario.Value = IDUsuario;
            paramDiasAtuais.Value = DiasAtuais;
            // A null DtAtual converts to DateTime.MinValue, which lies below the earliest value
            // SQL Server's DateTime type can store, so the call fails when the procedure runs.
            paramDtAtual.Value = Convert.ToDateTime(DtAtual);
            paramDiasNovo.Value = DiasNovo;
            paramDtNova.Value = Convert.ToDateTime(DtNova);
            paramMotivo.Value = Motivo;

            objCMD.Parameters.Add(paramIDProcesso);
            objCMD.Parameters.Add(paramIDUsuario);
            objCMD.Parameters.Add(paramDiasAtuais);
            objCMD.Parameters.Add(paramDtAtual);
            objCMD.Parameters.Add(paramDiasNovo);
            objCMD.Parameters.Add(paramDtNova);
            objCMD.Parameters.Add(paramMotivo);

            try
            {
                objConn.Open();
                objCMD.ExecuteNonQuery();

                return;
            }
            catch (Exception exc)
            {
                throw (new Exception(exc.Message));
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
