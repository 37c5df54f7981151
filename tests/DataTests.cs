/*
 * Integration tests against the configured database: yearly system numbers from wellaNexBase01,
 * and payee edits and deletes through tsbPayeeService.
 */
using System.Linq;
using AutoMapper;
using Core.Repository;
using wellaNex.Biz;
using wellaNex.Domain;
using wellaNex.Interface.AutoMapperProfile;
using wellaNex.Repository;
using Xunit;

namespace wellaNex.Tests
{
    /// <summary>
    /// The payee service as the site's start sets it up.
    /// </summary>
    public static class Payees
    {
        public static readonly tsbPayeeService Service = new tsbPayeeService();

        /// <summary>
        /// Mapper is initialised here as Application_Start does, since the service's mapping needs
        /// it; the first use of Payees.Service runs this once.
        /// </summary>
        static Payees()
        {
            Mapper.Initialize(cfg => cfg.AddProfile<tsbPayeeProfile>());
        }
    }

    public class DataTests
    {
        [Fact]
        public void GetSystemNoCountsOnPerYear()
        {
            var vBiz = new wellaNexBase01();
            string vConnection = ConnectionSetting.Default.ConnectionString;
            // Asserts that calls for one year count up by one each, unaffected by a call for
            // another year, and that year 1990 yields 1.
            int vFirst = vBiz.getSystemNo(2031, vConnection);
            Assert.Equal(vFirst + 1, vBiz.getSystemNo(2031, vConnection));
            Assert.Equal(1, vBiz.getSystemNo(1990, vConnection));
            Assert.Equal(vFirst + 2, vBiz.getSystemNo(2031, vConnection));
        }

        [Fact]
        public void UpdateAndDeleteTouchOnlyTheRowOfTheirKeys()
        {
            var vService = Payees.Service;
            // Two rows share tsbPayeeNo and differ only by kind, so the checks can show that edit
            // and delete touch just the keyed row.
            foreach (string vKind in new[] { "1", "2" })
                vService.NewData(new Domain.DTOs.tsbPayeeDTO { tsbPayeeNo = "T0000001", tsbPayeeKind = vKind, tsbPayeeName = "Row" + vKind });

            var vEdited = vService.SelectDataByKeys("T0000001", "1").Single();
            vEdited.tsbPayeeKind = "3";
            vEdited.tsbPayeeName = "Moved";
            Assert.Equal(1, vService.EditData(vEdited, "T0000001", "1"));
            // The edit moves kind 1 to kind 3 through the old keys. The assertion expects rows in
            // kind order, with the untouched row unchanged.
            Assert.Equal(new[] { "2:Row2", "3:Moved" }, vService.SelectDataByKeys("T0000001", null).Select(x => x.tsbPayeeKind + ":" + x.tsbPayeeName));

            Assert.Equal(1, vService.DeleteDataByKeys("T0000001", "3"));
            Assert.Equal(new[] { "2" }, vService.SelectDataByKeys("T0000001", null).Select(x => x.tsbPayeeKind));
            // Removes the remaining fixture row without checking the count.
            vService.DeleteDataByKeys("T0000001", "2");
        }
    }
}
