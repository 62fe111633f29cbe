/*
 * Wraps SQL Server stored procedures for administrative processes, their interested parties,
 * remittances and reports, with one public method per procedure. Every method follows the same
 * path: get a connection string from Conexao, build a stored-procedure SqlCommand with typed
 * parameters, open the connection, then either read output parameters, fill one table of a typed
 * DataSet, or only execute. The class keeps no fields, so no state carries from one call to the
 * next and the methods can be called in any order. Each call opens, closes and disposes its own
 * connection and command, and no transaction spans two calls. A failure inside a try block reaches
 * the caller as a plain Exception carrying only the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ZALVERIX
{
	/// <summary>
	/// Has no constructor logic and no fields, so a single instance can serve any number of calls,
	/// and creating a new one per call behaves the same.
	/// </summary>
	public class ProcessoAdministrativo
	{
		/*****************************************************************************
		* PegaDadosPrazoAumento
		* Dado o IDProcesso, obtém os dados do processo inicial para mostrar opção de aumento de prazo.
		******************************************************************************/
		public DsPrazosJU PegaDadosPrazoAumento( int IDProcesso ) 
		{
			// Conexao supplies only the connection string. The connection is built here and owned
			// by this method until the finally block releases it.
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// The command text is a procedure name rather than SQL, which is why CommandType is
			// set to StoredProcedure on the next line. The single Int input selects the process.
			SqlCommand cmd 	= new SqlCommand("ju_PegaDadosPrazoAumento", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDProcesso;

			cmd.Parameters.Add(param1);

			// The typed DsPrazosJU is created empty. Only its TbProcessoAJU table is filled, so
			// any other tables it holds come back with no rows.
			DsPrazosJU objDs = new DsPrazosJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				// Turning off constraint checking on the whole dataset before loading keeps rows
				// that break the typed table's rules, such as a missing required column or a
				// repeated key. Without it, EndLoadData would check those rules and throw.
				objDs.EnforceConstraints = false;
				// BeginLoadData suspends notifications and index upkeep while Fill adds rows.
				// EndLoadData below must follow it to switch them back on. Every list method that
				// sets EnforceConstraints repeats this pair in the same order.
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				// The connection is already open, so Fill leaves it open for the finally block to
				// close. A procedure that returns no rows yields an empty table, not null.
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				// Only ex.Message survives. The original exception type, such as SqlException, and
				// its inner details do not reach the caller, who can only catch Exception.
				throw new Exception(ex.Message);
			}
			finally
			{
				// Runs after the return value has been computed and also on every error path, so
				// the connection is released whether the call succeeds or fails.
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaIDUsuarioQueEstaComOProcesso
		* Dado o IDProcesso, verifica qual o usuario que esta com o mesmo.
		******************************************************************************/
		public int PegaIDUsuarioQueEstaComOProcesso( int IDProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			SqlCommand cmd 	= new SqlCommand( "ju_PegaUsuarioProcessoAdmin", cnn );
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// Output-only Int. It has no Value, and the procedure sets it during execution.
			SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

			param1.Value =  IDProcesso;
			// Output values can be read only after ExecuteNonQuery returns, which is why the read
			// happens after execution inside the try.
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add( param1 );
			cmd.Parameters.Add( param2 );
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// The value goes through text and back to int. An output of 42 becomes "42" and
				// then 42. A NULL output arrives as DBNull, whose text is empty, so
				// Convert.ToInt32 throws FormatException, which the catch then rewraps.
				return System.Convert.ToInt32( param2.Value.ToString() );
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaNumeroProcessoAdmin
		* Dado o IDProcesso, busca o número do processo.
		******************************************************************************/
		public string PegaNumeroProcessoAdmin( int IDProcessoA ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao() );
			
			// Takes the process id as @intIDProcesso and returns the number in a text output
			// parameter, not as a result set.
			SqlCommand cmd 	= new SqlCommand("ju_PegaNumeroProcAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The number is sent back as VarChar(20) text rather than an int, so it can contain
			// any characters the stored value holds, up to 20.
			SqlParameter param2 = new SqlParameter("@strNumero", SqlDbType.VarChar, 20);

			param1.Value =  IDProcessoA;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// DBNull.ToString() is an empty string, so when the procedure leaves the output
				// NULL the caller gets "" rather than null.
				return param2.Value.ToString();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaUsuarioQueEstaComOProcesso
		* Dado o Número, busca o usuario que esta com o processo.
		******************************************************************************/
		public string PegaUsuarioQueEstaComOProcesso( int IDPrefeitura, string NumProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Unlike PegaIDUsuarioQueEstaComOProcesso, which uses the internal id and returns a
			// user id, this finds the process by IDPrefeitura plus the number text and returns a
			// name.
			SqlCommand cmd 	= new SqlCommand("ju_PegaUsuarioEstaComOProcesso", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			// The process number travels as VarChar(20) text copied from NumProcesso. Input longer
			// than 20 characters is cut to 20 when sent.
			SqlParameter param2 = new SqlParameter("@intNumProcesso", SqlDbType.VarChar, 20);
			// The user name comes back in a 100-character text output. A NULL result reaches the
			// caller as an empty string.
			SqlParameter param3 = new SqlParameter("@strNomeUsuario", SqlDbType.VarChar, 100);

			param1.Value =  IDPrefeitura;
			param2.Value =  NumProcesso;
			param3.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				return param3.Value.ToString();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}
		/*****************************************************************************
		* ListarInteressadosDoProcesso
		* Lista os interessados PARTES do processo.
		******************************************************************************/
		public DsInteressado ListarInteressadosDoProcesso( int IDProcesso) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Has the same shape as PegaDadosPrazoAumento, but the rows go into TbInteressadoJU of
			// a DsInteressado dataset.
			SqlCommand cmd 	= new SqlCommand("ju_ListarInteressadosProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDProcesso;

			cmd.Parameters.Add(param1);

			// Only TbInteressadoJU is loaded here. The caller gets a new dataset per call, not a
			// shared one.
			DsInteressado objDs = new DsInteressado();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				// The same constraint switch-off and load-data bracketing as the other list
				// methods, so incomplete rows from the procedure do not throw.
				objDs.EnforceConstraints = false;
				objDs.Tables["TbInteressadoJU"].BeginLoadData();
				da.Fill(objDs.TbInteressadoJU);
				objDs.Tables["TbInteressadoJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/*****************************************************************************
		* ListarProcessosApensos
		* Lista os processos Adm. apensos.
		******************************************************************************/
		public DsProcessoAJU ListarProcessosApensos( int IDPrefeitura, int Numero ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// The procedure takes the prefecture id and a number and returns process rows.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessosAdminApensos", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			// Numero is an int here. Elsewhere in this class process numbers are VarChar text, so
			// callers must have a numeric value to use this method.
			SqlParameter param2 = new SqlParameter("@intNumero", SqlDbType.Int);

			param1.Value =  IDPrefeitura;
			param2.Value = Numero;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			// The rows go into the same TbProcessoAJU table type that ListarProcessoAdmin and the
			// listing methods below fill, so callers can handle all of these results alike.
			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaIDProcessoPrincipal
		* Dado o IDProcesso, verifica se ele é apenso e pega o processo principal.
		******************************************************************************/
		public int PegaIDProcessoPrincipal( int IDPrefeitura, int IDProcessoA ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Returns a single id through an output parameter. No rows are read.
			SqlCommand cmd 	= new SqlCommand("ju_PegaIDProcessoAdminPrincipal", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			// The IDProcessoA argument is sent under the name @intNumero. The procedure's
			// @intIDProcesso is the output that carries the answer.
			SqlParameter param2 = new SqlParameter("@intNumero", SqlDbType.Int);
			SqlParameter param3 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDPrefeitura;
			param2.Value =  IDProcessoA;
			// The answer is read from this output after execution. It is not returned as a result
			// set.
			param3.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// A NULL output becomes "" through ToString, so ToInt32 throws FormatException.
				// For example, an output of 310 is returned as 310.
				return System.Convert.ToInt32(param3.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaQtdadeProcessosQueEstaoComUsuarioNoCartorio
		* Retorna a quantidade de processos que estão com o usuario.
		* Caso o usuário tenha subordinados,retorna os processos encaminhados por subordinados.
		* * Caso o usuário tenha pai, retorna os processos encaminhados pelo pai.
		******************************************************************************/
		public int PegaQtdadeProcessosQueEstaoComUsuarioNoCartorio( int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Differs from PegaQtdadeProcessosQueEstaoComUsuario only in the procedure it calls.
			// The parameters and the parsing are the same.
			SqlCommand cmd 	= new SqlCommand("ju_PegaQtdadeProcessoEstaComUsuarioNoCartorio", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// The count is declared as VarChar(50) text, not Int, so the procedure's number
			// reaches this code as a string and must be parsed.
			SqlParameter param2 = new SqlParameter("@intQtdade", SqlDbType.VarChar, 50);

			param1.Value =  IDUsuario;
			// Output-only. No input value is sent for it.
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// A text output of "7" becomes 7. An empty or NULL output, or any non-numeric
				// text, throws FormatException, which the catch below rewraps.
				return Convert.ToInt32(param2.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaQtdadeProcessosQueEstaoComUsuario
		* Retorna a quantidade de processos que estão com o usuario.
		******************************************************************************/
		public int PegaQtdadeProcessosQueEstaoComUsuario( int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Uses the same parameter layout as the cartório variant above, so both methods return
			// their count through a VarChar(50) output that is parsed below.
			SqlCommand cmd 	= new SqlCommand("ju_PegaQtdadeProcessoEstaComUsuario", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intQtdade", SqlDbType.VarChar, 50);

			param1.Value =  IDUsuario;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// Parses the text count, so "0" gives 0. An empty output throws instead of
				// returning zero.
				return Convert.ToInt32(param2.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaIDProcessoAdmin
		* Dados o Número e o Ano busca o IDProcesso.
		******************************************************************************/
		public int PegaIDProcessoAdmin( int IDPrefeitura, string Numero,int Ano ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// The process is selected by three inputs, and its id comes back in a fourth, output
			// parameter.
			SqlCommand cmd 	= new SqlCommand("ju_PegaIDProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			// Numero is sent as VarChar(50) text and Ano as an Int, both together with
			// IDPrefeitura. The same number text in two different years is therefore two different
			// lookups.
			SqlParameter param2 = new SqlParameter("@intNumero", SqlDbType.VarChar, 50);
			SqlParameter param3 = new SqlParameter("@intAno", SqlDbType.Int);
			SqlParameter param4 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDPrefeitura;
			param2.Value =  Numero;
			param3.Value =  Ano;
			// The id is written only by the procedure. No input value is sent for @intIDProcesso.
			param4.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// For example, an output of 1250 gives "1250" and then 1250. A NULL output, for a
				// process that was not found, throws FormatException rather than returning 0.
				return System.Convert.ToInt32(param4.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* VerificaSeProcessoPodeSerAlterado
		* Dado o IDProcesso, checa se este processo esta sendo exibido como pendente
		* de ser recebido por outro usuario.
		* Caso esteja, o processo não poderá ser alterado, pois não será apresentado na lista
		* para alteração.Pode ser em função de que outro servidor, excluiu e altero.
		******************************************************************************/
		public int VerificaSeProcessoPodeSerAlterado( int IDProcessoa ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Calls a procedure whose name refers to pending receipt. The method only passes its
			// int result through.
			SqlCommand cmd 	= new SqlCommand("ju_VerificaSeProcessoEstaPendenteRecebimento", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The procedure's Int answer is returned as it is. This method gives no meaning to
			// particular values, so the caller must interpret them.
			SqlParameter param2 = new SqlParameter("@intRetorno", SqlDbType.Int);

			param1.Value = IDProcessoa ;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// A NULL output throws FormatException after the parse, so callers never see a
				// default value.
				return System.Convert.ToInt32(param2.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* VerificaSeProcessoPrincipalFoiDespachado
		* Dado o IDProcesso, checa se este processo possui o processo principal ou apensados
		* já despachados.Caso seja, atualiza o status do processo atual para despachado.
		******************************************************************************/
		public string VerificaSeProcessoPrincipalFoiDespachado( int IDProcesso, string NovoStatus ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// The procedure gets the process id and the new status as inputs, and returns a short
			// text answer.
			SqlCommand cmd 	= new SqlCommand("ju_VerificaSeProcessoPrincipalFoiDespachado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The answer is at most 3 characters of text. It is added to the command between the
			// two inputs, which does not matter because stored-procedure parameters are matched by
			// name.
			SqlParameter param2 = new SqlParameter("@strRetorno", SqlDbType.VarChar, 3);
			SqlParameter param3 = new SqlParameter("@strNovoStatus", SqlDbType.VarChar, 10);

			param1.Value = IDProcesso ;
			param2.Direction = ParameterDirection.Output;
			// NovoStatus is sent as VarChar(10). Longer input is cut to 10 characters when sent.
			param3.Value = NovoStatus;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add( param3 );
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// The caller gets the raw text and must compare it. A NULL output becomes an empty
				// string.
				return param2.Value.ToString();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* VerificaLocalFisicoProcesso
		* Dado o IDProcesso, verifica onde esta fisicamente o processo.
		* Esta em cartorio ou com usuario.
		* Retorno Vazio = Não foi despachado suficiente, aparece NULL,Br=Cartorio,A=Assessor, C= Chefe Adm, P = Procuradoria, S = Secretario Administração
		******************************************************************************/
		public string VerificaLocalFisicoProcesso( int IDProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Returns its result only through the @strLocal output. No rows are read.
			SqlCommand cmd 	= new SqlCommand("ju_PegaLocalFisico", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The location code is at most 3 characters. The codes listed in the header are
			// returned as text.
			SqlParameter param2 = new SqlParameter("@strLocal", SqlDbType.VarChar,3);

			param1.Value =  IDProcesso;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// When the procedure leaves the output NULL, DBNull.ToString() produces "", which
				// gives the "Vazio" case named in the header.
				return param2.Value.ToString();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* VerificaSeProcessoAdminJaFoiEnviado
		* Verifica se o processo ja foi enviado, pois usuario pode ter escolhido o usuario e marcado para arquivar.
		******************************************************************************/
		public bool VerificaSeProcessoAdminJaFoiEnviado( int IDProcesso, int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Sends both the process and the user, and gets a short text answer that is turned
			// into a bool below.
			SqlCommand cmd 	= new SqlCommand("ju_VerificaSeProcessoAdminFoiEnviado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// A 5-character text output, wide enough for the "SIM" that the check below looks for.
			SqlParameter param3 = new SqlParameter("@strRetorno", SqlDbType.VarChar,5);

			param1.Value =  IDProcesso;
			param2.Value =  IDUsuario;
			param3.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();

				// The comparison is exact and case-sensitive. Only "SIM" gives true, while "sim",
				// "NAO", or a NULL output (read as "") all give false.
				if( param3.Value.ToString() == "SIM" )
					return true;
				else
					return false;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* RemoverInteressadosProcesso
		* Remove os interessados.
		******************************************************************************/
		public void RemoverInteressadosProcesso( int IDProcesso)
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Takes only the process id, so the call applies to the process as a whole rather than
			// to one named interested party.
			SqlCommand cmd 	= new SqlCommand("ju_RemoverInteressado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDProcesso;

			// This method and IncluirInteressadoProcesso each run on their own connection with no
			// shared transaction. Earlier calls in a sequence stay applied if a later one fails.
			cmd.Parameters.Add(param1);
			
			try
			{
				cnn.Open();
				// The affected-row count from ExecuteNonQuery is ignored. A call that matches
				// nothing still returns normally.
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* IncluirInteressadoProcesso
		* Inclui um interessado em determinado processo.
		******************************************************************************/
		public void IncluirInteressadoProcesso( int IDProcesso, int IDParte)
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Runs one procedure call per party. A caller adding several parties calls this once
			// for each.
			SqlCommand cmd 	= new SqlCommand("ju_IncluirInteressado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The IDParte argument is sent under the name @intIDInteressado.
			SqlParameter param2 = new SqlParameter("@intIDInteressado", SqlDbType.Int);
			
			param1.Value =  IDProcesso;
			param2.Value =  IDParte;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();
				// Returns nothing. Success is shown only by the absence of an exception.
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/*****************************************************************************
		* ReceberProcessoAdmin
		* Recebe um processo.
		******************************************************************************/
		public void ReceberProcessoAdmin( int IDProcesso, int IDUsuario)
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Records the process and the receiving user through the procedure. No output or
			// result set is read.
			SqlCommand cmd 	= new SqlCommand("ju_ReceberProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

			param1.Value =  IDProcesso;
			param2.Value =  IDUsuario;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			
			try
			{
				cnn.Open();

				// Executes with both ids. Any effect on the process's state happens inside the
				// procedure.
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por filtros.
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorTodosFiltros(  string DtInicio, string DtFim, string Classif, string Assunto, int IDUsuario, int IDOrdem, string Observ ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Combines every report filter in one procedure call and fills TbProcessoAJU of a
			// DsRelatorioProcAdmin.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorFiltros", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@dtInicio", SqlDbType.DateTime);
			SqlParameter param2 = new SqlParameter("@dtFim", SqlDbType.DateTime);
			// Classif and Assunto take up to 250 characters and Observ up to 100, as declared
			// here. Longer strings are cut to these sizes when sent.
			SqlParameter param3 = new SqlParameter("@strClassif", SqlDbType.VarChar, 250 );
			SqlParameter param4 = new SqlParameter("@strAssunto", SqlDbType.VarChar, 250 );
			SqlParameter param5 = new SqlParameter("@intIDUsuario", SqlDbType.Int );
			SqlParameter param6 = new SqlParameter("@intIDOrdem", SqlDbType.Int );
			SqlParameter param7 = new SqlParameter("@strObservacao", SqlDbType.VarChar, 100 );

			// Both dates are parsed with Convert.ToDateTime using the current culture before the
			// try block. A bad string throws FormatException straight to the caller, unwrapped and
			// before any connection opens, while a null string becomes DateTime.MinValue.
			param1.Value = System.Convert.ToDateTime(DtInicio);
			param2.Value = System.Convert.ToDateTime(DtFim);
			param3.Value = Classif;
			param4.Value = Assunto;
			param5.Value = IDUsuario;
			// IDOrdem is passed through as an int. The procedure chooses any ordering, and this
			// method does not sort.
			param6.Value = IDOrdem;
			param7.Value = Observ;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
			cmd.Parameters.Add(param5);
			cmd.Parameters.Add(param6);
			cmd.Parameters.Add(param7);

			// The report dataset type is DsRelatorioProcAdmin, but the table filled is its
			// TbProcessoAJU, the same name used by the process listings.
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				// Rows whose columns do not match the typed table's rules are kept because
				// constraints are off for the load.
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por periodo.
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorPeriodo( int IDPrefeitura, string DtInicio, string DtFim, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Takes the same inputs as the autuação variant below and differs from it only in
			// which procedure runs.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorPrazos", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@dtInicio", SqlDbType.DateTime);
			SqlParameter param2 = new SqlParameter("@dtFim", SqlDbType.DateTime);
			SqlParameter param3 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param4 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			// Both bounds are parsed before the try, so an unparsable bound stops the call before
			// the database is reached. This method does not check that DtInicio is earlier than
			// DtFim.
			param1.Value = System.Convert.ToDateTime(DtInicio);
			param2.Value = System.Convert.ToDateTime(DtFim);
			param3.Value = IDPrefeitura;
			param4.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por periodo autuado.
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorPeriodoAutuado( int IDPrefeitura, string DtInicio, string DtFim, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Has the same four inputs as ListarDadosRelatorioProcAdminPorPeriodo. Only the
			// procedure name changes, so any difference between the two reports comes from the
			// procedures.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorAutuacao", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@dtInicio", SqlDbType.DateTime);
			SqlParameter param2 = new SqlParameter("@dtFim", SqlDbType.DateTime);
			SqlParameter param3 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param4 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			// Date parsing happens outside the try, so conversion errors are not rewrapped by the
			// catch below.
			param1.Value = System.Convert.ToDateTime(DtInicio);
			param2.Value = System.Convert.ToDateTime(DtFim);
			param3.Value = IDPrefeitura;
			param4.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Observação.
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorObservacao( int IDPrefeitura, string Observ, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Filters by observation text within one prefecture, with a caller-chosen ordering id.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorObservacao", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			// The observation filter is cut to 100 characters when sent. The search text is passed
			// as given, and any wildcard or pattern handling happens in the procedure.
			SqlParameter param1 = new SqlParameter("@strObservacao", SqlDbType.VarChar,100);
			SqlParameter param2 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param4 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = Observ;
			param2.Value = IDPrefeitura;
			param4.Value = IDOrdem;

			// The local names skip param3, but only the parameter names given in the constructors
			// matter for binding.
			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param4);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Classificação
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorClassific( int IDPrefeitura, string Classific, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Filters by classification text within one prefecture.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorClassific", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			// Classific is limited to 50 characters here, while the combined-filters report above
			// sends classification as 250.
			SqlParameter param1 = new SqlParameter("@strClassific", SqlDbType.VarChar,50);
			SqlParameter param2 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param4 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = Classific;
			param2.Value = IDPrefeitura;
			param4.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param4);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por faixa
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorFaixa( int IDPrefeitura, string NumInicial, string NumFinal, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Selects a range of process numbers.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorFaixa", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			// Both bounds are VarChar(50) text, not numbers. How the range compares them, for
			// example whether "9" falls after "10", is up to the procedure.
			SqlParameter param2 = new SqlParameter("@strNumProcInicio", SqlDbType.VarChar,50);
			SqlParameter param3 = new SqlParameter("@strNumProcFim", SqlDbType.VarChar,50);
			SqlParameter param4 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = IDPrefeitura;
			// This method does not check that NumInicial comes before NumFinal. The bounds are
			// sent exactly as given.
			param2.Value = NumInicial;
			param3.Value = NumFinal;
			param4.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Numero
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorNumero( int IDPrefeitura, string NumProc ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// The only report here without an IDOrdem input, since it looks up a single number
			// within the prefecture.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorNumero", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			// The number text is cut to 50 characters when sent.
			SqlParameter param2 = new SqlParameter("@strNumProc", SqlDbType.VarChar,50);

			param1.Value = IDPrefeitura;
			param2.Value = NumProc;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Interessado
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorInteressado( int IDPrefeitura, string Interessado, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Filters by the interested party's name text within one prefecture.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorInteressado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			// The name filter is cut to 100 characters when sent.
			SqlParameter param1 = new SqlParameter("@strInteressado", SqlDbType.VarChar,100);
			SqlParameter param2 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = Interessado;
			param2.Value = IDPrefeitura;
			param3.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Assunto
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorAssunto( int IDPrefeitura, string Assunto, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Filters by subject text.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorAssunto", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			// Assunto keeps the 250-character limit also used for the subject in the insert and
			// update methods below.
			SqlParameter param1 = new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
			SqlParameter param2 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = Assunto;
			param2.Value = IDPrefeitura;
			param3.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		
		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio por Usuario
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdminPorUsuario( int IDPrefeitura, int IDUsuario, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Filters by a user id rather than text, so no size limits apply to its inputs.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdminPorUsuario", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int );
			SqlParameter param2 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param3 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = IDUsuario;
			param2.Value = IDPrefeitura;
			param3.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDadosRelatorioProcAdmin	
		* Lista os dados para gerar o relatorio.
		******************************************************************/
		public DsRelatorioProcAdmin ListarDadosRelatorioProcAdmin(  int IDPrefeitura, int IDOrdem ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Takes no filter beyond the prefecture, so the procedure controls which processes the
			// report covers.
			SqlCommand cmd 	= new SqlCommand("ju_ListarRelatorioProcAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;

			// Only the prefecture and the ordering id are sent.
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int );
			SqlParameter param2 = new SqlParameter("@intIDOrdem", SqlDbType.Int );

			param1.Value = IDPrefeitura;
			param2.Value = IDOrdem;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
				
			DsRelatorioProcAdmin objDs = new DsRelatorioProcAdmin();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarDetalhesProcAdmin	
		* Lista os dados dos detalhes da remessa de um processo adm.
		******************************************************************/
		public DsDetalhesAJU ListarDetalhesProcAdmin( int IDProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Fills TbRemessaAJU of a DsDetalhesAJU for one process.
			SqlCommand cmd 	= new SqlCommand("ju_ListarDetalhesProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int );

			param1.Value = IDProcesso;

			cmd.Parameters.Add(param1);

			DsDetalhesAJU objDs = new DsDetalhesAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				// Unlike the process listings, this skips EnforceConstraints and BeginLoadData, so
				// the typed table's constraints stay in force during Fill. A returned row that
				// breaks one makes Fill throw, and the catch rewraps it.
				da.Fill(objDs.TbRemessaAJU);
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/******************************************************************
		* ListarRemessaProcessoAdmin	
		* Lista todas as remessas de um processo adm.
		******************************************************************/
		public DsRemessaAdminJU ListarRemessaProcessoAdmin( int IDProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Loads the remittances of one process into DsRemessaAdminJU's TbRemessaAJU. The table
			// has the same name as in the details dataset above, but the dataset type is
			// different.
			SqlCommand cmd 	= new SqlCommand("ju_ListarTodasRemessasAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int );

			param1.Value = IDProcesso;

			cmd.Parameters.Add(param1);

			DsRemessaAdminJU objDs = new DsRemessaAdminJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				// Also fills without switching constraints off, so duplicate keys or missing
				// required columns in the returned rows raise an exception.
				da.Fill(objDs.TbRemessaAJU);
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/*****************************************************************************
		* IncluirRemessaProcessoAdmin
		* Inclui a remessa de um processo Admin.
		******************************************************************************/
		public bool IncluirRemessaProcessoAdmin( int IDProcesso, int IDUsuario, int IDDestino, string Providencia, int Dias, string Prazo, string ExpedirAviso, string Recebido, string Arquivado )
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Sends nine inputs in one procedure call. No output parameter is read.
			SqlCommand cmd 	= new SqlCommand("ju_IncluirRemessaAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param3 = new SqlParameter("@intIDDestino", SqlDbType.Int);
			// Providencia is cut to 2000 characters when sent.
			SqlParameter param4 = new SqlParameter("@strProvidencia", SqlDbType.VarChar,2000);
			SqlParameter param5 = new SqlParameter("@intPrazoDias", SqlDbType.Int);
			SqlParameter param6 = new SqlParameter("@dtPrazoData", SqlDbType.DateTime);
			// ExpedirAviso, Recebido and Arquivado are VarChar(5) flags sent as the caller's text.
			// This method does not restrict their values.
			SqlParameter param7 = new SqlParameter("@strExpedirAviso", SqlDbType.VarChar,5);
			SqlParameter param8 = new SqlParameter("@strRecebido", SqlDbType.VarChar,5);
			SqlParameter param9 = new SqlParameter("@strArquivado", SqlDbType.VarChar,5);

			param1.Value =  IDProcesso;
			param2.Value = IDUsuario;
			param3.Value = IDDestino;
			param4.Value = Providencia;
			// Dias and Prazo are sent separately. This method does not derive one from the other,
			// so keeping them consistent is up to the caller or the procedure.
			param5.Value = Dias;
			// Prazo is parsed with the current culture before the try, so a bad string throws
			// FormatException unwrapped and nothing is written.
			param6.Value = System.Convert.ToDateTime(Prazo);
			param7.Value = ExpedirAviso;
			param8.Value = Recebido;
			param9.Value = Arquivado;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
			cmd.Parameters.Add(param5);
			cmd.Parameters.Add(param6);
			cmd.Parameters.Add(param7);
			cmd.Parameters.Add(param8);
			cmd.Parameters.Add(param9);

			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				// The only possible return value is true. Every failure throws, so callers cannot
				// get false from this method.
				return true;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorNumero
		* Lista os processos Admin pelos filtros informados.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorNumero( int IDPrefeitura, string Filtros ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Instead of separate filter values, the procedure receives a whole SELECT statement
			// in one VarChar(1000) parameter.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorFiltros", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@strFiltro", SqlDbType.VarChar,1000);

			// The nested LEFT OUTER JOINs attach parties to each process through TbInteressadoJU,
			// while keeping processes that have none. MIN(Nome) reduces several parties to the
			// alphabetically first name, shown as Interessado, and gives NULL when there are none.
			string Filtro = "SELECT TbProcessoAJU.IDProcessoA, TbProcessoAJU.Numero, TbProcessoAJU.Tipo,Data,Assunto,TbProcessoAJU.Obs,MIN(Nome) 'Interessado' FROM TbProcessoAJU LEFT OUTER JOIN TbInteressadoJU LEFT OUTER JOIN TbParteJU ON TbParteJU.IDParte = TbInteressadoJU.IDParte ON TbInteressadoJU.IDProcessoA = TbProcessoAJU.IDProcessoA" ;
			// The prefecture id is written into the text as a number, then " AND " and the
			// caller's Filtros text exactly as given. For example, IDPrefeitura 3 with Filtros
			// "Assunto LIKE 'a%'" gives "WHERE TbProcessoAJU.IDPrefeitura = 3 AND Assunto LIKE
			// 'a%'". An empty Filtros leaves the text ending in AND, which is not valid SQL.
			Filtro += " WHERE TbProcessoAJU.IDPrefeitura = " + IDPrefeitura.ToString() + " AND " + Filtros;
			// The GROUP BY lists every selected non-aggregate column so that MIN(Nome) is allowed
			// and each process appears once, in Numero order.
			Filtro += " GROUP BY TbProcessoAJU.IDProcessoA, TbProcessoAJU.Numero, TbProcessoAJU.Tipo, Data,Assunto, TbProcessoAJU.Obs ORDER BY TbProcessoAJU.Numero";
			// The finished statement is cut to the parameter's 1000 characters when sent. The
			// fixed parts already use a large share of that, so a long Filtros can cut off the
			// GROUP BY and ORDER BY tail.
			param1.Value = Filtro;

			cmd.Parameters.Add(param1);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviarPorNumero1
		* Lista os processos Admin pelo numero do processo.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviarPorNumero1( int IDUsuario, string Numero) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Has the same parameters as ListarProcessoAdminPorUsuarioEnviarPorNumero below. Only
			// the procedure name differs.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvioNumero1", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// The number filter is cut to 50 characters when sent.
			SqlParameter param2 = new SqlParameter("@strNumero", SqlDbType.VarChar,50 );

			param1.Value =  IDUsuario;
			param2.Value =  Numero;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviarPorInteressado
		* Lista os processos Admin pelo nome do interessado.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviarPorInteressado( int IDUsuario, string NomeParte) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Searches the user's processes by a party's name.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvioInteressado", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// The party name is limited to 50 characters here, while the report method sends
			// interested-party names as 100.
			SqlParameter param2 = new SqlParameter("@strParte", SqlDbType.VarChar,50 );

			param1.Value =  IDUsuario;
			param2.Value =  NomeParte;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviarPorObservacao
		* Lista os processos Admin pela observação do processo.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviarPorObservacao( int IDUsuario, string Observ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Searches the user's processes by observation text.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvioObserv", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// The observation text is cut to 50 characters here, shorter than the 100 used by the
			// observation report.
			SqlParameter param2 = new SqlParameter("@strObserv", SqlDbType.VarChar,50 );

			param1.Value =  IDUsuario;
			param2.Value =  Observ;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviarPorAssunto
		* Lista os processos Admin pela Assunto do processo.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviarPorAssunto( int IDUsuario, string Assunto) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Searches the user's processes by subject.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvioAssunto", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			// The subject text is cut to 50 characters, compared with 250 in the subject report
			// and in the insert and update methods.
			SqlParameter param2 = new SqlParameter("@strAssunto", SqlDbType.VarChar,50 );

			param1.Value =  IDUsuario;
			param2.Value =  Assunto;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}
		

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviarPorNumero
		* Lista os processos Admin pelo numero do processo.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviarPorNumero( int IDUsuario, string Numero) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Differs from ListarProcessoAdminPorUsuarioEnviarPorNumero1 above only in the
			// procedure name.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvioNumero", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@strNumero", SqlDbType.VarChar,50 );

			param1.Value =  IDUsuario;
			param2.Value =  Numero;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviar1
		* Lista os processos Admin que estao para enviar com o usuario.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviar1( int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Takes only the user id. It differs from ListarProcessoAdminPorUsuarioEnviar below
			// only in the procedure it calls.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvio1", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

			param1.Value =  IDUsuario;

			cmd.Parameters.Add(param1);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* ListarProcessoAdminPorUsuarioEnviar
		* Lista os processos Admin que estao para enviar com o usuario.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuarioEnviar( int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Lists by user id alone, with the result going into TbProcessoAJU like the other
			// listings.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuarioEnvio", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

			param1.Value =  IDUsuario;

			cmd.Parameters.Add(param1);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}




		/*****************************************************************************
		* ListarProcessoAdminPorUsuario
		* Lista os processos Admin que estao com o usuario.
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdminPorUsuario( int IDUsuario ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Uses the same single user-id input as the sending listings, but calls a different
			// procedure.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdminPorUsuario", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);

			param1.Value =  IDUsuario;

			cmd.Parameters.Add(param1);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}
		/*****************************************************************************
		* ListarProcessoAdmin
		* Lista os processos Adm da prefeitura
		******************************************************************************/
		public DsProcessoAJU ListarProcessoAdmin( int IDPrefeitura, int IDProcesso ) 
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());

			// Filters by both the prefecture and a process id. The rows go into TbProcessoAJU.
			SqlCommand cmd 	= new SqlCommand("ju_ListarProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			// The process id is sent together with the prefecture, so both must match whatever the
			// procedure filters on.
			SqlParameter param2 = new SqlParameter("@intIDProcesso", SqlDbType.Int);

			param1.Value =  IDPrefeitura;
			param2.Value =  IDProcesso;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			DsProcessoAJU objDs = new DsProcessoAJU();

			System.Data.SqlClient.SqlDataAdapter da = new SqlDataAdapter();

			try
			{
				cnn.Open();
				da.SelectCommand = cmd;
				objDs.EnforceConstraints = false;
				objDs.Tables["TbProcessoAJU"].BeginLoadData();
				da.Fill(objDs.TbProcessoAJU);
				objDs.Tables["TbProcessoAJU"].EndLoadData();
				return objDs;
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}


		/*****************************************************************************
		* AlterarProcessoAdmin
		* Altera os dados de um processo Admin.
		******************************************************************************/
		public void AlterarProcessoAdmin( int IDProcesso, string Numero, string Data,
										  string QtdeVol, string Tipo, string NumProcPrincipal,
										  int AnoProcPrincipal, string Assunto, string Obs,
										  string Classific, string TemProcJud, string NumProcJudicial,
										  int AnoProcJudicial, string TemAnexo, string NossoNumero,
										  string NumOrdem, string Assessor, int IDUsuario)
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Sends all eighteen fields in one procedure call. It returns nothing and reads no
			// output.
			SqlCommand cmd 	= new SqlCommand("ju_AlterarProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			// IDUsuario is the last method argument but the first parameter added. This works
			// because stored-procedure parameters are matched by name, not by the order they are
			// added.
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// Numero, NumProcPrincipal and NumProcJudicial are sent as VarChar(50) text, while
			// their matching years are Int. Text longer than the declared sizes is cut when sent.
			SqlParameter param3 = new SqlParameter("@intNumero", SqlDbType.VarChar,50);
			SqlParameter param4 = new SqlParameter("@dtData", SqlDbType.DateTime);
			SqlParameter param5 = new SqlParameter("@strQtde", SqlDbType.VarChar,10);
			SqlParameter param6 = new SqlParameter("@strTipo", SqlDbType.VarChar,20);
			SqlParameter param7 = new SqlParameter("@intNumProcPrincipal", SqlDbType.VarChar,50);
			SqlParameter param8 = new SqlParameter("@intAnoProcPrincipal", SqlDbType.Int);
			SqlParameter param9 = new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
			SqlParameter param10 = new SqlParameter("@strObs", SqlDbType.VarChar,250);
			SqlParameter param11 = new SqlParameter("@strClassificacao", SqlDbType.VarChar,50);
			SqlParameter param12 = new SqlParameter("@strTemProcJudicial", SqlDbType.VarChar,5);
			SqlParameter param13 = new SqlParameter("@intNumProcJudicial", SqlDbType.VarChar,50);
			SqlParameter param15 = new SqlParameter("@strTemAnexo", SqlDbType.VarChar,5);
			SqlParameter param16 = new SqlParameter("@strNossoNumero", SqlDbType.VarChar,20);
			// param14 is declared and added after param15 and param16. Only the parameter name
			// passed to each constructor decides which procedure argument it fills.
			SqlParameter param14 = new SqlParameter("@intAnoProcJudicial", SqlDbType.Int);
			SqlParameter param17 = new SqlParameter("@strNumOrdem", SqlDbType.VarChar,50);
			// Assessor is limited to 20 characters, the same width as the output of
			// PegaAssessorResponsavel.
			SqlParameter param18 = new SqlParameter("@strAssessor", SqlDbType.VarChar,20);

			param1.Value =  IDUsuario;
			param2.Value =  IDProcesso;
			param3.Value =  Numero;
			// Data is parsed with the current culture before the try. A bad string throws
			// FormatException unwrapped and the update is not sent.
			param4.Value =  System.Convert.ToDateTime( Data );
			param5.Value =  QtdeVol;
			param6.Value =  Tipo;
			param7.Value =  NumProcPrincipal;
			param8.Value =  AnoProcPrincipal;
			param9.Value =  Assunto;
			param10.Value =  Obs;
			param11.Value =  Classific;
			param12.Value =  TemProcJud;
			param13.Value =  NumProcJudicial;
			param15.Value =  TemAnexo;
			param16.Value =  NossoNumero;
			param14.Value =  AnoProcJudicial;
			param17.Value =  NumOrdem;
			param18.Value =  Assessor;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
			cmd.Parameters.Add(param5);
			cmd.Parameters.Add(param6);
			cmd.Parameters.Add(param7);
			cmd.Parameters.Add(param8);
			cmd.Parameters.Add(param9);
			cmd.Parameters.Add(param10);
			cmd.Parameters.Add(param11);
			cmd.Parameters.Add(param12);
			cmd.Parameters.Add(param13);
			cmd.Parameters.Add(param15);
			cmd.Parameters.Add(param16);
			cmd.Parameters.Add(param14);
			cmd.Parameters.Add(param17);
			cmd.Parameters.Add(param18);

			try
			{
				cnn.Open();

				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* IncluirProcessoAdmin
		* Inclui os dados de um novo processo Admin.
		******************************************************************************/
		public int IncluirProcessoAdmin( int IDPrefeitura, int IDUsuario, string Numero, string Data,
										  string QtdeVol, string Tipo, string NumProcPrincipal,
										  int AnoProcPrincipal, string Assunto, string Obs,
										  string Classific, string TemProcJud, string NumProcJudicial,
										  int AnoProcJudicial, string TemAnexo, string NossoNumero,
										  string NumOrdem, string Assessor)
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Takes the same fields as AlterarProcessoAdmin plus the prefecture. It gets the new
			// process id back through @intIDProcesso.
			SqlCommand cmd 	= new SqlCommand("ju_IncluirProcessoAdmin", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param3 = new SqlParameter("@intNumero", SqlDbType.VarChar,50);
			SqlParameter param4 = new SqlParameter("@dtData", SqlDbType.DateTime);
			SqlParameter param5 = new SqlParameter("@strQtde", SqlDbType.VarChar,10);
			SqlParameter param6 = new SqlParameter("@strTipo", SqlDbType.VarChar,20);
			SqlParameter param7 = new SqlParameter("@intNumProcPrincipal", SqlDbType.VarChar,50);
			SqlParameter param8 = new SqlParameter("@intAnoProcPrincipal", SqlDbType.Int);
			SqlParameter param9 = new SqlParameter("@strAssunto", SqlDbType.VarChar,250);
			SqlParameter param10 = new SqlParameter("@strObs", SqlDbType.VarChar,250);
			SqlParameter param11 = new SqlParameter("@strClassificacao", SqlDbType.VarChar,50);
			SqlParameter param12 = new SqlParameter("@strTemProcJudicial", SqlDbType.VarChar,5);
			SqlParameter param13 = new SqlParameter("@intNumProcJudicial", SqlDbType.VarChar,50);
			SqlParameter param14 = new SqlParameter("@strTemAnexo", SqlDbType.VarChar,5);
			// Output-only Int. The procedure writes the id of the record it creates here.
			SqlParameter param15 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			SqlParameter param16 = new SqlParameter("@strNossoNumero", SqlDbType.VarChar,20);
			SqlParameter param17 = new SqlParameter("@intAnoProcJudicial", SqlDbType.Int);
			SqlParameter param18 = new SqlParameter("@strNumOrdem", SqlDbType.VarChar,50);
			SqlParameter param19 = new SqlParameter("@strAssessor", SqlDbType.VarChar,20);

			param1.Value =  IDPrefeitura;
			param2.Value =  IDUsuario;
			param3.Value =  Numero;
			// Data is parsed before the try, so a bad string stops the call before anything is
			// written.
			param4.Value =  System.Convert.ToDateTime( Data );
			param5.Value =  QtdeVol;
			param6.Value =  Tipo;
			param7.Value =  NumProcPrincipal;
			param8.Value =  AnoProcPrincipal;
			param9.Value =  Assunto;
			param10.Value =  Obs;
			param11.Value =  Classific;
			param12.Value =  TemProcJud;
			param13.Value =  NumProcJudicial;
			param14.Value =  TemAnexo;
			// No input value is set, so the caller cannot choose the id.
			param15.Direction =  ParameterDirection.Output;
			param16.Value =  NossoNumero;
			param17.Value =  AnoProcJudicial;
			param18.Value =  NumOrdem;
			param19.Value =  Assessor;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);
			cmd.Parameters.Add(param4);
			cmd.Parameters.Add(param5);
			cmd.Parameters.Add(param6);
			cmd.Parameters.Add(param7);
			cmd.Parameters.Add(param9);
			cmd.Parameters.Add(param10);
			cmd.Parameters.Add(param11);
			cmd.Parameters.Add(param12);
			cmd.Parameters.Add(param13);
			cmd.Parameters.Add(param14);
			cmd.Parameters.Add(param15);
			// param8 is added after param15. The order has no effect because stored-procedure
			// parameters are matched by name.
			cmd.Parameters.Add(param8);
			cmd.Parameters.Add(param16);
			cmd.Parameters.Add(param17);
			cmd.Parameters.Add(param18);
			cmd.Parameters.Add(param19);

			try
			{
				cnn.Open();

				cmd.ExecuteNonQuery();

				// The procedure has already run when this conversion happens. For example, an
				// output of 87 returns 87, while a NULL output throws FormatException after
				// execution has finished.
				return Convert.ToInt32(param15.Value.ToString());

			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaTipoProcesso
		* Dado o IDProcesso, busca o tipo do processo administrativo.
		******************************************************************************/
		public int PegaTipoProcesso( int IDProcesso )
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Returns the type as an int through an output parameter. No rows are read.
			SqlCommand cmd 	= new SqlCommand("ju_PegaTipoProcessoAdministrativo", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intRetorno", SqlDbType.Int);

			param1.Value =  IDProcesso;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			try
			{
				cnn.Open();

				cmd.ExecuteNonQuery();
				// The text is parsed as a 16-bit value and then widened to int, so the accepted
				// output range is -32768 to 32767. A NULL output throws FormatException.
				return(System.Convert.ToInt16(param2.Value.ToString()));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaAssessorResponsavel
		* Dado o IDProcesso, busca o assessor responsavel pelo processo
		******************************************************************************/
		public string PegaAssessorResponsavel( int IDPrefeitura, int IDProcesso )
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Takes the prefecture and process ids and returns a short text answer.
			SqlCommand cmd 	= new SqlCommand("ju_PegaAssessorResponsavel", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intIDProcesso", SqlDbType.Int);
			// The result is at most 20 characters, the same width as the Assessor field sent by
			// the insert and update methods.
			SqlParameter param3 = new SqlParameter("@strRetorno", SqlDbType.VarChar,20);

			param1.Value = IDPrefeitura;
			param2.Value =  IDProcesso;
			param3.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);
			cmd.Parameters.Add(param3);

			try
			{
				cnn.Open();

				cmd.ExecuteNonQuery();
				// A NULL output becomes an empty string, so "no assessor" reaches the caller as
				// "".
				return(param3.Value.ToString());
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}

		/*****************************************************************************
		* PegaTotalProcessosAdministrativosCadastrados
		* Dado o ID do usuario, verifica quantos registros o mesmo cadastrou.
		******************************************************************************/
		public int PegaTotalProcessosAdministrativosCadastrados( int IDUsuario )
		{
			Conexao objConexao = new Conexao();
			
			SqlConnection cnn = new SqlConnection( objConexao.StringConexao());
			
			// Counts by user id. The procedure does the counting, and the result comes back in an
			// Int output.
			SqlCommand cmd 	= new SqlCommand("ju_PegaTotalProcessosAdminCadastrados", cnn);
			cmd.CommandType	= CommandType.StoredProcedure;
			SqlParameter param1 = new SqlParameter("@intIDUsuario", SqlDbType.Int);
			SqlParameter param2 = new SqlParameter("@intRetorno", SqlDbType.Int);

			param1.Value =  IDUsuario;
			param2.Direction = ParameterDirection.Output;

			cmd.Parameters.Add(param1);
			cmd.Parameters.Add(param2);

			try
			{
				cnn.Open();

				cmd.ExecuteNonQuery();
				// An Int output of 12 passes through "12" and back to 12. A NULL output throws
				// FormatException instead of returning 0.
				return(System.Convert.ToInt32(param2.Value.ToString()));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				cnn.Close();
				cnn.Dispose();
				cmd.Dispose();
			}
		}
	}
}
