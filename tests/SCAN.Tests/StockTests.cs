/*
 * Drives the stock screens end to end from the main menu. Open seeds one part with stock in two
 * locations, resets the cached lookup lists and scans the part so the list screen fills. Row opens
 * the detail form for a grid row, and Confirm presses confirm and joins what Device.Answer
 * returns. Each test works a detail form, reads back the HT_CL or HT_ST row with Rows and walks
 * out with Leave, which checks that each screen is visible again on the way back.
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
    public class StockTests
    {
        /// <summary>Seeds part P1 (box of 12) in L1 and L2 and opens a screen from the Stock Management menu.</summary>
        static T Open<T>(string button) where T : Form
        {
            Form_Menu menu = Device.LogIn();
            SqliteDb.execute("INSERT INTO MTR_Item (id, division, name) VALUES ('P1','D1','Part One');"
                + "INSERT INTO MTR_Location (id, division) VALUES ('L1','A'),('L2','B');"
                + "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P1','box','12');"
                + "INSERT INTO MTR_Stock (item_id, item_dvsn_id, customer_id, customer_dvsn_id, location_id, location_dvsn_id, product_date, qty)"
                + " VALUES ('P1','D1','C1','CD','L1','A','20240101','30'),('P1','D1','C1','CD','L2','B','20240202','6');");
            // The cached lists are cleared so they load again from the rows just inserted rather
            // than from an earlier test's data.
            Item.ItemList = null; Location.LocationList = null; PackageType.BoxSizeList = null;
            Device.Call(menu, "btnStockManagement_Click", null, EventArgs.Empty);
            Device.Call(Form_StockManagementMenu._Form_Instance, button, null, EventArgs.Empty);
            // Single fails if the submenu click opened no screen of type T or left more than one
            // open.
            T list = Application.OpenForms.OfType<T>().Single();
            Device.Call(list, "OnActivated", EventArgs.Empty); // no window manager under Xvfb activates it
            Bt.ScanLib.Control.Trigger("P1");
            return list;
        }

        static T Row<T>(Form list, int row) where T : Form
        {
            // Setting the current cell before the click is what picks the row; rows follow the
            // seeded order, so row 0 is L1 and row 1 is L2.
            Device.Get<DataGrid>(list, "dataGrid").CurrentCell = new DataGridCell(row, 0);
            Device.Call(list, "dataGrid_Click", null, EventArgs.Empty);
            return Application.OpenForms.OfType<T>().Single();
        }

        static string Confirm(Form detail)
        {
            return string.Join(" ", Device.Answer(() => Device.Call(detail, "btnConfirm_Click", null, EventArgs.Empty)));
        }

        /// <summary>Back to the list, Menu to the Stock Management menu, F1 to the main menu.</summary>
        static void Leave(Form detail, Form list)
        {
            Device.Call(detail, "btnBack_Click", null, EventArgs.Empty);
            Assert.True(list.Visible);
            Device.Call(list, "btnMenu_Click", null, EventArgs.Empty);
            Assert.True(Form_StockManagementMenu._Form_Instance.Visible);
            // F1 on the stock menu is the way back to the main menu.
            Device.Call(Form_StockManagementMenu._Form_Instance, "Form_StockManagementMenu_KeyDown", null, new KeyEventArgs(Keys.F1));
            Assert.True(Form_Menu._Form_MenuInstance.Visible);
        }

        static string[] Rows(string sql)
        {
            // Each row's values are joined with commas, so expected strings list values in the
            // SELECT's column order.
            return new DbTable().executeQuery(sql).Select(r => string.Join(",", r)).ToArray();
        }

        [Fact]
        public void StockCheckListsScannedPartWithTotals()
        {
            Device.Run(() =>
            {
                Form list = Open<Form_StockCheck>("btnStockCheck_Click");
                var items = Device.Get<List<StockManagementItemDisplay>>(list, "items");
                // With 12 pieces a box, L1's 30 pieces give 2.5 boxes and L2's 6 give 0.5, so the
                // total row shows 3 boxes and 36 pieces. Each blank entry joins five empty values
                // into four spaces.
                Assert.Equal(new[] { "1 L1 20240101 2.5 30", "2 L2 20240202 0.5 6", "    ", "    ", " Total  3 36" },
                    items.Select(i => string.Join(" ", i.No, i.Location_id, i.Product_date, i.Pkg_qty, i.Qty)));
                Form detail = Row<Form_StockCheckDetail>(list, 1);
                Assert.Equal("L2", Device.Get<TextBox>(detail, "txtLocation").Text);
                Leave(detail, list);
            });
        }

        [Fact]
        public void ChangeLocationRecordsMoveToScannedLocation()
        {
            Device.Run(() =>
            {
                Form list = Open<Form_ChangeLocation>("btnChangeLocation_Click");
                Device.Call(list, "OnActivated", EventArgs.Empty); // the screen gets the focus back
                // The unknown part P9 must produce exactly one answer.
                Assert.Single(Device.Answer(() => Bt.ScanLib.Control.Trigger("P9")));
                Form detail = Row<Form_ChangeLocationDetail>(list, 0);
                Assert.Contains("Input error", string.Join(" ", Device.Answer(() => Bt.ScanLib.Control.Trigger("L9"))));
                // Confirming when only the rejected L9 was scanned must fail and leave HT_CL
                // empty.
                Assert.Contains("Input error", Confirm(detail));
                Assert.Empty(Rows("SELECT * FROM HT_CL"));

                Bt.ScanLib.Control.Trigger("L2");
                // 18 pieces of a 12-piece box are saved as 1.50 boxes. L1/A from row 0 is kept as
                // the original location beside the scanned L2/B.
                Device.Get<TextBox>(detail, "txtPsQty").Text = "18";
                // Setting Text raises no key event, so the KeyUp handler is called directly.
                Device.Call(detail, "txtPsQty_KeyUp", null, null);
                Assert.Contains("Confirmed", Confirm(detail));
                Assert.Equal("P1,D1,L2,B,L1,A,1.50,box,18,20240101,Complete," + Form_Login._Form_LoginInstance.userName + "," + DateTime.Now.ToString("yyyyMMdd"),
                    Rows("SELECT item_id, item_dvsn_id, location_id, location_dvsn_id, olocation_id, olocation_dvsn_id, pkg_qty_act, pkg_type_act, pc_qty_act, product_date, status, create_by, create_date FROM HT_CL").Single());
                Leave(detail, list);
            });
        }

        [Fact]
        public void StocktakingRecordsCountedQuantity()
        {
            Device.Run(() =>
            {
                Form list = Open<Form_StockTaking>("btnStockTaking_Click");
                Form detail = Row<Form_StockTakingDetail>(list, 1);
                // One box at 12 pieces a box gives the 12 pieces expected in HT_ST for the L2 line
                // dated 20240202.
                Device.Get<TextBox>(detail, "txtBoxQty").Text = "1";
                Device.Call(detail, "txtBoxQty_KeyUp", null, null);
                Assert.Contains("Confirmed", Confirm(detail));
                Assert.Equal("P1,D1,L2,B,1,box,12,20240202,Complete," + Form_Login._Form_LoginInstance.userName + "," + DateTime.Now.ToString("yyyyMMdd"),
                    Rows("SELECT item_id, item_dvsn_id, location_id, location_dvsn_id, pkg_qty_act, pkg_type_act, pc_qty_act, product_date, status, create_by, create_date FROM HT_ST").Single());
                Leave(detail, list);
            });
        }
    }
}
