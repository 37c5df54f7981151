/*
 * Reads the city code table through the generic repository, behind a service interface that Global
 * registers in the Unity container.
 */
using System;
using System.Collections.Generic;
using Core.Repository;
using tsbCityT.Domain.DTOs;

namespace tsbCityT.Domain.DTOs
{
    /// <summary>
    /// 縣市鄉鎮檔
    /// </summary>
    [Serializable]
    public class tsbCityDTO
    {
        public string tsbCityID { get; set; }

        public string tsbCityName { get; set; }
    }
}

namespace tsbCityT.Interface.Service
{
    public interface ItsbCityService
    {
        IEnumerable<tsbCityDTO> SelectAllData();

        IEnumerable<tsbCityDTO> SelectDataByKeys(string ptsbCityID);
    }
}

namespace tsbCityT.Service
{
    public class tsbCityService : GenericADORepository<tsbCityDTO>, Interface.Service.ItsbCityService
    {
        protected override string SelectSQL()
        {
            // A null tsbCityID makes "@tsbCityID IS NULL" true, so the filter passes every row.
            return @"
SELECT *
    FROM tsbCity A
    WHERE 1 = 1
	AND (A.tsbCityID = @tsbCityID OR @tsbCityID IS NULL)
    ORDER BY A.tsbCityID
";
        }

        public IEnumerable<tsbCityDTO> SelectAllData()
        {
            return SelectDataByKeys(null);
        }

        public IEnumerable<tsbCityDTO> SelectDataByKeys(string ptsbCityID)
        {
            // The anonymous object's property name must match the SQL parameter name, since each
            // property becomes "@" plus its name.
            return SelectByKeys(new { tsbCityID = ptsbCityID });
        }
    }
}
