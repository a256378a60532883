/*
 * Ties the generic repository contract to cysalinCityArea and adds no members of its own.
 */
using Core.Interface;
using dalveNo.Domain;

namespace dalveNo.Interface.Repository
{
    public interface ItsbCityAreaRepository : IGenericRepository<cysalinCityArea>
    {
    }
}
