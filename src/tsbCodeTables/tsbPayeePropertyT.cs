/*
 * Reads the payee property code table through the generic repository, behind the service interface
 * that the Unity container resolves for pages.
 */
using System;
using System.Collections.Generic;
using Core.Repository;
using tsbPayeePropertyT.Domain.DTOs;

namespace tsbPayeePropertyT.Domain.DTOs
{
    /// <summary>
    /// 公司行為檔
    /// </summary>
    [Serializable]
    public class tsbPayeePropertyDTO
    {
        public string tsbPayeePropertyNo { get; set; }

        public string tsbPayeePropertyName { get; set; }
    }
}

namespace tsbPayeePropertyT.Interface.Service
{
    public interface ItsbPayeePropertyService
    {
        IEnumerable<tsbPayeePropertyDTO> SelectAllData();

        IEnumerable<tsbPayeePropertyDTO> SelectDataByKeys(string ptsbPayeePropertyNo);
    }
}

namespace tsbPayeePropertyT.Service
{
    public class tsbPayeePropertyService : GenericADORepository<tsbPayeePropertyDTO>, Interface.Service.ItsbPayeePropertyService
    {
        protected override string SelectSQL()
        {
            // One statement serves both methods: a null tsbPayeePropertyNo disables the filter,
            // and rows come back ordered by that number.
            return @"
SELECT *
    FROM tsbPayeeProperty A
    WHERE 1 = 1
	AND (A.tsbPayeePropertyNo = @tsbPayeePropertyNo OR @tsbPayeePropertyNo IS NULL)
    ORDER BY A.tsbPayeePropertyNo
";
        }

        public IEnumerable<tsbPayeePropertyDTO> SelectAllData()
        {
            // Example: SelectAllData sends tsbPayeePropertyNo as SQL NULL and returns every row,
            // while SelectDataByKeys("2") returns only row 2 or nothing.
            return SelectDataByKeys(null);
        }

        public IEnumerable<tsbPayeePropertyDTO> SelectDataByKeys(string ptsbPayeePropertyNo)
        {
            return SelectByKeys(new { tsbPayeePropertyNo = ptsbPayeePropertyNo });
        }
    }
}
