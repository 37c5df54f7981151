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
    }
}
