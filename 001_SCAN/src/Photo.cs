using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SCAN
{
    /// <summary>
    /// Shows a fixed picture with item, packing and unit labels. The OK button closes it.
    /// </summary>
    public class Photo : Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;

        private System.Windows.Forms.PictureBox pictureBox1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label label3;

        private System.Windows.Forms.Button Photo_close;

        // 必要なデザイナ変数です。
        private System.ComponentModel.IContainer components = null;

        public Photo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Photo));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Photo_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(451, 345);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 28F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(13, 372);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 55);
            this.label2.Text = "Item A";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 28F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(13, 422);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(433, 55);
            this.label1.Text = "Packing Type : Carton";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 28F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(64, 475);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(314, 55);
            this.label3.Text = "UOM Type : kg";
            // 
            // Photo_close
            // 
            this.Photo_close.BackColor = System.Drawing.Color.PaleGreen;
            this.Photo_close.Font = new System.Drawing.Font("Meiryo UI", 36F, System.Drawing.FontStyle.Regular);
            this.Photo_close.Location = new System.Drawing.Point(124, 533);
            this.Photo_close.Name = "Photo_close";
            this.Photo_close.Size = new System.Drawing.Size(226, 66);
            this.Photo_close.TabIndex = 17;
            this.Photo_close.Text = "OK";
            this.Photo_close.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // Photo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.Controls.Add(this.Photo_close);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Photo";
            this.Load += new System.EventHandler(this.Photo_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void button3_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Photo_Load(object sender, System.EventArgs e)
        {
            // Same scaling as the other screens: the layout is drawn at 478 wide and reduced on
            // 240-wide displays.
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            // Maximize, Minimize control disable
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            string strPath = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;// exeの存在するフォルダのフルパスを取得する
            int len = strPath.LastIndexOf("\\");// exeの存在するフォルダのフルパスからExeファイル名を除くと、exeの存在するフォルダのパスが取り出せる
        }

        /// <summary>
        /// This is the handler wired to the OK button in InitializeComponent.
        /// </summary>
        private void button3_Click_1(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
