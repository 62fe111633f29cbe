/*
 * Runs the stored procedure ju_ListarProvidencias for one IDPrefeitura and returns its rows in the
 * TbProvidenciaJU table of a new DsProvidencia, using a connection that is opened and closed
 * within the call.
 */
using System;
using System.Data.SqlClient;
using System.Data;



namespace ZALVERIX
{
    public class Providencia
    {
        public Providencia()
        { }

        public DsProvidencia ListarProvidencia(int IDPrefeitura)
        {
            Conexao objconec = new Conexao();
            SqlConnection objconecta = new SqlConnection(objconec.StringConexao());
            SqlCommand objcomando = new SqlCommand("ju_ListarProvidencias", objconecta);
            objcomando.CommandType = CommandType.StoredProcedure;


            SqlParameter pIDPrefeitura = new SqlParameter("@intIDPrefeitura", SqlDbType.Int);
            pIDPrefeitura.Value = IDPrefeitura;
            objcomando.Parameters.Add(pIDPrefeitura);


            DsProvidencia ds = new DsProvidencia();
            SqlDataAdapter da = new SqlDataAdapter();

            try
            {
                objconecta.Open();
                da.SelectCommand = objcomando;
                // Constraint checks are off for the load, so rows that break the typed table's key
                // or non-null rules are kept rather than raising ConstraintException.
                ds.EnforceConstraints = false;
                ds.Tables["TbProvidenciaJU"].BeginLoadData();
                da.Fill(ds.TbProvidenciaJU);
                ds.Tables["TbProvidenciaJU"].EndLoadData();
                return ds;
            }
            catch (Exception excp)
            {
                throw new Exception(excp.Message);
            }
            finally
            {
                // This runs even after the return above. The DataSet is disconnected, so the
                // caller can still read it once the connection is closed.
                objconecta.Close();
                objconecta.Dispose();
                objcomando.Dispose();
            }
        }
    }
}
