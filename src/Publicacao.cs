/*
 * Calls SQL Server stored procedures for publications in three shapes. Some fill the
 * TbPublicacaoJU table of a new DsPublicacaoJU, some only execute a command, and others read an
 * integer that the procedure writes to an output parameter. Each method builds its own Conexao
 * connection string, connection, command and typed parameters, opens the connection inside try and
 * closes and disposes it in finally. No state is shared, so the methods can be called in any
 * order. Any failure inside try reaches the caller as a plain Exception carrying only the original
 * message, not as SqlException.
 */
using System;
using System.Data.SqlClient;
using System.Data;


namespace ZALVERIX
{
    public class Publicacao
    {
        public Publicacao()
        {}

        /// <summary>
        /// Sends the publication and user ids to ju_AlterarStatusPublicacaoLida. Nothing is read
        /// back, so the caller learns only whether the call threw.
        /// </summary>
        public void AlterarStatusPublicacaoLida(int IDPublicacao, int IDUsuario)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_AlterarStatusPublicacaoLida", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDPublicacao = new SqlParameter("@intIDPublicacao", SqlDbType.Int);
            SqlParameter pIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            pIDPublicacao.Value = IDPublicacao;
            pIDUsuario.Value = IDUsuario;


            objcomando.Parameters.Add(pIDPublicacao);
            objcomando.Parameters.Add(pIDUsuario);

            try
            {
                objconecta.Open();
                objcomando.ExecuteNonQuery();
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }

        }

        
        public int PegaQtdadePublicNaoLidasUltimos10dias(int IDPrefeitura)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_PegaQtdadePublicacoesNaoLidasUltimos10", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter pQtdade = new SqlParameter("@intRetorno", SqlDbType.Int);

            pIDPrefeitura.Value = IDPrefeitura;
            // As an output parameter it sends no input value; the procedure's value is written
            // back into pQtdade.Value only after ExecuteNonQuery completes.
            pQtdade.Direction = ParameterDirection.Output;

            objcomando.Parameters.Add(pIDPrefeitura);
            objcomando.Parameters.Add(pQtdade);


            try
            {
                objconecta.Open();
                objcomando.ExecuteNonQuery();

                // The value goes through ToString: an int 7 becomes "7" and then 7 again. A NULL
                // output arrives as DBNull, whose string is empty, so Convert.ToInt32 throws
                // FormatException, which the catch then rewraps.
                return(Convert.ToInt32(pQtdade.Value.ToString()));
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }

        public int PegaQtdadePublicNaoLidas(int IDUsuario)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_PegaQtdadePublicacoesNaoLidas", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter pQtdade = new SqlParameter("@intRetorno", SqlDbType.Int);

            pIDUsuario.Value = IDUsuario;
            pQtdade.Direction = ParameterDirection.Output;

            objcomando.Parameters.Add(pIDUsuario);
            objcomando.Parameters.Add(pQtdade);


            try
            {
                objconecta.Open();
                objcomando.ExecuteNonQuery();

                return (Convert.ToInt32(pQtdade.Value.ToString()));
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }


        /// <summary>
        /// If ju_ListarTextoPublicacao returns no rows, the table stays empty and the DataSet is
        /// still returned, not null.
        /// </summary>
        public DsPublicacaoJU ListarTextoPublicacao(int IDPublicacao)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_ListarTextoPublicacao", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;


            SqlParameter pIDPublicacao = new SqlParameter("@intIDPublicacao", SqlDbType.Int);
            pIDPublicacao.Value = IDPublicacao;
            objcomando.Parameters.Add(pIDPublicacao);


            DsPublicacaoJU ds = new DsPublicacaoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                objconecta.Open();
                da.SelectCommand = objcomando;
                // Turned off so that rows breaking the typed table's keys or non-null columns load
                // without ConstraintException.
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbPublicacaoJU);
                // EndLoadData restores the index maintenance and notifications that BeginLoadData
                // suspended, so the two calls must stay paired around Fill.
                ds.Tables["TbPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }

        public DsPublicacaoJU ListarPublicacaoPorData(string DataPublic)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_ListarPublicacaoPorData", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;


            SqlParameter pDtPesq = new SqlParameter("@dtData", SqlDbType.DateTime);
            
            // This parse runs before the try block, so a bad string escapes as the original
            // FormatException, not the rewrapped Exception. It follows the current thread culture,
            // so the same day-first string can parse on one server and fail on another.
            pDtPesq.Value = Convert.ToDateTime(DataPublic);
            
            objcomando.Parameters.Add(pDtPesq);


            DsPublicacaoJU ds = new DsPublicacaoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                objconecta.Open();
                da.SelectCommand = objcomando;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbPublicacaoJU);
                ds.Tables["TbPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }
        /// <summary>
        /// Each call returns a fresh DsPublicacaoJU, so rows from earlier calls are never merged
        /// into the result.
        /// </summary>
        public DsPublicacaoJU ListarTodasPublicacoesPorUsuario(int IDUsuario)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_ListarTodasPublicacaoPorUsuario", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;


            SqlParameter pIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            pIDUsuario.Value = IDUsuario;
            objcomando.Parameters.Add(pIDUsuario);


            DsPublicacaoJU ds = new DsPublicacaoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                objconecta.Open();
                da.SelectCommand = objcomando;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbPublicacaoJU);
                ds.Tables["TbPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }

        /// <summary>
        /// Calls ju_ListarPublicacaoPorProcesso, so the id passed is a process id, not a
        /// publication id.
        /// </summary>
        public DsPublicacaoJU ListarPublicacao(int IDProcesso)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_ListarPublicacaoPorProcesso", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;


            SqlParameter pIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            pIDProcesso.Value = IDProcesso;
            objcomando.Parameters.Add(pIDProcesso);


            DsPublicacaoJU ds = new DsPublicacaoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                objconecta.Open();
                da.SelectCommand = objcomando;
                ds.EnforceConstraints = false;
                ds.Tables["TbPublicacaoJU"].BeginLoadData();
                da.Fill(ds.TbPublicacaoJU);
                ds.Tables["TbPublicacaoJU"].EndLoadData();
                return ds;
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }

        public int IncluirPublicacao(int IDPrefeitura, int IDUsuario, int IDProcesso, string Data, string TeorPublic)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_IncluirPublicacao", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;

            SqlParameter pIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter pIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter pIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter pData = new SqlParameter("@dtData", SqlDbType.DateTime);
            // The size is fixed at 6000, so a longer TeorPublic is cut to its first 6000
            // characters when sent. For example, a 6500-character text loses its last 500.
            SqlParameter pTeorPublic = new SqlParameter("@strTeor", SqlDbType.VarChar, 6000);
            SqlParameter pIDPublic = new SqlParameter("@intIDPublicacao", SqlDbType.Int);

            pIDPrefeitura.Value = IDPrefeitura;
            pIDUsuario.Value = IDUsuario;
            pIDProcesso.Value = IDProcesso;
            // Parsed outside try, like the date in ListarPublicacaoPorData. A null Data gives
            // DateTime.MinValue, which lies below the SQL Server datetime range, so the failure
            // comes at ExecuteNonQuery and is rewrapped.
            pData.Value = Convert.ToDateTime(Data);
            pTeorPublic.Value = TeorPublic;
            pIDPublic.Direction = ParameterDirection.Output;

            objcomando.Parameters.Add(pIDPrefeitura);
            objcomando.Parameters.Add(pIDUsuario);
            objcomando.Parameters.Add(pIDProcesso);
            objcomando.Parameters.Add(pData);
            objcomando.Parameters.Add(pTeorPublic);
            objcomando.Parameters.Add(pIDPublic);


            try
            {
                objconecta.Open();
                objcomando.ExecuteNonQuery();
                // Read only after ExecuteNonQuery, because before that the output holds no value.
                // A NULL id gives an empty string and a FormatException, as in the count methods.
                return(Convert.ToInt32(pIDPublic.Value.ToString()));
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                // Runs after the return above as well, so the connection is closed whether the
                // insert succeeds or throws.
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }

        }
    }
}
