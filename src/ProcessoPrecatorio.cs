/*
 * Runs SQL Server stored procedures for one record type and its child rows: a currency lookup,
 * inserting and altering a main record, adding and deleting installments and linked parties,
 * reading installments, and a set of filtered listings. Every public method follows the same path.
 * It builds a connection string through Conexao.StringConexao() and creates a command of type
 * StoredProcedure. It attaches typed parameters, opens the connection, then either executes the
 * command or fills a typed DataSet table, and closes and disposes the connection and command in a
 * finally block. The class keeps no fields, so calls share no state, and each call uses its own
 * connection with no transaction spanning calls.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ZALVERIX
{
    /// <summary>
    /// Stateless data-access class: each method is self-contained, opens and releases its own
    /// connection, and can be called in any order on any instance.
    /// </summary>
    public class ProcessoPrecatorio
    {
       

        #region Construtor
        /// <summary>
        /// Empty constructor; there is nothing to initialise because every method creates what it
        /// needs locally.
        /// </summary>
        public ProcessoPrecatorio()
        {
        }
        #endregion Construtor

        #region[Métodos]

        /// <summary>
        /// Returns a DsMoedaJU whose TbMoedaJU table holds whatever rows ju_ListarMoedas selects;
        /// with no rows the table is simply empty, not null.
        /// </summary>
        public DsMoedaJU ListarMoedas()
        {
            // Conexao is used only to supply the connection string; a new instance is made on
            // every call.
            Conexao conn = new Conexao();

            // A fresh SqlConnection per call; it is not opened until inside the try, so a failure
            // in building it escapes without the wrapping done in the catch below.
            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarMoedas", cnn);
            // With StoredProcedure the command text is a procedure name, and any parameters are
            // bound to the procedure by their names rather than by the order they are added.
            cmd.CommandType = CommandType.StoredProcedure;

            DsMoedaJU ds = new DsMoedaJU();
            // The adapter is given the command as its SelectCommand inside the try; it only reads
            // through the command and does not own the connection.
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                // The connection is opened before Fill; because Fill finds it already open it
                // leaves it open, and the finally block is what closes it.
                cnn.Open();
                da.SelectCommand = cmd;
                // Fill appends the result rows into the typed table of the new DataSet; because
                // the DataSet is new, the table holds only this call's rows.
                da.Fill(ds.TbMoedaJU);

                // Returning from inside the try still runs the finally block first; the DataSet is
                // disconnected, so it stays usable after the connection is closed.
                return ds;
            }
            catch (Exception err)
            {
                // Any failure, whether opening, executing or filling, is re-raised as a plain
                // Exception that carries only the original message, so callers cannot catch
                // SqlException or read its error number or inner stack trace from here.
                throw new Exception(err.Message);
            }
            finally
            {
                // Close and then Dispose on the connection, then Dispose on the command; Dispose
                // also closes, so the pair is harmless even when Open failed and the connection
                // never opened.
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Adds one installment row through ju_IncluirParcelaPrecatorio and returns nothing; the
        /// procedure's affected-row count is discarded, so a call that inserts zero rows looks the
        /// same as a successful one.
        /// </summary>
        public void IncluirParcelaProcessoPrecatorio(Int32 IDPrecatorio, Int32 NumParcela, Int32 Ano, double ValorPago, String DtPgto, double ValorDep, String NumDocto)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            // The seven parameters below must keep exactly the names the procedure declares, since
            // binding is by name.
            SqlCommand cmd = new SqlCommand("ju_IncluirParcelaPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrecatorio = new SqlParameter("@intIDPrecatorio", SqlDbType.Int);
            SqlParameter prmNumParcela = new SqlParameter("@intParcela", SqlDbType.Int);
            SqlParameter prmAno = new SqlParameter("@intAno", SqlDbType.Int);
            // SqlDbType.Float maps to a .NET double, matching the ValorPago and ValorDep arguments
            // without conversion.
            SqlParameter prmValorPago = new SqlParameter("@fltValorPago", SqlDbType.Float);
            // This DateTime parameter is given the DtPgto string as is, so the string is converted
            // only when the command runs; text that cannot be read as a date fails at
            // ExecuteNonQuery and surfaces through the catch as a plain Exception.
            SqlParameter prmDtPgto = new SqlParameter("@dtPgto", SqlDbType.DateTime);
            SqlParameter prmValorDep = new SqlParameter("@fltValorDep", SqlDbType.Float);
            // A declared size of 50 on an input VarChar parameter means SqlClient sends at most 50
            // characters; a longer document number is cut to its first 50.
            SqlParameter prmNumDocto = new SqlParameter("@strNumDoc", SqlDbType.VarChar, 50);

            prmIDPrecatorio.Value = IDPrecatorio;
            prmNumParcela.Value = NumParcela;
            prmAno.Value = Ano;
            prmValorPago.Value = ValorPago;
            prmDtPgto.Value = DtPgto;
            prmValorDep.Value = ValorDep;
            // If NumDocto is null the parameter value is a C# null, which SqlClient treats as not
            // supplied rather than as SQL NULL; the procedure then uses its default or fails for a
            // missing parameter.
            prmNumDocto.Value = NumDocto;

            // The order of these Add calls does not matter to the procedure because of by-name
            // binding; it only fixes the order in cmd.Parameters.
            cmd.Parameters.Add(prmIDPrecatorio);
            cmd.Parameters.Add(prmNumParcela);
            cmd.Parameters.Add(prmAno);
            cmd.Parameters.Add(prmValorPago);
            cmd.Parameters.Add(prmDtPgto);
            cmd.Parameters.Add(prmValorDep);
            cmd.Parameters.Add(prmNumDocto);



            // No transaction is opened, so this insert commits on its own; a caller that deletes
            // installments and then inserts new ones makes separate, independent commits.
            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Deletes through ju_ExcluirTodasParcelasPrecatorio with a single process id; how many
        /// rows go depends on the procedure, and the affected count is not returned.
        /// </summary>
        public void ExcluirTodasParcelasProcessoPrecatorio(Int32 IDProcesso)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ExcluirTodasParcelasPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            // The only parameter is the process id; a value matching nothing still runs without
            // error here because the row count is ignored.
            SqlParameter prmProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            prmProcesso.Value = IDProcesso;
            cmd.Parameters.Add(prmProcesso);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Deletes through ju_ExcluirParcelasPrecatorio using both a process id and an installment
        /// id, unlike the method above, which passes only the process id.
        /// </summary>
        public void ExcluirParcelaProcessoPrecatorio(Int32 IDProcesso, Int32 IDParcela)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ExcluirParcelasPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter prmParcela = new SqlParameter("@intIDParcela", SqlDbType.Int);

            prmProcesso.Value = IDProcesso;
            prmParcela.Value = IDParcela;

            cmd.Parameters.Add(prmProcesso);
            cmd.Parameters.Add(prmParcela);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Runs ju_ExcluirCredorParte for one process id; no party id is passed, so the scope of
        /// the delete is decided entirely by the procedure and the process id.
        /// </summary>
        public void ExcluirInteressadoProcesso(Int32 IDProcesso)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ExcluirCredorParte", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            prmProcesso.Value = IDProcesso;
            cmd.Parameters.Add(prmProcesso);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Links a party to a process through ju_IncluirCredorParte; nothing here checks whether
        /// the pair already exists, so repeated calls send the same pair again.
        /// </summary>
        public void IncluirInteressadoProcesso(Int32 IDProcesso, Int32 IDParte)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_IncluirCredorParte", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter prmIDParte = new SqlParameter("@intIDParte", SqlDbType.Int);

            prmIDProcesso.Value = IDProcesso;
            prmIDParte.Value = IDParte;

            cmd.Parameters.Add(prmIDProcesso);
            cmd.Parameters.Add(prmIDParte);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Fills TbParcelaPrecatorioJU with the rows ju_ListaParcelasPrecatorio returns for one
        /// process id; an id with no installments yields an empty table.
        /// </summary>
        public DsParcelaPrecatorioJU ListarParcelasPrecatorio(Int32 IDProcesso)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListaParcelasPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            prmIDProcesso.Value = IDProcesso;
            cmd.Parameters.Add(prmIDProcesso);

            DsParcelaPrecatorioJU ds = new DsParcelaPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbParcelaPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// First of several report listings that all fill TbPrecatorioJU of a new
        /// DsProcessoPrecatorioJU and differ only in procedure name and filter parameter; this one
        /// filters by a text of up to 100 characters.
        /// </summary>
        public DsProcessoPrecatorioJU ListarPrecatorioPorInteressado(Int32 IDPrefeitura, String Interessado)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorInteressado", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // Size 100: longer filter text is cut to 100 characters before it reaches the
            // procedure, and a null filter is sent as not supplied.
            SqlParameter prmInteressado = new SqlParameter("@strInteressado", SqlDbType.VarChar, 100);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmInteressado.Value = Interessado;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmInteressado);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same listing shape, filtered by the Quitado text through
        /// ju_ListarRelatorioPrecatorioPorQuitado.
        /// </summary>
        public DsProcessoPrecatorioJU ListarPrecatorioPorQuitado(Int32 IDPrefeitura, String Quitado)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorQuitado", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            // Size 3 means only the first three characters are sent; for example a five-character
            // value would reach the procedure as its first three.
            SqlParameter prmQuitado = new SqlParameter("@strQuitado", SqlDbType.VarChar, 3);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmQuitado.Value = Quitado;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmQuitado);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same listing shape, filtered by Natureza through a VarChar(20) parameter, so longer text
        /// is cut to 20 characters.
        /// </summary>
        public DsProcessoPrecatorioJU ListarPrecatorioPorNatureza(Int32 IDPrefeitura, String Natureza)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorNatureza", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmNatureza = new SqlParameter("@strNatureza", SqlDbType.VarChar, 20);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmNatureza.Value = Natureza;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmNatureza);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same listing shape, filtered by Assunto with a 100-character limit; note the alter and
        /// insert methods accept up to 250 characters for the same field, so a stored value longer
        /// than 100 cannot be passed here in full.
        /// </summary>
        public DsProcessoPrecatorioJU ListarPrecatorioPorAssunto(Int32 IDPrefeitura, String Assunto)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorAssunto", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar, 100);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmAssunto.Value = Assunto;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmAssunto);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Same listing shape; the Numero text goes to
        /// ju_ListarRelatorioPrecatorioPorNumeroExecucao as a VarChar(20).
        /// </summary>
        public DsProcessoPrecatorioJU ListarPrecatoriosPorNumeroExecucao(Int32 IDPrefeitura, String Numero)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorNumeroExecucao", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumero.Value = Numero;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmNumero);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        public DsProcessoPrecatorioJU ListarPrecatoriosPorNumeroOrdemTribunal(Int32 IDPrefeitura, String Numero)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorNumeroOrdemTribunal", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumero.Value = Numero;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmNumero);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        public DsProcessoPrecatorioJU ListarPrecatoriosPorNumero(Int32 IDPrefeitura, String Numero)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioPorNumero", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmNumero = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmNumero.Value = Numero;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmNumero);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        public DsProcessoPrecatorioJU ListarTodosPrecatorios(Int32 IDPrefeitura)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarRelatorioPrecatorioTodos", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            prmIDPrefeitura.Value = IDPrefeitura;

            cmd.Parameters.Add(prmIDPrefeitura);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Reads one main record by prefeitura id and process id into TbPrecatorioJU; a pair
        /// matching nothing returns a DataSet whose table has zero rows, so callers must check the
        /// row count before indexing.
        /// </summary>
        public DsProcessoPrecatorioJU ListarProcessoPrecatorio(Int32 IDPrefeitura, Int32 IDProcesso)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_ListarProcessoPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmIDProcesso = new SqlParameter("@intIDProcesso", SqlDbType.Int);

            prmIDPrefeitura.Value = IDPrefeitura;
            prmIDProcesso.Value = IDProcesso;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmIDProcesso);

            DsProcessoPrecatorioJU ds = new DsProcessoPrecatorioJU();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                cnn.Open();
                da.SelectCommand = cmd;
                da.Fill(ds.TbPrecatorioJU);

                return ds;
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Updates a main record through ju_AlterarPrecatorio with 23 parameters; it takes the same
        /// fields as IncluirProcessoPrecatorio except the prefeitura and user ids, and has no
        /// output value.
        /// </summary>
        public void AlterarProcessoPrecatorio(Int32 IDPrecatorio, String NumOrdem, String Natureza, String NumOrdemTribuinal, Int32 AnoOrdemTribunal, String NumExecucao, Int32 AnoExecucao, String NumProcJudic, Int32 AnoProcJudic, String NumOrdemProcJudic, Int32 AnoOrdemProcJudic, String NumProcAdmin, Int32 AnoProcAdmin, String Obs, Double ValorCond, Double ValorRequis, Double ValorDevido, String Data, String Assunto, String TipoMoedaCond, String TipoMoedaReq, String TipoMoedaDev, String Quitado)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_AlterarPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrecatorio = new SqlParameter("@intIDPrecatorio", SqlDbType.Int);
            // Parameter names are matched to the procedure as written; their prefixes do not set
            // the type, which comes from the SqlDbType and size given here, VarChar(20) for this
            // one.
            SqlParameter prmNumOrdem = new SqlParameter("@intNumOrdem", SqlDbType.VarChar,20);
            SqlParameter prmNatureza = new SqlParameter("@strNatureza", SqlDbType.VarChar,50);
            SqlParameter prmNumOrdemTribunal = new SqlParameter("@intNumOrdemTribunal", SqlDbType.VarChar,20);
            SqlParameter prmAnoOrdemTribunal = new SqlParameter("@intAnoOrdemTribunal", SqlDbType.Int);
            SqlParameter prmNumExecucao = new SqlParameter("@intNumExecucao", SqlDbType.VarChar,20);
            SqlParameter prmAnoExecucao = new SqlParameter("@intAnoExecucao", SqlDbType.Int);
            SqlParameter prmNumProcJudicial = new SqlParameter("@intNumProcJudicial", SqlDbType.VarChar, 20);
            SqlParameter prmAnoProcJudicial = new SqlParameter("@intAnoProcJudicial", SqlDbType.Int);
            SqlParameter prmNumOrdemProcJudicial = new SqlParameter("@intNumOrdemProcJudicial", SqlDbType.VarChar,20);
            SqlParameter prmAnoOrdemProcJudicial = new SqlParameter("@intAnoOrdemProcJudicial", SqlDbType.Int);
            SqlParameter prmNumProcAdmin = new SqlParameter("@intNumProcAdmin", SqlDbType.VarChar,20);
            SqlParameter prmAnoProcAdmin = new SqlParameter("@intAnoProcAdmin", SqlDbType.Int);
            // Obs is limited to 500 characters and Assunto below to 250; text past those sizes is
            // cut before it is sent.
            SqlParameter prmObs = new SqlParameter("@strObs", SqlDbType.VarChar,500);
            SqlParameter prmValorCond = new SqlParameter("@fltValorCondenacao", SqlDbType.Float);
            SqlParameter prmValorReq = new SqlParameter("@fltValorRequisitado", SqlDbType.Float);
            SqlParameter prmValorDevido = new SqlParameter("@fltValorDevido", SqlDbType.Float);
            SqlParameter prmData = new SqlParameter("@dtData", SqlDbType.DateTime);
            SqlParameter prmAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
            // The three currency fields are VarChar(5) each, so only the first five characters of
            // each code reach the procedure.
            SqlParameter prmTipoMoedaCond = new SqlParameter("@strTipoMoedaCond", SqlDbType.VarChar,5);
            SqlParameter prmTipoMoedaReq = new SqlParameter("@strTipoMoedaReq", SqlDbType.VarChar, 5);
            SqlParameter prmTipoMoedaDev = new SqlParameter("@strTipoMoedaDev", SqlDbType.VarChar, 5);
            SqlParameter prmQuitado = new SqlParameter("@strQuitado", SqlDbType.VarChar, 3);

            prmIDPrecatorio.Value = IDPrecatorio;
            prmNumOrdem.Value = NumOrdem;
            prmNatureza.Value = Natureza;
            prmNumOrdemTribunal.Value = NumOrdemTribuinal;
            prmAnoOrdemTribunal.Value = AnoOrdemTribunal;
            prmNumExecucao.Value = NumExecucao;
            prmAnoExecucao.Value = AnoExecucao;
            prmNumProcJudicial.Value = NumProcJudic;
            prmAnoProcJudicial.Value = AnoProcJudic;
            prmNumOrdemProcJudicial.Value = NumOrdemProcJudic;
            prmAnoOrdemProcJudicial.Value = AnoOrdemProcJudic;
            prmNumProcAdmin.Value = NumProcAdmin;
            prmAnoProcAdmin.Value = AnoProcAdmin;
            prmObs.Value = Obs;
            prmValorCond.Value = ValorCond;
            prmValorReq.Value = ValorRequis;
            prmValorDevido.Value = ValorDevido;
            // Unlike IncluirParcelaProcessoPrecatorio, the date string is parsed here with the
            // current culture and before the try, so bad text throws a FormatException straight to
            // the caller with no connection opened; a null string becomes DateTime.MinValue, which
            // is below the SQL datetime range and fails when the command runs.
            prmData.Value = Convert.ToDateTime(Data);
            prmAssunto.Value = Assunto;
            prmTipoMoedaCond.Value = TipoMoedaCond;
            prmTipoMoedaReq.Value = TipoMoedaReq;
            prmTipoMoedaDev.Value = TipoMoedaDev;
            prmQuitado.Value = Quitado;
            
            // Every created parameter is added; leaving one out would send the call without it,
            // and the procedure would use its default or reject the call.
            cmd.Parameters.Add(prmIDPrecatorio);
            cmd.Parameters.Add(prmNumOrdem);
            cmd.Parameters.Add(prmNatureza);
            cmd.Parameters.Add(prmNumOrdemTribunal);
            cmd.Parameters.Add(prmAnoOrdemTribunal);
            cmd.Parameters.Add(prmNumExecucao);
            cmd.Parameters.Add(prmAnoExecucao);
            cmd.Parameters.Add(prmNumProcJudicial);
            cmd.Parameters.Add(prmAnoProcJudicial);
            cmd.Parameters.Add(prmNumOrdemProcJudicial);
            cmd.Parameters.Add(prmAnoOrdemProcJudicial);
            cmd.Parameters.Add(prmNumProcAdmin);
            cmd.Parameters.Add(prmAnoProcAdmin);
            cmd.Parameters.Add(prmObs);
            cmd.Parameters.Add(prmValorCond);
            cmd.Parameters.Add(prmValorReq);
            cmd.Parameters.Add(prmValorDevido);
            cmd.Parameters.Add(prmData);
            cmd.Parameters.Add(prmAssunto);
            cmd.Parameters.Add(prmTipoMoedaCond);
            cmd.Parameters.Add(prmTipoMoedaReq);
            cmd.Parameters.Add(prmTipoMoedaDev);
            cmd.Parameters.Add(prmQuitado);

            try
            {
                cnn.Open();
                // The update commits on its own with no row count returned, so an id that matches
                // no record completes silently.
                cmd.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        public Int32 IncluirProcessoPrecatorio(Int32 IDPref, Int32 IDUsuario, String NumOrdem, String Natureza, String NumOrdemTribuinal, Int32 AnoOrdemTribunal, String NumExecucao, Int32 AnoExecucao, String NumProcJudic, Int32 AnoProcJudic, String NumOrdemProcJudic, Int32 AnoOrdemProcJudic, String NumProcAdmin, Int32 AnoProcAdmin, String Obs, Double ValorCond, Double ValorRequis, Double ValorDevido, String Data, String Assunto, String TipoMoedaCond, String TipoMoedaReq, String TipoMoedaDev, String Quitado)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_IncluirPrecatorio", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            SqlParameter prmIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            SqlParameter prmNumOrdem = new SqlParameter("@intNumOrdem", SqlDbType.VarChar, 20);
            SqlParameter prmNatureza = new SqlParameter("@strNatureza", SqlDbType.VarChar, 50);
            SqlParameter prmNumOrdemTribunal = new SqlParameter("@intNumOrdemTribunal", SqlDbType.VarChar, 20);
            SqlParameter prmAnoOrdemTribunal = new SqlParameter("@intAnoOrdemTribunal", SqlDbType.Int);
            SqlParameter prmNumExecucao = new SqlParameter("@intNumExecucao", SqlDbType.VarChar, 20);
            SqlParameter prmAnoExecucao = new SqlParameter("@intAnoExecucao", SqlDbType.Int);
            SqlParameter prmNumProcJudicial = new SqlParameter("@intNumProcJudicial", SqlDbType.VarChar, 20);
            SqlParameter prmAnoProcJudicial = new SqlParameter("@intAnoProcJudicial", SqlDbType.Int);
            SqlParameter prmNumOrdemProcJudicial = new SqlParameter("@intNumOrdemProcJudicial", SqlDbType.VarChar, 20);
            SqlParameter prmAnoOrdemProcJudicial = new SqlParameter("@intAnoOrdemProcJudicial", SqlDbType.Int);
            SqlParameter prmNumProcAdmin = new SqlParameter("@intNumProcAdmin", SqlDbType.VarChar, 20);
            SqlParameter prmAnoProcAdmin = new SqlParameter("@intAnoProcAdmin", SqlDbType.Int);
            SqlParameter prmObs = new SqlParameter("@strObs", SqlDbType.VarChar, 500);
            SqlParameter prmValorCond = new SqlParameter("@fltValorCondenacao", SqlDbType.Float);
            SqlParameter prmValorReq = new SqlParameter("@fltValorRequisitado", SqlDbType.Float);
            SqlParameter prmValorDevido = new SqlParameter("@fltValorDevido", SqlDbType.Float);
            SqlParameter prmData = new SqlParameter("@dtData", SqlDbType.DateTime);
            // The local is named prmIDPrecatorio but the procedure parameter is @intIDProcesso; it
            // is the binding name that counts.
            SqlParameter prmIDPrecatorio = new SqlParameter("@intIDProcesso", SqlDbType.Int);
            SqlParameter prmAssunto = new SqlParameter("@strAssunto", SqlDbType.VarChar, 250);
            SqlParameter prmTipoMoedaCond = new SqlParameter("@strTipoMoedaCond", SqlDbType.VarChar, 5);
            SqlParameter prmTipoMoedaReq = new SqlParameter("@strTipoMoedaReq", SqlDbType.VarChar, 5);
            SqlParameter prmTipoMoedaDev = new SqlParameter("@strTipoMoedaDev", SqlDbType.VarChar, 5);
            SqlParameter prmQuitado = new SqlParameter("@strQuitado", SqlDbType.VarChar, 3);

            prmIDPrefeitura.Value = IDPref;
            prmIDUsuario.Value = IDUsuario;
            prmNumOrdem.Value = NumOrdem;
            prmNatureza.Value = Natureza;
            prmNumOrdemTribunal.Value = NumOrdemTribuinal;
            prmAnoOrdemTribunal.Value = AnoOrdemTribunal;
            prmNumExecucao.Value = NumExecucao;
            prmAnoExecucao.Value = AnoExecucao;
            prmNumProcJudicial.Value = NumProcJudic;
            prmAnoProcJudicial.Value = AnoProcJudic;
            prmNumOrdemProcJudicial.Value = NumOrdemProcJudic;
            prmAnoOrdemProcJudicial.Value = AnoOrdemProcJudic;
            prmNumProcAdmin.Value = NumProcAdmin;
            prmAnoProcAdmin.Value = AnoProcAdmin;
            prmObs.Value = Obs;
            prmValorCond.Value = ValorCond;
            prmValorReq.Value = ValorRequis;
            prmValorDevido.Value = ValorDevido;
            // Same parsing as in the alter method: culture-dependent, before the try, and a null
            // string gives DateTime.MinValue, which the server rejects at execution.
            prmData.Value = Convert.ToDateTime(Data);
            prmAssunto.Value = Assunto;
            prmTipoMoedaCond.Value = TipoMoedaCond;
            prmTipoMoedaReq.Value = TipoMoedaReq;
            prmTipoMoedaDev.Value = TipoMoedaDev;
            prmQuitado.Value = Quitado;

            // Marked Output, so no input value is set; SqlClient fills Value from the procedure
            // after ExecuteNonQuery finishes.
            prmIDPrecatorio.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(prmIDPrefeitura);
            cmd.Parameters.Add(prmIDUsuario);
            cmd.Parameters.Add(prmNumOrdem);
            cmd.Parameters.Add(prmNatureza);
            cmd.Parameters.Add(prmNumOrdemTribunal);
            cmd.Parameters.Add(prmAnoOrdemTribunal);
            cmd.Parameters.Add(prmNumExecucao);
            cmd.Parameters.Add(prmAnoExecucao);
            cmd.Parameters.Add(prmNumProcJudicial);
            cmd.Parameters.Add(prmAnoProcJudicial);
            cmd.Parameters.Add(prmNumOrdemProcJudicial);
            cmd.Parameters.Add(prmAnoOrdemProcJudicial);
            cmd.Parameters.Add(prmNumProcAdmin);
            cmd.Parameters.Add(prmAnoProcAdmin);
            cmd.Parameters.Add(prmObs);
            cmd.Parameters.Add(prmValorCond);
            cmd.Parameters.Add(prmValorReq);
            cmd.Parameters.Add(prmValorDevido);
            cmd.Parameters.Add(prmData);
            // Added in the middle of the list, which is fine under by-name binding; the output
            // value can only be read from this same SqlParameter object after execution.
            cmd.Parameters.Add(prmIDPrecatorio);
            cmd.Parameters.Add(prmAssunto);
            cmd.Parameters.Add(prmTipoMoedaCond);
            cmd.Parameters.Add(prmTipoMoedaReq);
            cmd.Parameters.Add(prmTipoMoedaDev);
            cmd.Parameters.Add(prmQuitado);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
                // The output is read through ToString and Convert.ToInt32. If the procedure leaves
                // it NULL, Value is DBNull, its string is empty, and Convert.ToInt32("") throws a
                // FormatException that the catch re-raises as a plain Exception. A returned 42
                // becomes "42" and then 42.
                return Convert.ToInt32(prmIDPrecatorio.Value.ToString());
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Returns a count produced by ju_PegaTotalPrecatoriosCadastrados for one user id, taken
        /// from the output parameter rather than from a result set.
        /// </summary>
        public Int32 PegaTotalProcessosPrecatoriosCadastrados(Int32 IDUsuario)
        {
            Conexao conn = new Conexao();

            SqlConnection cnn = new SqlConnection(conn.StringConexao());
            SqlCommand cmd = new SqlCommand("ju_PegaTotalPrecatoriosCadastrados", cnn);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter prmIDUsuario = new SqlParameter("@intIDUsuario", SqlDbType.Int);
            // @intRetorno carries the result; it is given no input value, only the Output
            // direction below.
            SqlParameter prmRetorno = new SqlParameter("@intRetorno", SqlDbType.Int);

            prmIDUsuario.Value = IDUsuario;
            // Without the Output direction the parameter would be sent as input only and Value
            // would not receive the procedure's result.
            prmRetorno.Direction = ParameterDirection.Output;

            cmd.Parameters.Add(prmIDUsuario);
            cmd.Parameters.Add(prmRetorno);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
                // Read after ExecuteNonQuery, while the connection is still open; a NULL output
                // turns into an empty string, which makes Convert.ToInt32 throw and the method
                // raise an Exception instead of returning 0.
                return Convert.ToInt32(prmRetorno.Value.ToString());
            }
            catch (Exception err)
            {
                throw new Exception(err.Message);
            }
            finally
            {
                cnn.Close();
                cnn.Dispose();
                cmd.Dispose();
            }
        }
        #endregion
    }
}
