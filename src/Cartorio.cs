/*
 * Calls SQL Server stored procedures whose names start with ju_, one per public method, and falls
 * into three groups: commands that change data and return nothing (or a fixed true), checks that
 * read an integer output parameter and return a bool, and listings that fill the TbProcessoAJU
 * table of a new DsProcessoAJU. Every method repeats one sequence: get the string from a new
 * Conexao, build a StoredProcedure command with typed parameters, open, execute, then close and
 * dispose in finally. The class keeps no fields, so calls are independent, each opens its own
 * connection, and no call order is required.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    public class Cartorio
    {

        /// <summary>
        /// Nothing to initialise, since the class holds no state and every method builds what it
        /// needs locally.
        /// </summary>
        public Cartorio()
        {
        }

        /// <summary>
        /// Runs ju_AlterarStatusArquivoInterno for one process and a status code; with no return
        /// value, success is signalled only by the absence of an exception.
        /// </summary>
        public void AtualizaStatusArquivoInterno(int IDProcesso, string Status)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_AlterarStatusArquivoInterno", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            // Size 3 caps the status text: SqlParameter truncates a longer input, so "ABCD"
            // reaches the procedure as "ABC". A null Status leaves the parameter treated as not
            // supplied, so the procedure then needs a default or the call fails.
            SqlParameter prmStatus = new System.Data.SqlClient.SqlParameter("@strStatus", System.Data.SqlDbType.VarChar, 3);
            prmIDProcesso.Value = IDProcesso;
            prmStatus.Value = Status;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmStatus);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The new Exception carries only the message text, so callers catch a plain
                // Exception rather than SqlException, and the original error's type, number and
                // stack trace are not attached to it.
                throw new Exception(ex.Message);
            }
            finally
            {
                // The finally block runs after success, after an error and after the return inside
                // try in the check methods, so the connection is closed on every path; Dispose
                // after Close does no further harm.
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Runs ju_VerificaSeProcessoFoiEnviadoParaOutroUsuario and turns its integer output into a
        /// bool; the procedure decides the meaning, and this method only tests for 1.
        /// </summary>
        public bool VerificaSeProcessoFoiEnviadoParaUsuarioEEstaPendenteRecebimento(int IDProcesso)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_VerificaSeProcessoFoiEnviadoParaOutroUsuario", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            SqlParameter prmRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", System.Data.SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            // Output direction lets the procedure write into prmRetorno, whose Value is meaningful
            // only after ExecuteNonQuery has returned.
            prmRetorno.Direction = System.Data.ParameterDirection.Output;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmRetorno);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                // The output is compared as text: 1 gives "1" and true, while 0, 2 or a NULL
                // output (DBNull) all give false. The return inside try still runs the finally
                // block before the caller receives the value.
                if (prmRetorno.Value.ToString() == "1")
                { return true; }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same check pattern against ju_VerificaSeProcessoEstaNoArquivoInterno; any output other
        /// than 1, including a process the procedure does not find, is reported as false.
        /// </summary>
        public bool VerificaSeProcessoEstaNoArquivoInterno(int IDProcesso)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_VerificaSeProcessoEstaNoArquivoInterno", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            SqlParameter prmRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", System.Data.SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            prmRetorno.Direction = System.Data.ParameterDirection.Output;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmRetorno);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                if (prmRetorno.Value.ToString() == "1")
                { return true; }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same check pattern against ju_VerificaSeProcessoEstaNoCartorio, returning true only when
        /// the output parameter holds 1.
        /// </summary>
        public bool VerificaSeProcessoEstaNoCartorio(int IDProcesso)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_VerificaSeProcessoEstaNoCartorio", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            SqlParameter prmRetorno = new System.Data.SqlClient.SqlParameter("@intRetorno", System.Data.SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            prmRetorno.Direction = System.Data.ParameterDirection.Output;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmRetorno);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
                if (prmRetorno.Value.ToString() == "1")
                { return true; }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Runs ju_IncluirRemessaCartorio for a process and a user. Any failure throws, so the
        /// method can only return true, and the bool carries no information beyond having reached
        /// this point.
        /// </summary>
        public bool IncluirRemessaCartorarios(int IDProcesso, int IDUsuario)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_IncluirRemessaCartorio", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            SqlParameter prmIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            prmIDUsuario.Value = IDUsuario;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmIDUsuario);
            try
            {
                myConnection.Open();
                // The affected-row count from ExecuteNonQuery is discarded, so a procedure run
                // that changes no rows still yields true.
                myCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Runs ju_DevolverProcessoCartorioParaUsuario with a single integer and returns nothing.
        /// </summary>
        public void DevolverProcessoCartorioParaUsuario(int IDProcessoA)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_DevolverProcessoCartorioParaUsuario", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            // The argument IDProcessoA is bound under the parameter name @intIDRemessa, so the
            // procedure receives it as that parameter.
            SqlParameter prmIDRemessa = new System.Data.SqlClient.SqlParameter("@intIDRemessa", System.Data.SqlDbType.Int);
            prmIDRemessa.Value = IDProcessoA;
            myCommand.Parameters.Add(prmIDRemessa);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Runs ju_ReceberProcessoCartorio with a process id and a user id; like the other command
        /// methods it reports success only by not throwing.
        /// </summary>
        public void ReceberProcessoCartorario(int IDProcesso, int IDUsuario)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ReceberProcessoCartorio", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDProcesso = new System.Data.SqlClient.SqlParameter("@intIDProcesso", System.Data.SqlDbType.Int);
            SqlParameter prmIDUsuario = new System.Data.SqlClient.SqlParameter("@intIDUsuario", System.Data.SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            prmIDUsuario.Value = IDUsuario;
            myCommand.Parameters.Add(prmIDProcesso);
            myCommand.Parameters.Add(prmIDUsuario);
            try
            {
                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Fills a new DsProcessoAJU from ju_ListarProcessoCartorioPorDataAutuacao, filtered by
        /// IDPrefeitura and a date given as text, with IDOrdem passed through unchanged.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosPorDataAutuacao(int IDPrefeitura, string DataAut, int IDOrdem)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioPorDataAutuacao", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            SqlParameter prmDataAut = new System.Data.SqlClient.SqlParameter("@dtAutuacao", System.Data.SqlDbType.DateTime);
            SqlParameter prmIDOrdem = new System.Data.SqlClient.SqlParameter("@intIDOrdem", System.Data.SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;
            // Conversion happens before the try block, so an unparseable DataAut raises
            // FormatException directly instead of being rewrapped. Parsing follows the current
            // thread culture, so a day-first string can be read month-first elsewhere. A null
            // DataAut becomes DateTime.MinValue, which lies outside what SqlDbType.DateTime
            // accepts, and the failure then surfaces during execution inside the try.
            prmDataAut.Value = Convert.ToDateTime(DataAut);
            prmIDOrdem.Value = IDOrdem;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmDataAut);
            myCommand.Parameters.Add(prmIDOrdem);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // Opening the connection before Fill makes the adapter use it as it stands and
                // leave it open; the finally block closes it.
                myConnection.Open();
                da.SelectCommand = myCommand;
                // With constraints off, rows that break the typed dataset's keys or non-null
                // columns load without a ConstraintException. The returned dataset keeps
                // EnforceConstraints false, so the caller inherits that setting.
                ds.EnforceConstraints = false;
                // BeginLoadData suspends notifications, index maintenance and constraint checks on
                // the table named TbProcessoAJU while Fill runs, and EndLoadData restores them
                // afterwards.
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                // The dataset is new on each call, so the table starts empty and ends up holding
                // exactly the rows the procedure returned; no rows gives an empty table, not null.
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                // The dataset is returned without being disposed, so the caller owns it; the
                // finally block still closes the connection before the caller gets it.
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioPorAssunto, filtered by
        /// IDPrefeitura and subject text, with IDOrdem passed through.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosPorAssunto(int IDPrefeitura, string Assunto, int IDOrdem)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioPorAssunto", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            // Size 250 truncates longer subject text, so a 300-character Assunto reaches the
            // procedure as its first 250 characters.
            SqlParameter prmAssunto = new System.Data.SqlClient.SqlParameter("@strAssunto", System.Data.SqlDbType.VarChar, 250);
            SqlParameter prmIDOrdem = new System.Data.SqlClient.SqlParameter("@intIDOrdem", System.Data.SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmAssunto.Value = Assunto;
            prmIDOrdem.Value = IDOrdem;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmAssunto);
            myCommand.Parameters.Add(prmIDOrdem);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioPorParte, filtered by
        /// IDPrefeitura and a party name, with IDOrdem passed through.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosPorParte(int IDPrefeitura, string NomeParte, int IDOrdem)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioPorParte", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            // Size 100 truncates a longer NomeParte to its first 100 characters before the
            // procedure sees it.
            SqlParameter prmNomeParte = new System.Data.SqlClient.SqlParameter("@strNomeParte", System.Data.SqlDbType.VarChar, 100);
            SqlParameter prmIDOrdem = new System.Data.SqlClient.SqlParameter("@intIDOrdem", System.Data.SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmNomeParte.Value = NomeParte;
            prmIDOrdem.Value = IDOrdem;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmNomeParte);
            myCommand.Parameters.Add(prmIDOrdem);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioPorNumero, filtered by
        /// IDPrefeitura and a process number; this method takes no IDOrdem.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosPorNumero(int IDPrefeitura, string Numero)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioPorNumero", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            // Despite its int prefix, @intNumProc is sent as VarChar of up to 50 characters, so
            // the number travels as text, keeping leading zeros and separators exactly as given.
            SqlParameter prmNumProc = new System.Data.SqlClient.SqlParameter("@intNumProc", System.Data.SqlDbType.VarChar, 50);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumProc.Value = Numero;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmNumProc);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioRecebidoPorNumero, filtered by
        /// IDPrefeitura and a process number given as text.
        /// </summary>
        public DsProcessoAJU ListarProcessosRecebidosCartorioPorNumero(int IDPrefeitura, string Numero)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioRecebidoPorNumero", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            // Here the number is capped at 20 characters, not 50 as in
            // ListarProcessosRemetidosPorNumero: a 25-character number is sent whole there but cut
            // to its first 20 here.
            SqlParameter prmNumero = new System.Data.SqlClient.SqlParameter("@strNumero", System.Data.SqlDbType.VarChar, 20);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumero.Value = Numero;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmNumero);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioRecebido, with IDPrefeitura as
        /// the only filter and IDOrdem passed through.
        /// </summary>
        public DsProcessoAJU ListarProcessosRecebidosCartorio(int IDPrefeitura, int IDOrdem)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioRecebido", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            SqlParameter prmIDOrdem = new System.Data.SqlClient.SqlParameter("@intIDOrdem", System.Data.SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmIDOrdem.Value = IDOrdem;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmIDOrdem);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorioReceberPorNumero; the parameters
        /// match ListarProcessosRecebidosCartorioPorNumero, including the 20-character cap, and
        /// only the procedure called differs.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosAoCartorioPorNumero(int IDPrefeitura, string Numero)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorioReceberPorNumero", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            SqlParameter prmNumero = new System.Data.SqlClient.SqlParameter("@strNumero", System.Data.SqlDbType.VarChar, 20);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumero.Value = Numero;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmNumero);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
        /// <summary>
        /// Same listing sequence against ju_ListarProcessoCartorio, with IDPrefeitura as the only
        /// filter and IDOrdem passed through.
        /// </summary>
        public DsProcessoAJU ListarProcessosRemetidosAoCartorio(int IDPrefeitura, int IDOrdem)
        {
            Conexao cnCon = new Conexao();
            SqlConnection myConnection = new SqlConnection(cnCon.StringConexao());
            SqlCommand myCommand = new SqlCommand("ju_ListarProcessoCartorio", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter prmIDPrefeitura = new System.Data.SqlClient.SqlParameter("@intIDPrefeitura", System.Data.SqlDbType.Int);
            SqlParameter prmIDOrdem = new System.Data.SqlClient.SqlParameter("@intIDOrdem", System.Data.SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;
            prmIDOrdem.Value = IDOrdem;
            myCommand.Parameters.Add(prmIDPrefeitura);
            myCommand.Parameters.Add(prmIDOrdem);
            DsProcessoAJU ds = new DsProcessoAJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                myConnection.Open();
                da.SelectCommand = myCommand;
                ds.EnforceConstraints = false;
                ds.Tables["TbProcessoAJU"].BeginLoadData();
                da.Fill(ds.TbProcessoAJU);
                ds.Tables["TbProcessoAJU"].EndLoadData();
                return ds;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
                myCommand.Dispose();
            }
        }
    }
}
