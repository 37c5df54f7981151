using AutoMapper;
using wellaNex.Domain;

namespace wellaNex.Interface.AutoMapperProfile
{
    public class tsbPayeeProfile : Profile
    {
        protected override void Configure()
        {
            // Maps in both directions so stored payees and DTOs convert either way.
            Mapper.CreateMap<tsbPayee, Domain.DTOs.tsbPayeeDTO>();
            Mapper.CreateMap<Domain.DTOs.tsbPayeeDTO, tsbPayee>();
        }
    }
}
