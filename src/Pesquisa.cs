/*
 * Runs stored procedures that count, search and list case records, one procedure per public
 * method. Each method follows the same path: it asks Conexao for a connection string, builds a new
 * connection and a stored-procedure command, binds typed parameters, opens the connection and then
 * either reads an integer output parameter or fills one table of a typed dataset. Nothing is
 * shared between calls; every method creates and releases its own connection and command. Any
 * failure reaches the caller as a plain Exception that carries only the original message.
 */
using System;

using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls in any order.
    /// </summary>
    public class Pesquisa
    {
        public Pesquisa()
        {
        }

        public int PegarNumeroPrazoSerCumprido(int IDUsuario)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_PegaQtdadePrazosSeremCumpridos", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter paramretorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramIDUsuario.Value = IDUsuario;
            // Only an Output-direction parameter gets the procedure's value copied back into Value
            // after execution; as an Input parameter it would be sent empty and read back
            // unchanged.
            paramretorno.Direction = ParameterDirection.Output;

            SqlCom.Parameters.Add(paramIDUsuario);
            SqlCom.Parameters.Add(paramretorno);

            try
            {
                SqlCon.Open();
                SqlCom.ExecuteNonQuery();

                // The output is read only after ExecuteNonQuery has returned. It is converted
                // through its string form: a returned 7 becomes "7" and then 7. If the procedure
                // leaves the output unset, the value is DBNull, whose text is empty, so
                // Convert.ToInt32 throws a FormatException, which the catch below rewraps.
                return Convert.ToInt32(paramretorno.Value.ToString());
            }
            catch (Exception ex)
            {
                // Callers get a base Exception with the message alone, so they cannot tell a
                // SqlException from a conversion failure by type or inner exception.
                throw new Exception(ex.Message);
            }
            finally
            {
                // The finally block runs after the return value has already been computed. It
                // closes and disposes the connection and the command on success and on failure
                // alike.
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }
        /// <summary>
        /// Counts through ju_PegaQtdadeProcessoAReceber. The parameter names, the output handling
        /// and the conversion rules are the same as in PegarNumeroPrazoSerCumprido.
        /// </summary>
        public int PegarNumeroProcessosAReceber(int IDUsuario)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_PegaQtdadeProcessoAReceber", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter paramretorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            paramIDUsuario.Value = IDUsuario;
            paramretorno.Direction = ParameterDirection.Output;

            SqlCom.Parameters.Add(paramIDUsuario);
            SqlCom.Parameters.Add(paramretorno);

            try
            {
                SqlCon.Open();
                SqlCom.ExecuteNonQuery();

                return Convert.ToInt32(paramretorno.Value.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Fills the TbAndamento table of a new DsAndamento from ju_ListarExtratoProcessos, using
        /// the case ID and a type code. SqlClient matches stored-procedure parameters by name, so
        /// the order in which they are added does not matter.
        /// </summary>
        public DsAndamento ListarAndamentoProcesso(int Tipo, int IDProcesso)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarExtratoProcessos", SqlCon);
            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter pramIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter pramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);

            pramIDProcesso.Value = IDProcesso;
            pramIDTipo.Value = Tipo;

            SqlCom.Parameters.Add(pramIDProcesso);
            SqlCom.Parameters.Add(pramIDTipo);

            DsAndamento Ds = new DsAndamento();
            // The adapter is given the command only inside the try block, once the connection is
            // about to be opened.
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                // The connection is opened explicitly, so Fill leaves it open. The finally block
                // is what closes it.
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                // With constraints switched off, rows that break the typed schema's keys or
                // non-null columns do not make Fill throw. The switch stays off on the dataset
                // handed back to the caller.
                Ds.EnforceConstraints = false;
                // BeginLoadData suspends notifications and index upkeep for the bulk load. The
                // name string must match the table behind the TbAndamento property; otherwise the
                // indexer returns null and this line throws.
                Ds.Tables["TbAndamento"].BeginLoadData();
                SqlDa.Fill(Ds.TbAndamento);
                Ds.Tables["TbAndamento"].EndLoadData();

                // The dataset is not disposed here; the caller owns it.
                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Lists cases for one user within one prefeitura ID and type code, through
        /// ju_ListarProcessosPorUsuario. The result lands in DsProcessos.TbProcessos, the same
        /// table the searches by subject, lawyer, party, year and number fill, so callers can
        /// handle all six results alike.
        /// </summary>
        public DsProcessos PesquisarProcessoPorUsuario(int IDPrefeitura, int Tipo, int IDUsuario)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorUsuario", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);            
            SqlParameter paramIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;            
            paramIDUsuario.Value = IDUsuario;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);            
            SqlCom.Parameters.Add(paramIDUsuario);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                // This sets the same unchecked loading as in ListarAndamentoProcesso, and the
                // returned DsProcessos keeps EnforceConstraints off.
                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Searches by a subject string through ju_ListarProcessosPorAssunto, scoped by prefeitura
        /// ID and type code.
        /// </summary>
        public DsProcessos PesquisarProcessoPorAssunto(int IDPrefeitura, int Tipo, string Assunto)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorAssunto", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);
            // Because a size of 250 is set, a longer Assunto is cut to its first 250 characters
            // when sent.
            SqlParameter paramAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar,250);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;
            paramAssunto.Value = Assunto;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramAssunto);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Searches by lawyer ID through ju_ListarProcessosPorAdvogado, using the same prefeitura
        /// and type scoping as the other DsProcessos searches.
        /// </summary>
        public DsProcessos PesquisarProcessoPorAdvogado(int IDPrefeitura, int Tipo, int IDAdvogado)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorAdvogado", SqlCon);
            
            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);            
            SqlParameter paramIDAdvogado = new SqlParameter("@intIDAdvogado", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;            
            paramIDAdvogado.Value = IDAdvogado;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramIDAdvogado);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();
            
            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Searches by party ID through ju_ListarProcessosPorParte, with the same scoping and fill
        /// steps.
        /// </summary>
        public DsProcessos PesquisarProcessoPorParte(int IDPrefeitura, int Tipo, int IDParte)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorParte", SqlCon);
            
            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);            
            SqlParameter paramIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;
            paramIDParte.Value = IDParte;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramIDParte);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Searches by year through ju_ListarProcessosPorAno. Ano goes through as a plain Int, with
        /// no range check in this code.
        /// </summary>
        public DsProcessos PesquisarProcessoPorAno(int IDPrefeitura, int Tipo, int Ano)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorAno", SqlCon);
            
            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);            
            SqlParameter paramAno= new SqlParameter("@intAno", SqlDbType.Int);

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;            
            paramAno.Value = Ano;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramAno);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }
        
        /// <summary>
        /// Unlike the other searches, this one takes no prefeitura ID and fills a different typed
        /// dataset, DsPesquisa.TbProcessoJU. It passes a free-form filter string to
        /// ju_ListarProcessos.
        /// </summary>
        public DsPesquisa PesquisaProcesso(  int IDTipo, string Filtro)
        {            
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessos", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);
            // The 2000 size caps the filter; longer text is cut to 2000 characters before it
            // reaches the procedure.
            SqlParameter paramFiltro = new SqlParameter("@strFiltro", SqlDbType.VarChar, 2000);

            paramIDTipo.Value = IDTipo;
            paramFiltro.Value = Filtro;

            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramFiltro);

            DsPesquisa Ds = new DsPesquisa();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                // Here the name string must match the table behind DsPesquisa's TbProcessoJU
                // property, not TbProcessos.
                Ds.Tables["TbProcessoJU"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessoJU);
                Ds.Tables["TbProcessoJU"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }

        /// <summary>
        /// Searches by case number through ju_ListarProcessosPorNumero. The number is passed as an
        /// Int, so a caller must parse text input before calling.
        /// </summary>
        public DsProcessos PesquisaProcessoPorNumero(int IDPrefeitura, int Tipo, int Numero)
        {
            Conexao Conex = new Conexao();
            SqlConnection SqlCon = new SqlConnection(Conex.StringConexao());
            SqlCommand SqlCom = new SqlCommand("ju_ListarProcessosPorNumero", SqlCon);

            SqlCom.CommandType = CommandType.StoredProcedure;

            SqlParameter paramIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter paramIDTipo = new SqlParameter("@intIDTipo", SqlDbType.Int);            
            SqlParameter paramNumero = new SqlParameter("@intNumero", SqlDbType.Int);     

            paramIDPrefeitura.Value = IDPrefeitura;
            paramIDTipo.Value = Tipo;            
            paramNumero.Value = Numero;

            SqlCom.Parameters.Add(paramIDPrefeitura);
            SqlCom.Parameters.Add(paramIDTipo);
            SqlCom.Parameters.Add(paramNumero);

            DsProcessos Ds = new DsProcessos();
            SqlDataAdapter SqlDa = new SqlDataAdapter();

            try
            {
                SqlCon.Open();
                SqlDa.SelectCommand = SqlCom;

                Ds.EnforceConstraints = false;
                Ds.Tables["TbProcessos"].BeginLoadData();
                SqlDa.Fill(Ds.TbProcessos);
                Ds.Tables["TbProcessos"].EndLoadData();

                return Ds;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                SqlCon.Close();
                SqlCon.Dispose();
                SqlCom.Dispose();
            }
        }
    }
}
