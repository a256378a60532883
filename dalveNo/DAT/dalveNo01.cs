/*
 * Reads every column of the cysalinCityArea rows whose cysalinCityID equals the given ID and
 * returns them as a DataTable.
 */
using System.Data;
using System.Data.SqlClient;
using MyLibrary;
using ToolsFun;

namespace dalveNo.DAT
{
    public class dalveNo01
    {
        public DataTable getDataDDL(int tmp_ID)
        {
            string SQL = "SELECT *  ";
            SQL += "  FROM [dbo].[cysalinCityArea] as A ";
            // The ID is bound through the @tmp_ID parameter instead of being concatenated into the
            // SQL text.
            SQL += " WHERE  A.cysalinCityID=@tmp_ID";
            
            //設定參數
            SqlParameter[] _Parms ={
                               new SqlParameter("@tmp_ID", tmp_ID)
                                   };

            DataTable dsData = DataBaseExt.SelectQueryData(SQL, _Parms);
            return dsData;
        }

    }
}
