namespace SCAN
{
    partial class Form_OutboundMenu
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
            this.btnRepackOutbound = new System.Windows.Forms.Button();
            this.lbDevNo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.btnOutbound = new System.Windows.Forms.Button();
            this.btnRecheckOutbound = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSimOutbound = new System.Windows.Forms.Button();
            this.btnSimRepackOutbound = new System.Windows.Forms.Button();
            this.btnSimRecheckOutbound = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // btnRepackOutbound
            //
            this.btnRepackOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnRepackOutbound.Location = new System.Drawing.Point(230, 305);
            this.btnRepackOutbound.Name = "btnRepackOutbound";
            this.btnRepackOutbound.Size = new System.Drawing.Size(20, 20);
            this.btnRepackOutbound.TabIndex = 27;
            this.btnRepackOutbound.Text = "Repack Outbound";
            this.btnRepackOutbound.Visible = false;
            this.btnRepackOutbound.Click += new System.EventHandler(this.btnRepackOutbound_Click);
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
            // btnOutbound
            //
            this.btnOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnOutbound.Location = new System.Drawing.Point(230, 140);
            this.btnOutbound.Name = "btnOutbound";
            this.btnOutbound.Size = new System.Drawing.Size(20, 20);
            this.btnOutbound.TabIndex = 26;
            this.btnOutbound.Text = "Outbound";
            this.btnOutbound.Visible = false;
            this.btnOutbound.Click += new System.EventHandler(this.btnOutbound_Click);
            //
            // btnRecheckOutbound
            //
            this.btnRecheckOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnRecheckOutbound.Location = new System.Drawing.Point(230, 220);
            this.btnRecheckOutbound.Name = "btnRecheckOutbound";
            this.btnRecheckOutbound.Size = new System.Drawing.Size(20, 20);
            this.btnRecheckOutbound.TabIndex = 25;
            this.btnRecheckOutbound.Text = "Recheck Outbound";
            this.btnRecheckOutbound.Visible = false;
            this.btnRecheckOutbound.Click += new System.EventHandler(this.btnRecheckOutbound_Click);
            //
            // label1
            //
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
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
            this.btnBack.Location = new System.Drawing.Point(14, 526);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(150, 70);
            this.btnBack.TabIndex = 34;
            this.btnBack.Text = "F1  Menu";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            //
            // btnSimOutbound
            //
            this.btnSimOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnSimOutbound.Location = new System.Drawing.Point(66, 118);
            this.btnSimOutbound.Name = "btnSimOutbound";
            this.btnSimOutbound.Size = new System.Drawing.Size(338, 70);
            this.btnSimOutbound.TabIndex = 40;
            this.btnSimOutbound.Text = "Simple Outbound";
            this.btnSimOutbound.Click += new System.EventHandler(this.btnSimOutbound_Click);
            //
            // btnSimRepackOutbound
            //
            this.btnSimRepackOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnSimRepackOutbound.Location = new System.Drawing.Point(66, 281);
            this.btnSimRepackOutbound.Name = "btnSimRepackOutbound";
            this.btnSimRepackOutbound.Size = new System.Drawing.Size(338, 68);
            this.btnSimRepackOutbound.TabIndex = 46;
            this.btnSimRepackOutbound.Text = "Repack Outbound";
            this.btnSimRepackOutbound.Click += new System.EventHandler(this.btnSimRepackOutbound_Click);
            //
            // btnSimRecheckOutbound
            //
            this.btnSimRecheckOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnSimRecheckOutbound.Location = new System.Drawing.Point(66, 200);
            this.btnSimRecheckOutbound.Name = "btnSimRecheckOutbound";
            this.btnSimRecheckOutbound.Size = new System.Drawing.Size(338, 70);
            this.btnSimRecheckOutbound.TabIndex = 52;
            this.btnSimRecheckOutbound.Text = "Recheck Outbound";
            this.btnSimRecheckOutbound.Click += new System.EventHandler(this.btnSimRecheckOutbound_Click);
            //
            // Form_OutboundMenu
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnSimRecheckOutbound);
            this.Controls.Add(this.btnSimRepackOutbound);
            this.Controls.Add(this.btnSimOutbound);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRepackOutbound);
            this.Controls.Add(this.lbDevNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.btnOutbound);
            this.Controls.Add(this.btnRecheckOutbound);
            this.KeyPreview = true;
            this.Name = "Form_OutboundMenu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_OutboundMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_OutboundMenu_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnRepackOutbound;
        private System.Windows.Forms.Label lbDevNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Button btnOutbound;
        private System.Windows.Forms.Button btnRecheckOutbound;

        public static Form_OutboundMenu _Form_Instance;
        public string AppPath = "";
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnSimOutbound;
        private System.Windows.Forms.Button btnSimRepackOutbound;
        private System.Windows.Forms.Button btnSimRecheckOutbound;
    }
}
