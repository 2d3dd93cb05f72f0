/*
 * Drives the simple inbound and outbound screens by scans, taps and F4. A 50 ms WinForms timer
 * answers their modal dialogs while each action runs. The message texts it collects, and the
 * tables and in-memory line lists, are checked after each step. Seed fills the customer, item and
 * box-size masters and clears the cached lists so they reload. Drive must wrap any action that may
 * open a dialog, or the action blocks in the dialog's modal loop. Pending lines have an empty
 * status; confirming writes a Confirm row to HT_IB or HT_OB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SCAN;
using SCAN.lib;
using SCAN.lib.db;
using Xunit;

namespace SCAN.Tests
{
    public class SimpleInOutboundTests
    {
        /// <summary>Two customers with one item each: P-100 of C1 (box of 10), P-200 of C2 (box of 5).</summary>
        static Form_Menu Seed()
        {
            Form_Menu menu = Device.LogIn();
            SqliteDb.execute("INSERT INTO MTR_Customer (id, division, name) VALUES ('C1','1','One'), ('C2','1','Two');"
                + "INSERT INTO MTR_Item (id, division, name, customer_id, customer_dvsn_id) VALUES ('P-100','1','A','C1','1'), ('P-200','1','B','C2','1');"
                + "INSERT INTO MTR_Package (item_id, package_id, qty) VALUES ('P-100','box','10'), ('P-200','box','5');");
            // The item, box-size and customer lists are cached statically; nulling them makes the
            // screens read the rows just inserted.
            Item.ItemList = null;
            PackageType.BoxSizeList = null;
            Customer.CustomerList = null;
            return menu;
        }

        static string Rows(string table)
        {
            // Rows are ordered by item_id, so the expected strings below are alphabetical, not in
            // insert order.
            return string.Join(";", new DbTable().executeQuery("SELECT item_id, pkg_qty_act, pc_qty_act, status, location_id FROM " + table + " ORDER BY item_id").Select(r => string.Join(",", r)));
        }

        /// <summary>
        /// Runs the body; each message (Form_Msg) it opens is answered OK and its text
        /// returned, and each other dialog gets the next step named for its type, in order (any other
        /// dialog is cancelled, a failing step closes its dialog; both fail the test). The screen
        /// gets no Activated event when a dialog closes, as under Mono.
        /// </summary>
        static List<string> Drive(Action body, params (string form, Action<Form> act)[] steps)
        {
            List<string> seen = new List<string>();
            Queue<(string form, Action<Form> act)> queue = new Queue<(string, Action<Form>)>(steps);
            // Holds dialogs whose step is still queued on the UI thread, so later ticks neither
            // cancel them nor start another step.
            HashSet<Form> busy = new HashSet<Form>();
            // Only the first failing step is kept and rethrown once the body returns.
            Exception failure = null;
            // A WinForms timer ticks on the UI thread, and the modal loop of an open dialog keeps
            // pumping it, so the timer can reach dialogs the body is blocked in.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips forms that are not shown modally, are hidden, are already being closed
                    // (DialogResult set) or are busy with a step.
                    if (!f.Modal || !f.Visible || f.DialogResult != DialogResult.None || busy.Contains(f)) continue;
                    if (f is Form_Msg)
                    {
                        seen.Add(Device.Get<Label>(f, "lblMessage").Text);
                        // Setting DialogResult on a modal form ends its ShowDialog, so the body
                        // continues.
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (queue.Count > 0 && queue.Peek().form == f.GetType().Name)
                    {
                        // Run outside the tick: a step may open a message that a later tick answers.
                        Action<Form> act = queue.Dequeue().act;
                        busy.Add(f);
                        f.BeginInvoke((MethodInvoker)(() =>
                        {
                            // Closing the dialog on failure releases the blocked body, so the test
                            // fails through the rethrow below instead of hanging.
                            try { act(f); } catch (Exception e2) { failure = failure ?? e2; f.Close(); }
                            busy.Remove(f);
                        }));
                    }
                    else f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            if (failure != null) throw failure;
            Assert.Empty(queue);
            return seen;
        }

        static void Ok(Form f) { Device.Call(f, "btnOk_Click", null, EventArgs.Empty); }

        static Action Scan(string code) { return () => Bt.ScanLib.Control.Trigger(code); }

        static Action Tap(Form screen, int row)
        {
            return () =>
            {
                Device.Get<DataGrid>(screen, "dataGrid").CurrentRowIndex = row;
                Device.Call(screen, "dataGrid_Click", null, EventArgs.Empty);
            };
        }

        /// <summary>
        /// F4 on the screen asks to confirm all pending lines.
        /// </summary>
        static Action F4(Form screen) { return () => Device.Call(screen, "OnKeyDown", new KeyEventArgs(Keys.F4)); }

        static string List<T>(List<T> items) where T : DbTable
        {
            // Builds item,boxes,pieces,status per line, with lines joined by ';'. The status is
            // empty while a line is pending.
            return string.Join(";", items.Select(i => string.Join(",", new[] { "item_id", "pkg_qty_act", "pc_qty_act", "status" }.Select(c => i.__COLUMNS[c]))));
        }

        [Fact]
        public void SimpleInboundScansConfirmsAndEdits()
        {
            Device.Run(() =>
            {
                Form_Menu menu = Seed();
                SqliteDb.execute("INSERT INTO MTR_Item (id, division, name, customer_id, customer_dvsn_id) VALUES ('P-300','1','C','C1','1');");
                Item.ItemList = null;
                Device.Call(menu, "btnInbound_Click", null, EventArgs.Empty);
                Form inMenu = Form_InboundMenu._Form_Instance;
                Device.Call(inMenu, "btnSimInbound_Click", null, EventArgs.Empty);
                Form_InboundSimple screen = Form_InboundSimple._Form_Instance;
                Device.Call(screen, "OnActivated", EventArgs.Empty);
                // Each scan of P-100 adds one box of 10, so two scans make one line with 2 boxes
                // and 20 pieces.
                Assert.Empty(Drive(Scan("P-100")));
                Assert.Empty(Drive(Scan("P-100")));
                Assert.Equal("P-100,2,20,", List(Form_InboundSimple.inboundItems));
                Assert.Equal(new[] { "barcode \"NOPE\" not Owner." }, Drive(Scan("NOPE")));
                // P-300 is in the item master but has no box size.
                Assert.Equal(new[] { "Item[P-300] not found" }, Drive(Scan("P-300")));

                // A failed insert leaves the row pending, so it can be confirmed again.
                Device.FailWrites("HT_IB", true);
                // With HT_IB refusing writes, the confirm dialog reports 0 rows and the line stays
                // pending.
                Assert.Equal(new[] { "Confirmed 0 row" }, Drive(Tap(screen, 0), ("Form_InboundSimpleConfirm", Ok)));
                Assert.Equal("P-100,2,20,", List(Form_InboundSimple.inboundItems));
                Device.FailWrites("HT_IB", false);
                Assert.Equal(new[] { "Confirmed 1 row" }, Drive(Tap(screen, 0), ("Form_InboundSimpleConfirm", Ok)));
                Assert.Equal("P-100,2,20,Confirm,A1", Rows("HT_IB"));
                // A confirmed line refuses further scans of its item.
                Assert.Equal(new[] { "Barcode is status \"Confirm\" at row No.1" }, Drive(Scan("P-100")));
                Assert.Equal(new[] { "No item, pending confirmation." }, Drive(F4(screen)));
                Assert.Empty(Drive(Scan("P-200")));
                Device.FailWrites("HT_IB", true);
                // F4 first answers with the message when nothing is pending; once P-200 is pending
                // it opens the all-confirm dialog.
                Assert.Equal(new[] { "Confrimed 0 row" }, Drive(F4(screen), ("Form_InboundSimpleAllConfirm", Ok)));
                Device.FailWrites("HT_IB", false);
                Assert.Equal(new[] { "Confrimed 1 row" }, Drive(F4(screen), ("Form_InboundSimpleAllConfirm", Ok)));
                Assert.Equal("P-100,2,20,Confirm,A1;P-200,1,5,Confirm,A1", Rows("HT_IB"));

                string asked = null;
                // Editing asks first. An empty and a fractional box count are each refused with
                // the same message, and 3 is accepted: 3 boxes × 10 = 30 pieces.
                Assert.Equal(new[] { "Please Input Qty", "Please Input Qty" }, Drive(Tap(screen, 0),
                    ("Form_InboundMsgOKCancel", f => { asked = Device.Get<Label>(f, "lblMessage").Text; Ok(f); }),
                    ("Form_EditQtyInboundSimple", f => { Device.Get<TextBox>(f, "new_box_qty_inbound").Text = ""; Device.Call(f, "btnOK_Click", null, EventArgs.Empty); }),
                    ("Form_EditQtyInboundSimple", f => { Device.Get<TextBox>(f, "new_box_qty_inbound").Text = "1.5"; Device.Call(f, "btnOK_Click", null, EventArgs.Empty); }),
                    ("Form_EditQtyInboundSimple", f => { Device.Get<TextBox>(f, "new_box_qty_inbound").Text = "3"; Device.Call(f, "btnOK_Click", null, EventArgs.Empty); })));
                Assert.Equal("Want to edit item No.1 ?", asked);
                // The edit puts P-100 back to pending, in memory and in the HT_IB row alike.
                Assert.Equal("P-100,3,30,;P-200,1,5,Confirm", List(Form_InboundSimple.inboundItems));
                // The grid shows the new box count in the first row's fourth cell.
                Assert.Equal("3", Device.Get<DataGrid>(screen, "dataGrid")[0, 3]);
                Assert.Equal("P-100,3,30,,A1;P-200,1,5,Confirm,A1", Rows("HT_IB"));

                Device.Get<ComboBox>(screen, "list_cust").Text = "C1";
                // Filtering by customer C1 leaves only its line, P-100.
                Assert.Equal("P-100,3,30,", List(Form_InboundSimple.inboundItems));
                Assert.Equal(new[] { "Barcode Customer Not Match \"C1\"" }, Drive(Scan("P-200")));

                // A scan adds its box to the pending line even when a confirmed line of the same
                // item follows it with other rows between.
                SqliteDb.execute("INSERT INTO HT_IB (item_id, customer_id, pkg_qty_act, pc_qty_act, product_date, status, create_date, act_type) VALUES ('P-100','C1','1','10','19000101','Confirm','" + DateTime.Now.ToString("yyyyMMdd") + "','IB');");
                Device.Get<ComboBox>(screen, "list_cust").Text = "ALL";
                Assert.Empty(Drive(Scan("P-100")));
                // The pending P-100 line goes from 3 to 4 boxes (40 pieces) and moves to the end
                // of the list. The inserted confirmed line stays at 1 box.
                Assert.Equal("P-200,1,5,Confirm;P-100,1,10,Confirm;P-100,4,40,", List(Form_InboundSimple.inboundItems));
                Device.Call(screen, "btnMenu_Click", null, EventArgs.Empty);
                Device.Call(inMenu, "btnBack_Click", null, EventArgs.Empty);
            });
        }

        [Fact]
        public void SimpleOutboundScansConfirmsAndReopens()
        {
            Device.Run(() =>
            {
                Form_Menu menu = Seed();
                SqliteDb.execute("INSERT INTO MTR_Item (id, division, name, customer_id, customer_dvsn_id) VALUES ('P-300','1','C','C1','1');");
                Item.ItemList = null;
                Device.Call(menu, "btnOutbound_Click", null, EventArgs.Empty);
                Form outMenu = Form_OutboundMenu._Form_Instance;
                Device.Call(outMenu, "btnSimOutbound_Click", null, EventArgs.Empty);
                Form_OutboundSimple screen = Form_OutboundSimple._Form_Instance;
                Device.Call(screen, "OnActivated", EventArgs.Empty);
                Assert.Empty(Drive(Scan("P-100")));
                Assert.Empty(Drive(Scan("P-100")));
                Assert.Equal("P-100,2,20,", List(Form_OutboundSimple.outboundItems));
                Assert.Equal(new[] { "barcode \"NOPE\" not found." }, Drive(Scan("NOPE")));
                // Outbound gives the same "not found" message for an unknown barcode and for an
                // item without a box size.
                Assert.Equal(new[] { "barcode \"P-300\" not found." }, Drive(Scan("P-300")));

                // A failed insert leaves the row pending, so it can be confirmed again.
                Device.FailWrites("HT_OB", true);
                Assert.Equal(new[] { "Confirmed 0 row" }, Drive(Tap(screen, 0), ("Form_OutboundSimpleConfirm", Ok)));
                // F4 also confirms 0 rows while writes fail, and the line stays pending.
                Assert.Equal(new[] { "Confirmed 0 row" }, Drive(F4(screen), ("Form_OutboundSimpleAllConfirm", Ok)));
                Assert.Equal("P-100,2,20,", List(Form_OutboundSimple.outboundItems));
                Device.FailWrites("HT_OB", false);
                Assert.Equal(new[] { "Confirmed 1 row" }, Drive(Tap(screen, 0), ("Form_OutboundSimpleConfirm", Ok)));
                Assert.Equal("P-100,2,20,Confirm,A1", Rows("HT_OB"));
                Assert.Equal(new[] { "Barcode is status \"Confirm\" at row No.1" }, Drive(Scan("P-100")));
                Assert.Equal(new[] { "No item, pending confirmation." }, Drive(F4(screen)));
                Assert.Empty(Drive(Scan("P-200")));
                Assert.Equal(new[] { "Confirmed 1 row" }, Drive(F4(screen), ("Form_OutboundSimpleAllConfirm", Ok)));
                Assert.Equal("P-100,2,20,Confirm,A1;P-200,1,5,Confirm,A1", Rows("HT_OB"));

                // Answering OK reopens the confirmed P-100 line; no message is shown and its HT_OB
                // row is deleted.
                Assert.Empty(Drive(Tap(screen, 0), ("Form_OutboundMsgOKCancel", Ok)));
                Assert.Empty(Drive(Scan("P-100")));
                // The reopened line takes the scan, 2 + 1 = 3 boxes (30 pieces), and moves behind
                // P-200.
                Assert.Equal("P-200,1,5,Confirm;P-100,3,30,", List(Form_OutboundSimple.outboundItems));
                Assert.Equal("P-200,1,5,Confirm,A1", Rows("HT_OB"));

                Device.Get<ComboBox>(screen, "list_cust").Text = "C1";
                Assert.Equal(new[] { "Barcode Customer Not Match \"C1\"" }, Drive(Scan("P-200")));
                Device.Call(screen, "btnBack_Click", null, EventArgs.Empty);
                Device.Call(outMenu, "btnBack_Click", null, EventArgs.Empty);
            });
        }

        [Fact]
        public void ImportedOutboundOrderIsScanned()
        {
            Device.Run(() =>
            {
                Form_Menu menu = Seed();
                string today = DateTime.Now.ToString("yyyyMMdd");
                string inbox = Path.Combine(Part001Tests.Pc(), "to_device", Device.Root.TrimStart('/'), "in");
                Directory.CreateDirectory(inbox);
                // Each order line plans boxes and pieces for one item and customer. On the screen
                // they appear with 0 actual boxes and 0 pieces.
                File.WriteAllText(Path.Combine(inbox, "HT_OB.csv"), "P-100,1,C1,1,19000101," + today + ",2,box,20,A1,1," + today + ",080000,U0001,OB\n"
                    + "P-200,1,C2,1,19000101," + today + ",1,box,5,A1,1," + today + ",080000,U0001,OB\n");
                Device.Call(menu, "btnDataSync_Click", null, EventArgs.Empty);
                Device.Answer(() => Device.Call(Form_DS._Form_Instance, "btnDs1_Click", null, EventArgs.Empty));

                Device.Call(menu, "btnOutbound_Click", null, EventArgs.Empty);
                Device.Call(Form_OutboundMenu._Form_Instance, "btnSimOutbound_Click", null, EventArgs.Empty);
                Form_OutboundSimple screen = Form_OutboundSimple._Form_Instance;
                Device.Call(screen, "OnActivated", EventArgs.Empty);
                Assert.Equal("P-100,0,0,;P-200,0,0,", List(Form_OutboundSimple.outboundItems));
                Assert.Empty(Drive(Scan("P-100")));
                Assert.Empty(Drive(Scan("P-100")));
                // Scanning fills the imported P-100 line, 2 boxes and 20 pieces, and moves it to
                // the end.
                Assert.Equal("P-200,0,0,;P-100,2,20,", List(Form_OutboundSimple.outboundItems));
                // All-confirm counts both pending lines, including P-200 with 0 actuals.
                Assert.Equal(new[] { "Confirmed 2 row" }, Drive(F4(screen), ("Form_OutboundSimpleAllConfirm", Ok)));
                Assert.Contains("P-100,2,20,Confirm,A1", Rows("HT_OB").Split(';'));

                // Reloaded, the imported P-100 line comes before the confirmed one, with P-200 rows
                // between: a scan takes the imported line.
                Device.Get<ComboBox>(screen, "list_cust").Text = "C1";
                Device.Get<ComboBox>(screen, "list_cust").Text = "ALL";
                Assert.Equal("P-100,0,0,;P-200,0,0,;P-200,0,0,Confirm;P-100,2,20,Confirm", List(Form_OutboundSimple.outboundItems));
                Assert.Empty(Drive(Scan("P-100")));
                // The imported P-100 line goes from 0 to 1 box (10 pieces) and moves to the end;
                // the confirmed P-100 line is untouched.
                Assert.Equal("P-200,0,0,;P-200,0,0,Confirm;P-100,2,20,Confirm;P-100,1,10,", List(Form_OutboundSimple.outboundItems));
            });
        }
    }
}
