/*
 * Hands out yearly sequence numbers kept in one row per year of a caller-named table, reading and
 * writing inside the caller's transaction.
 */
using System;
using System.Data.SqlClient;

namespace ToolsFun
{
    public static class MsDbFun
    {
        /// <summary>
        /// 取得 pTable 中 pYear 年度的下一個號碼（pNoColumn 加 pStep；該年度尚無資料時由 pStep 起算），
        /// 並在 pTransaction 中寫回；pIsReadOnly 為 true 時只取號不寫回。
        /// </summary>
        public static object GetDbTableYearInc(string pTable, string pYearColumn, int pYear, string pNoColumn, int pStep, bool pIsReadOnly, ref SqlConnection pConnection, ref SqlTransaction pTransaction)
        {
            SqlCommand vCommand = new SqlCommand("SELECT " + pNoColumn + " FROM " + pTable + " WHERE " + pYearColumn + " = @Year", pConnection, pTransaction);
            vCommand.Parameters.AddWithValue("@Year", pYear);
            object vNo = vCommand.ExecuteScalar();
            // Example: a stored 41 with pStep 1 gives 42. No row for the year gives 0 + 1 = 1, and
            // a row whose number is NULL also starts from pStep.
            int vNextNo = (vNo == null || vNo == DBNull.Value ? 0 : Convert.ToInt32(vNo)) + pStep;

            if (!pIsReadOnly)
            {
                // A missing row (null scalar) is inserted; an existing row, even one holding NULL,
                // is updated.
                vCommand.CommandText = vNo == null
                    ? "INSERT INTO " + pTable + " (" + pYearColumn + ", " + pNoColumn + ") VALUES (@Year, @No)"
                    : "UPDATE " + pTable + " SET " + pNoColumn + " = @No WHERE " + pYearColumn + " = @Year";
                vCommand.Parameters.AddWithValue("@No", vNextNo);
                vCommand.ExecuteNonQuery();
            }
            return vNextNo;
        }
    }
}
