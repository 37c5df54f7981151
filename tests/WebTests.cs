/*
 * Seeds eleven payees once per test class through a fixture, then checks the payee list and its
 * search form through WebClient. Parallel runs are turned off for the whole assembly because every
 * test reads the same site and data.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using wellaNex.Domain.DTOs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace wellaNex.Tests
{
    /// <summary>
    /// Eleven payees A0000001..A0000011, the first by number, so ten stand on the first page; the last has no area.
    /// </summary>
    public class ListPayees
    {
        public ListPayees()
        {
            // D7 pads the number, so i = 1 gives A0000001.
            for (int i = 1; i <= 11; i++)
                Payees.Service.NewData(new tsbPayeeDTO { tsbPayeeNo = "A" + i.ToString("D7"), tsbPayeeKind = "3", tsbYear = 2026, tsbPayeeName = "List" + i,
                    tsbPayeeRoleNo = "02", tsbPayeePropertyNo = "2", tsbCityID = "2", tsbCityAreaNo = i == 11 ? "" : "231" });
        }
    }

    public class ListTests : IClassFixture<ListPayees>
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test starts with a fresh client and
        /// no cookies.
        /// </summary>
        private readonly WebClient _Web = new WebClient();

        /// <summary>
        /// The text of the list row that shows payee number pNo, or null.
        /// </summary>
        public static string Row(string pPage, string pNo)
        {
            // Each chunk after splitting at "<tr" holds one row; ">" + pNo + "<" matches a cell
            // whose whole text is the number.
            string vRow = pPage.Split(new[] { "<tr" }, StringSplitOptions.None).FirstOrDefault(r => r.Contains(">" + pNo + "<"));
            // Tags, and the rest of the opening tr tag at the chunk's start, become spaces before
            // whitespace is collapsed.
            return vRow == null ? null : Regex.Replace(Regex.Replace(vRow, "<[^>]*>|^[^>]*>", " "), "\\s+", " ").Trim();
        }

        private static int ItemsCount(string pPage)
        {
            return int.Parse(Regex.Match(pPage, "ItemsCount=\"(\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void ListShowsLookupNamesAndPages()
        {
            string vPage = _Web.Get("Default.aspx");
            Assert.Contains("2026 A0000001 List1 一般廠商 學校 民營 新北市 新店區 檢視 修改 刪除", Row(vPage, "A0000001"));
            Assert.True(ItemsCount(vPage) > 10);
            Assert.Null(Row(vPage, "A0000011"));
            // Ten edit links mean the first page shows ten rows.
            Assert.Equal(10, Regex.Matches(vPage, "Modify.aspx\\?formStatus=Edit").Count);

            vPage = _Web.Get("Default.aspx?pageIndex=1&selectedIndex=1");
            Assert.Contains("Default.aspx?pageIndex=1&amp;selectedIndex=0\"", vPage);
            Assert.NotNull(Row(vPage, "A0000011"));
            Assert.Null(Row(vPage, "A0000001"));
        }

        [Fact]
        public void SearchNarrowsAcrossPagesAndClearEmptiesTheFields()
        {
            _Web.Get("Default.aspx");
            // "List1" matches List1, List10 and List11, and all share city 2, so three remain.
            string vPage = _Web.Post("qrytsbPayeeName=List1", "ddltsbCityID=2", "btnSearch");
            Assert.Equal(3, ItemsCount(vPage));
            Assert.NotNull(Row(vPage, "A0000010"));
            Assert.Null(Row(vPage, "A0000002"));

            // A plain GET still shows the search, so the condition is kept between requests.
            vPage = _Web.Get("Default.aspx?pageIndex=0");
            Assert.Equal("List1", _Web.Value("qrytsbPayeeName"));
            Assert.Equal(3, ItemsCount(vPage));

            _Web.Post("btnSearchClear");
            Assert.Equal("", _Web.Value("qrytsbPayeeName"));
            Assert.Equal("", _Web.Value("ddltsbCityID"));
        }
    }
}
