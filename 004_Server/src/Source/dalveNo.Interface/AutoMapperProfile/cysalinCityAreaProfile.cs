using AutoMapper;
using dalveNo.Domain;
using dalveNo.Domain.DTOs;

namespace dalveNo.Interface.AutoMapperProfile
{
    public class cysalinCityAreaProfile : Profile
    {
        protected override void Configure()
        {
            Mapper.CreateMap<cysalinCityArea, cysalinCityAreaDTO>();
            Mapper.CreateMap<cysalinCityAreaDTO, cysalinCityArea>();
        }
    }
}
