/*
 * Edits one repack inbound record at a time from a list passed in by the caller, where the
 * operator scans a location, enters box or piece quantities and confirms. Form_Load hooks the
 * scanner and calls form_Reset, which copies the current record's columns into the controls and
 * sets which buttons are enabled. Prev and Next move the index and call form_Reset again. The scan
 * and quantity handlers set isModified, which Back, Prev and Next check before discarding input.
 * Confirm writes the controls back into the record, saves it through add and, on success, updates
 * the item's last location and hands the list back to Form_InboundRepack.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SCAN.lib;
using SCAN.lib.db;
using System.Text;

namespace SCAN
{
    public class Form_InboundRepackDetail : Form
    {

        private static LogWriter logger = LogWriter.getInstance();


        /// <summary>
        /// Set by a valid scan or any key released in a quantity box, and cleared by form_Reset and
        /// a successful confirm; while it is true, Back, Prev and Next ask before leaving.
        /// </summary>
        private bool isModified = false;

        private BtScanLib btScanLib;
        private List<HT_IB_RP> inboundItems;
        /// <summary>
        /// Index into inboundItems that the constructor takes unchecked; form_Reset reads it with
        /// ElementAt, so it must lie within the list.
        /// </summary>
        private int currentItem;

        /// <summary>
        /// Maps a product code to the divisor used by the two quantity KeyUp handlers; a code
        /// missing here turns conversion off for that record.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        private Dictionary<string, Item> __ItemList = Item.getItemList();
        /// <summary>
        /// Keyed by location code; the scan handler accepts only codes found here.
        /// </summary>
        private Dictionary<string, Location> __LocationList = SCAN.lib.db.Location.getLocationList();

        private Label label1;
        private Button btnBack;
        private Label label3;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label4;
        private Label label5;
        private Label label6;
        private TextBox txtLocation;
        private TextBox txtProductDate;
        private Button btnConfirm;
        private TextBox txtProductCode;
        private Label lbUserTitle;
        private Label lbUser;
        private TextBox txtLocationFix;
        private TextBox txtLocationLast;
        private TextBox txtBoxQty;
        private TextBox txtPsQty;
        private Button btnPrev;
        private Button btnNext;
        private Label lblLocationDiv;
        private Label lblPage;
        private Label label2;

        private IContainer components = null;

        public Form_InboundRepackDetail(List<HT_IB_RP> inboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.inboundItems = inboundItems;
            this.currentItem = selectedIndex;
        }

        private void Form_Load(object sender, EventArgs e)
        {

            // A 240-pixel-wide screen gets the layout scaled down from the designer's larger
            // coordinates.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            btScanLib = BtScanLib.getInstance();
            // The handler is removed again in btnBack_Click, the only exit path shown, so scans
            // reach this form only while it is open.
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = true;
            btScanLib.Enable();

            form_Reset();

            lbUser.Text = Form_Login._Form_LoginInstance.userName;

            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, inboundItems.Count);
        }

        /// <summary>
        /// Every scan is treated as a location code. An unknown code shows the error and leaves
        /// both the location box and the hidden division label unchanged.
        /// </summary>
        void btScanLib_OnScan(string result)
        {
            string location = result;
            Location __location;

            if (!__LocationList.TryGetValue(location, out __location))
            {
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
                return;
            }

            isModified = true;
            txtLocation.Text = location;
            // The division goes into a hidden label so that btnConfirm_Click can save it next to
            // the location.
            lblLocationDiv.Text = __location.__COLUMNS["division"];
            
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (this.isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to exit? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // Removing a fresh delegate works because delegates compare equal by target and
            // method; without it, the scanner from getInstance would keep calling this closed
            // form.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Disable();
            Form_InboundRepack._Form_Instance.Show();
            this.Close();
        }



        /// <summary>
        /// Loads the record at currentItem into the controls, reading the fixed and last locations
        /// from the item list, not from the record.
        /// </summary>
        private void form_Reset()
        {

            var inboundItem = inboundItems.ElementAt(currentItem);

            Item __item;
            // A part number missing from the item list leaves the item null, and its fixed and last
            // locations are shown empty.
            __ItemList.TryGetValue(inboundItem.__COLUMNS["item_id"], out __item);

            txtProductDate.Text = inboundItem.__COLUMNS["product_date"];
            txtProductCode.Text = inboundItem.__COLUMNS["item_id"];
            txtLocationFix.Text = __item != null ? __item.__COLUMNS["location_fix"] : "";
            txtLocationLast.Text = __item != null ? __item.__COLUMNS["location_last"] : "";

            txtLocation.Text = inboundItem.__COLUMNS["location_id"];
            lblLocationDiv.Text = inboundItem.__COLUMNS["location_dvsn_id"];

            txtBoxQty.Text = inboundItem.__COLUMNS["pkg_qty_act"];
            txtPsQty.Text = inboundItem.__COLUMNS["pc_qty_act"];

            btnConfirm.Enabled = false;

            // Only a record with an empty status can be confirmed, so a record marked Complete is
            // shown read-only when revisited.
            if (inboundItem.__COLUMNS["status"].Equals(string.Empty))
            {
                btnConfirm.Enabled = true;
            }

            btnPrev.Enabled = false;
            btnNext.Enabled = false;

            // With 3 records at index 2, Next stays disabled and Prev is enabled, which keeps the
            // index changes in the click handlers within range.
            if (currentItem < inboundItems.Count - 1)
            {
                btnNext.Enabled = true;
            }

            if (currentItem > 0)
            {
                btnPrev.Enabled = true;
            }
            
            isModified = false;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {

            // Only the location is required; the quantity boxes are saved as typed, even when
            // empty or not numeric.
            if (txtLocation.Text.Trim().Equals(string.Empty))
            {
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
                return;
            }

            HT_IB_RP inboundItem = inboundItems.ElementAt(currentItem);

            inboundItem.__COLUMNS["pkg_qty_act"] = txtBoxQty.Text;
            inboundItem.__COLUMNS["pc_qty_act"] = txtPsQty.Text;
            inboundItem.__COLUMNS["location_id"] = txtLocation.Text;
            inboundItem.__COLUMNS["location_dvsn_id"] = lblLocationDiv.Text;
            inboundItem.__COLUMNS["status"] = "Complete";
            // These keys stay removed from the record's dictionary after the call, whatever add
            // returns.
            inboundItem.__COLUMNS.Remove("id");
            inboundItem.__COLUMNS.Remove("update_date");
            inboundItem.__COLUMNS.Remove("update_time");
            inboundItem.__COLUMNS.Remove("update_by");

            // Only a result of exactly 1 counts as saved. Any other result shows the input error
            // message and puts the status back, so the item stays editable.
            int ret = inboundItem.add(inboundItem.__COLUMNS);
            logger.Log("ret=" + ret);
            if (ret == 1)
            {

                Item __item = new Item();
                Dictionary<string, string> kv = new Dictionary<string, string>();
                kv.Add("location_last", txtLocation.Text);

                // Single quotes in the product code are doubled so the value stays one SQL string
                // literal.
                StringBuilder where = new StringBuilder(128);
                where.Append("id='");
                where.Append(inboundItem.__COLUMNS["item_id"].Replace("'", "''"));
                where.Append("'");

                __item.set(kv, where.ToString());
                
                // Storing the list in Form_InboundRepack's static field lets the list form see the
                // Complete status when it is shown again.
                inboundItems[currentItem] = inboundItem;
                Form_InboundRepack.inboundItems = inboundItems;
                Form mf = new Form_Msg("Confirmed", Color.Black);

                mf.ShowDialog();
                // Because the status is now Complete, form_Reset also keeps Confirm disabled if
                // the operator comes back to this record.
                btnConfirm.Enabled = false;

                isModified = false;
            }
            else
            {
                inboundItem.__COLUMNS["status"] = "";
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
            }

        }

        private void btnPrev_Click(object sender, EventArgs e)
        {

            if (this.isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go previous page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // The button is enabled only when currentItem is above 0, so the index cannot go below
            // zero.
            currentItem--;
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, inboundItems.Count);

            form_Reset();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {


            if (this.isModified)
            {
                DialogResult result = MessageBox.Show("Are you sure to go next page? The unsave data will be lost.", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // Enabled only while the index is below Count - 1, so the incremented index is still
            // valid.
            currentItem++;
            lblPage.Text = string.Format("{0}/{1}", currentItem + 1, inboundItems.Count);

            form_Reset();
        }

        /// <summary>
        /// Converts pieces to boxes with two decimals, for example 25 pieces with a divisor of 10
        /// gives "2.50".
        /// </summary>
        private void txtPsQty_KeyUp(object sender, KeyEventArgs e)
        {
            isModified = true;
            // Only whole digit strings convert, so an empty box or a partly typed value leaves the
            // box quantity as it was, as does a product code that is no key in the package table.
            string pattern = @"^[\d]+$";
            int boxSize;

            var match = Regex.Match(txtPsQty.Text, pattern, RegexOptions.IgnoreCase);
            if (match.Success && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {
                txtBoxQty.Text = string.Format("{0:0.00}",
                    double.Parse(txtPsQty.Text) / boxSize);
            }

        }

        /// <summary>
        /// Converts boxes to pieces and rounds up, for example 2.35 boxes with a divisor of 10
        /// gives 23.5, shown as 24, and ".5" with 12 gives 6.
        /// </summary>
        private void txtBoxQty_KeyUp(object sender, KeyEventArgs e)
        {
            isModified = true;
            // Digits with at most one dot, so a lone dot or a value such as "1..2" converts
            // nothing; neither does a product code that is no key in the package table.
            string pattern = @"^(\d+\.?\d*|\.\d+)$";
            int boxSize;

            var match = Regex.Match(txtBoxQty.Text, pattern, RegexOptions.IgnoreCase);
            if (match.Success && __PackageTypes.TryGetValue(txtProductCode.Text, out boxSize))
            {
                txtPsQty.Text = ((int)Math.Ceiling(double.Parse(txtBoxQty.Text) * boxSize)).ToString();
            }
        }

        /// <summary>
        /// Releases the designer component container only on an explicit dispose, then lets the
        /// base form free its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The location box is read-only, so the location changes only through
        /// a scan, and lblLocationDiv is hidden, serving only to carry the division between the
        /// scan handler and Confirm.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnBack = new Button();
            this.label3 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.txtLocation = new TextBox();
            this.txtProductDate = new TextBox();
            this.btnConfirm = new Button();
            this.txtProductCode = new TextBox();
            this.lbUserTitle = new Label();
            this.lbUser = new Label();
            this.txtLocationFix = new TextBox();
            this.txtLocationLast = new TextBox();
            this.txtBoxQty = new TextBox();
            this.txtPsQty = new TextBox();
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.lblLocationDiv = new Label();
            this.lblPage = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.MidnightBlue;
            this.label1.Font = new Font("Microsoft Sans Serif", 26F, FontStyle.Bold);
            this.label1.ForeColor = SystemColors.ControlLightLight;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(478, 51);
            this.label1.Text = "Repack Inbound";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnBack
            // 
            this.btnBack.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnBack.Location = new Point(7, 538);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(94, 51);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // label3
            // 
            this.label3.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label3.Location = new Point(11, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(237, 38);
            this.label3.Text = "Product Date";
            // 
            // label7
            // 
            this.label7.Font = new Font("Microsoft Sans Serif", 17F, FontStyle.Regular);
            this.label7.Location = new Point(11, 153);
            this.label7.Name = "label7";
            this.label7.Size = new Size(237, 38);
            this.label7.Text = "Parts No";
            // 
            // label8
            // 
            this.label8.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label8.Location = new Point(11, 202);
            this.label8.Name = "label8";
            this.label8.Size = new Size(237, 38);
            this.label8.Text = "Location Fix";
            // 
            // label9
            // 
            this.label9.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label9.Location = new Point(11, 251);
            this.label9.Name = "label9";
            this.label9.Size = new Size(237, 38);
            this.label9.Text = "Location Last";
            // 
            // label4
            // 
            this.label4.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label4.Location = new Point(11, 398);
            this.label4.Name = "label4";
            this.label4.Size = new Size(237, 38);
            this.label4.Text = "P/S Qty";
            // 
            // label5
            // 
            this.label5.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label5.Location = new Point(11, 349);
            this.label5.Name = "label5";
            this.label5.Size = new Size(237, 38);
            this.label5.Text = "Box Qty";
            // 
            // label6
            // 
            this.label6.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label6.Location = new Point(11, 300);
            this.label6.Name = "label6";
            this.label6.Size = new Size(237, 38);
            this.label6.Text = "Location";
            // 
            // txtLocation
            // 
            this.txtLocation.BackColor = SystemColors.Info;
            this.txtLocation.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtLocation.Location = new Point(254, 300);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new Size(212, 37);
            this.txtLocation.TabIndex = 8;
            // 
            // txtProductDate
            // 
            this.txtProductDate.BackColor = Color.SkyBlue;
            this.txtProductDate.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtProductDate.Location = new Point(254, 104);
            this.txtProductDate.Name = "txtProductDate";
            this.txtProductDate.ReadOnly = true;
            this.txtProductDate.Size = new Size(212, 37);
            this.txtProductDate.TabIndex = 7;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Enabled = false;
            this.btnConfirm.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnConfirm.Location = new Point(350, 538);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(116, 51);
            this.btnConfirm.TabIndex = 38;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // txtProductCode
            // 
            this.txtProductCode.BackColor = Color.SkyBlue;
            this.txtProductCode.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtProductCode.Location = new Point(254, 153);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.ReadOnly = true;
            this.txtProductCode.Size = new Size(212, 37);
            this.txtProductCode.TabIndex = 51;
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.lbUserTitle.Location = new Point(3, 57);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new Size(84, 31);
            this.lbUserTitle.Text = "User :";
            // 
            // lbUser
            // 
            this.lbUser.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lbUser.Location = new Point(93, 61);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new Size(169, 31);
            this.lbUser.Text = "UserName";
            // 
            // txtLocationFix
            // 
            this.txtLocationFix.BackColor = Color.SkyBlue;
            this.txtLocationFix.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtLocationFix.Location = new Point(254, 202);
            this.txtLocationFix.Name = "txtLocationFix";
            this.txtLocationFix.ReadOnly = true;
            this.txtLocationFix.Size = new Size(212, 37);
            this.txtLocationFix.TabIndex = 65;
            // 
            // txtLocationLast
            // 
            this.txtLocationLast.BackColor = Color.SkyBlue;
            this.txtLocationLast.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtLocationLast.Location = new Point(254, 251);
            this.txtLocationLast.Name = "txtLocationLast";
            this.txtLocationLast.ReadOnly = true;
            this.txtLocationLast.Size = new Size(212, 37);
            this.txtLocationLast.TabIndex = 66;
            // 
            // txtBoxQty
            // 
            this.txtBoxQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtBoxQty.Location = new Point(254, 349);
            this.txtBoxQty.Name = "txtBoxQty";
            this.txtBoxQty.Size = new Size(212, 37);
            this.txtBoxQty.TabIndex = 67;
            this.txtBoxQty.KeyUp += new KeyEventHandler(this.txtBoxQty_KeyUp);
            // 
            // txtPsQty
            // 
            this.txtPsQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtPsQty.Location = new Point(254, 398);
            this.txtPsQty.Name = "txtPsQty";
            this.txtPsQty.Size = new Size(212, 37);
            this.txtPsQty.TabIndex = 68;
            this.txtPsQty.KeyUp += new KeyEventHandler(this.txtPsQty_KeyUp);
            // 
            // btnPrev
            // 
            this.btnPrev.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.btnPrev.Location = new Point(131, 538);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(94, 51);
            this.btnPrev.TabIndex = 69;
            this.btnPrev.Text = "<< Prev";
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.btnNext.Location = new Point(231, 538);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(94, 51);
            this.btnNext.TabIndex = 70;
            this.btnNext.Text = "Next >>";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // lblLocationDiv
            // 
            this.lblLocationDiv.Location = new Point(131, 311);
            this.lblLocationDiv.Name = "lblLocationDiv";
            this.lblLocationDiv.Size = new Size(100, 20);
            this.lblLocationDiv.Text = "lblLocationDiv";
            this.lblLocationDiv.Visible = false;
            // 
            // lblPage
            // 
            this.lblPage.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lblPage.Location = new Point(398, 57);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new Size(70, 31);
            this.lblPage.Text = "1/2";
            this.lblPage.TextAlign = ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.label2.Location = new Point(304, 57);
            this.label2.Name = "label2";
            this.label2.Size = new Size(88, 31);
            this.label2.Text = "Page :";
            // 
            // Form_InboundRepackDetail
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLocationDiv);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.txtPsQty);
            this.Controls.Add(this.txtBoxQty);
            this.Controls.Add(this.txtLocationLast);
            this.Controls.Add(this.txtLocationFix);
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
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "Form_InboundRepackDetail";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }

    }
}
