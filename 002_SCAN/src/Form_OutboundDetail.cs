/*
 * Shows one outbound line at a time from a list passed in by the caller, lets the operator scan a
 * location and enter a box count, and writes a confirmed line back to its HT_OB row and the item
 * master. The constructor stores the list and a starting index. Form_Load hooks the barcode
 * scanner and calls form_Reset, which fills the fields from the current line and sets which
 * buttons are enabled. Scans fill the location and box-count edits compute the piece count;
 * isModified records either, so Back, Prev and Next can ask before discarding. Confirm checks the
 * inputs against the plan, updates the row, then records the scanned location as the item's last
 * location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SCAN.lib;
using Microsoft.WindowsCE.Forms;
using System.Linq;
using SCAN.lib.db;

namespace SCAN
{
    public partial class Form_OutboundDetail : Form
    {
        static LogWriter logger = LogWriter.getInstance();

        // IR スキャン処理クラス宣言
        private BtScanLib btScanLib;

        // 外部データ
        List<HT_OB> outboundItems;
        /// <summary>
        /// Zero-based index into outboundItems. Prev and Next are enabled only when a neighbour
        /// exists, so it stays between 0 and Count-1.
        /// </summary>
        int currentItem;

        /// <summary>
        /// Set by a valid scan and by any box-count edit; cleared at the end of form_Reset and
        /// after a successful confirm.
        /// </summary>
        bool isModified = false;

        /// <summary>
        /// Box size per product code, read by txtBoxQty_TextChanged with the shown product code as
        /// the key.
        /// </summary>
        Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();

        /// <summary>
        /// Both lookup tables are loaded once, when the form is created. Items are keyed by item_id
        /// and locations by the exact scanned string.
        /// </summary>
        Dictionary<string, Item> __ItemList = Item.getItemList();
        Dictionary<string, Location> __LocationList = SCAN.lib.db.Location.getLocationList();

        /// <summary>
        /// selectedIndex must be a valid index into outboundItems, because form_Reset reads it with
        /// ElementAt.
        /// </summary>
        public Form_OutboundDetail(List<HT_OB> outboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.outboundItems = outboundItems;
            this.currentItem = selectedIndex;
        }

        #region イベントハンドラ
        /// <summary>
        /// 画面読込時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Load(object sender, EventArgs e)
        {
            // On a primary screen 240 pixels wide, the layout is rescaled by
            // resolution.ScreenSize.VGAtoQVGA before anything is shown.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;


            btScanLib = BtScanLib.getInstance();
            btScanLib.OnScan += btScanLib_OnScan;
            btScanLib.Debug = true;
            btScanLib.Enable();

            form_Reset();
            
            lbUser.Text = Form_Login._Form_LoginInstance.userName;

            // The page label is one-based, so index 2 of a 5-line list reads "3/5".
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
        }

        private void btScanLib_OnScan(String result)
        {
            string scanString = result;

            // 棚番コード存在チェック
            Location lct;
            // Only a scanned string that exactly matches a key of the location table is accepted;
            // any other string leaves the location field unchanged.
            if (!__LocationList.TryGetValue(scanString, out lct))
            {
                Form msgForm = new Form_Msg("Input error", Color.Red);
                msgForm.ShowDialog();
            }
            else
            { 
                isModified = true;
                this.txtLocation.Text = scanString;
                // The hidden division label takes the scanned location's division instead of the
                // planned one.
                this.lblLocationDiv.Text = lct.__COLUMNS["division"];
            }
        }

        private void btnBack_Click(object sender, EventArgs e){
            // The operator is asked only when something changed; with no changes Back leaves at
            // once.
            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to exit? The unsave data will be lost.", "Confirmation",
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                                       MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }

            // IR スキャン処理停止
            btScanLib.OnScan -= btScanLib_OnScan;
            btScanLib.Disable();

            // The list screen is shown again through its static instance before this form closes.
            Form_Outbound._Form_Instance.Show();
            Close();
        }

        private void form_Reset()
        {
            HT_OB outboundItem = outboundItems.ElementAt(currentItem);

            Item item;
            // A line whose item is missing from the item master shows no last location.
            __ItemList.TryGetValue(outboundItem.__COLUMNS["item_id"], out item);

            this.txtProductDate.Text = outboundItem.__COLUMNS["product_date"];
            this.txtProductCode.Text = outboundItem.__COLUMNS["item_id"];
            this.txtLocationLast.Text = item == null ? "" : item.__COLUMNS["location_last"];
            this.txtLocationPlan.Text = outboundItem.__COLUMNS["location_id"];
            this.lblLocationDiv.Text = outboundItem.__COLUMNS["location_dvsn_id"];
            this.txtBoxQtyPlan.Text = outboundItem.__COLUMNS["pkg_qty_plan"];
            this.txtPsQtyPlan.Text = outboundItem.__COLUMNS["pc_qty_plan"];
            // Assigning txtBoxQty.Text can raise TextChanged, which recomputes txtPsQty. The next
            // line then replaces that value with the stored actual piece count. A stored "0" shows
            // as blank, so an untouched line opens with empty quantity fields.
            this.txtBoxQty.Text = outboundItem.__COLUMNS["pkg_qty_act"].Equals("0") ? "" : outboundItem.__COLUMNS["pkg_qty_act"]; 
            this.txtPsQty.Text = outboundItem.__COLUMNS["pc_qty_act"].Equals("0") ? "" : outboundItem.__COLUMNS["pc_qty_act"];

            btnConfirm.Enabled = false;
            // Finished lines can't be confirmed again; their scanned location is filled from the
            // plan so the screen shows where they were picked. An open line starts with no scanned
            // location, so its own location must be scanned.
            if (!outboundItem.__COLUMNS["status"].Equals("Complete"))
            {
                btnConfirm.Enabled = true;
                this.txtLocation.Text = "";
            }
            else
            {
                this.txtLocation.Text = outboundItem.__COLUMNS["location_id"];
            }

            // With 3 lines and index 0, Prev stays disabled and Next is enabled; at index 2 only
            // Prev is enabled.
            btnPrev.Enabled = false;
            btnNext.Enabled = false;
            if (currentItem < outboundItems.Count - 1)
            {
                btnNext.Enabled = true;
            }
            if (currentItem > 0)
            {
                btnPrev.Enabled = true;
            }

            // This clears the flag that the box-count assignment above may have set, so just
            // opening a line does not trigger the discard prompts.
            isModified = false;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            Form msgForm;

            // The scanned location must be present and equal the planned location after trimming,
            // and a box count must be entered.
            if (this.txtLocation.Text.Trim().Equals(string.Empty)
                || !this.txtLocationPlan.Text.Trim().Equals(this.txtLocation.Text.Trim())
                || this.txtBoxQty.Text.Trim().Equals(string.Empty))
            {
                msgForm = new Form_Msg("Input error", Color.Red);
                msgForm.ShowDialog();
            }
            else
            {
                bool isError = false;

                string pattern = @"^[\d]+$";
                Match m = Regex.Match(this.txtBoxQty.Text, pattern);
                //入力値が数値以外だったら、エラーとする
                if (!m.Success || !txtBoxQty.Text.Equals(txtBoxQtyPlan.Text))   // 入力した受注箱数が不正か、受注箱数と受注箱数（指示）が異なっていたらエラー
                {
                    isError = true;
                }
                if (isError == true)
                {
                    msgForm = new Form_Msg("Input error", Color.Red);
                    msgForm.ShowDialog();
                    return;
                }

                HT_OB item = outboundItems.ElementAt(currentItem);
                // This copy keeps the row id, because "id" is removed from the live column set
                // before the update so that it is not written as a SET column. A failed update
                // puts it back, so the line stays as it was and can be confirmed again.
                var originalItem = new Dictionary<string, string>(item.__COLUMNS);

                item.__COLUMNS["pkg_qty_act"] = this.txtBoxQty.Text;
                item.__COLUMNS["pc_qty_act"] = this.txtPsQty.Text;
                item.__COLUMNS["update_date"] = DateTime.Now.ToString("yyyyMMdd");
                item.__COLUMNS["update_time"] = DateTime.Now.ToString("HHmmss");
                item.__COLUMNS["update_by"] = Form_Login._Form_LoginInstance.userName;
                // Both strings are digits only here, because the plan text has just been required
                // to equal the digit-only entry.
                long actQty = long.Parse(this.txtBoxQty.Text);
                long planQty = long.Parse(this.txtBoxQtyPlan.Text);
                item.__COLUMNS["status"] = (planQty == actQty) ? "Complete" : "Working";
                
                item.__COLUMNS.Remove("id");
                // Quotes in the id are doubled so that the value stays inside the SQL string
                // literal of the WHERE clause.
                string outboundId = (originalItem["id"] ?? string.Empty).Replace("'", "''");
                int resultUpdateHTOB = item.set(item.__COLUMNS, "id='" + outboundId + "'");
                logger.Log("ret=" + resultUpdateHTOB);
                // A result of 0 is treated as success. Any other value restores the line and
                // reports an error.
                if (resultUpdateHTOB == 0)
                {
                    // update location_last to Item Master
                    string itemId = (item.__COLUMNS["item_id"] ?? string.Empty).Replace("'", "''");

                    Item itemM = new Item();
                    itemM.set(new Dictionary<string, string>()
                              {
                                  {"location_last", this.txtLocation.Text},
                              },
                              "id='" + itemId + "'"
                              );
                    var itemColumns = new Dictionary<string, string>()
                    {
                        {"location_last", this.txtLocation.Text},
                    };
                    string itemDivision = (item.__COLUMNS["item_dvsn_id"] ?? string.Empty).Replace("'", "''");
                    // This update matches the item master row by id and by the line's item_dvsn_id
                    // against the division column.
                    var itemMWhere = string.Format("id='{0}' AND division='{1}'", itemId, itemDivision);
                    Item itemM2 = new Item();
                    itemM2.set(itemColumns, itemMWhere);

                    // 受信データリスト上の当該アイテムを更新
                    outboundItems[currentItem] = item;
                    Form_Outbound.outboundItems = outboundItems;

                    msgForm = new Form_Msg("Confirmed", Color.Black);
                    msgForm.ShowDialog();
                    // Confirm stays disabled until form_Reset runs again. form_Reset enables it
                    // only for lines whose status is not Complete.
                    btnConfirm.Enabled = false;
                    isModified = false;
                }
                else
                {
                    // The saved copy still holds "id", so restoring it lets the same line be
                    // confirmed again.
                    item.__COLUMNS = originalItem;
                    msgForm = new Form_Msg("Result error", Color.Red);
                    msgForm.ShowDialog();
                    return;
                }
            
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go previous page? The unsave data will be lost.", "Confirmation",
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                                       MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }

            // Prev is enabled only when currentItem is above 0, so the decrement cannot go below
            // zero.
            currentItem--;

            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
            form_Reset();
        }

        private void btnNext_Click(object sender, EventArgs e){

            if (isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go next page? The unsave data will be lost.", "Confirmation",
                                                       MessageBoxButtons.YesNo, MessageBoxIcon.Information,
                                                       MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No) return;
            }

            // Next is enabled only below the last index, so the increment stays inside the list.
            currentItem++;

            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, outboundItems.Count);
            form_Reset();
        }

        private void txtBoxQty_TextChanged(object sender, EventArgs e)
        {
            // Any change marks the line modified, including the assignment made by form_Reset,
            // which it then clears.
            isModified = true;
            string pattern = @"^[\d]+$";
            Match m = Regex.Match(this.txtBoxQty.Text, pattern, RegexOptions.IgnoreCase);
            int boxQty, boxSize;
            if (m.Success && int.TryParse(txtBoxQty.Text, out boxQty) && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {
                // Pieces = boxes × the box size for this product code, e.g. 3 boxes × 24 per box
                // gives "72". Non-digit, empty or too long input, or a product code without a box
                // size, leaves the piece count at its last value.
                txtPsQty.Text = ((long)boxQty * boxSize).ToString();
            }
        }

        #endregion

    }
}
