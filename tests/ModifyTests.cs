/*
 * End-to-end tests of Modify.aspx through a WebClient that gets a page, posts fields and buttons
 * back, and reads field values. Fixture payees are inserted directly with Payees.Service. Each
 * outcome is checked both in the returned page, through its alert text, and in the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using wellaNex.Domain.DTOs;
using Xunit;

namespace wellaNex.Tests
{
    public class ModifyTests
    {
        private readonly WebClient _Web = new WebClient();

        private static tsbPayeeDTO Store(string pNo, string pKind, string pName)
        {
            var vData = new tsbPayeeDTO { tsbPayeeNo = pNo, tsbPayeeKind = pKind, tsbPayeeName = pName, tsbPayeeRoleNo = "01",
                tsbPayeePropertyNo = "1", tsbCityID = "2", tsbCityAreaNo = "231" };
            Payees.Service.NewData(vData);
            return vData;
        }

        private static string Keys(string pNo, string pKind)
        {
            // Builds the Keys query parameter from the record's two key fields as a URL-escaped
            // JSON object.
            return "&Keys=" + Uri.EscapeDataString("{\"tsbPayeeNo\":\"" + pNo + "\",\"tsbPayeeKind\":\"" + pKind + "\"}");
        }

        [Fact]
        public void AddStoresThePayee()
        {
            _Web.Get("Modify.aspx?formStatus=New");
            // New mode posts every field with btnSave. The read-back checks each stored value, a
            // StopFlag of 0 and a set CreateDate.
            Assert.Contains("資料更新成功", _Web.Post("txttsbYear=2026", "txttsbPayeeNo=B0000001", "txttsbPayeeName=新增受款人", "ddltsbPayeeKind=2",
                "ddltsbPayeeRoleNo=03", "ddltsbPayeePropertyNo=2", "ddltsbCityAreaNo=106", "btnSave"));
            tsbPayeeDTO vSaved = Payees.Service.SelectDataByKeys("B0000001", "2").Single();
            Assert.Equal("2026 新增受款人 03 2 1 106 0", string.Join(" ", vSaved.tsbYear, vSaved.tsbPayeeName, vSaved.tsbPayeeRoleNo,
                vSaved.tsbPayeePropertyNo, vSaved.tsbCityID, vSaved.tsbCityAreaNo, vSaved.StopFlag));
            Assert.NotNull(vSaved.CreateDate);
        }

        [Fact]
        public void EditLoadsThePayeeAndStoresOnItsOldKeys()
        {
            Store("C0000001", "1", "修改前");
            // Edit mode loads the record named by Keys. The payee number box must be rendered
            // disabled, which is checked in a 160-character window around its id.
            string vPage = _Web.Get("Modify.aspx?formStatus=Edit" + Keys("C0000001", "1"));
            Assert.Equal("修改前 2 231 01", string.Join(" ", _Web.Value("txttsbPayeeName"), _Web.Value("ddltsbCityID"), _Web.Value("ddltsbCityAreaNo"), _Web.Value("ddltsbPayeeRoleNo")));
            Assert.Contains("disabled", vPage.Substring(vPage.IndexOf("id=\"FormView1_txttsbPayeeNo\"") - 80, 160));

            // Saving with a new kind must update the row found by the old keys, leaving one row
            // for C0000001, with kind 3.
            Assert.Contains("資料更新成功", _Web.Post("txttsbPayeeName=修改後", "ddltsbPayeeKind=3", "btnSave"));
            Assert.Equal(new[] { "3 修改後" }, Payees.Service.SelectDataByKeys("C0000001", null).Select(x => x.tsbPayeeKind + " " + x.tsbPayeeName));
        }

        [Fact]
        public void ViewIsReadOnlyAndDeleteRemovesThePayee()
        {
            Store("D0000001", "3", "刪除對象");
            string vPage = _Web.Get("Modify.aspx?formStatus=View" + Keys("D0000001", "3"));
            Assert.DoesNotContain("btnDelete", vPage);
            Assert.DoesNotContain("btnSave", vPage);

            // Delete is reached through formStatus1=Delete on a View page, while plain View
            // renders neither button.
            _Web.Get("Modify.aspx?formStatus=View&formStatus1=Delete" + Keys("D0000001", "3"));
            Assert.Contains("刪除成功", _Web.Post("btnDelete"));
            Assert.Empty(Payees.Service.SelectDataByKeys("D0000001", null));
        }

        [Fact]
        public void SaveChecksAlertAndStoreNothing()
        {
            Store("E0000001", "1", "既有受款人");
            _Web.Get("Modify.aspx?formStatus=New");
            // Each post breaks one check: a missing name, a number already stored, a number
            // shorter than 8 characters, and a name already stored. Each should alert its own
            // message.
            Assert.Contains("請輸入受款人名稱", _Web.Post("txttsbPayeeNo=E0000002", "btnSave"));
            Assert.Contains("此統一編號(E0000001)已存在", _Web.Post("txttsbPayeeNo=E0000001", "txttsbPayeeName=新名稱", "ddltsbPayeeKind=2", "btnSave"));
            Assert.Contains("統一編號只可介於 8 ～ 15 碼之間", _Web.Post("txttsbPayeeNo=E000002", "txttsbPayeeName=新名稱", "btnSave"));
            Assert.Contains("此受款人名稱已存在！（統編：E0000001 ）", _Web.Post("txttsbPayeeNo=E0000003", "txttsbPayeeName=既有受款人", "btnSave"));
            int vTotalCount;
            // A LIKE search on "E00000" finds only the fixture row, so none of the rejected posts
            // was stored.
            Payees.Service.SelectDataWithSearchByPage(new Dictionary<string, string> { { "tsbPayeeNo", "E00000" } }, null, 0, 10, out vTotalCount);
            Assert.Equal(1, vTotalCount);
        }

        [Fact]
        public void CityChangeReloadsItsAreas()
        {
            _Web.Get("Modify.aspx?formStatus=New");
            // Posting __EVENTTARGET as the city drop-down's name runs its change event, which
            // should refill the areas for city 3 only.
            string vPage = _Web.Post("ddltsbCityID=3", "__EVENTTARGET=FormView1$ddltsbCityID");
            Assert.Contains("<option value=\"407\">西屯區</option>", vPage);
            Assert.DoesNotContain("大安區", vPage);
        }
    }
}
