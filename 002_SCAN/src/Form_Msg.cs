/*
 * Shows a message window: the caller passes the text and its color, one large label displays them,
 * and pressing OK closes the window. On load the layout switches to the smaller screen size when
 * the primary display is 240 pixels wide. The window stays on top of other windows.
 */
using System.Windows.Forms;

namespace SCAN
{
    public class Form_Msg : Form
    {
        private MainMenu mainMenu1;
        private Label lblMessage;
        private Button btnOk;
        private System.ComponentModel.IContainer components = null;

        public Form_Msg(string message, System.Drawing.Color color)
        {
            InitializeComponent();
            // These are set after InitializeComponent because the label does not exist before that
            // call.
            lblMessage.Text = message;
            lblMessage.ForeColor = color;
        }
        //自画面を閉じるプログラム
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void Success_Load(object sender, System.EventArgs e)
        {
            //VGA/QVGA自動切替
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            MaximizeBox = false;      //最大化ボタン無効
            MinimizeBox = false;      //最小化ボタン無効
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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Meiryo UI", 28F, System.Drawing.FontStyle.Regular);
            this.lblMessage.Location = new System.Drawing.Point(3, 14);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(472, 93);
            this.lblMessage.Text = "label1";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.PaleGreen;
            this.btnOk.Font = new System.Drawing.Font("Meiryo UI", 36F, System.Drawing.FontStyle.Regular);
            this.btnOk.Location = new System.Drawing.Point(125, 120);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(226, 66);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // Form_Msg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 215);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblMessage);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Msg";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Success_Load);
            this.ResumeLayout(false);
        }
    }
}
