using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Data access for the audit trail. It records, lists and deletes user actions, and reads the
    /// change history and parties of administrative and judicial cases. Each call uses its own
    /// connection.
    /// </summary>
    public class Auditoria
    {
        /// <summary>
        /// Construtor vazio
        /// </summary>
        public Auditoria()
        {
        }

        /// <summary>
        /// Método para buscar e retornar o ID da auditoria na tabela de registro das ações efetuadas
        /// </summary>
        /// <param name="IDPrefeitura">ID da prefeitura do usuário</param>
        /// <param name="AcaoEfetuada">Ação que será efetuada pelo usuário</param>
        /// <returns>Retorna o número da Auditoria (ID)</returns>
        public int PegaIDAuditoria(int IDPrefeitura, string AcaoEfetuada)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_PegaIDAuditoria", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmAcao = new SqlParameter("@strAcao", SqlDbType.VarChar, 250);
            SqlParameter parmIDAuditoria = new SqlParameter("@intIDAuditoria", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmAcao.Value = AcaoEfetuada;
            parmIDAuditoria.Direction = ParameterDirection.Output;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmAcao);
            cmdSearch.Parameters.Add(parmIDAuditoria);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();

                // An output left NULL by the procedure becomes an empty string here, and
                // Convert.ToInt32 throws. An action with no audit ID is reported by exception, not
                // by 0.
                return Convert.ToInt32(parmIDAuditoria.Value.ToString());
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
        ///  Método para remover todos os registros de todas as ações do usuário da tabela no banco de dados
        /// </summary>
        /// <param name="Prefeitura">Número da prefeitura usuária que solicitou a exclusão do registro</param>
        /// <returns>Retorna um valor booleando verdadeiro caso a ação tenha sido efetuada</returns>
        public bool ExcluirTudo(string Prefeitura)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_ExcluirTodasAcoesEfetuadas", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);

            // The string goes into an Int parameter and is converted only when the command
            // executes. Text that is not a whole number, such as "12a", fails there, nothing is
            // deleted, and the error surfaces as the rethrown Exception.
            parmIDPrefeitura.Value = Prefeitura;

            cmdSearch.Parameters.Add(parmIDPrefeitura);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
                // True is returned whenever the procedure runs without error, even if it matched
                // no rows. Failure is reported only by exception, so this method never returns
                // false.
                return true;
            }
            catch (Exception erro)
            {
                // Callers get a plain Exception with the message only. The SqlException type, its
                // error number, the inner exception and the stack trace are dropped.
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
        /// Método para remover o registro de uma ação do usuário da tabela no banco de dados
        /// </summary>
        /// <param name="IDAcao">Número da Auditoria que será excluída</param>
        /// <returns>Retorna um valor booleando verdadeiro caso a ação tenha sido efetuada</returns>
        public bool Excluir(int IDAcao)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_ExcluirAcaoEfetuada", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDAuditoria = new SqlParameter("@intIDAuditoria", SqlDbType.Int);

            parmIDAuditoria.Value = IDAcao;

            cmdSearch.Parameters.Add(parmIDAuditoria);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
                // True only means the procedure ran. A nonexistent IDAcao still returns true.
                return true;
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
        /// Método para registrar uma ação cometida no banco de dados
        /// </summary>
        /// <param name="IDUsuario">ID do usuário responsável pela ação</param>      
        /// <param name="IDPrefeitura">ID da prefeitura do usuário responsável pela ação</param>      
        /// <param name="Acao">Ação que será registrada</param>
        /// <returns>Retorna um valor booleando verdadeiro caso a ação tenha sido efetuada</returns>
        public bool RegistrarAcaoEfetuada(int IDPrefeitura, string Acao, int IDUsuario)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_RegistraAcaoEfetuada", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmAcao = new SqlParameter("@strAcao", SqlDbType.VarChar, 250);
            SqlParameter parmIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmAcao.Value = Acao;
            parmIDUsuario.Value = IDUsuario;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmAcao);
            cmdSearch.Parameters.Add(parmIDUsuario);

            try
            {
                cn.Open();
                cmdSearch.ExecuteNonQuery();
                // True only means the procedure ran. Errors, including a missing audit row or
                // user, arrive as exceptions.
                return true;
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
        /// Método para listar as ações efetuadas pelos usuários
        /// </summary>
        /// <param name="IDPrefeitura">ID da prefeitura do usuário</param>      
        /// <param name="IDUsuario">ID do usuário</param>      
        /// <param name="DtInicio">Data inicial para consulta</param>      
        /// <param name="DtFim">Data final para consulta</param>      
        /// <param name="IDOrdenar">Informa qual ordem será utilizada para ordenar o retorno da consulta</param>      
        /// <returns>Retorna as ações que o usuário efetuou</returns>
        public DsAcoes ListarAcoesEfetuadas(int IDPrefeitura, int IDUsuario, string DtInicio, string DtFim, int IDOrdenar)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("ju_ListarAcaoEfetuada", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter parmIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter parmDtInicio = new SqlParameter("@dtInicio", SqlDbType.DateTime);
            SqlParameter parmDtFinal = new SqlParameter("@dtFinal", SqlDbType.DateTime);
            // IDOrdenar is passed through unchanged. Which value selects which order is decided
            // inside ju_ListarAcaoEfetuada.
            SqlParameter parmIDOrdenar = new SqlParameter("@intOrdenar", SqlDbType.Int);

            parmIDPrefeitura.Value = IDPrefeitura;
            parmIDUsuario.Value = IDUsuario;
            // These conversions run before the try, so an unparseable date throws FormatException
            // directly instead of the wrapped Exception. Strings are parsed with the current
            // thread culture, so day and month order follows the server's settings. A null string
            // becomes DateTime.MinValue, which lies below the SqlDbType.DateTime range and fails
            // when the command executes.
            parmDtInicio.Value = Convert.ToDateTime(DtInicio);
            parmDtFinal.Value = Convert.ToDateTime(DtFim);
            parmIDOrdenar.Value = IDOrdenar;

            cmdSearch.Parameters.Add(parmIDPrefeitura);
            cmdSearch.Parameters.Add(parmIDUsuario);
            cmdSearch.Parameters.Add(parmDtInicio);
            cmdSearch.Parameters.Add(parmDtFinal);
            cmdSearch.Parameters.Add(parmIDOrdenar);

            DsAcoes ds = new DsAcoes();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                // Loading with constraints and index upkeep suspended keeps rows that don't match
                // the typed TbAuditoriaJU schema instead of aborting Fill. EnforceConstraints
                // remains false on the returned DataSet.
                ds.EnforceConstraints = false;
                ds.Tables["TbAuditoriaJU"].BeginLoadData();

                da.Fill(ds.TbAuditoriaJU);

                ds.Tables["TbAuditoriaJU"].EndLoadData();

                // The returned DataSet is disconnected and remains usable after finally closes the
                // connection.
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

        /// <summary>
        /// Método para listar as ações de auditoria do processo administrativo
        /// </summary>
        /// <param name="IDProcessoA">ID do processo administrativo</param>
        /// <returns>Retorna a lista de registro de auditoria do processo administrativo</returns>
        public DsAuditoria1 ListarAuditoriaProcessoAdmin(int IDProcessoA)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("JU_ListaAuditoriaProcesso_P1", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDProcessoA = new SqlParameter("@IntIdProcessoa", SqlDbType.Int);

            parmIDProcessoA.Value = IDProcessoA;

            cmdSearch.Parameters.Add(parmIDProcessoA);

            DsAuditoria1 ds = new DsAuditoria1();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                // Same suspended load as in ListarAcoesEfetuadas, so rows that break the
                // DsAuditoria1 schema are kept rather than thrown.
                ds.EnforceConstraints = false;
                ds.Tables["TbAuditoria"].BeginLoadData();

                da.Fill(ds.TbAuditoria);

                ds.Tables["TbAuditoria"].EndLoadData();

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

        /// <summary>
        /// Método para listar as ações de auditoria do processo judicial
        /// </summary>
        /// <param name="IDProcessoJ">ID do processo judicial</param>
        /// <returns>Retorna a lista de registro de auditoria do processo judicial</returns>
        public DsAuditoria2 ListarAuditoriaProcessoJudicial(int IDProcessoJ)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("JU_ListaAuditoriaProcessoJudicial_P1", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDProcessoJ = new SqlParameter("@IntIdProcessoj", SqlDbType.Int);

            parmIDProcessoJ.Value = IDProcessoJ;

            cmdSearch.Parameters.Add(parmIDProcessoJ);

            DsAuditoria2 ds = new DsAuditoria2();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                // Suspended load, so rows that don't fit the DsAuditoria2 schema are kept rather
                // than aborting Fill.
                ds.EnforceConstraints = false;
                ds.Tables["TbAuditoria"].BeginLoadData();

                da.Fill(ds.TbAuditoria);

                ds.Tables["TbAuditoria"].EndLoadData();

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

        /// <summary>
        /// Método para listar os detalhes das ações efetuada
        /// </summary>
        /// <param name="IDAuditoria">ID da ação de auditoria</param>
        /// <returns>Retorna a lista de detalhes da ação de auditoria do processo administrativo</returns>
        public DsDetalhesAuditoria1 ListarDetalheAuditoriaProcessoAdmin(int IDAuditoria)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("JU_ListaAuditoriaProcesso_P2", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDAuditoria = new SqlParameter("@IntIdAuditoria", SqlDbType.Int);

            parmIDAuditoria.Value = IDAuditoria;

            cmdSearch.Parameters.Add(parmIDAuditoria);

            DsDetalhesAuditoria1 ds = new DsDetalhesAuditoria1();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;

                // Suspended load. The judicial detail method below fills the same
                // DsDetalhesAuditoria1 table without suspending it.
                ds.EnforceConstraints = false;
                ds.Tables["TbAuditoria"].BeginLoadData();

                da.Fill(ds.TbAuditoria);

                ds.Tables["TbAuditoria"].EndLoadData();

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

        /// <summary>
        /// Método para listar os detalhes de uma ação de auditoria do processo judicial
        /// </summary>
        /// <param name="IDAuditoria">ID da ação de auditoria</param>
        /// <returns>Retorna a lista de detalhes da ação de auditoria do processo judicial</returns>
        public DsDetalhesAuditoria1 ListarDetalheAuditoriaProcessoJudicial(int IDAuditoria)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("JU_ListaAuditoriaProcessoJudicial_P2", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDAuditoria = new SqlParameter("@IntIdAuditoria", SqlDbType.Int);

            parmIDAuditoria.Value = IDAuditoria;

            cmdSearch.Parameters.Add(parmIDAuditoria);

            DsDetalhesAuditoria1 ds = new DsDetalhesAuditoria1();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;
                // Fill runs with constraints enforced here. A row that breaks the
                // DsDetalhesAuditoria1 schema throws, whereas the administrative variant would
                // keep it.
                da.Fill(ds.TbAuditoria);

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

        /// <summary>
        /// Método para listar as partes do processo administrativo para a auditoria
        /// </summary>
        /// <param name="IDProcessoA">ID do processo administrativo</param>
        /// <returns>Retorna a lista das partes do processo administrativo</returns>
        public DsDetalhesPartesAuditoria1 ListarDetalheAuditoriaPartesProcessoAdmin(int IDProcessoA)
        {
            Conexao conexao = new Conexao();

            SqlConnection cn = new SqlConnection(conexao.StringConexao());
            SqlCommand cmdSearch = new SqlCommand("JU_ListaAuditoriaProcesso_P3", cn);
            cmdSearch.CommandType = CommandType.StoredProcedure;

            SqlParameter parmIDProcessoA = new SqlParameter("@IntIdProcessoa", SqlDbType.Int);

            parmIDProcessoA.Value = IDProcessoA;

            cmdSearch.Parameters.Add(parmIDProcessoA);

            DsDetalhesPartesAuditoria1 ds = new DsDetalhesPartesAuditoria1();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                cn.Open();

                da.SelectCommand = cmdSearch;
                // Constraints stay enforced during this Fill. A party row that doesn't fit
                // TbPartes throws and is reported as the rethrown Exception.
                da.Fill(ds.TbPartes);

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
    }
}
