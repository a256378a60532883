/*
 * Builds a new database file from a schema script, then writes two areas through the service and
 * prints them back twice: once through the service's mapped DTOs and once through dalveNo01's
 * DataTable query. Start is shared with the tests, which call it once per test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using dalveNo.DAT;
using dalveNo.Domain.DTOs;
using dalveNo.Interface.AutoMapperProfile;
using dalveNo.Repository;
using dalveNo.Service;
using SqlServerStandIn;
using ToolsFun;

namespace example
{
    public class Program
    {
        /// <summary>
        /// The tests reuse this name, so the provider is registered under one name across the
        /// program.
        /// </summary>
        public const string ProviderName = "System.Data.SqlClient";

        public static void Main()
        {
            // Registration must come before Start, because the repository constructor and
            // DataBaseExt both look the provider up by this name.
            DbProviderFactories.RegisterFactory(ProviderName, SqlServerStandInFactory.Instance);
            // Sets up the mapping profile used by the service between DTOs and domain objects.
            AutoMapper.Mapper.Initialize(cfg => cfg.AddProfile<cysalinCityAreaProfile>());

            cysalinCityAreaService myService = Start(Path.Combine(Path.GetTempPath(), "cysalinCityArea.db"));
            myService.NewData(new List<cysalinCityAreaDTO>
            {
                new cysalinCityAreaDTO { cysalinCityID = "1", cysalinCityAreaNo = "100", cysalinCityAreaName = "中正區", CreateDate = DateTime.Today, StopFlag = "N" },
                new cysalinCityAreaDTO { cysalinCityID = "1", cysalinCityAreaNo = "103", cysalinCityAreaName = "大同區", CreateDate = DateTime.Today, StopFlag = "N" }
            });

            Console.WriteLine("SelectAllData:");
            foreach (cysalinCityAreaDTO item in myService.SelectAllData())
            {
                Console.WriteLine("  {0} {1} {2} {3:yyyy-MM-dd}", item.cysalinCityID, item.cysalinCityAreaNo, item.cysalinCityAreaName, item.CreateDate);
            }
            Console.WriteLine("dalveNo01.getDataDDL(1):");
            foreach (DataRow row in new dalveNo01().getDataDDL(1).Rows)
            {
                Console.WriteLine("  {0} {1} {2}", row["cysalinCityID"], row["cysalinCityAreaNo"], row["cysalinCityAreaName"]);
            }
        }

        //以 SQL Server 的替身 (stubs/) 建立新的資料庫檔，設定 DataBaseExt，將 repository 交給 service
        public static cysalinCityAreaService Start(string pDatabase)
        {
            // The connection string only gives the file path as its data source.
            string strConnectionString = "Data Source=" + pDatabase;
            // File.Delete does not throw when the file is missing, so each run starts from an
            // empty file.
            File.Delete(pDatabase);
            using (DbConnection myConnection = SqlServerStandInFactory.Instance.CreateConnection())
            using (DbCommand myCommand = SqlServerStandInFactory.Instance.CreateCommand())
            {
                myConnection.ConnectionString = strConnectionString;
                myConnection.Open();
                myCommand.Connection = myConnection;
                // The schema script is read from the application's output directory and run as a
                // single command.
                myCommand.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cysalinCityArea.sql"));
                myCommand.ExecuteNonQuery();
            }
            // These static settings are shared, so the most recent Start decides which file
            // dalveNo01 queries.
            DataBaseExt.ProviderName = ProviderName;
            DataBaseExt.ConnectionString = strConnectionString;
            return new cysalinCityAreaService(new cysalinCityAreaRepository(strConnectionString, ProviderName));
        }
    }
}
