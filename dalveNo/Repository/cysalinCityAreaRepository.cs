/*
 * Builds the SQL text that the generic ADO repository base runs against the cysalinCityArea table,
 * one override per operation. Select, delete and update filter on cysalinCityID and
 * cysalinCityAreaNo, and insert writes all six columns.
 */
using Core.Repository;
using dalveNo.Domain;
using MyLibrary;

namespace dalveNo.Repository
{
    public  class cysalinCityAreaRepository : GenericADORepository<cysalinCityArea>, dalveNo.Interface.Repository.ItsbCityAreaRepository
    {

        /// <summary>
        /// The connection string and provider name go straight to the base class.
        /// </summary>
        public cysalinCityAreaRepository(string pConnectionString, string pProviderName)
            : base(pConnectionString, pProviderName) { }


        protected override string SelectSQL()
        {
            // Each filter is written as "column = @p OR @p IS NULL", so a null parameter turns
            // that filter off. With both parameters null, every row comes back, sorted by city and
            // then by area number. WHERE 1 = 1 lets each condition begin with AND.
            string sSQL =  @"
SELECT TOP 100 PERCENT *
    FROM cysalinCityArea A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	  AND (A.cysalinCityID = @cysalinCityID OR @cysalinCityID IS NULL)
AND (A.cysalinCityAreaNo = @cysalinCityAreaNo OR @cysalinCityAreaNo IS NULL)

    ORDER BY  A.cysalinCityID ,A.cysalinCityAreaNo    --A.bnkBankNo, A.bnksBankSubNo
";
             return sSQL;
        }

        protected override string SelectAnySQL(string pSELECT , string pWHERE , string pORDER)
        {
            string sSQL =  @"
SELECT TOP 100 PERCENT *
    FROM cysalinCityArea A
    WHERE 1 = 1
    ORDER BY  A.cysalinCityID ,A.cysalinCityAreaNo    ---A.bnkBankNo, A.bnksBankSubNo
";
            // Unlike SelectSQL, this text has no parameter filters, and the caller's select, where
            // and order pieces go to SelectExtension with it.
            return sSQL.SelectExtension(pSELECT, pWHERE, pORDER);
        }


        protected override string InsertSQL()
        {

            // The column list matches the VALUES list one to one, so adding a column means
            // changing both lists together.
            string sSQL =  @"
INSERT INTO cysalinCityArea
    (
	--  bnkBankNo, bnksBankSubNo, bnksBankSubName, bnksBankSubAlias, bnksToBankSubNo
    --, bnksToBankSubDate, bnksOldName, bnksMemo, bnksCreateDate, bnksStopFlag
    --, bnksStopDate
	  cysalinCityID,
cysalinCityAreaNo,
cysalinCityAreaName,
CreateDate,
StopFlag,
StopDate

	)
VALUES
    (
	--@bnkBankNo, @bnksBankSubNo, @bnksBankSubName, @bnksBankSubAlias, @bnksToBankSubNo
    --, @bnksToBankSubDate, @bnksOldName, @bnksMemo, @bnksCreateDate, @bnksStopFlag
    --, @bnksStopDate
	 @cysalinCityID,
@cysalinCityAreaNo,
@cysalinCityAreaName,
@CreateDate,
@StopFlag,
@StopDate

	)
";
            return  sSQL;
        }

        protected override string DeleteSQL(string pWHERE)
        {
            string sSQL = @"
DELETE A
    FROM cysalinCityArea A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.cysalinCityID = @cysalinCityID OR @cysalinCityID IS NULL)
AND (A.cysalinCityAreaNo = @cysalinCityAreaNo OR @cysalinCityAreaNo IS NULL)

";
            // Applies the caller's pWHERE to the parameter-filtered text through
            // DeleteSqlExtension.
            return sSQL.DeleteSqlExtension( pWHERE);
        }


        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            // The same @cysalinCityID and @cysalinCityAreaNo parameters feed both SET and the
            // WHERE filters, so a matched row's key columns are written back with the values used
            // to find it.
            string sSQL = @"
UPDATE A
    SET 
	    -- bnkBankNo = @bnkBankNo
        --,bnksBankSubNo = @bnksBankSubNo
        --,bnksBankSubName = @bnksBankSubName
        --,bnksBankSubAlias = @bnksBankSubAlias
        --,bnksToBankSubNo = @bnksToBankSubNo
        --,bnksToBankSubDate = @bnksToBankSubDate
        --,bnksOldName = @bnksOldName
        --,bnksMemo = @bnksMemo
        --,bnksCreateDate = @bnksCreateDate
        --,bnksStopFlag = @bnksStopFlag
        --,bnksStopDate = @bnksStopDate
		cysalinCityID = @cysalinCityID,
cysalinCityAreaNo = @cysalinCityAreaNo,
cysalinCityAreaName = @cysalinCityAreaName,
CreateDate = @CreateDate,
StopFlag = @StopFlag,
StopDate = @StopDate


    FROM cysalinCityArea A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.cysalinCityID = @cysalinCityID OR @cysalinCityID IS NULL)
AND (A.cysalinCityAreaNo = @cysalinCityAreaNo OR @cysalinCityAreaNo IS NULL)

";
            return sSQL.UpdateSqlExtension( pSET, pWHERE);
        }




    }

}
