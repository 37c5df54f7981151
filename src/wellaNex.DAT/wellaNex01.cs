/*
 * Gets a per-year number from ToolsFun.MsDbFun.GetDbTableYearInc inside one SQL transaction,
 * commits it and returns it.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace wellaNex.DAT
{
    public class wellaNex01
    {
        public Int32 getSystemNo(Int32 tmpDefault_Year, string tmpConnectionTxt)
        {
            SqlConnection myConnection = new SqlConnection();
            SqlTransaction tran = null;
            myConnection.ConnectionString = tmpConnectionTxt;
            myConnection.Open();
            // The transaction starts before the helper call, which gets the connection and
            // transaction by ref so its work runs inside it.
            tran = myConnection.BeginTransaction();

            try
            {
                //取得系統編號
                Int32 tmpSystemNo = Int32.Parse(ToolsFun.MsDbFun.GetDbTableYearInc("actWay", "acwYear", tmpDefault_Year, "acwNo", 1, false, ref myConnection, ref tran).ToString());

                // Commit is skipped when the helper or parse throws.
                tran.Commit();

                return tmpSystemNo;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // This runs on success and on rethrow alike, closing the connection.
                myConnection.Close();
            }
        }

    }
}
