using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SCAN;
using SCAN.lib;
using SCAN.lib.db;
using Xunit;

namespace SCAN.Tests
{
    public class HiddenInboundTests
    {
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// Part P1 (box of 12) and location L1, plus the given rows; opens the screen as the inbound
        /// menu's (hidden) button does, scans a box there if asked, taps the first row, scans L1,
        /// confirms, goes back. Gives the list screen's first status and the table's rows at L1.
        /// </summary>
        static void ConfirmFirstRow(string handler, Func<Form> screen, Func<DbTable> row, string seed, bool scanBox,
            out List<string[]> stored, out string listStatus)
        {
            List<string[]> result = null;
            string status = null;
            Device.Run(() =>
            {
                Form_Menu menu = Device.LogIn();
                SqliteDb.execute("INSERT INTO MTR_Item (id, division, location_fix, location_last) VALUES ('P1','D1','F-01','L-00');" +
                    "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P1','box','12');" +
                    "INSERT INTO MTR_Location (id, division) VALUES ('L1','LD1');" + seed);
                PackageType.BoxSizeList = null; Item.ItemList = null; Location.LocationList = null;

                Device.Call(menu, "btnInbound_Click", null, EventArgs.Empty);
                Device.Call(Form_InboundMenu._Form_Instance, handler, null, EventArgs.Empty);
                Form list = screen();
                Device.Call(list, "OnActivated", EventArgs.Empty); // no window manager under Xvfb activates it
                if (scanBox) Bt.ScanLib.Control.Trigger("P1");
                Device.Call(list, "dataGrid_Click", null, EventArgs.Empty);
                Assert.False(list.Visible);

                Form detail = Application.OpenForms.Cast<Form>().Last(f => f.Name == list.Name + "Detail");
                Bt.ScanLib.Control.Trigger("L1");
                List<string> msgs = Device.Answer(() => Device.Call(detail, "btnConfirm_Click", null, EventArgs.Empty));
                Assert.Contains("Confirmed", msgs.Single());
                Device.Call(detail, "btnBack_Click", null, EventArgs.Empty);
                Assert.True(list.Visible);
                status = ((IEnumerable<DbTable>)list.GetType().GetField("inboundItems").GetValue(null)).First().__COLUMNS["status"];
                Device.Call(list, "btnMenu_Click", null, EventArgs.Empty);
                Device.Call(Form_InboundMenu._Form_Instance, "btnBack_Click", null, EventArgs.Empty);

                DbTable t = row();
                result = new DbTable().executeQuery(
                    "SELECT " + string.Join(",", t.__COLUMNS.Keys.Skip(1)) + " FROM " + t.__TABLE + " WHERE location_id='L1'");
            });
            stored = result;
            listStatus = status;
        }

        [Fact]
        public void RepackInboundScansBoxAndConfirmsItsLocation()
        {
            List<string[]> rows; string status;
            ConfirmFirstRow("btnRepackInbound_Click", () => Form_InboundRepack._Form_Instance, () => new HT_IB_RP(), "", true, out rows, out status);
            Assert.Equal("Complete", status);
            string[] r = rows.Single();
            Assert.Equal(new[] { "P1", "D1", "1", "box", "12", "L1", "LD1", Today, "Complete" }, r.Take(9).ToArray());
        }

        [Fact]
        public void RecheckInboundConfirmsStoredRowAtScannedLocation()
        {
            List<string[]> rows; string status;
            ConfirmFirstRow("btnRecheckInbound_Click", () => Form_InboundRecheck._Form_Instance, () => new HT_IB_RC(),
                "INSERT INTO HT_IB_RC (item_id, pkg_qty_act, pc_qty_act, product_date, create_date) VALUES ('P1','2','24','" + Today + "','" + Today + "');",
                false, out rows, out status);
            Assert.Equal("Complete", status);
            Assert.Equal(new[] { "P1", "", "2", "", "24", "L1", "LD1", Today, "Complete" }, rows.Single().Take(9).ToArray());
        }

        [Fact]
        public void InboundConfirmsStoredRowKeepingItsCustomer()
        {
            List<string[]> rows; string status;
            ConfirmFirstRow("btnInbound_Click", () => Form_Inbound._Form_Instance, () => new HT_IB(),
                "INSERT INTO HT_IB (item_id, customer_id, pkg_qty_act, pc_qty_act, product_date, create_date) VALUES ('P1','C1','1','12','" + Today + "','" + Today + "');",
                false, out rows, out status);
            Assert.Equal("Confirm", status);
            Assert.Equal(new[] { "P1", "", "C1", "", "1", "", "12", "L1", "LD1", Today, "Confirm" }, rows.Single().Take(11).ToArray());
        }
    }
}
