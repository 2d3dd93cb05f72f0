/*
 * The main menu form opens after login and links to the work screens. On Load it shows the user
 * name and device number read from the login form's static instance, stores the program folder in
 * AppPath and publishes itself in a static field. Each work button creates a new screen, shows it
 * and hides the menu, which stays alive. When the menu is closed, it closes the login form and
 * every screen still held in a static instance field.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

namespace SCAN
{
    using System.ComponentModel;
    using SCAN.lib;

    /// <summary>
    /// Form_Menu Screen Class
    /// </summary>
    public class Form_Menu : Form
    {
        private System.Windows.Forms.Button btnOutbound;
        private System.Windows.Forms.Button btnInbound;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDataSync;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbDevNo;
        private System.Windows.Forms.Button btnStockManagement;
        private System.Windows.Forms.Button btnQrMatching;

        /// <summary>
        /// Set only in Form_Menu_Load, so it stays null until the form has been loaded once.
        /// </summary>
        public static Form_Menu _Form_MenuInstance;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The work buttons share x = 66 and a width of 338 and are stacked from y = 108 to y =
        /// 511, about 81 pixels apart. With ControlBox false the window has no caption buttons, and
        /// TopMost keeps it above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnOutbound = new System.Windows.Forms.Button();
            this.btnInbound = new System.Windows.Forms.Button();
            this.btnDataSync = new System.Windows.Forms.Button();
            this.lbUser = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbDevNo = new System.Windows.Forms.Label();
            this.btnStockManagement = new System.Windows.Forms.Button();
            this.btnQrMatching = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Main Menu";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOutbound
            // 
            this.btnOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnOutbound.Location = new System.Drawing.Point(66, 189);
            this.btnOutbound.Name = "btnOutbound";
            this.btnOutbound.Size = new System.Drawing.Size(338, 70);
            this.btnOutbound.TabIndex = 8;
            this.btnOutbound.Text = "Outbound";
            this.btnOutbound.Click += new System.EventHandler(this.btnOutbound_Click);
            // 
            // btnInbound
            // 
            this.btnInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnInbound.Location = new System.Drawing.Point(66, 108);
            this.btnInbound.Name = "btnInbound";
            this.btnInbound.Size = new System.Drawing.Size(338, 70);
            this.btnInbound.TabIndex = 9;
            this.btnInbound.Text = "Inbound";
            this.btnInbound.Click += new System.EventHandler(this.btnInbound_Click);
            // 
            // btnDataSync
            // 
            this.btnDataSync.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnDataSync.Location = new System.Drawing.Point(66, 349);
            this.btnDataSync.Name = "btnDataSync";
            this.btnDataSync.Size = new System.Drawing.Size(338, 70);
            this.btnDataSync.TabIndex = 13;
            this.btnDataSync.Text = "Data sync";
            this.btnDataSync.Click += new System.EventHandler(this.btnDataSync_Click);
            // 
            // lbUser
            // 
            this.lbUser.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbUser.Location = new System.Drawing.Point(93, 55);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(169, 38);
            this.lbUser.Text = "UserName";
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnClose.Location = new System.Drawing.Point(66, 511);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(338, 70);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "App Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbUserTitle.Location = new System.Drawing.Point(3, 51);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new System.Drawing.Size(84, 38);
            this.lbUserTitle.Text = "User :";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(268, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 38);
            this.label2.Text = "Dev :";
            // 
            // lbDevNo
            // 
            this.lbDevNo.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbDevNo.Location = new System.Drawing.Point(348, 54);
            this.lbDevNo.Name = "lbDevNo";
            this.lbDevNo.Size = new System.Drawing.Size(127, 38);
            this.lbDevNo.Text = "DevNo";
            // 
            // btnStockManagement
            // 
            this.btnStockManagement.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnStockManagement.Location = new System.Drawing.Point(66, 270);
            this.btnStockManagement.Name = "btnStockManagement";
            this.btnStockManagement.Size = new System.Drawing.Size(338, 68);
            this.btnStockManagement.TabIndex = 20;
            this.btnStockManagement.Text = "Stock Management";
            this.btnStockManagement.Click += new System.EventHandler(this.btnStockManagement_Click);
            // 
            // btnQrMatching
            // 
            this.btnQrMatching.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnQrMatching.Location = new System.Drawing.Point(66, 430);
            this.btnQrMatching.Name = "btnQrMatching";
            this.btnQrMatching.Size = new System.Drawing.Size(338, 70);
            this.btnQrMatching.TabIndex = 15;
            this.btnQrMatching.Text = "QR Matching";
            this.btnQrMatching.Click += new System.EventHandler(this.btnQrMatching_Click);
            // 
            // Form_Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnQrMatching);
            this.Controls.Add(this.btnStockManagement);
            this.Controls.Add(this.lbDevNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDataSync);
            this.Controls.Add(this.btnInbound);
            this.Controls.Add(this.btnOutbound);
            this.Name = "Form_Menu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Menu_Load);
            this.Closed += new System.EventHandler(this.Form_Menu_Closed);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds the folder of the program's first module. It is empty until Load has run.
        /// </summary>
        public String AppPath = "";
        public Form_Menu()
        {
            InitializeComponent();
            
        }
        private void Form_Menu_Load(object sender, EventArgs e)
        {
            // Only a primary screen exactly 240 pixels wide gets its layout passed to
            // resolution.ScreenSize.VGAtoQVGA. Any other width keeps the designer layout.
            if (Screen.PrimaryScreen.Bounds.Width == 240) { resolution.ScreenSize.VGAtoQVGA(this); }

            // These flip the current values instead of setting them. The result therefore depends
            // on their state before Load.
            this.MaximizeBox = !this.MaximizeBox;       // Maximize
            this.MinimizeBox = !this.MinimizeBox;       // Minimize
            Form_Menu._Form_MenuInstance = this;

            // The path of the first module is cut at its last directory separator to keep only the folder,
            // e.g. "\Program Files\Scan\app.exe" gives "\Program Files\Scan".
            string path = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;
            // The path must contain a separator. With none, index is -1 and Substring throws
            // ArgumentOutOfRangeException.
            int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            AppPath = path.Substring(0, index);

            // Form_Login._Form_LoginInstance must already be set when the menu loads, or these
            // reads throw.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            lbDevNo.Text = Form_Login._Form_LoginInstance.DevNO;

        }

        /// <summary>
        /// Every click builds a new screen instance. The menu is hidden rather than closed, so its
        /// Closed handler does not run.
        /// </summary>
        private void btnInbound_Click(object sender, EventArgs e)
        {
            Form temp= new Form_InboundMenu();
            temp.Show();
            this.Hide();
        }

        private void btnOutbound_Click(object sender, EventArgs e)
        {
            Form temp = new Form_OutboundMenu();
            temp.Show();
            this.Hide();
        }

        private void btnStockManagement_Click(object sender, EventArgs e)
        {
            Form temp = new Form_StockManagementMenu();
            temp.Show();
            this.Hide();
        }

        private void btnQrMatching_Click(object sender, EventArgs e)
        {
            Form temp = new Form_QrMatching();
            temp.Show();
            this.Hide();
        }

        private void btnDataSync_Click(object sender, EventArgs e)
        {
            Form temp = new Form_DS();
            temp.Show();
            this.Hide();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // This closes all open forms and ends the message loop.
            Application.Exit();
        }

        /// <summary>
        /// The login form is closed first. Then each screen kept in a static instance field is
        /// closed and disposed, and any whose field is null is skipped.
        /// </summary>
        private void Form_Menu_Closed(object sender, EventArgs e)
        {
            Form_Login._Form_LoginInstance.Close();
            if(Form_InboundMenu._Form_Instance != null)
            {
                Form_InboundMenu._Form_Instance.Close();
                Form_InboundMenu._Form_Instance.Dispose();
            }

            if (Form_OutboundMenu._Form_Instance != null)
            {
                Form_OutboundMenu._Form_Instance.Close();
                Form_OutboundMenu._Form_Instance.Dispose();
            }
            //Stock Management
            if (Form_StockManagementMenu._Form_Instance!= null)
            {
                Form_StockManagementMenu._Form_Instance.Close();
                Form_StockManagementMenu._Form_Instance.Dispose();
            }

            if (Form_DS._Form_Instance != null)
            {
                Form_DS._Form_Instance.Close();
                Form_DS._Form_Instance.Dispose();
            }

        }

    }
}
