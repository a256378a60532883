/*
 * Manages city-area records keyed by a city ID plus an area number, turning DTOs into domain
 * entities with AutoMapper and passing them to an injected repository. Writes (NewData, EditData,
 * DeleteDataByKeys) run inside a TransactionScope. NewData and EditData first validate keys
 * through CheckDataBeforeSave, whose own scope joins the ambient one, so a validation failure
 * rolls the whole write back. EditData reconciles a submitted list against the rows loaded by the
 * old keys, splitting it into updates, inserts and deletes. Reads build a WHERE fragment from
 * search fields, page the result with Skip/Take and map it back to DTOs.
 */
#region AutoGenerate

#endregion

#region using
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace dalveNo.Service
{
    public class cysalinCityAreaService : dalveNo.Interface.Service.ItsbCityAreaService
    {
        /// <summary>
        /// Set once by the constructor; every data access in this class goes through it.
        /// </summary>
        private dalveNo.Interface.Repository.ItsbCityAreaRepository _cysalinCityAreaRepository;

        public cysalinCityAreaService(dalveNo.Interface.Repository.ItsbCityAreaRepository cysalinCityAreaRepository)
        {
            _cysalinCityAreaRepository = cysalinCityAreaRepository;
        }

        #region BaseMethod

        /// <summary>
        /// Returns the count reported by InsertData. A null list skips all work, still completes
        /// the scope and returns 0.
        /// </summary>
        public int NewData(IList<Domain.DTOs.cysalinCityAreaDTO> pDataModels)
        {
            using (System.Transactions.TransactionScope myTransactionScope = new System.Transactions.TransactionScope())
            {
                int intResult = 0;
                try
                {
                    if (pDataModels != null)
                    {
                        // Validation runs before mapping, so a list with an empty key throws
                        // before anything reaches the repository.
                        CheckDataBeforeSave(pDataModels);

                        IList<Domain.cysalinCityArea> pTargetModels = AutoMapper.Mapper.Map<IList<Domain.cysalinCityArea>>(pDataModels);

                        intResult += _cysalinCityAreaRepository.InsertData(pTargetModels);

                        CheckDataAfterSave(pDataModels);
                    }
                    // Reached only when nothing threw; disposing the scope without Complete rolls
                    // the insert back.
                    myTransactionScope.Complete();
                }
                catch (Exception)
                {
                    // Rethrows unchanged, leaving the scope uncommitted.
                    throw;
                }
                return intResult;
            }
        }

        /// <summary>
        /// The old key pair selects the existing rows, and pDataModels holds the desired final
        /// state for them. Either old key being null or empty throws ArgumentNullException before
        /// any validation or loading.
        /// </summary>
        public int EditData(IList<Domain.DTOs.cysalinCityAreaDTO> pDataModels, string ptsbCityIDOld, string ptsbCityAreaNoOld)
        {
            using (System.Transactions.TransactionScope myTransactionScope = new System.Transactions.TransactionScope())
            {
                int intResult = 0;
                try
                {
                    if (string.IsNullOrEmpty(ptsbCityIDOld)) throw new ArgumentNullException("ptsbCityIDOld");
                    if (string.IsNullOrEmpty(ptsbCityAreaNoOld)) throw new ArgumentNullException("ptsbCityAreaNoOld");

                    if (pDataModels != null)
                    {
                        CheckDataBeforeSave(pDataModels);

                        // These loaded rows are the only ones this call can update or delete.
                        var query = _cysalinCityAreaRepository.SelectData(new Domain.cysalinCityArea()
                        {
                            cysalinCityID = ptsbCityIDOld,
                            cysalinCityAreaNo = ptsbCityAreaNoOld
                        }
        );
                        ICollection<Domain.cysalinCityArea> newItems = new List<Domain.cysalinCityArea>();
                        ICollection<Domain.cysalinCityArea> removeItems = null;

                        #region Insert And Update

                        foreach (Domain.DTOs.cysalinCityAreaDTO item in pDataModels)
                        {
                            // Matching uses the DTO's new keys. Example: old keys (A,01) and a DTO
                            // carrying (A,02) find no match, so (A,02) is inserted and the delete
                            // pass removes (A,01).
                            Domain.cysalinCityArea DBitem = query.Where(x => x.cysalinCityID == item.cysalinCityID && x.cysalinCityAreaNo == item.cysalinCityAreaNo).FirstOrDefault();
                            // Mapping onto DBitem changes the loaded entity in place, which is why
                            // the whole loaded list is later passed to UpdateData.
                            if (DBitem != null)
                            {
                                //update
                                AutoMapper.Mapper.Map<Domain.DTOs.cysalinCityAreaDTO, Domain.cysalinCityArea>(item, DBitem);
                            }
                            else
                            {
                                //insert
                                Domain.cysalinCityArea newDBItems = AutoMapper.Mapper.Map<Domain.cysalinCityArea>(item);
                                newItems.Add(newDBItems);
                            }
                        }
                        #endregion

                        #region Delete
                        //將畫面上不存在的項目刪除
                        removeItems = new List<Domain.cysalinCityArea>();
                        // Loaded rows with no DTO of the same key pair are queued for deletion;
                        // only their key fields are copied into the new entity.
                        foreach (var DBitem in query)
                        {
                            Domain.DTOs.cysalinCityAreaDTO foundItem = pDataModels.Where(x => x.cysalinCityID == DBitem.cysalinCityID && x.cysalinCityAreaNo == DBitem.cysalinCityAreaNo).FirstOrDefault();
                            if (foundItem == null)
                            {
                                removeItems.Add(new Domain.cysalinCityArea()
                                {
                                    cysalinCityID = DBitem.cysalinCityID,
                                    cysalinCityAreaNo = DBitem.cysalinCityAreaNo
                                });
                            }
                        }
                        #endregion

                        // Runs update, then insert, then delete, summing the three counts.
                        // UpdateData receives every loaded row, including those queued for
                        // deletion.
                        intResult += _cysalinCityAreaRepository.UpdateData(query);
                        intResult += _cysalinCityAreaRepository.InsertData(newItems);
                        intResult += _cysalinCityAreaRepository.DeleteData(removeItems);

                        CheckDataAfterSave(pDataModels);
                    }
                    myTransactionScope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
                return intResult;
            }
        }
        #endregion

        #region Check Business Logical

        /// <summary>
        /// Collects every key problem across the list before throwing, so one exception reports all
        /// of them. Each message is numbered by intErrorIndex and names the 1-based row. Example:
        /// row 2 missing both keys gives messages 1 and 2, both naming row 2. The scope uses
        /// default options, so inside NewData or EditData it joins their transaction.
        /// </summary>
        public void CheckDataBeforeSave(IList<Domain.DTOs.cysalinCityAreaDTO> pDataModels)
        {
            using (System.Transactions.TransactionScope myTransactionScope = new System.Transactions.TransactionScope())
            {
                try
                {
                    string strErrorMessage = string.Empty;
                    int intErrorIndex = 1;
                    foreach (Domain.DTOs.cysalinCityAreaDTO target in pDataModels)
                    {
                        // IndexOf returns the first matching position, so the same DTO instance
                        // appearing twice reports the first position both times.
                        int intIndex = pDataModels.IndexOf(target) + 1;
                        if (string.IsNullOrEmpty(target.cysalinCityID))
                        {
                            //Key值不允許空白
                            strErrorMessage += (!string.IsNullOrEmpty(strErrorMessage) ? Environment.NewLine : string.Empty)
                                        + string.Format("{0}. 第 {1} 筆資料，cysalinCityID不得為空！", intErrorIndex.ToString(), intIndex);
                            intErrorIndex++;
                        }
                        if (string.IsNullOrEmpty(target.cysalinCityAreaNo))
                        {
                            //Key值不允許空白
                            strErrorMessage += (!string.IsNullOrEmpty(strErrorMessage) ? Environment.NewLine : string.Empty)
                                        + string.Format("{0}. 第 {1} 筆資料，cysalinCityAreaNo不得為空！", intErrorIndex.ToString(), intIndex);
                            intErrorIndex++;
                        }
                    }

                    if (!string.IsNullOrEmpty(strErrorMessage))
                    {
                        // Throwing here, before Complete, marks the ambient transaction for
                        // rollback.
                        throw new Exception(strErrorMessage);
                    }
                    myTransactionScope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public void CheckDataAfterSave(IList<Domain.DTOs.cysalinCityAreaDTO> pDataModels)
        {
        }
        #endregion

        #region Select Data From Database

        /// <summary>
        /// pTotalCount is taken before paging, so it counts every matching row. pORDER is passed
        /// straight through as strOrder, and strTableName is left empty.
        /// </summary>
        public IEnumerable<Domain.DTOs.cysalinCityAreaDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
            string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            string strWhere = GetSearchFilterSQL(pSearchValue);

            var query = _cysalinCityAreaRepository.SelectAnyData(strTableName: "", strWhere: strWhere, strOrder: pORDER, pParms: null);


            pTotalCount = query.Count();

            // Zero-based page index: page 2 with size 10 skips 20 rows and returns rows 21 to 30.
            query = query.Skip(pPageIndex * pPageSize).Take(pPageSize);

            return AutoMapper.Mapper.Map<IEnumerable<Domain.DTOs.cysalinCityAreaDTO>>(query);
        }

        public IEnumerable<Domain.DTOs.cysalinCityAreaDTO> SelectDataWithSearchByPage(Dictionary<string,string> pSearchValue,
            int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Default ordering on the two key columns of alias A. In SQL ordering text, DESC binds
            // only to cysalinCityAreaNo.
            return SelectDataWithSearchByPage(pSearchValue, "A.cysalinCityID,A.cysalinCityAreaNo  DESC", pPageIndex, pPageSize, out pTotalCount);
        }

        /// <summary>
        /// Emits one AND ... LIKE '%value%' line for each of six fixed keys that has a non-empty
        /// value. Unknown keys are ignored, and a null or empty dictionary yields an empty string.
        /// A non-empty result begins with AND. Example: {"cysalinCityAreaName": "a'b"} gives AND
        /// A.cysalinCityAreaName LIKE '%a''b%' followed by a newline.
        /// </summary>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            string strWhere = "";
            string strSearchItem = "";
            if (pSearchValue!=null && pSearchValue.Count>0)
            {
                strSearchItem = "cysalinCityID";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.cysalinCityID LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;

                strSearchItem = "cysalinCityAreaNo";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.cysalinCityAreaNo LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;

                strSearchItem = "cysalinCityAreaName";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.cysalinCityAreaName LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;

                // Date and flag columns are matched with LIKE as well, as text substrings.
                strSearchItem = "CreateDate";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.CreateDate LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;

                strSearchItem = "StopFlag";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.StopFlag LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;

                strSearchItem = "StopDate";
                if (pSearchValue.ContainsKey(strSearchItem) && !string.IsNullOrEmpty(pSearchValue[strSearchItem]))
                    strWhere += "AND A.StopDate LIKE '%" + pSearchValue[strSearchItem].Replace("'", "''") + "%' " + Environment.NewLine;
            }
            return strWhere;
        }

        /// <summary>
        /// Applies no filter or ordering and maps every row the repository returns.
        /// </summary>
        public IEnumerable<Domain.DTOs.cysalinCityAreaDTO> SelectAllData()
        {
            var query = _cysalinCityAreaRepository.SelectAnyData(strTableName: "", strWhere: "", strOrder: "", pParms: null);
            return AutoMapper.Mapper.Map<IEnumerable<Domain.DTOs.cysalinCityAreaDTO>>(query);
        }

        /// <summary>
        /// Both key parts are required. The result is the mapped sequence from the key lookup, not
        /// a single item.
        /// </summary>
        public IEnumerable<Domain.DTOs.cysalinCityAreaDTO> SelectDataByKeys(string ptsbCityID, string ptsbCityAreaNo)
        {
            if (string.IsNullOrEmpty(ptsbCityID)) throw new ArgumentNullException("ptsbCityID");
            if (string.IsNullOrEmpty(ptsbCityAreaNo)) throw new ArgumentNullException("ptsbCityAreaNo");

            var query = _cysalinCityAreaRepository.SelectData(new Domain.cysalinCityArea()
            {
                cysalinCityID = ptsbCityID,
                cysalinCityAreaNo = ptsbCityAreaNo
            }
        );
            return AutoMapper.Mapper.Map<IEnumerable<Domain.DTOs.cysalinCityAreaDTO>>(query);
        }
        #endregion

        #region Delete Data

        /// <summary>
        /// Keys are checked before the scope opens, so an ArgumentNullException leaves no
        /// transaction behind. The returned count is committed only when DeleteData returns without
        /// throwing.
        /// </summary>
        public int DeleteDataByKeys(string ptsbCityID, string ptsbCityAreaNo)
        {
            if (string.IsNullOrEmpty(ptsbCityID)) throw new ArgumentNullException("ptsbCityID");
            if (string.IsNullOrEmpty(ptsbCityAreaNo)) throw new ArgumentNullException("ptsbCityAreaNo");
            using (System.Transactions.TransactionScope myTransactionScope = new System.Transactions.TransactionScope())
            {
                int intResult = 0;
                try
                {
                    // Only the key fields are set on the entity passed to the repository.
                    intResult = _cysalinCityAreaRepository.DeleteData(new Domain.cysalinCityArea()
                    {
                        cysalinCityID = ptsbCityID,
                        cysalinCityAreaNo = ptsbCityAreaNo
                    }
        );
                    myTransactionScope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
                return intResult;
            }
        }
        #endregion
        #region Excel
        #endregion

        
    }
}
