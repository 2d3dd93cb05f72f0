/*
 * Shows a "Matched" notice with a large OK button that just closes the form. On a 240-pixel-wide
 * primary screen the load handler scales the layout down first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SCAN
{
    public class Success : Form
    {
        private MainMenu mainMenu1;
        private Label label2;
        private Button button3;
        private System.ComponentModel.IContainer components = null;
        public Success()
        {
            InitializeComponent();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Success_Load(object sender, EventArgs e)
        {
            // Only this width triggers scaling; other screens keep the 478-wide designed layout.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.label2 = new Label();
            this.button3 = new Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Font = new Font("Meiryo UI", 28F, FontStyle.Regular);
            this.label2.Location = new Point(28, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(421, 55);
            this.label2.Text = "Matched";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // button3
            // 
            this.button3.BackColor = Color.PaleGreen;
            this.button3.Font = new Font("Meiryo UI", 36F, FontStyle.Regular);
            this.button3.Location = new Point(125, 120);
            this.button3.Name = "button3";
            this.button3.Size = new Size(226, 66);
            this.button3.TabIndex = 18;
            this.button3.Text = "OK";
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // Success
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 215);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label2);
            this.Location = new Point(0, 120);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Success";
            this.TopMost = true;
            this.Load += new EventHandler(this.Success_Load);
            this.ResumeLayout(false);
        }
    }
}
