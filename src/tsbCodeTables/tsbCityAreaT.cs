/*
 * Reads the city-area code table in two ways. A repository service runs an optional-filter query
 * and returns DTOs. A plain SqlDataAdapter fills a DataTable of one city's areas for a drop-down
 * list. Both use the configured connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Core.Repository;
using tsbCityAreaT.Domain.DTOs;

namespace tsbCityAreaT.Domain.DTOs
{
    /// <summary>
    /// 縣市鄉鎮內容檔
    /// </summary>
    [Serializable]
    public class tsbCityAreaDTO
    {
        public string tsbCityID { get; set; }

        public string tsbCityAreaNo { get; set; }

        public string tsbCityAreaName { get; set; }
    }
}

namespace tsbCityAreaT.Interface.Service
{
    public interface ItsbCityAreaService
    {
        IEnumerable<tsbCityAreaDTO> SelectAllData();

        IEnumerable<tsbCityAreaDTO> SelectDataByKeys(string ptsbCityID, string ptsbCityAreaNo);
    }
}

namespace tsbCityAreaT.Service
{
    public class tsbCityAreaService : GenericADORepository<tsbCityAreaDTO>, Interface.Service.ItsbCityAreaService
    {
        protected override string SelectSQL()
        {
            // Each "@x IS NULL" clause turns off its filter when the parameter is NULL, so one
            // statement serves both listing all rows and lookups.
            return @"
SELECT *
    FROM tsbCityArea A
    WHERE 1 = 1
	AND (A.tsbCityID = @tsbCityID OR @tsbCityID IS NULL)
AND (A.tsbCityAreaNo = @tsbCityAreaNo OR @tsbCityAreaNo IS NULL)
    ORDER BY A.tsbCityID ,A.tsbCityAreaNo
";
        }

        public IEnumerable<tsbCityAreaDTO> SelectAllData()
        {
            // Both keys null disable both filters, giving every area ordered by city and then area
            // number.
            return SelectDataByKeys(null, null);
        }

        public IEnumerable<tsbCityAreaDTO> SelectDataByKeys(string ptsbCityID, string ptsbCityAreaNo)
        {
            // Example: city "2" with a null area number returns every area of city 2.
            return SelectByKeys(new { tsbCityID = ptsbCityID, tsbCityAreaNo = ptsbCityAreaNo });
        }
    }
}

namespace tsbCityAreaT.DAT
{
    public class tsbCityAreaT01
    {
        /// <summary>
        /// 某縣市的鄉鎮下拉選單資料（tsbCityAreaNo, tsbCityAreaName）。
        /// </summary>
        public DataTable getDataDDL(int ptsbCityID)
        {
            // Fill opens and closes the connection itself. A city with no areas yields an empty
            // table.
            using (SqlDataAdapter vAdapter = new SqlDataAdapter(@"
SELECT A.tsbCityAreaNo, A.tsbCityAreaName
    FROM tsbCityArea A
    WHERE A.tsbCityID = @tsbCityID
    ORDER BY A.tsbCityAreaNo
", ConnectionSetting.Default.ConnectionString))
            {
                vAdapter.SelectCommand.Parameters.AddWithValue("@tsbCityID", ptsbCityID);
                DataTable vData = new DataTable();
                vAdapter.Fill(vData);
                return vData;
            }
        }
    }
}
