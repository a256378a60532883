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
        public static void Main()
        {
            string strProviderName = "System.Data.SqlClient";
            string strDatabase = Path.Combine(Path.GetTempPath(), "cysalinCityArea.db");
            string strConnectionString = "Data Source=" + strDatabase;

            //SQL Server 的替身 (stubs/)，建立新的資料庫
            DbProviderFactories.RegisterFactory(strProviderName, SqlServerStandInFactory.Instance);
            File.Delete(strDatabase);
            using (DbConnection myConnection = SqlServerStandInFactory.Instance.CreateConnection())
            using (DbCommand myCommand = SqlServerStandInFactory.Instance.CreateCommand())
            {
                myConnection.ConnectionString = strConnectionString;
                myConnection.Open();
                myCommand.Connection = myConnection;
                myCommand.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cysalinCityArea.sql"));
                myCommand.ExecuteNonQuery();
            }

            AutoMapper.Mapper.Initialize(cfg => cfg.AddProfile<cysalinCityAreaProfile>());
            DataBaseExt.ProviderName = strProviderName;
            DataBaseExt.ConnectionString = strConnectionString;

            cysalinCityAreaService myService = new cysalinCityAreaService(new cysalinCityAreaRepository(strConnectionString, strProviderName));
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
    }
}
