/*
 * Registers AutoMapper maps in both directions between cysalinCityArea and cysalinCityAreaDTO,
 * each matching members by AutoMapper's default naming conventions.
 */
using AutoMapper;
using dalveNo.Domain.DTOs;
using dalveNo.Domain;

namespace dalveNo.Interface.AutoMapperProfile
{
    public class cysalinCityAreaProfile : Profile
    {
        public cysalinCityAreaProfile()
        {
            CreateMap<cysalinCityArea, cysalinCityAreaDTO>();
            CreateMap<cysalinCityAreaDTO, cysalinCityArea>();
        }
    }
}
