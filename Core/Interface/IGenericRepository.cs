/*
 * Declares the data-access contract for a model type T: select by model or by free SQL fragments
 * with parameters, plus insert, update and delete returning affected-row counts.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Core.Interface
{
    public interface IGenericRepository<T>
    {
        IEnumerable<T> SelectData(T pDataModel);
        IEnumerable<T> SelectAnyData(string strTableName, string strWhere, string strOrder, DbParameter[] pParms);
        int InsertData(IEnumerable<T> pDataModels);
        int UpdateData(IEnumerable<T> pDataModels);
        int DeleteData(IEnumerable<T> pDataModels);
        int DeleteData(T pDataModel);
    }
}
