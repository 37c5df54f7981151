using System.Collections.Generic;
using Entity = wellaNex.Domain.tsbPayee;
using DTO = wellaNex.Domain.DTOs.tsbPayeeDTO;

namespace wellaNex.Interface.Service
{
    /// <summary>
    /// Service contract for payee records; deletion is keyed by the pair of payee number and payee
    /// kind.
    /// </summary>
    public interface ItsbPayeeService
    {
        int DeleteDataByKeys(string ptsbPayeeNo, string ptsbPayeeKind);

        /// <summary>
        /// Searches by the values named by column (empty values are skipped) and returns one page;
        /// pTotalCount is the count of every matching payee.
        /// </summary>
        IEnumerable<DTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount);

        IEnumerable<DTO> SelectDataByKeys(string ptsbPayeeNo, string ptsbPayeeKind);

        int NewData(DTO pData);

        /// <summary>
        /// Stores pData on the row found by the old keys.
        /// </summary>
        int EditData(DTO pData, string ptsbPayeeNoOld, string ptsbPayeeKindOld);
    }
}
