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
    public class HiddenOutboundTests
    {
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// Part P1 (box of 12, last location L-00) and locations L1, L2, plus the given rows; opens
        /// the outbound menu's (hidden) button's screen and returns it.
        /// </summary>
        static Form Open(string handler, string seed)
        {
            Form_Menu menu = Device.LogIn();
            SqliteDb.execute("INSERT INTO MTR_Item (id, division, location_last) VALUES ('P1','D1','L-00');" +
                "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P1','box','12');" +
                "INSERT INTO MTR_Location (id, division) VALUES ('L1','LD1'), ('L2','LD1');" + seed);
            PackageType.BoxSizeList = null; Item.ItemList = null; Location.LocationList = null; Customer.CustomerList = null;
            Device.Call(menu, "btnOutbound_Click", null, EventArgs.Empty);
            Device.Call(Form_OutboundMenu._Form_Instance, handler, null, EventArgs.Empty);
            return Application.OpenForms.Cast<Form>().Last();
        }

        /// <summary>Taps the row of a list screen and gives the detail screen it opens.</summary>
        static Form Tap(Form list, int row)
        {
            Device.Get<DataGrid>(list, "dataGrid").CurrentRowIndex = row;
            Device.Call(list, "dataGrid_Click", null, EventArgs.Empty);
            return Application.OpenForms.Cast<Form>().Last(f => f.Visible);
        }

        /// <summary>Presses a button of the screen; gives the texts of the dialogs, answered so.</summary>
        static List<string> Press(Form screen, string button, DialogResult answer = DialogResult.OK)
        {
            return Device.Answer(() => Device.Call(screen, button, null, EventArgs.Empty), answer);
        }

        /// <summary>
        /// Scans L1 and confirms the detail screen's row while its table refuses writes, then pages
        /// to the row before (a part in neither the item master nor the box size list), edits its
        /// box count, pages back and confirms again: the row must be offered for it.
        /// </summary>
        static void ConfirmAfterFailedSave(Form detail, string table, Action editBoxQty)
        {
            Bt.ScanLib.Control.Trigger("L1");
            Device.FailWrites(table, true);
            Assert.Contains("Input error", Press(detail, "btnConfirm_Click").Single());
            Device.FailWrites(table, false);
            Press(detail, "btnPrev_Click", DialogResult.Yes);
            Assert.Equal("", Device.Get<TextBox>(detail, "txtLocationLast").Text);
            editBoxQty();
            Press(detail, "btnNext_Click", DialogResult.Yes);
            Assert.True(Device.Get<Button>(detail, "btnConfirm").Enabled);
            Bt.ScanLib.Control.Trigger("L1");
            Assert.Contains("Confirmed", Press(detail, "btnConfirm_Click").Single());
        }

        static string Rows(string table)
        {
            return string.Join(";", new DbTable().executeQuery("SELECT item_id, pkg_qty_act, pc_qty_act, location_id, status FROM " + table + " ORDER BY id").Select(r => string.Join(",", r)));
        }

        [Fact]
        public void OutboundTotalsLinesAndConfirmsAfterFailedSave()
        {
            Device.Run(() =>
            {
                Form schedule = Open("btnOutbound_Click", "INSERT INTO MTR_Customer (id, division) VALUES ('C1','1');" +
                    "INSERT INTO HT_OB (item_id, customer_id, outbound_date, pkg_qty_plan, pc_qty_plan, pkg_qty_act, pc_qty_act, location_id) VALUES " +
                    "('P1','C1','" + Today + "','2','24','','','L1'), ('P1','C1','" + Today + "','1','12','1','12','L2'), ('P9','C1','" + Today + "','1','5','0','0','L1');");
                // A line not yet picked (empty actual quantities) counts as 0 in the total row.
                Form outbound = Tap(schedule, 0);
                Assert.Equal("1", Device.Get<DataGrid>(outbound, "dataGrid")[4, 4]);

                Form detail = Tap(outbound, 0);
                Device.Get<TextBox>(detail, "txtBoxQty").Text = "99999999999";
                Device.Get<TextBox>(detail, "txtBoxQty").Text = "2";
                Assert.Equal("24", Device.Get<TextBox>(detail, "txtPsQty").Text);
                Assert.Contains("next page", Press(detail, "btnNext_Click", DialogResult.No).Single());
                Assert.Equal("1/2", Device.Get<Label>(detail, "lblPage").Text);

                Bt.ScanLib.Control.Trigger("L1");
                Device.FailWrites("HT_OB", true);
                Assert.Contains("Result error", Press(detail, "btnConfirm_Click").Single());
                Assert.Equal("", Form_Outbound.outboundItems[0].__COLUMNS["status"]);
                Device.FailWrites("HT_OB", false);
                Assert.Contains("Confirmed", Press(detail, "btnConfirm_Click").Single());
                Assert.Equal("P1,2,24,L1,Complete", Rows("HT_OB").Split(';')[0]);

                // A part that is neither in the item master nor in the box size list.
                Press(detail, "btnBack_Click");
                Device.Call(outbound, "btnNext_Click", null, EventArgs.Empty);
                detail = Tap(outbound, 0);
                Assert.Equal("", Device.Get<TextBox>(detail, "txtLocationLast").Text);
                Device.Get<TextBox>(detail, "txtBoxQty").Text = "1";
                Assert.Equal("", Device.Get<TextBox>(detail, "txtPsQty").Text);
            });
        }

        [Fact]
        public void RecheckOutboundRefusesUnknownPartsAndConfirmsAfterFailedSave()
        {
            Device.Run(() =>
            {
                Form list = Open("btnRecheckOutbound_Click", "INSERT INTO MTR_Item (id, division) VALUES ('P7','D1');" +
                    "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P8','box','6');" +
                    "INSERT INTO HT_OB_RC (item_id, pkg_qty_act, pc_qty_act, location_id, status, product_date, create_date) " +
                    "VALUES ('P6','1','12','L2','Complete','" + Today + "','" + Today + "');");
                Device.Call(list, "OnActivated", EventArgs.Empty); // no window manager under Xvfb activates it
                Assert.Contains("Item[P7] not found", Device.Answer(() => Bt.ScanLib.Control.Trigger("P7")).Single());
                Assert.Contains("Item[P8] not found", Device.Answer(() => Bt.ScanLib.Control.Trigger("P8")).Single());
                Bt.ScanLib.Control.Trigger("P1");
                Bt.ScanLib.Control.Trigger("P1");
                Assert.Equal(3, Form_OutboundRecheck.outboundItems.Count);

                Form detail = Tap(list, 1);
                Device.Get<TextBox>(detail, "txtBoxQty").Text = "2";
                Assert.Contains("next page", Press(detail, "btnNext_Click", DialogResult.No).Single());
                ConfirmAfterFailedSave(detail, "HT_OB_RC", () => Device.Get<TextBox>(detail, "txtBoxQty").Text = "2");
                Assert.Equal("P6,1,12,L2,Complete;P1,1,12,L1,Complete", Rows("HT_OB_RC"));
            });
        }

        [Fact]
        public void RepackOutboundShowsRowOfUnknownPartAndConfirmsAfterFailedSave()
        {
            Device.Run(() =>
            {
                Form list = Open("btnRepackOutbound_Click", "INSERT INTO HT_OB_RP (item_id, pkg_qty_act, pc_qty_act, location_id, status, product_date, create_date) " +
                    "VALUES ('P6','1','12','L2','Complete','" + Today + "','" + Today + "');");
                Device.Call(list, "OnActivated", EventArgs.Empty); // no window manager under Xvfb activates it
                Bt.ScanLib.Control.Trigger("P1");

                Form detail = Tap(list, 1);
                ConfirmAfterFailedSave(detail, "HT_OB_RP", () => Device.Call(detail, "txtBoxQty_KeyUp", null, new KeyEventArgs(Keys.D1)));
                Assert.Equal("P6,1,12,L2,Complete;P1,1,12,L1,Complete", Rows("HT_OB_RP"));
            });
        }
    }
}
