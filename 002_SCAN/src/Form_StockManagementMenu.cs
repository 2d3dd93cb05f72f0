/*
 * Menu that opens one of three stock screens or returns to the main menu. Each stock button
 * creates a new screen, shows it and hides this menu rather than closing it, so the instance
 * stored at load stays usable. Back, or the F1 key, shows the main menu's static instance and
 * closes this form.
 */
using System;
using System.Windows.Forms;

namespace SCAN
{
    public partial class Form_StockManagementMenu : Form
    {
        public Form_StockManagementMenu()
        {
            InitializeComponent();
        }

        private void Form_StockManagementMenu_Load(object sender, EventArgs e)
        {
            // A 240-pixel-wide screen gets the layout scaled down from VGA to QVGA.
            if (Screen.PrimaryScreen.Bounds.Width == 240) resolution.ScreenSize.VGAtoQVGA(this);
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            // The three stock screens come back to this menu through this static field.
            Form_StockManagementMenu._Form_Instance = this;
            // The login form's static instance must already be set, or these reads fail.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            lbDevNo.Text = Form_Login._Form_LoginInstance.DevNO;
        }

        private void btnChangeLocation_Click(object sender, EventArgs e)
        {
            Form form = new Form_ChangeLocation();
            form.Show();
            this.Hide();
        }

        private void btnStockCheck_Click(object sender, EventArgs e)
        {
            Form form = new Form_StockCheck();
            form.Show();
            this.Hide();
        }

        private void btnStockTaking_Click(object sender, EventArgs e)
        {
            Form form = new Form_StockTaking();
            form.Show();
            this.Hide();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            Form_Menu._Form_MenuInstance.Show();
            this.Close();
        }

        private void Form_StockManagementMenu_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is matched by its enum name, so only F1 acts as Back.
            if (e.KeyCode.ToString() == "F1")
            {
                this.btnBack_Click(sender, e);
            }
        }
    }
}
