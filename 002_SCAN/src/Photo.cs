/*
 * Shows one fixed picture from the form's resources, three fixed text labels and an OK button that
 * closes the form. InitializeComponent builds the controls and wires the Load and button handlers.
 * On Load, the layout is handed to a resize step only on 240-pixel-wide screens, and the maximize
 * and minimize box flags are flipped.
 */
using System;
using System.Windows.Forms;


namespace SCAN
{
    /// <summary>
    /// Form
    /// </summary>
    public class Photo : System.Windows.Forms.Form
    {
        #region 変数

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// The OK button; InitializeComponent wires its Click to button3_Click_1.
        /// </summary>
        private System.Windows.Forms.Button Photo_close;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Photo()
        {
            //フォームコントロールの作成
            InitializeComponent();
        }
        #endregion

        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();

        }

        private void Photo_Load(object sender, EventArgs e)
        {
            // Only a primary screen exactly 240 pixels wide takes this path; any other width keeps
            // the designer layout.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                SCAN.resolution.ScreenSize.VGAtoQVGA(this);
            }
            // Inverts rather than sets, so each flag ends up opposite to its value when Load runs.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            //動作ディレクトリおよびファイル名取得
            string fullPath = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;
            // Index of the last backslash in the module path, or -1 if the path has none.
            int posi = fullPath.LastIndexOf("\\");
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            this.Close();
        }



        #region プロセス

        /// <summary>
        /// フォームのメモリ解放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose が未実行か
            if (disposing && components != null)
            {
                // コントロールリソースの解放 
                components.Dispose();
            }
            // 基底クラスのメソッド呼び出し 
            base.Dispose(disposing);
        }

        #endregion


        /// <summary>
        /// コントロール生成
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

    }
}
