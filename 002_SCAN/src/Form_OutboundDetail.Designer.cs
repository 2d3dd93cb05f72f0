namespace SCAN
{
    partial class Form_OutboundDetail
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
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
            this.txtLocationPlan = new System.Windows.Forms.TextBox();
            this.txtLocationLast = new System.Windows.Forms.TextBox();
            this.txtBoxQty = new System.Windows.Forms.TextBox();
            this.txtPsQty = new System.Windows.Forms.TextBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblLocationDiv = new System.Windows.Forms.Label();
            this.lblPage = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPsQtyPlan = new System.Windows.Forms.TextBox();
            this.txtBoxQtyPlan = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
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
            this.label1.Text = "Outbound";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnBack
            // 
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(7, 538);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(94, 51);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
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
            this.label7.Location = new System.Drawing.Point(11, 152);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(237, 38);
            this.label7.Text = "Parts No";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(11, 248);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(237, 38);
            this.label8.Text = "Location Plan";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(11, 200);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(237, 38);
            this.label9.Text = "Location Last";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(11, 488);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(237, 38);
            this.label4.Text = "P/S Qty";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(11, 440);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(237, 38);
            this.label5.Text = "Box Qty";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(11, 296);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(237, 38);
            this.label6.Text = "Location";
            // 
            // txtLocation
            // 
            this.txtLocation.BackColor = System.Drawing.Color.White;
            this.txtLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtLocation.Location = new System.Drawing.Point(254, 296);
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
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // txtProductCode
            // 
            this.txtProductCode.BackColor = System.Drawing.Color.SkyBlue;
            this.txtProductCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtProductCode.Location = new System.Drawing.Point(254, 152);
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
            // txtLocationPlan
            // 
            this.txtLocationPlan.BackColor = System.Drawing.Color.SkyBlue;
            this.txtLocationPlan.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtLocationPlan.Location = new System.Drawing.Point(254, 248);
            this.txtLocationPlan.Name = "txtLocationPlan";
            this.txtLocationPlan.ReadOnly = true;
            this.txtLocationPlan.Size = new System.Drawing.Size(212, 37);
            this.txtLocationPlan.TabIndex = 65;
            // 
            // txtLocationLast
            // 
            this.txtLocationLast.BackColor = System.Drawing.Color.SkyBlue;
            this.txtLocationLast.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtLocationLast.Location = new System.Drawing.Point(254, 200);
            this.txtLocationLast.Name = "txtLocationLast";
            this.txtLocationLast.ReadOnly = true;
            this.txtLocationLast.Size = new System.Drawing.Size(212, 37);
            this.txtLocationLast.TabIndex = 66;
            // 
            // txtBoxQty
            // 
            this.txtBoxQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtBoxQty.Location = new System.Drawing.Point(254, 440);
            this.txtBoxQty.Name = "txtBoxQty";
            this.txtBoxQty.Size = new System.Drawing.Size(212, 37);
            this.txtBoxQty.TabIndex = 67;
            this.txtBoxQty.TextChanged += new System.EventHandler(this.txtBoxQty_TextChanged);
            // 
            // txtPsQty
            // 
            this.txtPsQty.BackColor = System.Drawing.SystemColors.Info;
            this.txtPsQty.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtPsQty.Location = new System.Drawing.Point(254, 488);
            this.txtPsQty.Name = "txtPsQty";
            this.txtPsQty.ReadOnly = true;
            this.txtPsQty.Size = new System.Drawing.Size(212, 37);
            this.txtPsQty.TabIndex = 68;
            // 
            // btnPrev
            // 
            this.btnPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.btnPrev.Location = new System.Drawing.Point(131, 538);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(94, 51);
            this.btnPrev.TabIndex = 69;
            this.btnPrev.Text = "<< Prev";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold);
            this.btnNext.Location = new System.Drawing.Point(231, 538);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(94, 51);
            this.btnNext.TabIndex = 70;
            this.btnNext.Text = "Next >>";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblLocationDiv
            // 
            this.lblLocationDiv.Location = new System.Drawing.Point(131, 311);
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
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(304, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 31);
            this.label2.Text = "Page :";
            // 
            // txtPsQtyPlan
            // 
            this.txtPsQtyPlan.BackColor = System.Drawing.SystemColors.Info;
            this.txtPsQtyPlan.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtPsQtyPlan.Location = new System.Drawing.Point(254, 392);
            this.txtPsQtyPlan.Name = "txtPsQtyPlan";
            this.txtPsQtyPlan.ReadOnly = true;
            this.txtPsQtyPlan.Size = new System.Drawing.Size(212, 37);
            this.txtPsQtyPlan.TabIndex = 84;
            // 
            // txtBoxQtyPlan
            // 
            this.txtBoxQtyPlan.BackColor = System.Drawing.SystemColors.Info;
            this.txtBoxQtyPlan.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.txtBoxQtyPlan.Location = new System.Drawing.Point(254, 344);
            this.txtBoxQtyPlan.Name = "txtBoxQtyPlan";
            this.txtBoxQtyPlan.ReadOnly = true;
            this.txtBoxQtyPlan.Size = new System.Drawing.Size(212, 37);
            this.txtBoxQtyPlan.TabIndex = 83;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(11, 392);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(237, 38);
            this.label10.Text = "P/S Qty Plan";
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular);
            this.label11.Location = new System.Drawing.Point(11, 344);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(237, 38);
            this.label11.Text = "Box Qty Plan";
            // 
            // Form_OutboundDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.txtPsQtyPlan);
            this.Controls.Add(this.txtBoxQtyPlan);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLocationDiv);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.txtPsQty);
            this.Controls.Add(this.txtBoxQty);
            this.Controls.Add(this.txtLocationLast);
            this.Controls.Add(this.txtLocationPlan);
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
            this.Name = "Form_OutboundDetail";
            this.Text = " ";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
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
        private System.Windows.Forms.TextBox txtLocationPlan;
        private System.Windows.Forms.TextBox txtLocationLast;
        private System.Windows.Forms.TextBox txtBoxQty;
        private System.Windows.Forms.TextBox txtPsQty;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblLocationDiv;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPsQtyPlan;
        private System.Windows.Forms.TextBox txtBoxQtyPlan;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
    }
}
