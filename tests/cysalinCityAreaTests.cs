/*
 * Tests the city-area service and dalveNo01 against a new database for each test. The static
 * constructor registers the provider and the mapping once. Each instance then calls Program.Start
 * on a uniquely named file, which also points DataBaseExt at that file. Helpers build DTOs with
 * only their keys and name set, and reduce results to "city/area" strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using dalveNo.DAT;
using dalveNo.Domain.DTOs;
using dalveNo.Interface.AutoMapperProfile;
using dalveNo.Interface.Service;
using dalveNo.Service;
using SqlServerStandIn;
using Xunit;

namespace dalveNo.Tests
{
    //每個測試一個新的資料庫；DataBaseExt 的設定是 static，所以全部放在同一個 class 依序執行
    public class cysalinCityAreaTests
    {
        /// <summary>
        /// This is replaced for each test, because xUnit creates a new class instance per test.
        /// </summary>
        private cysalinCityAreaService _Service;

        /// <summary>
        /// Runs once before the first test, because Mapper.Initialize configures global mapping
        /// state.
        /// </summary>
        static cysalinCityAreaTests()
        {
            DbProviderFactories.RegisterFactory(example.Program.ProviderName, SqlServerStandInFactory.Instance);
            AutoMapper.Mapper.Initialize(cfg => cfg.AddProfile<cysalinCityAreaProfile>());
        }

        public cysalinCityAreaTests()
        {
            // A GUID file name keeps each test's rows apart.
            _Service = example.Program.Start(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
        }

        /// <summary>
        /// CreateDate, StopFlag and StopDate keep their default values.
        /// </summary>
        private static cysalinCityAreaDTO Area(string pCityID, string pAreaNo, string pAreaName = "Area")
        {
            return new cysalinCityAreaDTO { cysalinCityID = pCityID, cysalinCityAreaNo = pAreaNo, cysalinCityAreaName = pAreaName };
        }

        private void Add(params cysalinCityAreaDTO[] pAreas)
        {
            _Service.NewData(pAreas.ToList());
        }

        /// <summary>
        /// For example, city 1 with area 100 gives "1/100"; the input order is kept so ordering can
        /// be asserted.
        /// </summary>
        private string[] Keys(IEnumerable<cysalinCityAreaDTO> pAreas)
        {
            return pAreas.Select(x => x.cysalinCityID + "/" + x.cysalinCityAreaNo).ToArray();
        }

        #region Jobs

        [Fact]
        public void NewData_WritesEveryRow()
        {
            cysalinCityAreaDTO myArea = Area("1", "100", "中正區");
            myArea.CreateDate = new DateTime(2026, 12, 10);
            myArea.StopFlag = "N";

            // Two rows each inserting one row give a count of 2.
            Assert.Equal(2, _Service.NewData(new List<cysalinCityAreaDTO> { myArea, Area("1", "103") }));

            cysalinCityAreaDTO myStored = _Service.SelectDataByKeys("1", "100").Single();
            Assert.Equal("中正區", myStored.cysalinCityAreaName);
            Assert.Equal(new DateTime(2026, 12, 10), myStored.CreateDate);
            Assert.Equal("N", myStored.StopFlag);
            // StopDate was never set, so it must come back as null.
            Assert.Null(myStored.StopDate);
            Assert.Single(_Service.SelectDataByKeys("1", "103"));
        }

        [Fact]
        public void EditData_UpdatesTheRow()
        {
            Add(Area("1", "100", "Old"), Area("1", "103", "Other"));

            // The old keys equal the new ones, so the row is edited in place and the neighbouring
            // row keeps its name.
            _Service.EditData(new List<cysalinCityAreaDTO> { Area("1", "100", "New") }, "1", "100");

            Assert.Equal("New", _Service.SelectDataByKeys("1", "100").Single().cysalinCityAreaName);
            Assert.Equal("Other", _Service.SelectDataByKeys("1", "103").Single().cysalinCityAreaName);
        }

        [Fact]
        public void SelectDataWithSearchByPage_ReturnsOnePageInTheGivenOrder()
        {
            Add(Area("2", "200"), Area("1", "103"), Area("1", "100"));
            int intTotalCount;

            // Sorted by area number in descending order, the rows are 200, 103, 100; page 0 of
            // size 2 holds the first two, while the total still counts all 3.
            IEnumerable<cysalinCityAreaDTO> myPage = _Service.SelectDataWithSearchByPage(null, "A.cysalinCityAreaNo DESC", 0, 2, out intTotalCount);

            Assert.Equal(new[] { "2/200", "1/103" }, Keys(myPage));
            Assert.Equal(3, intTotalCount);
        }

        [Fact]
        public void SelectAllData_ListsEveryAreaByCityAndAreaNo()
        {
            Add(Area("2", "200"), Area("1", "103"), Area("1", "100"));

            // The default listing sorts by city first and then by area number.
            Assert.Equal(new[] { "1/100", "1/103", "2/200" }, Keys(_Service.SelectAllData()));
        }

        [Fact]
        public void SelectDataByKeys_ReturnsOnlyThatArea()
        {
            // The row 2/100 shares the area number, so a match has to use both keys.
            Add(Area("1", "100", "中正區"), Area("1", "103"), Area("2", "100"));

            IEnumerable<cysalinCityAreaDTO> myAreas = _Service.SelectDataByKeys("1", "100");

            Assert.Equal(new[] { "1/100" }, Keys(myAreas));
            Assert.Equal("中正區", myAreas.Single().cysalinCityAreaName);
        }

        [Fact]
        public void DeleteDataByKeys_DeletesOnlyThatArea()
        {
            Add(Area("1", "100"), Area("1", "103"), Area("2", "100"));
            // The call goes through the ItsbCityAreaService interface, which must expose the
            // delete with its count.
            ItsbCityAreaService myService = _Service;

            Assert.Equal(1, myService.DeleteDataByKeys("1", "100"));

            Assert.Equal(new[] { "1/103", "2/100" }, Keys(_Service.SelectAllData()));
        }

        [Fact]
        public void getDataDDL_ListsTheAreasOfOneCity()
        {
            Add(Area("1", "100", "中正區"), Area("1", "103", "大同區"), Area("2", "200"));

            DataTable dtData = new dalveNo01().getDataDDL(1);

            Assert.Equal(new[] { "中正區", "大同區" }, dtData.AsEnumerable().Select(x => x["cysalinCityAreaName"]).OrderBy(x => x).ToArray());
            // City 3 has no areas, so the table has no rows.
            Assert.Equal(0, new dalveNo01().getDataDDL(3).Rows.Count);
        }

        #endregion

        #region Rules

        [Fact]
        public void SaveChecks_ListEveryEmptyKeyWithItsRowAndWriteNothing()
        {
            Add(Area("1", "100", "Old"));
            // Row 1 is valid; row 2 fails both key checks and row 3 fails only the area number.
            // The message lists each failure with its 1-based row number, in row order.
            List<cysalinCityAreaDTO> myRows = new List<cysalinCityAreaDTO> { Area("1", "100", "New"), Area("", null), Area("1", "") };
            string strExpected = "1. 第 2 筆資料，cysalinCityID不得為空！" + Environment.NewLine
                + "2. 第 2 筆資料，cysalinCityAreaNo不得為空！" + Environment.NewLine
                + "3. 第 3 筆資料，cysalinCityAreaNo不得為空！";

            Assert.Equal(strExpected, Assert.Throws<Exception>(() => _Service.NewData(myRows)).Message);
            Assert.Equal(strExpected, Assert.Throws<Exception>(() => _Service.EditData(myRows, "1", "100")).Message);

            // Row 1's new name was not saved, so the checks run before anything is written, for
            // insert and for edit alike.
            Assert.Equal("Old", _Service.SelectAllData().Single().cysalinCityAreaName);
        }

        [Fact]
        public void EditData_ChangedKeyDeletesTheOldRowAndInsertsTheNewOne()
        {
            Add(Area("1", "100", "中正區"), Area("1", "103"));

            // The area number changes from 100 to 101, so the old row goes and the new one
            // appears, while 1/103 is left alone.
            _Service.EditData(new List<cysalinCityAreaDTO> { Area("1", "101", "中正區") }, "1", "100");

            Assert.Equal(new[] { "1/101", "1/103" }, Keys(_Service.SelectAllData()));
            Assert.Equal("中正區", _Service.SelectDataByKeys("1", "101").Single().cysalinCityAreaName);
        }

        [Fact]
        public void EmptyKeys_ThrowArgumentNullExceptionNamingTheParameter()
        {
            List<cysalinCityAreaDTO> myRows = new List<cysalinCityAreaDTO> { Area("1", "100") };

            // An empty string fails the same way as null, and ParamName names the argument that
            // was checked.
            Assert.Equal("ptsbCityIDOld", Assert.Throws<ArgumentNullException>(() => _Service.EditData(myRows, "", "100")).ParamName);
            Assert.Equal("ptsbCityAreaNoOld", Assert.Throws<ArgumentNullException>(() => _Service.EditData(myRows, "1", null)).ParamName);
            Assert.Equal("ptsbCityID", Assert.Throws<ArgumentNullException>(() => _Service.SelectDataByKeys(null, "100")).ParamName);
            Assert.Equal("ptsbCityAreaNo", Assert.Throws<ArgumentNullException>(() => _Service.SelectDataByKeys("1", "")).ParamName);
            Assert.Equal("ptsbCityID", Assert.Throws<ArgumentNullException>(() => _Service.DeleteDataByKeys("", "100")).ParamName);
            Assert.Equal("ptsbCityAreaNo", Assert.Throws<ArgumentNullException>(() => _Service.DeleteDataByKeys("1", null)).ParamName);
        }

        [Fact]
        public void SelectDataWithSearchByPage_FiltersInTheDefaultOrderAndCountsAllPages()
        {
            // Three of the names contain "O'Hare", so the filter has to carry a quote character
            // through to the match, and "Other" is left out.
            Add(Area("1", "100", "O'Hare"), Area("2", "200", "O'Hare Park"), Area("1", "101", "Little O'Hare"), Area("1", "102", "Other"));
            Dictionary<string, string> mySearch = new Dictionary<string, string> { { "cysalinCityAreaName", "O'Hare" } };
            int intTotalCount;

            // The expected order is the names in ascending order: Little O'Hare, O'Hare, O'Hare
            // Park. Page 1 therefore holds only 2/200, while the total stays 3.
            Assert.Equal(new[] { "1/101", "1/100" }, Keys(_Service.SelectDataWithSearchByPage(mySearch, 0, 2, out intTotalCount)));
            Assert.Equal(new[] { "2/200" }, Keys(_Service.SelectDataWithSearchByPage(mySearch, 1, 2, out intTotalCount)));
            Assert.Equal(3, intTotalCount);
        }

        #endregion
    }
}
