/*
 * Looks up one payee row by a single column through the generic repository's paged query. Because
 * tsbPayee declares only tsbPayeeNo, every other selected column finds no property and is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Repository;
using MyLibrary;

namespace DBModel
{
    /// <summary>
    /// 受款人檔（tsbPayee）的資料列。
    /// </summary>
    public class tsbPayee
    {
        /// <summary>
        /// 統一編號
        /// </summary>
        public string tsbPayeeNo { get; set; }
    }
}

namespace ShareTable.DAO
{
    /// <summary>
    /// 受款人檔查詢：依統一編號或名稱取得一筆受款人（不分類別），查無時為 null。
    /// </summary>
    public class tsbPayeeDAO : GenericADORepository<DBModel.tsbPayee>
    {
        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            string vSQL = @"
SELECT *
    FROM tsbPayee A
    WHERE 1 = 1
";
            return vSQL.SelectExtension(pSELECT, pWHERE, pORDER);
        }

        public DBModel.tsbPayee getData(string ptsbPayeeNo)
        {
            return getFirst("tsbPayeeNo", ptsbPayeeNo);
        }

        public DBModel.tsbPayee getDataByName(string ptsbPayeeName)
        {
            return getFirst("tsbPayeeName", ptsbPayeeName);
        }

        private DBModel.tsbPayee getFirst(string pColumn, string pValue)
        {
            int vTotalCount;
            // Page 0 of size 1 returns at most the first row in database order, though every
            // matching row is still read in order to count them. An empty result gives null.
            return SelectAny("AND A." + pColumn + " = @" + pColumn, "", new Dictionary<string, object> { { pColumn, pValue } }, 0, 1, out vTotalCount).FirstOrDefault();
        }
    }
}
