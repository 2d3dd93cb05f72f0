namespace SCAN
{
    partial class Form_InboundRepack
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
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.btnMenu = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtPickerProduct = new System.Windows.Forms.DateTimePicker();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lblInboundDate = new System.Windows.Forms.Label();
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
            this.label1.Text = "Repack Inbound";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte) (128)), ((System.Byte) (128)), ((System.Byte) (128)));
            this.dataGrid.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.dataGrid.Location = new System.Drawing.Point(2, 181);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(475, 353);
            this.dataGrid.TabIndex = 13;
            // 
            // btnMenu
            // 
            this.btnMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnMenu.Location = new System.Drawing.Point(3, 540);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(100, 50);
            this.btnMenu.TabIndex = 27;
            this.btnMenu.Text = "Menu";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(189, 38);
            this.label3.Text = "Inbound Date";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 38);
            this.label2.Text = "Product Date";
            // 
            // dtPickerProduct
            // 
            this.dtPickerProduct.CustomFormat = "dd/MM/yyyy";
            this.dtPickerProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.dtPickerProduct.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerProduct.Location = new System.Drawing.Point(212, 140);
            this.dtPickerProduct.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
            this.dtPickerProduct.Name = "dtPickerProduct";
            this.dtPickerProduct.Size = new System.Drawing.Size(260, 38);
            this.dtPickerProduct.TabIndex = 33;
            this.dtPickerProduct.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
            this.dtPickerProduct.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            this.dtPickerProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datePicker_KeyDown);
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
            // lblInboundDate
            // 
            this.lblInboundDate.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblInboundDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.lblInboundDate.Location = new System.Drawing.Point(212, 95);
            this.lblInboundDate.Name = "lblInboundDate";
            this.lblInboundDate.Size = new System.Drawing.Size(260, 38);
            this.lblInboundDate.Text = "lblInboundDate";
            // 
            // Form_InboundRepack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblInboundDate);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.dtPickerProduct);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_InboundRepack";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Activated += new System.EventHandler(this.Form_InboundRepack_Activated);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtPickerProduct;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lblInboundDate;
    }
}
