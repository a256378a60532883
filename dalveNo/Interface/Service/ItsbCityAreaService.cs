/*
 * Declares a service contract that deletes data keyed by a city ID and area number.
 */
using Core.Interface;
using dalveNo.Domain;

namespace dalveNo.Interface.Service
{
    public interface ItsbCityAreaService
    {
       int DeleteDataByKeys(string ptsbCityID, string ptsbCityAreaNo);
    }
}
