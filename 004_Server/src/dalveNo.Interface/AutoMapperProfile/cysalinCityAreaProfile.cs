using AutoMapper;
using dalveNo.Domain.DTOs;
using dalveNo.Domain;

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
