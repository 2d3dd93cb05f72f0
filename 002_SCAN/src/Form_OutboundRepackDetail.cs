/*
 * Shows one repack outbound row at a time from a list handed in by the caller, lets the operator
 * scan a location and edit the box and piece quantities, and writes a confirmed row through the
 * row's add method. The constructor stores the list and starting index. Form_Load hooks the
 * scanner and calls form_Reset, which fills every field from the row at currentItem. Prev and Next
 * move that index and reload, with isModified guarding unsaved edits. Confirm stamps the row, adds
 * it, updates the item's last location and hands the list back to
 * Form_OutboundRepack.outboundItems.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SCAN.resolution;
using SCAN.lib;
using db = SCAN.lib.db;

namespace SCAN
{
    public class Form_OutboundRepackDetail : Form
    {
        /// <summary>
        /// Shared log writer; Confirm logs the result of each add through it.
        /// </summary>
        private static LogWriter logger = LogWriter.getInstance();
        private BtScanLib btScanLib;
        /// <summary>
        /// Rows shown by this form, in the caller's order; Confirm changes the row objects in place
        /// and publishes this list back to the parent screen.
        /// </summary>
        private List<db.HT_OB_RP> outboundItems;
        /// <summary>
        /// Index of the row on screen. Prev and Next are enabled only when a neighbour exists,
        /// which keeps it between 0 and Count-1.
        /// </summary>
        private int currentItem;
        /// <summary>
        /// Set by a valid scan or any key press in the quantity boxes. Cleared by form_Reset and by
        /// a successful confirm. When set, Back, Prev and Next ask before discarding.
        /// </summary>
        private bool isModified = false;
        #region member
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.TextBox txtProductDate;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.TextBox txtProductCode;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.TextBox txtLocationLast;
        private System.Windows.Forms.TextBox txtBoxQty;
        private System.Windows.Forms.TextBox txtPsQty;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblLocationDiv;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Label label2;
        #endregion
        
        /// <summary>
        /// Pieces-per-box size keyed by product code, used by both KeyUp handlers to convert
        /// between boxes and pieces.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = db.PackageType.getBoxSizeList();
        /// <summary>
        /// Item rows keyed by item id, read only for the last location shown.
        /// </summary>
        private Dictionary<string, db.Item> __ItemList = db.Item.getItemList();
        /// <summary>
        /// Location rows keyed by location code; a scan is accepted only if its text is a key here.
        /// </summary>
        private Dictionary<string, db.Location> __LocationList = db.Location.getLocationList();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// selectedIndex must be a valid index into outboundItems, otherwise ElementAt throws when
        /// form_Reset runs in Form_Load.
        /// </summary>
        public Form_OutboundRepackDetail(List<db.HT_OB_RP> outboundItems, int selectedIndex)
        {
            this.InitializeComponent();
            this.outboundItems = outboundItems;
            currentItem = selectedIndex;
        }

        #region event
        private void Form_Load(object sender, EventArgs e)
        {
            #region Screen Adjustment
            // A 240-pixel-wide screen gets its controls scaled down from the designer's larger
            // layout.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                ScreenSize.VGAtoQVGA(this);
            }
            #endregion

            #region BtScanLib
            // Flips both flags, which turns them off from their default of true.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            btScanLib = BtScanLib.getInstance();
            // Handler added here must be removed in btnBack_Click; removal works with a new
            // delegate because delegates to the same method and target compare equal.
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = true;
            btScanLib.Enable();
            #endregion

            form_Reset();

            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            // Page label is one-based, so index 0 of 5 rows shows "1/5".
            lblPage.Text = string.Format("{0}/{1}", currentItem+1, outboundItems.Count);
        }

        /// <summary>
        /// Any scanned text is treated as a location code. An unknown code shows an error and
        /// leaves the fields and isModified unchanged.
        /// </summary>
        private void btScanLib_OnScan(String result)
        {
            string location = result;
            if (!__LocationList.ContainsKey(location))
            {
                Form form = new Form_Msg("Input error", Color.Red);
                form.ShowDialog();
                return;
            }

            isModified = true;
            txtLocation.Text = location;
            // Division comes from the location row and is kept in a hidden label so Confirm can
            // copy it into the row.
            lblLocationDiv.Text = __LocationList[location].__COLUMNS["division"];
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                // Second button is the default, so accepting the dialog without choosing keeps the
                // operator on this form.
                DialogResult dgresult = MessageBox.Show("Are you sure to exit? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (dgresult == DialogResult.No) return;
            }

            // Unsubscribes before closing so the shared scanner stops calling into this closed
            // form.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Disable();

            Form_OutboundRepack._Form_Instance.Show();
            Close();
        }

        /// <summary>
        /// Reloads every field from the row at currentItem, discarding any unconfirmed edits on
        /// screen.
        /// </summary>
        private void form_Reset()
        {
            #region Field
            db.HT_OB_RP outboundItem = outboundItems.ElementAt(currentItem);
            db.Item item;
            __ItemList.TryGetValue(outboundItem.__COLUMNS["item_id"], out item);
            
            txtProductDate.Text = outboundItem.__COLUMNS["product_date"];
            txtProductCode.Text = outboundItem.__COLUMNS["item_id"];
            // A product code missing from the item list shows no last location.
            txtLocationLast.Text = item == null ? "" : item.__COLUMNS["location_last"];
            txtLocation.Text = outboundItem.__COLUMNS["location_id"];
            lblLocationDiv.Text = outboundItem.__COLUMNS["location_dvsn_id"];
            txtBoxQty.Text = outboundItem.__COLUMNS["pkg_qty_act"];
            txtPsQty.Text = outboundItem.__COLUMNS["pc_qty_act"];

            btnConfirm.Enabled = false;
            // Confirm is offered only for a row with an empty status; a row already marked
            // Complete stays unconfirmable. The row must have a status key, or the indexer throws.
            if (outboundItem.__COLUMNS["status"].Equals(string.Empty))
            {
                btnConfirm.Enabled = true;
            }
            #endregion

            #region Next / Prev button
            btnPrev.Enabled = false;
            btnNext.Enabled = false;

            // Example with 3 rows: index 0 enables only Next, index 2 only Prev, index 1 both.
            if (currentItem < outboundItems.Count - 1)
            {
                btnNext.Enabled = true;
            }
            if (currentItem > 0)
            {
                btnPrev.Enabled = true;
            }
            #endregion
            
            // Filling the text boxes in code raises no KeyUp, so the flag is cleared here after
            // loading.
            isModified = false;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Only the location is required; the quantity fields are sent as typed.
            if (txtLocation.Text.Trim().Equals(String.Empty))
            {
                Form form = new Form_Msg("Input error", Color.Red);
                form.ShowDialog();
                return;
            }
            // The row is changed in place, so the snapshot below is the only way back.
            db.HT_OB_RP outboundItem = outboundItems.ElementAt(currentItem);
            // Snapshot of the row before it is overwritten, put back if the insert fails so the
            // row can be confirmed again.
            Dictionary<string, string> columnsOld = new Dictionary<string, string>(outboundItem.__COLUMNS);

            outboundItem.__COLUMNS["pkg_qty_act"] = txtBoxQty.Text;
            outboundItem.__COLUMNS["pc_qty_act"] = txtPsQty.Text;
            outboundItem.__COLUMNS["location_id"] = txtLocation.Text;
            outboundItem.__COLUMNS["location_dvsn_id"] = lblLocationDiv.Text;
            outboundItem.__COLUMNS["status"] = "Complete";
            // Stamps the confirm day as an eight-digit year, month, day string.
            outboundItem.__COLUMNS["outbound_date"] = DateTime.Now.ToString("yyyyMMdd");
            // These keys are dropped so the dictionary given to add lacks them; on success they
            // stay gone from the in-memory row, on failure the snapshot restores them.
            outboundItem.__COLUMNS.Remove("id");
            outboundItem.__COLUMNS.Remove("update_date");
            outboundItem.__COLUMNS.Remove("update_time");
            outboundItem.__COLUMNS.Remove("update_by");

            // A return of 1 is treated as success; any other value shows an error and restores the
            // in-memory row.
            int ret = outboundItem.add(outboundItem.__COLUMNS);
            logger.Log("ret=" + ret);
            if (ret == 1)
            {
                // update location_last in Item
                db.Item item = new db.Item();
                item.set(new Dictionary<string, string>()
                {
                    { "location_last", txtLocation.Text }
                }, "id='" + outboundItem.__COLUMNS["item_id"].Replace("'", "''") + "'");

                Dictionary<string, string> itemColumns = new Dictionary<string, string>()
                {
                    { "location_last", txtLocation.Text }
                };
                // Limits this second update to the item matching both id and the row's item
                // division.
                string wherephrase = string.Format("id='{0}' AND division={1}", outboundItem.__COLUMNS["item_id"].Replace("'", "''"), outboundItem.__COLUMNS["item_dvsn_id"]);
                new db.Item().set(itemColumns, wherephrase);


                outboundItems[currentItem] = outboundItem;
                // Publishes the updated list to the parent screen's static field.
                Form_OutboundRepack.outboundItems = outboundItems;
                Form form = new Form_Msg("Confirmed", Color.Black);
                form.ShowDialog();
                // Disabled so the same row is not added twice; form_Reset will also keep it off
                // now that status is Complete.
                btnConfirm.Enabled = false;
                isModified = false;
                
            }
            else
            {
                // Puts back the original values, including the removed keys and the empty status,
                // so the row can be confirmed again.
                outboundItem.__COLUMNS = columnsOld;
                Form form = new Form_Msg("Input error", Color.Red);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Only reachable when currentItem is above 0, since form_Reset disables Prev at the first
        /// row.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult dgresult = MessageBox.Show("Are you sure to go previous page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (dgresult == DialogResult.No) return;
            }
            
            currentItem--;
            lblPage.Text = string.Format("{0}/{1}", currentItem+1, outboundItems.Count);
            form_Reset();
        }

        /// <summary>
        /// Only reachable below the last index, since form_Reset disables Next at the last row.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult dgresult = MessageBox.Show("Are you sure to go next page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (dgresult == DialogResult.No) return;
            }
            
            currentItem++;
            lblPage.Text = string.Format("{0}/{1}", currentItem+1, outboundItems.Count);
            form_Reset();
        }

        private void txtPsQty_KeyUp(object sender, KeyEventArgs e)
        {
            isModified = true;
            // Digits only: "25" matches, while "", "2.5" or "-3" leave the box count as it is.
            string rg = @"^[\d]+$";
            Match m = Regex.Match(txtPsQty.Text, rg, RegexOptions.IgnoreCase);
            int boxSize;
            if (m.Success && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {
                // Converts pieces to boxes using the pieces-per-box size for this product code.
                // Example: 25 pieces at a size of 12 shows "2.08". Only runs when the text is
                // digits only and the product code has a box size, so a partial or empty entry
                // leaves the box count unchanged.
                txtBoxQty.Text = string.Format("{0:0.00}", double.Parse(txtPsQty.Text) / boxSize);
            }
        }

        private void txtBoxQty_KeyUp(object sender, KeyEventArgs e)
        {
            isModified = true;
            // Accepts "2", "2.", "2.5" and ".5"; rejects an empty box, a sign or a second point.
            string rg = @"^(\d+(\.\d*)?|\.\d+)$";
            Match m = Regex.Match(txtBoxQty.Text, rg, RegexOptions.IgnoreCase);
            int boxSize;
            if (m.Success && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {
                // Converts boxes to pieces, rounding up so a partial box still counts as a whole
                // piece. Example: 2.5 boxes at a size of 12 gives 30; 2.01 boxes gives 25. A
                // product code without a box size skips the conversion.
                txtPsQty.Text = ((int) Math.Ceiling(double.Parse(txtBoxQty.Text) * boxSize)).ToString();
            }

        }

        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer creates it; the controls are disposed by the
            // base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Builds the layout, wires the click and KeyUp handlers and the Load event; the form is
        /// set to stay on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.txtProductDate = new System.Windows.Forms.TextBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.txtProductCode = new System.Windows.Forms.TextBox();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.txtLocationLast = new System.Windows.Forms.TextBox();
            this.txtBoxQty = new System.Windows.Forms.TextBox();
            this.txtPsQty = new System.Windows.Forms.TextBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblLocationDiv = new System.Windows.Forms.Label();
            this.lblPage = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Repack Outbound";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(7, 538);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(94, 51);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(btnBack_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(11, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(237, 38);
            this.label3.Text = "Product Date";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 17F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(11, 153);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(237, 38);
            this.label7.Text = "Parts No";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(11, 203);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(237, 38);
            this.label9.Text = "Location Last";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(11, 350);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(237, 38);
            this.label4.Text = "P/S Qty";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(11, 301);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(237, 38);
            this.label5.Text = "Box Qty";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(11, 252);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(237, 38);
            this.label6.Text = "Location";
            // 
            // txtLocation
            // 
            this.txtLocation.BackColor = System.Drawing.SystemColors.Info;
            this.txtLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtLocation.Location = new System.Drawing.Point(254, 252);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new System.Drawing.Size(212, 37);
            this.txtLocation.TabIndex = 8;
            // 
            // txtProductDate
            // 
            this.txtProductDate.BackColor = System.Drawing.Color.SkyBlue;
            this.txtProductDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtProductDate.Location = new System.Drawing.Point(254, 104);
            this.txtProductDate.Name = "txtProductDate";
            this.txtProductDate.ReadOnly = true;
            this.txtProductDate.Size = new System.Drawing.Size(212, 37);
            this.txtProductDate.TabIndex = 7;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Enabled = false;
            this.btnConfirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnConfirm.Location = new System.Drawing.Point(350, 538);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(116, 51);
            this.btnConfirm.TabIndex = 38;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Click += new System.EventHandler(btnConfirm_Click);
            // 
            // txtProductCode
            // 
            this.txtProductCode.BackColor = System.Drawing.Color.SkyBlue;
            this.txtProductCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtProductCode.Location = new System.Drawing.Point(254, 153);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.ReadOnly = true;
            this.txtProductCode.Size = new System.Drawing.Size(212, 37);
            this.txtProductCode.TabIndex = 51;
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbUserTitle.Location = new System.Drawing.Point(3, 57);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new System.Drawing.Size(84, 31);
            this.lbUserTitle.Text = "User :";
            // 
            // lbUser
            // 
            this.lbUser.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbUser.Location = new System.Drawing.Point(93, 61);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(169, 31);
            this.lbUser.Text = "UserName";
            // 
            // txtLocationLast
            // 
            this.txtLocationLast.BackColor = System.Drawing.Color.SkyBlue;
            this.txtLocationLast.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtLocationLast.Location = new System.Drawing.Point(254, 203);
            this.txtLocationLast.Name = "txtLocationLast";
            this.txtLocationLast.ReadOnly = true;
            this.txtLocationLast.Size = new System.Drawing.Size(212, 37);
            this.txtLocationLast.TabIndex = 66;
            // 
            // txtBoxQty
            // 
            this.txtBoxQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtBoxQty.Location = new System.Drawing.Point(254, 301);
            this.txtBoxQty.Name = "txtBoxQty";
            this.txtBoxQty.Size = new System.Drawing.Size(212, 37);
            this.txtBoxQty.TabIndex = 67;
            this.txtBoxQty.KeyUp += new System.Windows.Forms.KeyEventHandler(txtBoxQty_KeyUp);
            // 
            // txtPsQty
            // 
            this.txtPsQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtPsQty.Location = new System.Drawing.Point(254, 350);
            this.txtPsQty.Name = "txtPsQty";
            this.txtPsQty.Size = new System.Drawing.Size(212, 37);
            this.txtPsQty.TabIndex = 68;
            this.txtPsQty.KeyUp += new System.Windows.Forms.KeyEventHandler(txtPsQty_KeyUp);
            // 
            // btnPrev
            // 
            this.btnPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.btnPrev.Location = new System.Drawing.Point(131, 538);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(94, 51);
            this.btnPrev.TabIndex = 69;
            this.btnPrev.Text = "<< Prev";
            this.btnPrev.Click += new System.EventHandler(btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(231, 538);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(94, 51);
            this.btnNext.TabIndex = 70;
            this.btnNext.Text = "Next >>";
            this.btnNext.Click += new System.EventHandler(btnNext_Click);
            // 
            // lblLocationDiv
            // 
            this.lblLocationDiv.Location = new System.Drawing.Point(131, 263);
            this.lblLocationDiv.Name = "lblLocationDiv";
            this.lblLocationDiv.Size = new System.Drawing.Size(100, 20);
            this.lblLocationDiv.Text = "lblLocationDiv";
            this.lblLocationDiv.Visible = false;
            // 
            // lblPage
            // 
            this.lblPage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblPage.Location = new System.Drawing.Point(398, 61);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(70, 31);
            this.lblPage.Text = "1/2";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(304, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 31);
            this.label2.Text = "Page :";
            // 
            // Form_OutboundRepackDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLocationDiv);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.txtPsQty);
            this.Controls.Add(this.txtBoxQty);
            this.Controls.Add(this.txtLocationLast);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.txtProductCode);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.txtLocation);
            this.Controls.Add(this.txtProductDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "Form_OutboundRepackDetail";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
