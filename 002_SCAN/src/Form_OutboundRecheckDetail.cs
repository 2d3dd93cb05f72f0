/*
 * Shows one outbound recheck row at a time from a list handed in by the caller, lets the operator
 * change its location by barcode scan and its box count by typing, and saves it as complete.
 * Form_Load hooks the scanner and calls form_Reset, which fills the fields from
 * outboundItems[currentItem]. Prev and Next move currentItem and call form_Reset again. isModified
 * is set by scans and box edits and cleared by form_Reset and by a successful confirm. Back, Prev
 * and Next ask before discarding changes while it is set.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using SCAN.lib.db;
using SCAN.lib;
using System.Drawing;

namespace SCAN
{
    public partial class Form_OutboundRecheckDetail : Form
    {
        private static LogWriter logger = LogWriter.getInstance();
        private bool isModified = false;
        /// <summary>
        /// These lookups are fetched once, when the form is constructed, and this form never
        /// fetches them again.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        private Dictionary<string, Item> __ItemList = Item.getItemList();
        private Dictionary<string, Location> __LocationList = SCAN.lib.db.Location.getLocationList();

        /// <summary>
        /// The caller's list itself, not a copy, so in-place changes to its rows are seen by
        /// whoever holds it; currentItem must be a valid index because Load calls form_Reset, which
        /// reads ElementAt(currentItem).
        /// </summary>
        private List<HT_OB_RC> outboundItems;
        private int currentItem;

        public Form_OutboundRecheckDetail(List<HT_OB_RC> outboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.outboundItems = outboundItems;
            currentItem = selectedIndex;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // On a primary screen 240 pixels wide, the form is passed to VGAtoQVGA before any
            // field is filled.
            if(Screen.PrimaryScreen.Bounds.Width == 240)
            {
                SCAN.resolution.ScreenSize.VGAtoQVGA(this);
            }
            //隱藏 minimize 及 maximize
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            // The scanner object is shared; the handler attached here is detached again in
            // btnBack_Click.
            btScanLib = lib.BtScanLib.getInstance();
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = true;
            btScanLib.Enable();

            form_Reset();

            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            // Shown 1-based, so index 0 of 5 reads "1/5".
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
        }

        private lib.BtScanLib btScanLib;

        /// <summary>
        /// A scan is accepted only if it is a key in the location list; otherwise the field, the
        /// division and isModified stay as they were.
        /// </summary>
        private void btScanLib_OnScan(string result)
        {
            Location location;
            if(!__LocationList.TryGetValue(result, out location))
            {
                Form form = new Form_Msg("Input error", Color.Red);
                form.ShowDialog();
                return;
            }
            isModified = true;
            txtLocation.Text = result;
            // The division is kept in a hidden label and saved as location_dvsn_id on confirm.
            lblLocationDiv.Text = location.__COLUMNS["division"];
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to exit? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }
            // A new delegate for the same target and method compares equal, so this removes the
            // earlier subscription and later scans no longer reach this closed form.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Disable();
            Form_OutboundRecheck._Form_Instance.Show();
            this.Close();
        }

        /// <summary>
        /// Reloads every field from the current row, discarding unsaved edits.
        /// </summary>
        private void form_Reset()
        {
            var item = outboundItems.ElementAt(currentItem);
            Item item2;
            __ItemList.TryGetValue(item.__COLUMNS["item_id"], out item2);

            txtProductDate.Text = item.__COLUMNS["product_date"];
            txtProductCode.Text = item.__COLUMNS["item_id"];
            // An item missing from the item master shows no last location.
            txtLocationLast.Text = item2 == null ? "" : item2.__COLUMNS["location_last"];
            txtLocation.Text = item.__COLUMNS["location_id"];
            lblLocationDiv.Text = item.__COLUMNS["location_dvsn_id"];
            // Setting this raises txtBoxQty_TextChanged, which uses the product code set above and
            // may recompute the piece count. The piece count is set on the next line, so the
            // stored value replaces the computed one.
            txtBoxQty.Text = item.__COLUMNS["pkg_qty_act"];
            txtPsQty.Text = item.__COLUMNS["pc_qty_act"];

            btnConfirm.Enabled = false;
            // Only a row whose status is the empty string can be confirmed; a saved row carries
            // "Complete", so coming back to it leaves Confirm disabled.
            if(item.__COLUMNS["status"].Equals(string.Empty))
            {
                btnConfirm.Enabled = true;
            }

            btnPrev.Enabled = false;
            btnNext.Enabled = false;

            // Next and Prev are enabled only when a neighbour exists, which keeps currentItem
            // within 0..Count-1.
            if(currentItem < outboundItems.Count - 1)
            {
                btnNext.Enabled = true;
            }
            if (currentItem > 0)
            {
                btnPrev.Enabled = true;
            }
            // This must stay last, because the text changes above raise TextChanged, which sets
            // the flag.
            isModified = false;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null is
        /// returned unchanged.
        /// </summary>
        private static string sqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if(txtLocation.Text.Trim().Equals(string.Empty))
            {
                Form form = new Form_Msg("Input error", Color.Red);
                form.ShowDialog();
                return;
            }

            var outboundItem = outboundItems.ElementAt(currentItem);
            // Snapshot of the row, put back if the insert fails so the item can be confirmed again.
            Dictionary<string, string> columnsOld = new Dictionary<string, string>(outboundItem.__COLUMNS);

            outboundItem.__COLUMNS["pkg_qty_act"] = txtBoxQty.Text;
            outboundItem.__COLUMNS["pc_qty_act"] = txtPsQty.Text;
            outboundItem.__COLUMNS["location_id"] = txtLocation.Text;
            outboundItem.__COLUMNS["location_dvsn_id"] = lblLocationDiv.Text;

            outboundItem.__COLUMNS["status"] = "Complete";
            // Eight digits: year, month, day.
            outboundItem.__COLUMNS["outbound_date"] = DateTime.Now.ToString("yyyyMMdd");

            // These keys are dropped before add() so the insert carries only the recheck values,
            // not the row's own identity and audit fields. They stay removed from the shared item
            // once it is saved.
            outboundItem.__COLUMNS.Remove("id");
            outboundItem.__COLUMNS.Remove("update_date");
            outboundItem.__COLUMNS.Remove("update_time");
            outboundItem.__COLUMNS.Remove("update_by");

            // Any return other than 1 is treated as a failed save, and the item's dictionary gets
            // its old values back.
            int ret = outboundItem.add(outboundItem.__COLUMNS);
            logger.Log("ret=" + ret);
            Form msg;
            if (ret == 1)
            {
                // The first update matches item rows by id alone; the second matches only the row
                // with that id in the outbound row's item division.
                Item item = new Item();
                Dictionary<string, string> upd_detail = new Dictionary<string, string>();
                upd_detail.Add("location_last", txtLocation.Text);
                item.set(upd_detail, "id='" + sqlEscape(outboundItem.__COLUMNS["item_id"]) + "'");
                Dictionary<string, string> updCols = new Dictionary<string, string>() {
                    { "location_last",txtLocation.Text}
                };
                Item itemTmp = new Item();
                itemTmp.set(updCols, string.Format("id='{0}' AND division='{1}'", sqlEscape(outboundItem.__COLUMNS["item_id"]), sqlEscape(outboundItem.__COLUMNS["item_dvsn_id"])));

                outboundItems[currentItem] = outboundItem;
                // Hands the list to Form_OutboundRecheck through its static field.
                Form_OutboundRecheck.outboundItems = outboundItems;

                msg = new Form_Msg("Confirmed", Color.Black);
                msg.ShowDialog();
                // Disabled so the same row cannot be inserted twice from this view.
                btnConfirm.Enabled = false;
                isModified = false;
            }
            else
            {
                outboundItem.__COLUMNS = columnsOld;
                msg = new Form_Msg("Input error", Color.Red);
                msg.ShowDialog();
                return;
            }
        }
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go previous page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }
            // Prev is enabled only when currentItem > 0, so this never goes below zero.
            currentItem--;
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
            form_Reset();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go next page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }
            // Next is enabled only below the last index, so this stays in range.
            currentItem++;
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
            form_Reset();
        }
        /// <summary>
        /// Any text change counts as a modification, including the one form_Reset causes, which
        /// form_Reset clears afterwards.
        /// </summary>
        private void txtBoxQty_TextChanged(object sender, EventArgs e)
        {
            isModified = true;
            string matchPattern = @"^[\d]+$";
            var match = Regex.Match(txtBoxQty.Text, matchPattern, RegexOptions.IgnoreCase);
            int boxQty, boxSize;
            if (match.Success && int.TryParse(txtBoxQty.Text, out boxQty) && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {

                // Piece count = boxes × box size keyed by product code, e.g. 3 boxes of size 20
                // gives 60. Only whole digit strings are used, so clearing the box field, typing
                // a sign or too many digits, or a product code with no entry in the box size list
                // leaves the piece count at its last value.
                txtPsQty.Text = ((long)boxQty * boxSize).ToString();
            }
        }
    }
}
