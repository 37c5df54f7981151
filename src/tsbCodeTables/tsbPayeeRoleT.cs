/*
 * Reads the payee role code table through the generic repository, with one optional-filter query
 * behind both service methods.
 */
using System;
using System.Collections.Generic;
using Core.Repository;
using tsbPayeeRoleT.Domain.DTOs;

namespace tsbPayeeRoleT.Domain.DTOs
{
    /// <summary>
    /// 受款人類別檔
    /// </summary>
    [Serializable]
    public class tsbPayeeRoleDTO
    {
        public string tsbPayeeRoleNo { get; set; }

        public string tsbPayeeRoleName { get; set; }
    }
}

namespace tsbPayeeRoleT.Interface.Service
{
    public interface ItsbPayeeRoleService
    {
        IEnumerable<tsbPayeeRoleDTO> SelectAllData();

        IEnumerable<tsbPayeeRoleDTO> SelectDataByKeys(string ptsbPayeeRoleNo);
    }
}

namespace tsbPayeeRoleT.Service
{
    public class tsbPayeeRoleService : GenericADORepository<tsbPayeeRoleDTO>, Interface.Service.ItsbPayeeRoleService
    {
        protected override string SelectSQL()
        {
            // Rows come back ordered by tsbPayeeRoleNo, and a null number makes the filter pass
            // every role.
            return @"
SELECT *
    FROM tsbPayeeRole A
    WHERE 1 = 1
	AND (A.tsbPayeeRoleNo = @tsbPayeeRoleNo OR @tsbPayeeRoleNo IS NULL)
    ORDER BY A.tsbPayeeRoleNo
";
        }

        public IEnumerable<tsbPayeeRoleDTO> SelectAllData()
        {
            return SelectDataByKeys(null);
        }

        public IEnumerable<tsbPayeeRoleDTO> SelectDataByKeys(string ptsbPayeeRoleNo)
        {
            // Only null disables the filter. An empty string is sent as an empty value and matches
            // only a role whose number is empty.
            return SelectByKeys(new { tsbPayeeRoleNo = ptsbPayeeRoleNo });
        }
    }
}
