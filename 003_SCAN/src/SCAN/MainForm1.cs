/*
 * Start form with one button that opens the OCR settings form and hides itself. At load it scales
 * for a 240-pixel screen, switches off its maximize and minimize buttons, and stores itself in the
 * static instance. The button reuses MainForm2's static instance when it is set and creates a new
 * MainForm2 only when it is null.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 

namespace SCAN
{
    ///////////////////////////////////////////////////////////////////////////////////
    //! メインフォーム（デシジョンフォーム）
    ///////////////////////////////////////////////////////////////////////////////////
    public class MainForm1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btn_OcrSetting;
        //! デシジョン用フォーム
        public static MainForm1 _MainForm1Instance;

        public MainForm1()
        {
            InitializeComponent();
        }

        //! 
        /*!
          フォームロード時の処理
          OS事に画面サイズ・フォントサイズを変更
          ポップアップ時は、リサイズ・最小化ボタンを消す
        */
        //! 
        private void MainForm1_Load(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // InitializeComponent leaves both properties at the Form default of true, so these
            // toggles turn them off. PassErr's designer sets them to false, so the same toggles
            // turn them on there.
            MaximizeBox = !MaximizeBox;
            MinimizeBox = !MinimizeBox;
            // MainForm2 comes back to this form through this static field.
            _MainForm1Instance = this;
        }

        //! OCR設定関連ボタンクリック時の処理
        /*! 
         OCR設定関連フォームを表示し、このフォームを隠す
        */
        //! 
        private void btn_OcrSetting_Click(object sender, EventArgs e)
        {
            // MainForm2 is only hidden by its back button, so the form loaded once is shown again.
            if (MainForm2._MainForm2Instance == null)
            {
                // The new form is not stored here. Later clicks reuse it only once MainForm2
                // itself has set _MainForm2Instance.
                new MainForm2().Show();
            }
            else
            {
                MainForm2._MainForm2Instance.Show();
            }
            // Hidden, not closed, so MainForm2 can show this same instance again.
            this.Hide();
        }

        //! フォームで使用している資源をすべて解放する
        /*! 
         \param disposing マネージ リソースを破棄する場合は true を指定し、	その他の場合は false を指定する
         */
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        //! デザイナーのサポートに必要なメソッドです。コードエディタで変更しないでください
        private void InitializeComponent()
        {
            this.btn_OcrSetting = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_OcrSetting
            // 
            this.btn_OcrSetting.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.btn_OcrSetting.Location = new System.Drawing.Point(5, 5);
            this.btn_OcrSetting.Name = "btn_OcrSetting";
            this.btn_OcrSetting.Size = new System.Drawing.Size(230, 39);
            this.btn_OcrSetting.TabIndex = 0;
            this.btn_OcrSetting.Text = "■OCR設定関連";
            this.btn_OcrSetting.Click += new System.EventHandler(this.btn_OcrSetting_Click);
            // 
            // MainForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.Controls.Add(this.btn_OcrSetting);
            this.Name = "MainForm1";
            this.Text = "端末ライブラリAPI[SCAN]サンプル(C#)";
            this.Load += new System.EventHandler(this.MainForm1_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
