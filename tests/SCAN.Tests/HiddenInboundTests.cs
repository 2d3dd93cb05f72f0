/*
 * Drives the three inbound screens behind the inbound menu's hidden buttons, and the NG scan
 * override screen, as a user would: scans go through the scanner stub and dialogs are answered by
 * Device.Answer. One helper walks the whole inbound flow and hands back the list screen's status
 * and the table's rows, so the three inbound tests differ only in handler, screen, table class,
 * seeded row and whether P1 is scanned. Everything runs inside Device.Run on the UI thread.
 */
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
        /// <summary>
        /// yyyyMMdd, the form the seeded product and create dates use and the stored rows are
        /// expected to carry.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// Part P1 (box of 12), P2 (a box size but no item), P3 (an item but no box size) and
        /// location L1, plus a row of P9 (no item, no box size) and the given rows; opens the screen
        /// as the inbound menu's (hidden) button does, scans P3 and P2 and a box if asked, taps the
        /// P1 row (the second), types in its box field, fails a save, pages to P9 and back, scans
        /// L1, confirms, goes back. Gives the list screen's P1 status and the table's rows at L1.
        /// </summary>
        static void ConfirmP1Row(string handler, Func<Form> screen, Func<DbTable> row, string seed, bool scanBox,
            out List<string[]> stored, out string listStatus)
        {
            // Filled on the UI thread and copied to the out parameters after Run returns, since
            // out parameters can't be assigned inside a lambda.
            List<string[]> result = null;
            string status = null;
            Device.Run(() =>
            {
                Form_Menu menu = Device.LogIn();
                // Seeded after LogIn, which rebuilds the storage. The P9 row matches no item or
                // box size and sits before P1 in the list, so paging back from P1 reaches it.
                SqliteDb.execute("INSERT INTO MTR_Item (id, division, location_fix, location_last) VALUES ('P1','D1','F-01','L-00'), ('P3','D1','F-01','L-00');" +
                    "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P1','box','12');" +
                    "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P2','box','6');" +
                    "INSERT INTO MTR_Location (id, division) VALUES ('L1','LD1');" +
                    "INSERT INTO " + row().__TABLE + " (item_id, pkg_qty_act, pc_qty_act, product_date, create_date) VALUES ('P9','1','5','" + Today + "','" + Today + "');" + seed);
                // Clears the box size, item and location caches so the masters just inserted are
                // seen.
                PackageType.BoxSizeList = null; Item.ItemList = null; Location.LocationList = null;

                Device.Call(menu, "btnInbound_Click", null, EventArgs.Empty);
                // The handler name picks which screen opens; screen() then fetches that screen's
                // static instance.
                Device.Call(Form_InboundMenu._Form_Instance, handler, null, EventArgs.Empty);
                Form list = screen();
                Device.Call(list, "OnActivated", EventArgs.Empty); // no window manager under Xvfb activates it
                // P3 (item, no box size) and P2 (box size, no item) are each expected to raise
                // exactly one "not found" dialog, so a part needs both to be accepted.
                foreach (string code in new[] { "P3", "P2" })
                    Assert.Contains("Item[" + code + "] not found", Device.Answer(() => Bt.ScanLib.Control.Trigger(code)).Single());
                // For repack the P1 row comes from this scan; the other screens get it from the
                // seeded row.
                if (scanBox) Bt.ScanLib.Control.Trigger("P1");
                // Row 1 is the P1 row; P9 is row 0.
                Device.Get<DataGrid>(list, "dataGrid").CurrentRowIndex = 1;
                Device.Call(list, "dataGrid_Click", null, EventArgs.Empty);
                Assert.False(list.Visible);

                // The detail form is found by name, the list's name plus "Detail"; Last takes the
                // newest one open.
                Form detail = Application.OpenForms.Cast<Form>().Last(f => f.Name == list.Name + "Detail");
                TextBox boxQty = Device.Get<TextBox>(detail, "txtBoxQty");
                string box = boxQty.Text;
                // The box field is set to "." and then back to its original text, the key-up
                // handler running after each, so the field ends unchanged.
                foreach (string typed in new[] { ".", box })
                {
                    boxQty.Text = typed;
                    Device.Call(detail, "txtBoxQty_KeyUp", boxQty, new KeyEventArgs(Keys.D1));
                }
                Bt.ScanLib.Control.Trigger("L1");
                // With the triggers in place, inserts and updates of the table abort, so this
                // confirm is expected to show one "Input error" dialog and save nothing.
                Device.FailWrites(row().__TABLE, true);
                Assert.Contains("Input error", Device.Answer(() => Device.Call(detail, "btnConfirm_Click", null, EventArgs.Empty)).Single());
                Device.FailWrites(row().__TABLE, false);
                Device.Answer(() => Device.Call(detail, "btnPrev_Click", null, EventArgs.Empty));
                Assert.Equal("P9", Device.Get<TextBox>(detail, "txtProductCode").Text);
                // An unsaved edit on P9 makes the next page move warn; answering OK goes on to P1.
                Device.Call(detail, "txtBoxQty_KeyUp", boxQty, new KeyEventArgs(Keys.D1));
                Assert.Contains("unsave data will be lost", Device.Answer(() => Device.Call(detail, "btnNext_Click", null, EventArgs.Empty)).Single());
                Assert.True(Device.Get<Button>(detail, "btnConfirm").Enabled);
                // L1 is scanned again before the confirm that is expected to show one "Confirmed"
                // dialog.
                Bt.ScanLib.Control.Trigger("L1");
                List<string> msgs = Device.Answer(() => Device.Call(detail, "btnConfirm_Click", null, EventArgs.Empty));
                Assert.Contains("Confirmed", msgs.Single());
                Device.Call(detail, "btnBack_Click", null, EventArgs.Empty);
                Assert.True(list.Visible);
                // Element 1 of the list screen's static inboundItems is the P1 entry; its status
                // shows the confirm reached the list.
                status = ((IEnumerable<DbTable>)list.GetType().GetField("inboundItems").GetValue(null)).ElementAt(1).__COLUMNS["status"];
                Device.Call(list, "btnMenu_Click", null, EventArgs.Empty);
                Device.Call(Form_InboundMenu._Form_Instance, "btnBack_Click", null, EventArgs.Empty);

                DbTable t = row();
                // Skipping the first column leaves it out of the compared arrays, and filtering on
                // L1 leaves out the P9 row.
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
            ConfirmP1Row("btnRepackInbound_Click", () => Form_InboundRepack._Form_Instance, () => new HT_IB_RP(), "", true, out rows, out status);
            Assert.Equal("Complete", status);
            string[] r = rows.Single();
            // The row built from the scan: P1 with its division D1, one box of 12, at L1 in LD1,
            // dated today.
            Assert.Equal(new[] { "P1", "D1", "1", "box", "12", "L1", "LD1", Today, "Complete" }, r.Take(9).ToArray());
        }

        [Fact]
        public void RecheckInboundConfirmsStoredRowAtScannedLocation()
        {
            List<string[]> rows; string status;
            ConfirmP1Row("btnRecheckInbound_Click", () => Form_InboundRecheck._Form_Instance, () => new HT_IB_RC(),
                "INSERT INTO HT_IB_RC (item_id, pkg_qty_act, pc_qty_act, product_date, create_date) VALUES ('P1','2','24','" + Today + "','" + Today + "');",
                false, out rows, out status);
            // The seeded row keeps 2 boxes and 24 pieces and its empty columns, gaining L1, LD1
            // and "Complete".
            Assert.Equal("Complete", status);
            Assert.Equal(new[] { "P1", "", "2", "", "24", "L1", "LD1", Today, "Complete" }, rows.Single().Take(9).ToArray());
        }

        [Fact]
        public void InboundConfirmsStoredRowKeepingItsCustomer()
        {
            List<string[]> rows; string status;
            ConfirmP1Row("btnInbound_Click", () => Form_Inbound._Form_Instance, () => new HT_IB(),
                "INSERT INTO HT_IB (item_id, customer_id, pkg_qty_act, pc_qty_act, product_date, create_date) VALUES ('P1','C1','1','12','" + Today + "','" + Today + "');",
                false, out rows, out status);
            // The plain inbound screen sets "Confirm" where the other two set "Complete".
            Assert.Equal("Confirm", status);
            // The seeded customer C1 stays in the stored row.
            Assert.Equal(new[] { "P1", "", "C1", "", "1", "", "12", "L1", "LD1", Today, "Confirm" }, rows.Single().Take(11).ToArray());
        }

        [Fact]
        public void NgScanClosesOnlyOnceTheOverrideIsStored()
        {
            Device.Run(() =>
            {
                Form_Login login = Device.Start();
                login.mngList = new List<List<string>> { new List<string> { "Boss", "9999" } };
                NGSCAN screen = new NGSCAN(false, true, "PDS1", "K1", "5", "K2", "6");
                screen.dbFilePath = login.DB_FILE;
                screen.Show();
                // Selects the one manager and types his password.
                Device.Get<ComboBox>(screen, "comboBox1").SelectedIndex = 0;
                Device.Get<TextBox>(screen, "textBox1").Text = "9999";
                // No Record_KB table yet: the insert fails and the screen stays.
                Assert.Contains("Input error", Device.Answer(() => Device.Call(screen, "OKbtn_Click", null, EventArgs.Empty)).Single());
                Assert.True(screen.Visible);
                SqliteDb.execute("CREATE TABLE Record_KB (d, t, user, dev, pds, skan, sqty, ckan, cqty, rkan, rqty, ok);");
                Device.Call(screen, "OKbtn_Click", null, EventArgs.Empty);
                // Closed only now that the insert succeeded.
                Assert.True(screen.IsDisposed);
                // The chosen manager's name is stored in the ok column.
                Assert.Single(new DbTable().executeQuery("SELECT ok FROM Record_KB WHERE ok='Boss'"));
            });
        }
    }
}
