/*
 * Works as the outbound submenu. On load it records itself as the shared instance and shows the
 * logged-in user and device taken from the login form. Each button opens one outbound screen and
 * hides this menu. The three simple buttons all open the same simple outbound form and differ only
 * in the mode string passed to it. Back, also reachable with F1 because the designer sets
 * KeyPreview, reopens the main menu and closes this form.
 */
using System;
using System.Windows.Forms;

namespace SCAN
{
    public partial class Form_OutboundMenu : Form
    {
        public Form_OutboundMenu()
        {
            InitializeComponent();
        }

        private void Form_OutboundMenu_Load(object sender, EventArgs e)
        {
            // On a 240-pixel-wide primary screen, resolution.ScreenSize rescales the layout before
            // the labels are filled.
            if (Screen.PrimaryScreen.Bounds.Width == 240) resolution.ScreenSize.VGAtoQVGA(this);
            // These flip the current values rather than set them, so each Load call inverts them.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            // Other forms can reach this menu through the static field only after Load has run.
            Form_OutboundMenu._Form_Instance = this;
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            lbDevNo.Text = Form_Login._Form_LoginInstance.DevNO;
        }

        private void btnOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundSchedule();
            form.Show();
            this.Hide();
        }

        private void btnRecheckOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundRecheck();
            form.Show();
            this.Hide();
        }

        private void btnRepackOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundRepack();
            form.Show();
            this.Hide();
        }

        /// <summary>
        /// Closing rather than hiding disposes this menu, so a new instance is needed to return
        /// here.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            Form_Menu._Form_MenuInstance.Show();
            this.Close();
        }

        private void btnSimOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundSimple("OB");
            form.Show();
            this.Hide();
        }

        private void Form_OutboundMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is compared by its name text, and F1 acts exactly like the Back button.
            if (e.KeyCode.ToString() == "F1")
            {
                this.btnBack_Click(sender, e);
            }
        }

        private void btnSimRepackOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundSimple("OB_RP");
            form.Show();
            this.Hide();
        }

        private void btnSimRecheckOutbound_Click(object sender, EventArgs e)
        {
            Form form = new Form_OutboundSimple("OB_RC");
            form.Show();
            this.Hide();
        }


    }
}
