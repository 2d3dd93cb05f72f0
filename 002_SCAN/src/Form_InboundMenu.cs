/*
 * A Windows Forms menu screen that sends the user into one of three inbound workflows. On Load it
 * fits the layout to 240-pixel-wide screens and stores itself in a static field. It also shows the
 * user name and device number held by Form_Login's static instance. Each visible button opens a
 * Form_InboundSimple with a mode string and hides this menu. The Back button or F1 shows
 * Form_Menu's static instance again and closes this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;

namespace SCAN
{
    /// <summary>
    /// Summary description for Form_InboundMenu.
    /// </summary>
    public class Form_InboundMenu : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to the running menu in Load so other forms can reach it; it stays null until the
        /// first Load.
        /// </summary>
        public static System.Windows.Forms.Form _Form_Instance = null;
        private System.Windows.Forms.Button btnRepackInbound;
        private System.Windows.Forms.Label lbDevNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Button btnInbound;
        private System.Windows.Forms.Button btnRecheckInbound;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBack;
        private Button btnSimInbound;
        private Button btnSimRepackInbound;
        private Button btnSimRecheckInbound;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form_InboundMenu()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void Form_InboundMenu_Load(object sender, EventArgs e)
        {
            // A primary screen exactly 240 pixels wide gets the VGAtoQVGA conversion; any other
            // width keeps the designed 478-pixel layout.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // These lines flip the current values of both boxes rather than setting fixed values.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            _Form_Instance = this;

            // Form_Login._Form_LoginInstance must be set before this form loads, or these reads
            // fail.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            lbDevNo.Text = Form_Login._Form_LoginInstance.DevNO;            
        }

        private void btnInbound_Click(object sender, EventArgs e)
        {
            Form Form_Inbound_ = new Form_Inbound();
            Form_Inbound_.Show();
            // The menu is hidden, not closed, so this instance stays alive while the inbound form
            // is open.
            this.Hide();
        }

        private void btnRecheckInbound_Click(object sender, EventArgs e)
        {
            Form Form_InboundReCheck_ = new Form_InboundRecheck();
            Form_InboundReCheck_.Show();
            this.Hide();
        }

        private void btnRepackInbound_Click(object sender, EventArgs e)
        {
            Form Form_InboundRepack_ = new Form_InboundRepack();
            Form_InboundRepack_.Show();
            this.Hide();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Form_Menu._Form_MenuInstance.Show();
            // Unlike the forward buttons, this closes the menu instead of hiding it;
            // Form_Menu._Form_MenuInstance must already exist.
            this.Close();
        }

        private void btnSimInbound_Click(object sender, EventArgs e)
        {
            // The mode string picks the flow: "IB" here, with "IB_RP" for repack and "IB_RC" for
            // recheck in the other handlers.
            Form Form_InboundSimple_ = new Form_InboundSimple("IB");
            Form_InboundSimple_.Show();
            this.Hide();
        }

        private void Form_InboundMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so this handler sees F1 even when a button
            // has focus.
            if (e.KeyCode.ToString() == "F1")
            {
                this.btnBack_Click(sender, e);
            }
        }

        private void btnSimRepackInbound_Click(object sender, EventArgs e)
        {
            Form Form_InboundSimple_ = new Form_InboundSimple("IB_RP");
            Form_InboundSimple_.Show();
            this.Hide();
        }

        private void btnSimRecheckInbound_Click(object sender, EventArgs e)
        {
            Form Form_InboundSimple_ = new Form_InboundSimple("IB_RC");
            Form_InboundSimple_.Show();
            this.Hide();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose frees the designer container; a finalizer call passes false
            // and skips this.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRepackInbound = new System.Windows.Forms.Button();
            this.lbDevNo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.btnInbound = new System.Windows.Forms.Button();
            this.btnRecheckInbound = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnSimInbound = new System.Windows.Forms.Button();
            this.btnSimRepackInbound = new System.Windows.Forms.Button();
            this.btnSimRecheckInbound = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnRepackInbound
            // 
            this.btnRepackInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnRepackInbound.Location = new System.Drawing.Point(230, 305);
            this.btnRepackInbound.Name = "btnRepackInbound";
            this.btnRepackInbound.Size = new System.Drawing.Size(20, 20);
            this.btnRepackInbound.TabIndex = 27;
            this.btnRepackInbound.Text = "Repack Inbound";
            this.btnRepackInbound.Visible = false;
            this.btnRepackInbound.Click += new System.EventHandler(this.btnRepackInbound_Click);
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
            // btnInbound
            // 
            this.btnInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnInbound.Location = new System.Drawing.Point(230, 140);
            this.btnInbound.Name = "btnInbound";
            this.btnInbound.Size = new System.Drawing.Size(20, 20);
            this.btnInbound.TabIndex = 26;
            this.btnInbound.Text = "Inbound";
            this.btnInbound.Visible = false;
            this.btnInbound.Click += new System.EventHandler(this.btnInbound_Click);
            // 
            // btnRecheckInbound
            // 
            this.btnRecheckInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnRecheckInbound.Location = new System.Drawing.Point(230, 220);
            this.btnRecheckInbound.Name = "btnRecheckInbound";
            this.btnRecheckInbound.Size = new System.Drawing.Size(20, 20);
            this.btnRecheckInbound.TabIndex = 25;
            this.btnRecheckInbound.Text = "Recheck Inbound";
            this.btnRecheckInbound.Visible = false;
            this.btnRecheckInbound.Click += new System.EventHandler(this.btnRecheckInbound_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Inbound";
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
            // btnSimInbound
            // 
            this.btnSimInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            this.btnSimInbound.Location = new System.Drawing.Point(66, 118);
            this.btnSimInbound.Name = "btnSimInbound";
            this.btnSimInbound.Size = new System.Drawing.Size(338, 70);
            this.btnSimInbound.TabIndex = 40;
            this.btnSimInbound.Text = "Simple Inbound";
            this.btnSimInbound.Click += new System.EventHandler(this.btnSimInbound_Click);
            // 
            // btnSimRepackInbound
            // 
            this.btnSimRepackInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnSimRepackInbound.Location = new System.Drawing.Point(66, 281);
            this.btnSimRepackInbound.Name = "btnSimRepackInbound";
            this.btnSimRepackInbound.Size = new System.Drawing.Size(338, 68);
            this.btnSimRepackInbound.TabIndex = 46;
            this.btnSimRepackInbound.Text = "Repack Inbound";
            this.btnSimRepackInbound.Click += new System.EventHandler(this.btnSimRepackInbound_Click);
            // 
            // btnSimRecheckInbound
            // 
            this.btnSimRecheckInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnSimRecheckInbound.Location = new System.Drawing.Point(66, 200);
            this.btnSimRecheckInbound.Name = "btnSimRecheckInbound";
            this.btnSimRecheckInbound.Size = new System.Drawing.Size(338, 70);
            this.btnSimRecheckInbound.TabIndex = 52;
            this.btnSimRecheckInbound.Text = "Recheck Inbound";
            this.btnSimRecheckInbound.Click += new System.EventHandler(this.btnSimRecheckInbound_Click);
            // 
            // Form_InboundMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnSimRecheckInbound);
            this.Controls.Add(this.btnSimRepackInbound);
            this.Controls.Add(this.btnSimInbound);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRepackInbound);
            this.Controls.Add(this.lbDevNo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.btnInbound);
            this.Controls.Add(this.btnRecheckInbound);
            this.KeyPreview = true;
            this.Name = "Form_InboundMenu";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_InboundMenu_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_InboundMenu_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
