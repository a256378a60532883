/*
 * Runs a SQL query through a globally configured provider and returns all of its rows as a
 * DataTable. The connection settings live in static properties that must be set before the first
 * call and are shared by every caller.
 */
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace ToolsFun
{
    public static class DataBaseExt
    {
        //程式啟動時設定
        public static string ConnectionString { get; set; }
        public static string ProviderName { get; set; }

        public static DataTable SelectQueryData(string pSQL, SqlParameter[] pParms)
        {
            // The factory is looked up on each call, so ProviderName can change between calls.
            DbProviderFactory myFactory = DbProviderFactories.GetFactory(ProviderName);
            DataTable dtData = new DataTable();
            using (DbConnection myConnection = myFactory.CreateConnection())
            using (DbCommand myCommand = myFactory.CreateCommand())
            {
                myConnection.ConnectionString = ConnectionString;
                myConnection.Open();
                myCommand.Connection = myConnection;
                myCommand.CommandText = pSQL;
                // pParms must not be null; pass an empty array when the query has no parameters.
                // Each SqlParameter's name and value are copied into a parameter created by the
                // configured factory.
                foreach (SqlParameter mySqlParameter in pParms)
                {
                    DbParameter myParameter = myFactory.CreateParameter();
                    myParameter.ParameterName = mySqlParameter.ParameterName;
                    myParameter.Value = mySqlParameter.Value;
                    myCommand.Parameters.Add(myParameter);
                }
                using (DbDataReader myReader = myCommand.ExecuteReader())
                {
                    // Load reads every row before the reader and connection are disposed.
                    dtData.Load(myReader);
                }
            }
            return dtData;
        }
    }
}
