/*
 * Tests the scanner library's OCR settings through two buttons. The format button fills all thirty
 * sub-format slots of a detail-format value with the same character settings. It marshals that
 * value to unmanaged memory, writes it with btScanSetProperty, reads it back to show some fields,
 * and then registers format 10 through btScanRegisterFormat. The config button saves the OCR
 * configuration to an ini file beside the executable and loads it back. Load scales the layout for
 * small screens, publishes the instance in a static field and computes AppPath, which the config
 * button relies on.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using System.Resources; 

using Microsoft.WindowsCE.Forms; 
using Bt.LibDef; 
using Bt.ScanLib; 
using System.Runtime.InteropServices; 
using System.Text; 

namespace SCAN
{
    ///////////////////////////////////////////////////////////////////////////////////
    //! フォーマット読み取りフォーム
    ///////////////////////////////////////////////////////////////////////////////////
    public class MainForm2 : Form
    {
        /// <summary>
        /// Designer container that InitializeComponent never assigns, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnPrev;
        private Label label1;
        //! OCR設定関連フォーム
        //デシジョン用フォーム
        public static MainForm2 _MainForm2Instance;
        private Button btn_ScanOcrConfig;
        private Button btn_ScanOcrFormat;
        //実行ファイルまでのパス
        public String AppPath = "";

        public MainForm2()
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
        private void MainForm2_Load(object sender, EventArgs e)
        {
            // A 240-pixel-wide screen gets the designer layout, which is sized for a 478-wide
            // client area, halved by VGAtoQVGA. This must follow InitializeComponent, because only
            // controls already in this.Controls are scaled.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // Each flag is toggled rather than assigned, so the result depends on its value when
            // Load runs; the designer code sets neither flag, so each starts from the Form
            // default.
            MaximizeBox = !MaximizeBox;
            MinimizeBox = !MinimizeBox;
            // The form is published only after it has loaded, so code that reads the static field
            // earlier sees null.
            _MainForm2Instance = this;
            //基底モジュールのフルパス取得
            String modulePath = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;
            // The folder part of the module path, cut at its last directory separator (a
            // backslash on the device). The ini file is saved and loaded here.
            int last_pos = modulePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            // Substring drops the separator itself, so callers must append one before a file name:
            // for example, \Program Files\SCAN\SCAN.exe gives \Program Files\SCAN.
            AppPath = modulePath.Substring(0, last_pos);
        }

        //! インデックスを指定してフォーマット構造体のサブ書式を変更する
        /*!
        \param  index 変更したいサブ書式のインデックス
        \param  dstFmt サブ書式変更後のフォーマット構造体
        \param  srcFmtEach 変更するサブ書式                
        */
        //! 
        private void SetFormatEach(int index, ref BT_SCAN_OCR_DETAIL_FORMAT dstFmt,
            BT_SCAN_OCR_FORMAT_EACH srcFmtEach)
        {
            // Maps a zero-based index to the matching named field: index 0 sets FormatEach01 and
            // index 29 sets FormatEach30. An index outside 0 to 29 matches no case and leaves
            // dstFmt unchanged without any error.
            switch (index)
            {
                case 0:
                    dstFmt.FormatEach01 = srcFmtEach;
                    break;
                case 1:
                    dstFmt.FormatEach02 = srcFmtEach;
                    break;
                case 2:
                    dstFmt.FormatEach03 = srcFmtEach;
                    break;
                case 3:
                    dstFmt.FormatEach04 = srcFmtEach;
                    break;
                case 4:
                    dstFmt.FormatEach05 = srcFmtEach;
                    break;
                case 5:
                    dstFmt.FormatEach06 = srcFmtEach;
                    break;
                case 6:
                    dstFmt.FormatEach07 = srcFmtEach;
                    break;
                case 7:
                    dstFmt.FormatEach08 = srcFmtEach;
                    break;
                case 8:
                    dstFmt.FormatEach09 = srcFmtEach;
                    break;
                case 9:
                    dstFmt.FormatEach10 = srcFmtEach;
                    break;
                case 10:
                    dstFmt.FormatEach11 = srcFmtEach;
                    break;
                case 11:
                    dstFmt.FormatEach12 = srcFmtEach;
                    break;
                case 12:
                    dstFmt.FormatEach13 = srcFmtEach;
                    break;
                case 13:
                    dstFmt.FormatEach14 = srcFmtEach;
                    break;
                case 14:
                    dstFmt.FormatEach15 = srcFmtEach;
                    break;
                case 15:
                    dstFmt.FormatEach16 = srcFmtEach;
                    break;
                case 16:
                    dstFmt.FormatEach17 = srcFmtEach;
                    break;
                case 17:
                    dstFmt.FormatEach18 = srcFmtEach;
                    break;
                case 18:
                    dstFmt.FormatEach19 = srcFmtEach;
                    break;
                case 19:
                    dstFmt.FormatEach20 = srcFmtEach;
                    break;
                case 20:
                    dstFmt.FormatEach21 = srcFmtEach;
                    break;
                case 21:
                    dstFmt.FormatEach22 = srcFmtEach;
                    break;
                case 22:
                    dstFmt.FormatEach23 = srcFmtEach;
                    break;
                case 23:
                    dstFmt.FormatEach24 = srcFmtEach;
                    break;
                case 24:
                    dstFmt.FormatEach25 = srcFmtEach;
                    break;
                case 25:
                    dstFmt.FormatEach26 = srcFmtEach;
                    break;
                case 26:
                    dstFmt.FormatEach27 = srcFmtEach;
                    break;
                case 27:
                    dstFmt.FormatEach28 = srcFmtEach;
                    break;
                case 28:
                    dstFmt.FormatEach29 = srcFmtEach;
                    break;
                case 29:
                    dstFmt.FormatEach30 = srcFmtEach;
                    break;
            }
        }

        //! インデックスを指定してフォーマット構造体のサブ書式を取得
        /*!
        \param  index 取得したいサブ書式のインデックス
        \param  dstFmtEach 取得したサブ書式
        \param  srcFmt 取得したいサブ書式を含むフォーマット構造体
        */
        //!
        private void GetFormatEach(int index, ref BT_SCAN_OCR_FORMAT_EACH dstFmtEach,
            BT_SCAN_OCR_DETAIL_FORMAT srcFmt)
        {
            // Reads the field for an index from 0 to 29 into dstFmtEach, so index 9 yields
            // FormatEach10. For any other index no case matches, and dstFmtEach keeps the value
            // the caller passed in.
            switch (index)
            {
                case 0:
                    dstFmtEach = srcFmt.FormatEach01;
                    break;
                case 1:
                    dstFmtEach = srcFmt.FormatEach02;
                    break;
                case 2:
                    dstFmtEach = srcFmt.FormatEach03;
                    break;
                case 3:
                    dstFmtEach = srcFmt.FormatEach04;
                    break;
                case 4:
                    dstFmtEach = srcFmt.FormatEach05;
                    break;
                case 5:
                    dstFmtEach = srcFmt.FormatEach06;
                    break;
                case 6:
                    dstFmtEach = srcFmt.FormatEach07;
                    break;
                case 7:
                    dstFmtEach = srcFmt.FormatEach08;
                    break;
                case 8:
                    dstFmtEach = srcFmt.FormatEach09;
                    break;
                case 9:
                    dstFmtEach = srcFmt.FormatEach10;
                    break;
                case 10:
                    dstFmtEach = srcFmt.FormatEach11;
                    break;
                case 11:
                    dstFmtEach = srcFmt.FormatEach12;
                    break;
                case 12:
                    dstFmtEach = srcFmt.FormatEach13;
                    break;
                case 13:
                    dstFmtEach = srcFmt.FormatEach14;
                    break;
                case 14:
                    dstFmtEach = srcFmt.FormatEach15;
                    break;
                case 15:
                    dstFmtEach = srcFmt.FormatEach16;
                    break;
                case 16:
                    dstFmtEach = srcFmt.FormatEach17;
                    break;
                case 17:
                    dstFmtEach = srcFmt.FormatEach18;
                    break;
                case 18:
                    dstFmtEach = srcFmt.FormatEach19;
                    break;
                case 19:
                    dstFmtEach = srcFmt.FormatEach20;
                    break;
                case 20:
                    dstFmtEach = srcFmt.FormatEach21;
                    break;
                case 21:
                    dstFmtEach = srcFmt.FormatEach22;
                    break;
                case 22:
                    dstFmtEach = srcFmt.FormatEach23;
                    break;
                case 23:
                    dstFmtEach = srcFmt.FormatEach24;
                    break;
                case 24:
                    dstFmtEach = srcFmt.FormatEach25;
                    break;
                case 25:
                    dstFmtEach = srcFmt.FormatEach26;
                    break;
                case 26:
                    dstFmtEach = srcFmt.FormatEach27;
                    break;
                case 27:
                    dstFmtEach = srcFmt.FormatEach28;
                    break;
                case 28:
                    dstFmtEach = srcFmt.FormatEach29;
                    break;
                case 29:
                    dstFmtEach = srcFmt.FormatEach30;
                    break;
            }
        }

        //! フォーマット登録ボタンクリック時の処理
        /*!
          フォーマット構造体を設定して、DLLのAPIを呼出して、
          フォーマットを登録する。
          登録したフォーマットを取得して、構造体の中身を表示する。
          フォーマット番号10番に文字列用フォーマットを登録します。
        */
        //! 
        private void btn_ScanOcrFormat_Click(object sender, EventArgs e)
        {
            int ret = 0;
            string sMessage = "";			

            try
            {
                // ボーコード定義構造体
                BT_SCAN_OCR_DETAIL_FORMAT stOcrFmt = new BT_SCAN_OCR_DETAIL_FORMAT();
                //ポインター構造体へ構造体共通初期化
                IntPtr ptrOCRFmt = Marshal.AllocCoTaskMem(Marshal.SizeOf(stOcrFmt));
                // One sub-format value is copied into every slot. Each mask ORs together
                // consecutive low bits, which gives 0x3FF (ten bits) for digits, 0x3FFFFFF
                // (twenty-six bits) for alphabets and 0x3FF for marks.
                BT_SCAN_OCR_FORMAT_EACH OcrFmtEach = new BT_SCAN_OCR_FORMAT_EACH
                {
                    CharMode = 1,
                    digits = (0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0010 | 0x0020 | 0x0040 | 0x0080 | 0x0100 | 0x0200),
                    alphabets = (0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0010 | 0x0020 | 0x0040 | 0x0080 | 0x0100 | 0x0200 |
                                 0x0400 | 0x0800 | 0x1000 | 0x2000 | 0x4000 | 0x8000 | 0x10000 | 0x20000 | 0x40000 | 0x80000 |
                                 0x100000 | 0x200000 | 0x400000 | 0x800000 | 0x1000000 | 0x2000000),
                    marks = (0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0010 | 0x0020 | 0x0040 | 0x0080 | 0x0100 | 0x0200)
                };
                //バーコードフォーマットへフォーマット（書式）を設定
                for (int i = 0; i < 30; i++)
                {
                    // Indices 0 to 29 hit every case in SetFormatEach, so all thirty FormatEach
                    // fields receive OcrFmtEach.
                    SetFormatEach(i, ref stOcrFmt, OcrFmtEach);
                }
                // フォーマット番号10番に文字列用フォーマットを登録する。
                stOcrFmt.FormatNumber = 10;
                // バーコードフォーマットデータ登録
                stOcrFmt.valid = 1;				        // 有効
                stOcrFmt.CharLen = 3;				    // 合算文字数
                stOcrFmt.LMargin = 0;				    // クワイエットゾーン左
                stOcrFmt.RMargin = 1;				    // クワイエットゾーン右

                // Copies the managed fields into the block that was sized with
                // Marshal.SizeOf(stOcrFmt). fDeleteOld is false because the newly allocated block
                // holds no earlier structure to release.
                Marshal.StructureToPtr(stOcrFmt, ptrOCRFmt, false);

                // 合算フォーマットに文字列用フォーマットを登録
                ret = Setting.btScanSetProperty(20848u, ptrOCRFmt);
                // Zero from the library counts as success here and for each of the other Setting
                // calls in this form.
                if (ret == 0)
                {
                    sMessage = "フォーマット登録に成功しました。" + "\r\n";
                    MessageBox.Show(sMessage, "フォーマット登録");
                }
                else
                {
                    sMessage = "btScanSetProperty error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "フォーマット登録");
                    // The buffer is freed on this path because the early return skips the free
                    // that follows the read-back.
                    Marshal.FreeCoTaskMem(ptrOCRFmt);
                    return;
                }
                //フォーマットの中身を取得して確認
                ret = Setting.btScanGetProperty(20848u, ptrOCRFmt);
                // Converts the buffer into a new managed value before the memory is freed, so the
                // fields stay readable afterwards. The conversion runs even when the get call
                // failed, and in that case the check below discards the result.
                stOcrFmt = (BT_SCAN_OCR_DETAIL_FORMAT)Marshal.PtrToStructure(ptrOCRFmt, typeof(BT_SCAN_OCR_DETAIL_FORMAT));
                Marshal.FreeCoTaskMem(ptrOCRFmt);
                if (ret != 0)
                {
                    sMessage = "btScanGetProperty error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "フォーマット登録");
                    return;
                }
                //構造体の情報を通知
                sMessage = "有効・無効：" + stOcrFmt.valid +
                "\r\n文字列長：" + stOcrFmt.CharLen +
                "\r\n左マージン：" + stOcrFmt.LMargin +
                "\r\n右マージン：" + stOcrFmt.RMargin +
                "\r\n";
                // Shows only valid, CharLen and the two margins; the thirty sub-formats that were
                // read back are not displayed.
                MessageBox.Show(sMessage, "フォーマット登録");
                //フォーマットの登録。関数形式
                ret = Setting.btScanRegisterFormat(10, 1,
                                                new StringBuilder("???"), 0, 1);
                // The function-style registration runs only when both property calls above have
                // succeeded. It passes the same number 10 that was set in FormatNumber.
                if (ret == 0)
                {
                    sMessage = "フォーマット登録に成功しました(API)。" + "\r\n";
                    MessageBox.Show(sMessage, "フォーマット登録");
                }
                else
                {
                    sMessage = "btScanRegisterFormat error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "フォーマット登録");
                    return;
                }
            }
            catch (Exception ex)
            {
                //例外時処理
                MessageBox.Show(ex.ToString());
            }
        }

        //! 読み取り設定ファイル書き出しボタンクリック時の処理
        /*! 
          カレントディレクトリに設定ファイルを書き出す。
          ファイル名は固定でSaveOcrConfig_sample.iniと
            します。
          読み出し確認テストも実施。
         */
        //! 
        private void btn_ScanOcrConfig_Click(object sender, EventArgs e)
        {
            int ret = 0;
            string sMessage = "";
            StringBuilder fileName = new StringBuilder("");
            int read_only = 0;

            // Both paths are built from AppPath, which MainForm2_Load sets; before Load it is
            // empty, and the path becomes \SaveOcrConfig_sample.ini at the root.
            try
            {
                //ファイル名取得
                fileName = new StringBuilder(AppPath + "\\SaveOcrConfig_sample.ini");
                read_only = 1;
                //ファイル読出し専用属性付与
                ret = Setting.btScanSaveOCRConfig(fileName, read_only);
                // A failed save stops the method, so the load below only runs on the file that
                // this call has just written.
                if (ret != 0)
                {
                    sMessage = "btScanSaveOCRConfig error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "エラー");
                    return;
                }
                else
                {
                    sMessage = "設定ファイル(ini)を書き出しました。" + "\r\n";
                    MessageBox.Show(sMessage, "読み取り設定(ファイル)");
                }
                //ファイル名取得
                fileName = new StringBuilder(AppPath + "\\SaveOcrConfig_sample.ini");
                // Reads the same path back, which checks the save-and-load round trip in a single
                // click.
                ret = Setting.btScanLoadOCRConfig(fileName);
                if (ret != 0)
                {
                    sMessage = "btScanLoadOCRConfig error ret[" + ret + "]";
                    MessageBox.Show(sMessage, "エラー");
                    return;
                }
                else
                {
                    sMessage = "設定ファイル(ini)を読み込みました。" + "\r\n";
                    MessageBox.Show(sMessage, "読み取り設定(ファイル)");
                }
            }
            catch (Exception ex)
            {
                //例外時処理
                MessageBox.Show(ex.ToString());
            }
        }

        //! フォームCLOSED時の処理
        /*! 親デイシジョンフォームへ戻る
        */
        //! 
        private void MainForm2_Closed(object sender, System.EventArgs e)
        {
            // Closing this form disposes the form held in MainForm1._MainForm1Instance as well as
            // this one. Each dispose is skipped when its static field is null.
            if (MainForm1._MainForm1Instance != null)
            {
                MainForm1._MainForm1Instance.Dispose();
            }
            if (_MainForm2Instance != null)
            {
                _MainForm2Instance.Dispose();
            }
        }
        //! 戻るボタンクリック時の処理
        /*! 
         デシジョンフォームの表示
        */
        //! 
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // MainForm1 is shown and this form is only hidden, so it keeps its state and can be
            // shown again. MainForm1._MainForm1Instance is used without a null check, so it must
            // be set before this button is pressed.
            MainForm1._MainForm1Instance.Show();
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
            this.btnPrev = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_ScanOcrConfig = new System.Windows.Forms.Button();
            this.btn_ScanOcrFormat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnPrev
            // 
            this.btnPrev.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.btnPrev.Location = new System.Drawing.Point(5, 135);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(91, 39);
            this.btnPrev.TabIndex = 2;
            this.btnPrev.Text = "戻る";
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(430, 29);
            this.label1.Text = "■OCR設定関連";
            // 
            // btn_ScanOcrConfig
            // 
            this.btn_ScanOcrConfig.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.btn_ScanOcrConfig.Location = new System.Drawing.Point(238, 32);
            this.btn_ScanOcrConfig.Name = "btn_ScanOcrConfig";
            this.btn_ScanOcrConfig.Size = new System.Drawing.Size(230, 39);
            this.btn_ScanOcrConfig.TabIndex = 1;
            this.btn_ScanOcrConfig.Text = "読み取り設定(ファイル)";
            this.btn_ScanOcrConfig.Click += new System.EventHandler(this.btn_ScanOcrConfig_Click);
            // 
            // btn_ScanOcrFormat
            // 
            this.btn_ScanOcrFormat.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.btn_ScanOcrFormat.Location = new System.Drawing.Point(5, 32);
            this.btn_ScanOcrFormat.Name = "btn_ScanOcrFormat";
            this.btn_ScanOcrFormat.Size = new System.Drawing.Size(230, 39);
            this.btn_ScanOcrFormat.TabIndex = 0;
            this.btn_ScanOcrFormat.Text = "フォーマット登録";
            this.btn_ScanOcrFormat.Click += new System.EventHandler(this.btn_ScanOcrFormat_Click);
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.Controls.Add(this.btn_ScanOcrConfig);
            this.Controls.Add(this.btn_ScanOcrFormat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPrev);
            this.Name = "MainForm2";
            this.Text = "端末ライブラリAPI[SCAN]サンプル(C#)";
            this.Load += new System.EventHandler(this.MainForm2_Load);
            this.Closed += new System.EventHandler(this.MainForm2_Closed);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
