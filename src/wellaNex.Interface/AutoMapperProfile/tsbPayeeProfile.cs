/*
 * Registers AutoMapper mappings both ways between the payee entity and its DTO, so either type
 * converts to the other.
 */
using AutoMapper;
using wellaNex.Domain;

namespace wellaNex.Interface.AutoMapperProfile
{
    public class tsbPayeeProfile : Profile
    {
        public tsbPayeeProfile()
        {
            CreateMap<tsbPayee, Domain.DTOs.tsbPayeeDTO>();
            CreateMap<Domain.DTOs.tsbPayeeDTO, tsbPayee>();
        }
    }
}
