namespace SCAN
{
    partial class Form_StockManagementMenu
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbDevNo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnChangeLocation = new System.Windows.Forms.Button();
            this.btnStockCheck = new System.Windows.Forms.Button();
            this.btnStockTaking = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lbDevNo
            //
            this.lbDevNo.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbDevNo.Location = new System.Drawing.Point(348, 64);
            this.lbDevNo.Name = "lbDevNo";
            this.lbDevNo.Size = new System.Drawing.Size(127, 38);
            this.lbDevNo.Text = "DevNo";
            //
            // label2
            //
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(268, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 38);
            this.label2.Text = "Dev :";
            //
            // lbUserTitle
            //
            this.lbUserTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbUserTitle.Location = new System.Drawing.Point(3, 61);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new System.Drawing.Size(84, 38);
            this.lbUserTitle.Text = "User :";
            //
            // lbUser
            //
            this.lbUser.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbUser.Location = new System.Drawing.Point(93, 65);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(169, 38);
            this.lbUser.Text = "UserName";
            //
            // label1
            //
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Stock Management";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // btnBack
            //
            this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnBack.Location = new System.Drawing.Point(14, 526);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(150, 70);
            this.btnBack.TabIndex = 34;
            this.btnBack.Text = "F1  Menu";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            //
            // btnChangeLocation
            //
            this.btnChangeLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnChangeLocation.Location = new System.Drawing.Point(66, 118);
            this.btnChangeLocation.Name = "btnChangeLocation";
            this.btnChangeLocation.Size = new System.Drawing.Size(338, 70);
            this.btnChangeLocation.TabIndex = 40;
            this.btnChangeLocation.Text = "Change Location";
            this.btnChangeLocation.Click += new System.EventHandler(this.btnChangeLocation_Click);
            //
            // btnStockCheck
            //
            this.btnStockCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnStockCheck.Location = new System.Drawing.Point(66, 200);
            this.btnStockCheck.Name = "btnStockCheck";
            this.btnStockCheck.Size = new System.Drawing.Size(338, 70);
            this.btnStockCheck.TabIndex = 46;
            this.btnStockCheck.Text = "Stock Check";
            this.btnStockCheck.Click += new System.EventHandler(this.btnStockCheck_Click);
            //
            // btnStockTaking
            //
            this.btnStockTaking.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnStockTaking.Location = new System.Drawing.Point(66, 281);
            this.btnStockTaking.Name = "btnStockTaking";
            this.btnStockTaking.Size = new System.Drawing.Size(338, 68);
            this.btnStockTaking.TabIndex = 52;
            this.btnStockTaking.Text = "Stocktaking";
            this.btnStockTaking.Click += new System.EventHandler(this.btnStockTaking_Click);
            //
            // Form_StockManagementMenu
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnStockTaking);
            this.Controls.Add(this.btnStockCheck);
            this.Controls.Add(this.btnChangeLocation);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbDevNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.KeyPreview = true;
            this.Name = "Form_StockManagementMenu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_StockManagementMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_StockManagementMenu_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbDevNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;

        public static Form_StockManagementMenu _Form_Instance;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnChangeLocation;
        private System.Windows.Forms.Button btnStockCheck;
        private System.Windows.Forms.Button btnStockTaking;
    }
}
