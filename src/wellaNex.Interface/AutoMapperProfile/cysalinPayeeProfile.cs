/*
 * Registers two-way AutoMapper mappings between cysalinPayee and cysalinPayeeDTO when the profile
 * is configured.
 */
using AutoMapper;
using wellaNex.Domain;
using wellaNex.Domain.DTOs;

namespace wellaNex.Interface.AutoMapperProfile
{
    public class cysalinPayeeProfile : Profile
    {
        protected override void Configure()
        {
            // Members match by name, with no custom rules either way.
            Mapper.CreateMap<cysalinPayee, cysalinPayeeDTO>();
            Mapper.CreateMap<cysalinPayeeDTO, cysalinPayee>();
        }
    }
}
