/*
 * Shows one stock row picked on the change-location list, takes the new location only from a
 * barcode scan, and inserts one HT_CL row that records the move. The constructor keeps the
 * caller's list and index, and Form_Load copies that row into the read-only boxes, hooks the scan
 * handler and enables the scanner. A scan that matches the location master fills the new location
 * and the hidden division label, and Confirm reads both when it builds the record. Typing in
 * either quantity box recomputes the other from the product's box size. Back unhooks the scanner
 * before the list form is shown again.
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

namespace SCAN
{
    /// <summary>
    /// Moves one stock row of Form_ChangeLocation to a scanned location and records the move in
    /// HT_CL.
    /// </summary>
    public class Form_ChangeLocationDetail : Form
    {
        private static LogWriter logger = LogWriter.getInstance();

        private BtScanLib btScanLib;
        private List<StockManagementItemDisplay> items;
        /// <summary>
        /// Zero-based position of the shown row in items; ElementAt in Form_Load throws if it lies
        /// outside the list.
        /// </summary>
        private int currentItem;

        /// <summary>
        /// These lookup tables are filled by field initializers, which run before the constructor
        /// body and so before Load: box size by product code, items by code and locations by code.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        private Dictionary<string, Item> __ItemList = Item.getItemList();
        private Dictionary<string, Location> __LocationList = SCAN.lib.db.Location.getLocationList();

        private Label label1;
        private Label lbUserTitle;
        private Label lbUser;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBox txtProductCode;
        private Label lblProductName;
        private TextBox txtProductDate;
        private TextBox txtOldLocation;
        private TextBox txtLocation;
        /// <summary>
        /// Hidden label (Visible is false in InitializeComponent) that carries the scanned
        /// location's division from the scan handler to Confirm.
        /// </summary>
        private Label lblLocationDiv;
        private TextBox txtBoxQty;
        private TextBox txtPsQty;
        private Button btnBack;
        private Button btnConfirm;

        private IContainer components = null;

        public Form_ChangeLocationDetail(List<StockManagementItemDisplay> items, int index)
        {
            InitializeComponent();
            this.items = items;
            this.currentItem = index;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // On a primary screen 240 pixels wide the layout is handed to
            // resolution.ScreenSize.VGAtoQVGA; any other width keeps the designer's 478 by 615
            // client size.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // Each flag is flipped from its current value rather than set to a fixed one.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            btScanLib = BtScanLib.getInstance();
            // The handler added here is removed only in btnBack_Click, which is also the only
            // place that disables the scanner.
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = true;
            btScanLib.Enable();

            lbUser.Text = Form_Login._Form_LoginInstance.userName;

            StockManagementItemDisplay item = items.ElementAt(currentItem);
            txtProductCode.Text = item.Item_id;
            lblProductName.Text = item.Item_name;
            txtProductDate.Text = item.Product_date;
            txtOldLocation.Text = item.Location_id;
            // The new location starts empty, so Confirm rejects the move until a valid scan has
            // filled it.
            txtLocation.Text = "";
            txtBoxQty.Text = item.Pkg_qty;
            txtPsQty.Text = item.Qty;
        }

        void btScanLib_OnScan(string result)
        {
            Location __location;

            // Only codes of the location master become the new location.
            if (!__LocationList.TryGetValue(result, out __location))
            {
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
                return;
            }

            // txtLocation is read-only, so after Load this handler is the only code here that puts
            // text into it.
            txtLocation.Text = result;
            lblLocationDiv.Text = __location.__COLUMNS["division"];
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added in
            // Form_Load, so this removes that handler.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Disable();
            Form_ChangeLocation._Form_Instance.Show();
            this.Close();
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (txtLocation.Text.Trim().Equals(string.Empty))
            {
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
                return;
            }

            // The old location's division comes from the location master; a location missing
            // there leaves it empty.
            Location __oldLocation;
            __LocationList.TryGetValue(txtOldLocation.Text, out __oldLocation);

            // Each column comes from the screen: the new location and its division from the scan,
            // the old location from the shown row, and the quantities as they are currently typed.
            HT_CL record = new HT_CL();
            record.__COLUMNS["item_id"] = txtProductCode.Text;
            record.__COLUMNS["item_dvsn_id"] = __ItemList[txtProductCode.Text].__COLUMNS["division"];
            record.__COLUMNS["location_id"] = txtLocation.Text;
            record.__COLUMNS["location_dvsn_id"] = lblLocationDiv.Text;
            record.__COLUMNS["olocation_id"] = txtOldLocation.Text;
            record.__COLUMNS["olocation_dvsn_id"] = __oldLocation == null ? "" : __oldLocation.__COLUMNS["division"];
            record.__COLUMNS["pkg_qty_act"] = txtBoxQty.Text;
            record.__COLUMNS["pkg_type_act"] = "box";
            record.__COLUMNS["pc_qty_act"] = txtPsQty.Text;
            record.__COLUMNS["product_date"] = txtProductDate.Text;
            record.__COLUMNS["status"] = "Complete";
            // The clock is read twice, once for an eight-digit date and once for a six-digit time.
            record.__COLUMNS["create_date"] = DateTime.Now.ToString("yyyyMMdd");
            record.__COLUMNS["create_time"] = DateTime.Now.ToString("HHmmss");
            record.__COLUMNS["create_by"] = Form_Login._Form_LoginInstance.userName;
            // The key and update stamp columns are left out, so the table fills its own id.
            record.__COLUMNS.Remove("id");
            record.__COLUMNS.Remove("update_date");
            record.__COLUMNS.Remove("update_time");
            record.__COLUMNS.Remove("update_by");

            // Only a result of exactly 1 counts as success; any other value shows the error and
            // leaves Confirm enabled for another try.
            int ret = record.add(record.__COLUMNS);
            logger.Log("ret=" + ret);
            if (ret == 1)
            {
                Form mf = new Form_Msg("Confirmed", Color.Black);
                mf.ShowDialog();
                // One move is recorded once.
                btnConfirm.Enabled = false;
            }
            else
            {
                Form mf = new Form_Msg("Input error", Color.Red);
                mf.ShowDialog();
            }
        }

        private void txtPsQty_KeyUp(object sender, KeyEventArgs e)
        {
            // Whole digit strings only; boxes keep two decimals.
            var m1 = Regex.Match(txtPsQty.Text, @"^[\d]+$", RegexOptions.IgnoreCase);
            if (m1.Success)
            {
                // Example: 25 pieces with a box size of 12 gives 2.0833..., which is shown as
                // "2.08".
                txtBoxQty.Text = string.Format("{0:0.00}",
                    double.Parse(txtPsQty.Text) / __PackageTypes[txtProductCode.Text]);
            }
        }

        private void txtBoxQty_KeyUp(object sender, KeyEventArgs e)
        {
            // Boxes convert to pieces rounded up, so a partial box still counts as whole pieces.
            var m1 = Regex.Match(txtBoxQty.Text, @"^[\d\.]+$", RegexOptions.IgnoreCase);
            if (m1.Success)
            {
                // Example: 1.25 boxes with a box size of 10 gives 12.5, which is rounded up to 13
                // pieces.
                txtPsQty.Text = ((int)Math.Ceiling(double.Parse(txtBoxQty.Text) * __PackageTypes[txtProductCode.Text])).ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lbUserTitle = new Label();
            this.lbUser = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.txtProductCode = new TextBox();
            this.lblProductName = new Label();
            this.txtProductDate = new TextBox();
            this.txtOldLocation = new TextBox();
            this.txtLocation = new TextBox();
            this.lblLocationDiv = new Label();
            this.txtBoxQty = new TextBox();
            this.txtPsQty = new TextBox();
            this.btnBack = new Button();
            this.btnConfirm = new Button();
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
            this.label1.Text = "Change Location";
            this.label1.TextAlign = ContentAlignment.TopCenter;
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
            // label3
            // 
            this.label3.Font = new Font("Microsoft Sans Serif", 17F, FontStyle.Regular);
            this.label3.Location = new Point(11, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(237, 38);
            this.label3.Text = "Parts No";
            // 
            // txtProductCode
            // 
            this.txtProductCode.BackColor = Color.SkyBlue;
            this.txtProductCode.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtProductCode.Location = new Point(254, 104);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.ReadOnly = true;
            this.txtProductCode.Size = new Size(212, 37);
            this.txtProductCode.TabIndex = 1;
            // 
            // lblProductName
            // 
            this.lblProductName.BackColor = Color.LightSkyBlue;
            this.lblProductName.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.lblProductName.Location = new Point(11, 153);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new Size(455, 38);
            this.lblProductName.Text = "lblProductName";
            // 
            // label4
            // 
            this.label4.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label4.Location = new Point(11, 202);
            this.label4.Name = "label4";
            this.label4.Size = new Size(237, 38);
            this.label4.Text = "Product Date";
            // 
            // txtProductDate
            // 
            this.txtProductDate.BackColor = Color.SkyBlue;
            this.txtProductDate.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtProductDate.Location = new Point(254, 202);
            this.txtProductDate.Name = "txtProductDate";
            this.txtProductDate.ReadOnly = true;
            this.txtProductDate.Size = new Size(212, 37);
            this.txtProductDate.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label5.Location = new Point(11, 251);
            this.label5.Name = "label5";
            this.label5.Size = new Size(237, 38);
            this.label5.Text = "Location";
            // 
            // txtOldLocation
            // 
            this.txtOldLocation.BackColor = Color.SkyBlue;
            this.txtOldLocation.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtOldLocation.Location = new Point(254, 251);
            this.txtOldLocation.Name = "txtOldLocation";
            this.txtOldLocation.ReadOnly = true;
            this.txtOldLocation.Size = new Size(212, 37);
            this.txtOldLocation.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label6.Location = new Point(11, 300);
            this.label6.Name = "label6";
            this.label6.Size = new Size(237, 38);
            this.label6.Text = "New Location";
            // 
            // txtLocation
            // 
            this.txtLocation.BackColor = SystemColors.Info;
            this.txtLocation.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtLocation.Location = new Point(254, 300);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new Size(212, 37);
            this.txtLocation.TabIndex = 4;
            // 
            // lblLocationDiv
            // 
            this.lblLocationDiv.Location = new Point(131, 311);
            this.lblLocationDiv.Name = "lblLocationDiv";
            this.lblLocationDiv.Size = new Size(100, 20);
            this.lblLocationDiv.Text = "lblLocationDiv";
            this.lblLocationDiv.Visible = false;
            // 
            // label7
            // 
            this.label7.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label7.Location = new Point(11, 349);
            this.label7.Name = "label7";
            this.label7.Size = new Size(237, 38);
            this.label7.Text = "Box Qty";
            // 
            // txtBoxQty
            // 
            this.txtBoxQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtBoxQty.Location = new Point(254, 349);
            this.txtBoxQty.Name = "txtBoxQty";
            this.txtBoxQty.Size = new Size(212, 37);
            this.txtBoxQty.TabIndex = 5;
            this.txtBoxQty.KeyUp += new KeyEventHandler(this.txtBoxQty_KeyUp);
            // 
            // label8
            // 
            this.label8.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label8.Location = new Point(11, 398);
            this.label8.Name = "label8";
            this.label8.Size = new Size(237, 38);
            this.label8.Text = "P/S Qty";
            // 
            // txtPsQty
            // 
            this.txtPsQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtPsQty.Location = new Point(254, 398);
            this.txtPsQty.Name = "txtPsQty";
            this.txtPsQty.Size = new Size(212, 37);
            this.txtPsQty.TabIndex = 6;
            this.txtPsQty.KeyUp += new KeyEventHandler(this.txtPsQty_KeyUp);
            // 
            // btnBack
            // 
            this.btnBack.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnBack.Location = new Point(7, 538);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(94, 51);
            this.btnBack.TabIndex = 8;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnConfirm.Location = new Point(350, 538);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(116, 51);
            this.btnConfirm.TabIndex = 7;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // Form_ChangeLocationDetail
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblLocationDiv);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.txtPsQty);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtBoxQty);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtLocation);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtOldLocation);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtProductDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.txtProductCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "Form_ChangeLocationDetail";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }
    }
}
