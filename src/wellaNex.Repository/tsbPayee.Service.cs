/*
 * Serves payee data to pages. Each method builds a new repository on the configured connection and
 * runs one operation. It maps between the tsbPayee entity and tsbPayeeDTO with AutoMapper's static
 * Mapper, which must be initialised first, as Global and the tests do. Records are addressed by
 * the pair tsbPayeeNo and tsbPayeeKind.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

using Core.Repository;

using wellaNex.Interface.Service;
using wellaNex.Domain;
using wellaNex.Domain.DTOs;

namespace wellaNex.Repository
{
    /// <summary>
    /// 【受款人檔】 Service：以 tsbPayeeRepository 存取，經 AutoMapper 轉為 DTO。
    /// </summary>
    public class tsbPayeeService : ItsbPayeeService
    {
        private static tsbPayeeRepository NewRepository()
        {
            return new tsbPayeeRepository(ConnectionSetting.Default.ConnectionString, ConnectionSetting.Default.ProviderName);
        }

        /// <summary>
        /// 查詢值的鍵為欄位名稱；名稱與統一編號以包含查詢，其餘欄位須相等，空值不列入條件。
        /// </summary>
        public IEnumerable<tsbPayeeDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            string vWHERE = "";
            Dictionary<string, object> vValues = new Dictionary<string, object>();
            // A null dictionary means no filter, and entries with empty values are dropped.
            // Example: { tsbPayeeName: "AB", tsbCityID: "2", tsbPayeeKind: "" } gives " AND
            // A.tsbPayeeName LIKE @tsbPayeeName AND A.tsbCityID = @tsbCityID" with the values
            // "%AB%" and "2".
            foreach (KeyValuePair<string, string> vItem in (pSearchValue ?? new Dictionary<string, string>()).Where(x => !string.IsNullOrEmpty(x.Value)))
            {
                bool vIsLike = vItem.Key == "tsbPayeeName" || vItem.Key == "tsbPayeeNo";
                vWHERE += " AND A." + vItem.Key + (vIsLike ? " LIKE @" : " = @") + vItem.Key;
                vValues[vItem.Key] = vIsLike ? "%" + vItem.Value + "%" : vItem.Value;
            }

            // pTotalCount is the count of all matches before paging, as SelectAny reports it.
            using (tsbPayeeRepository vRepository = NewRepository())
                return Mapper.Map<IEnumerable<tsbPayeeDTO>>(vRepository.SelectAny(vWHERE, pORDER, vValues, pPageIndex, pPageSize, out pTotalCount));
        }

        public IEnumerable<tsbPayeeDTO> SelectDataByKeys(string ptsbPayeeNo, string ptsbPayeeKind)
        {
            using (tsbPayeeRepository vRepository = NewRepository())
                return Mapper.Map<IEnumerable<tsbPayeeDTO>>(vRepository.SelectByKeys(new { tsbPayeeNo = ptsbPayeeNo, tsbPayeeKind = ptsbPayeeKind }));
        }

        public int NewData(tsbPayeeDTO pData)
        {
            using (tsbPayeeRepository vRepository = NewRepository())
                return vRepository.Insert(Mapper.Map<tsbPayee>(pData));
        }

        /// <summary>
        /// The old keys locate the row, so an edit may change tsbPayeeNo or tsbPayeeKind itself.
        /// The result is the affected-row count.
        /// </summary>
        public int EditData(tsbPayeeDTO pData, string ptsbPayeeNoOld, string ptsbPayeeKindOld)
        {
            using (tsbPayeeRepository vRepository = NewRepository())
                return vRepository.Update(Mapper.Map<tsbPayee>(pData), new { tsbPayeeNo = ptsbPayeeNoOld, tsbPayeeKind = ptsbPayeeKindOld });
        }

        public int DeleteDataByKeys(string ptsbPayeeNo, string ptsbPayeeKind)
        {
            using (tsbPayeeRepository vRepository = NewRepository())
                return vRepository.Delete(new { tsbPayeeNo = ptsbPayeeNo, tsbPayeeKind = ptsbPayeeKind });
        }
    }
}
