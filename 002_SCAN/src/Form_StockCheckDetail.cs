/*
 * Fills read-only fields from one StockManagementItemDisplay when the form loads, and returns to
 * Form_StockCheck's static instance on Back. The constructor only stores the list and index. The
 * row is read in Form_Load, so a bad index fails at load, not at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SCAN
{
    /// <summary>
    /// Shows one stock row of Form_StockCheck; it writes nothing.
    /// </summary>
    public class Form_StockCheckDetail : Form
    {
        private List<StockManagementItemDisplay> items;
        private int currentItem;

        private Label label1;
        private Label lbUserTitle;
        private Label lbUser;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private TextBox txtProductCode;
        private Label lblProductName;
        private TextBox txtProductDate;
        private TextBox txtLocation;
        private TextBox txtBoxQty;
        private TextBox txtPsQty;
        private Button btnBack;

        private IContainer components = null;

        public Form_StockCheckDetail(List<StockManagementItemDisplay> items, int index)
        {
            InitializeComponent();
            this.items = items;
            this.currentItem = index;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Only a primary screen exactly 240 pixels wide triggers the VGAtoQVGA rescale of this
            // form.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // Each box is flipped from its current value rather than set to a fixed one.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            // The user name comes from the static Form_Login instance, which must be set before
            // this form loads.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;

            StockManagementItemDisplay item = items.ElementAt(currentItem);
            txtProductCode.Text = item.Item_id;
            lblProductName.Text = item.Item_name;
            txtProductDate.Text = item.Product_date;
            txtLocation.Text = item.Location_id;
            txtBoxQty.Text = item.Pkg_qty;
            txtPsQty.Text = item.Qty;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Shows the Form_StockCheck instance held in its static field, then closes this form.
            Form_StockCheck._Form_Instance.Show();
            this.Close();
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
            this.txtProductCode = new TextBox();
            this.lblProductName = new Label();
            this.txtProductDate = new TextBox();
            this.txtLocation = new TextBox();
            this.txtBoxQty = new TextBox();
            this.txtPsQty = new TextBox();
            this.btnBack = new Button();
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
            this.label1.Text = "Stock Check";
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
            // txtLocation
            // 
            this.txtLocation.BackColor = Color.SkyBlue;
            this.txtLocation.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtLocation.Location = new Point(254, 251);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.ReadOnly = true;
            this.txtLocation.Size = new Size(212, 37);
            this.txtLocation.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label6.Location = new Point(11, 300);
            this.label6.Name = "label6";
            this.label6.Size = new Size(237, 38);
            this.label6.Text = "Box Qty";
            // 
            // txtBoxQty
            // 
            this.txtBoxQty.BackColor = Color.SkyBlue;
            this.txtBoxQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtBoxQty.Location = new Point(254, 300);
            this.txtBoxQty.Name = "txtBoxQty";
            this.txtBoxQty.ReadOnly = true;
            this.txtBoxQty.Size = new Size(212, 37);
            this.txtBoxQty.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular);
            this.label7.Location = new Point(11, 349);
            this.label7.Name = "label7";
            this.label7.Size = new Size(237, 38);
            this.label7.Text = "P/S Qty";
            // 
            // txtPsQty
            // 
            this.txtPsQty.BackColor = Color.SkyBlue;
            this.txtPsQty.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtPsQty.Location = new Point(254, 349);
            this.txtPsQty.Name = "txtPsQty";
            this.txtPsQty.ReadOnly = true;
            this.txtPsQty.Size = new Size(212, 37);
            this.txtPsQty.TabIndex = 6;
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
            // Form_StockCheckDetail
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.txtPsQty);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtBoxQty);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtLocation);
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
            this.Name = "Form_StockCheckDetail";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }
    }
}
