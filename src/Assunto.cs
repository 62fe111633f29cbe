/*
 * Each method calls one stored procedure on the subject records of a prefecture, passing IDs and
 * subject text and getting back nothing, an ID, a count or rows. As in the other data classes,
 * every call opens a fresh connection from Conexao, runs one command and then closes and disposes
 * it in finally, so calls share no state. Single values come back through an output parameter read
 * after ExecuteNonQuery, or through ExecuteScalar. Lists come back as a DsAssuntoJU filled with
 * constraint checks off. The filtered search alone builds a parameterized statement and runs it
 * through sp_executesql instead of a named procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    public class Assunto
    {
        public Assunto()
        {
        }

        public void AlterarAssunto(int IDAssunto, string Assunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_AlterarAssunto", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDAssunto = new SqlParameter("@intIDAssunto", SqlDbType.Int);
            SqlParameter parmAssunto = new SqlParameter("@strAcao", SqlDbType.VarChar, 250);

            parmIDAssunto.Value = IDAssunto;
            parmAssunto.Value = Assunto;

            cmdSearch.Parameters.Add(parmIDAssunto);
            cmdSearch.Parameters.Add(parmAssunto);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        /// <summary>
        /// Only the ID is sent; ju_InativarAssunto receives no prefecture, so the ID alone picks
        /// the subject.
        /// </summary>
        public void InativarAssunto(int IDAssunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_InativarAssunto", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDAssunto = new SqlParameter("@intIDAssunto", SqlDbType.Int);

            parmIDAssunto.Value = IDAssunto;

            cmdSearch.Parameters.Add(parmIDAssunto);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        public int PegaIDAssunto(int IDPrefeitura, string Assunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_PegaIDAssunto", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmStrAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar, 250);
            SqlParameter parmIDAssunto = new SqlParameter("@intIDAssunto", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmStrAssunto.Value = Assunto;
            // Output direction lets the procedure write the ID here; the value is read only after
            // ExecuteNonQuery returns.
            parmIDAssunto.Direction = ParameterDirection.Output;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmStrAssunto);
            cmdSearch.Parameters.Add(parmIDAssunto);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();

                // If the procedure leaves the output as NULL, Value is DBNull, its ToString is
                // empty and Convert.ToInt32 throws a FormatException, which reaches the caller
                // rewrapped.
                return Convert.ToInt32(parmIDAssunto.Value.ToString());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        /// <summary>
        /// Searches the subjects of one prefecture whose text contains the given fragment, taking
        /// the prefecture ID as a string.
        /// </summary>
        public DsAssuntoJU ListarAssuntoPorFiltro(string IDPrefeitura, string Assunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("sp_executesql", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            // Size -1 makes both statement parameters nvarchar(max); sp_executesql expects its
            // statement and parameter list as Unicode text.
            SqlParameter parmStmt = new SqlParameter("@stmt", SqlDbType.NVarChar, -1);
            SqlParameter parmParams = new SqlParameter("@params", SqlDbType.NVarChar, -1);
            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmStrAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar, 250);

            int idPrefeitura;
            // The parse result is ignored: text that is not an integer, such as "abc" or null,
            // leaves idPrefeitura at 0, so the query then filters on IDPrefeitura = 0.
            int.TryParse(IDPrefeitura, out idPrefeitura);
            parmStmt.Value = "SELECT * FROM TbAssuntoJU WHERE IDPrefeitura = @intIDPrefeitura AND Assunto LIKE '%' + @strAssunto + '%'";
            // The names and types declared here must match the two parameters added after it, or
            // sp_executesql cannot bind @intIDPrefeitura and @strAssunto.
            parmParams.Value = "@intIDPrefeitura int, @strAssunto varchar(250)";
            parmIDPrefeitura.Value = idPrefeitura;
            // A null fragment becomes empty, so the pattern is '%%' and every subject of the
            // prefecture with non-null text matches; a fragment like "taxa" gives '%taxa%'.
            parmStrAssunto.Value = Assunto ?? "";

            cmdSearch.Parameters.Add(parmStmt);
            cmdSearch.Parameters.Add(parmParams);
            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmStrAssunto);

            DsAssuntoJU ds = new DsAssuntoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                // Turning off constraint checks and load notifications lets SELECT * rows load
                // even where they do not fit the typed table's constraints; EnforceConstraints is
                // not set back, so the returned dataset keeps checks off.
                ds.EnforceConstraints = false;
                ds.Tables["TbAssuntoJU"].BeginLoadData();

                da.Fill(ds.TbAssuntoJU);

                ds.Tables["TbAssuntoJU"].EndLoadData();

                return ds;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                // Close and Dispose run even when Open failed; closing a connection that never
                // opened does nothing.
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        /// <summary>
        /// Returns the rows ju_ListarAssunto gives for the prefecture and subject ID pair, in the
        /// same constraint-free DsAssuntoJU as the filtered search.
        /// </summary>
        public DsAssuntoJU ListarAssunto(int IDPrefeitura, int IDAssunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_ListarAssunto", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmIDAssunto = new SqlParameter("@intIDAssunto", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmIDAssunto.Value = IDAssunto;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmIDAssunto);

            DsAssuntoJU ds = new DsAssuntoJU();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                ds.EnforceConstraints = false;
                ds.Tables["TbAssuntoJU"].BeginLoadData();

                da.Fill(ds.TbAssuntoJU);

                ds.Tables["TbAssuntoJU"].EndLoadData();

                return ds;
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        public int IncluirAssunto(int IDPrefeitura, string Assunto)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_IncluirAssunto", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.VarChar, 100);
            SqlParameter parmAssunto = new SqlParameter("@strAcao", SqlDbType.VarChar, 250);
            SqlParameter parmRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmAssunto.Value = Assunto;
            parmRetorno.Direction = ParameterDirection.Output;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmAssunto);
            cmdSearch.Parameters.Add(parmRetorno);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
                // As in PegaIDAssunto, a NULL output makes this conversion throw rather than
                // return 0.
                return Convert.ToInt32(parmRetorno.Value.ToString());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }

        /// <summary>
        /// Counts from the first column of the first row that ju_PegaTotalAssuntosCadastrados
        /// returns.
        /// </summary>
        public int PegaTotalAssuntoCadastrado(int IDPrefeitura)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_PegaTotalAssuntosCadastrados", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.VarChar, 100);

            parmIDPrefeitura.Value = IDPrefeitura;

            cmdSearch.Parameters.Add(parmIDPrefeitura);

            try
            {
                cn.Open();
                // When the procedure returns no rows, ExecuteScalar gives null and Convert.ToInt32
                // turns it into 0; a NULL cell comes back as DBNull, which Convert.ToInt32 cannot
                // cast and throws.
                return Convert.ToInt32(cmdSearch.ExecuteScalar());
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
            finally
            {
                cn.Close();
                cn.Dispose();
                cmdSearch.Dispose();
            }
        }
    }
}
