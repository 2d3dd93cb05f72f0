using System;
using System.Text;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Bt.ScanLib;
using Bt.LibDef;

namespace SCAN.lib
{
    /// <summary>
    /// Wraps the built-in scanner as a single message window; scan results arrive as window
    /// messages and are passed to OnScan one decoded string at a time.
    /// </summary>
    class BtScanLib : MessageWindow
    {
        static LogWriter logger = LogWriter.getInstance();
        static BtScanLib btScanLib = null;
        [DllImport("coredll.dll")]  // 描画オブジェクト削除
        private static extern bool DeleteObject(IntPtr hObject);
        
        public event ScanEventHandler OnScan;

        bool isDebug;
        public bool Debug
        {
            get
            {
                return isDebug;
            }
            set
            {
                isDebug = value;
            }
        }

        /// <summary>
        /// Lazily creates the single instance; it is not guarded against concurrent first calls.
        /// </summary>
        public static BtScanLib getInstance() 
        {
            if (btScanLib == null)
            {
                btScanLib = new BtScanLib();
            }
            return btScanLib;
        }

        BtScanLib()
        {
            // Turns off the scanner service when the single instance is created; Enable and
            // Disable then switch reading on and off.
            Utility.btScanSetServiceEnable(0);
        }

        public void Enable()
        {
            Control.btScanEnable();
        }
        public void Disable()
        {
            Control.btScanDisable();
        }

        protected override void WndProc(ref Message msg)
        {
            const int WM_RECEIVE_BT_SCAN_DATA_ONCE = 0x350;
            switch (msg.Msg)
            {
                default:
                    {
                        // 他のメッセージはデフォルト処理を行う
                        break;
                    }
                case WM_RECEIVE_BT_SCAN_DATA_ONCE:
                    {
                        // Reads results only when the message's WParam is zero; any other value
                        // skips reading, and the message still goes to the default handler below.
                        if (msg.WParam.ToInt32() == 0)
                        {
                            ScanData_once();
                        }
                        break;
                    }
            }
            base.WndProc(ref msg);
        }

        private void ScanData_once()
        {
            const int CODETYPE_OCR = 99;
            int ret = 0;
            string strInfo = "";

            int resCount = 0;
            try
            {
                //-------------------------------
                // 読み取り結果数を取得する
                //-------------------------------
                resCount = Control.btScanGetResultCount();
                if (resCount <= 0)
                {
                    strInfo = "btScanGetResultCount error ret[" + resCount + "]";
                    MessageBox.Show(strInfo, "Error");
                }
                else
                {
                    int dataSize = 0;

                    if (resCount > 0)
                    {
                        // Each result index is read on its own; a size or read error stops the
                        // loop, so results after a failed index are not delivered.
                        for (uint idx = 0; idx < resCount; idx++)
                        {
                            //---------------------------------------------
                            // 指定した結果番号のデータバイト数を取得する
                            //---------------------------------------------
                            dataSize = Control.btScanGetDataSize(idx);
                            if (dataSize <= 0)
                            {
                                strInfo = "btScanGetDataSize error ret[" + dataSize + "]";
                                break;
                            }

                            //---------------------------------------------
                            // バーコードの詳細情報を取得
                            //---------------------------------------------
                            byte[] codeData = new byte[dataSize];
                            BT_SCAN_REPORT report = new BT_SCAN_REPORT();
                            BT_SCAN_QR_REPORT qrReport = new BT_SCAN_QR_REPORT();

                            ret = Control.btScanGetData(idx, codeData, ref report, ref qrReport);
                            if (ret != 0)
                            {
                                strInfo = "btScanGetData error ret[" + ret + "]";
                                break;
                            }

                            //-----------------------------
                            // コードタイプを取得
                            //-----------------------------
                            if (report.codetype == CODETYPE_OCR)
                            {
                                //-------------------
                                // OCR情報を取得
                                //-------------------
                                BT_SCAN_OCR_REPORT ocrReport = new BT_SCAN_OCR_REPORT();
                                BT_SCAN_OCR_REPORT_IMAGE ocrReportImage = new BT_SCAN_OCR_REPORT_IMAGE();

                                ret = Control.btScanGetOCRData(ref ocrReport, ref ocrReportImage);
                                if (ret != 0)
                                {
                                    strInfo = "btScanGetOCRData error";
                                    // The OCR bitmap handle is released on both the error path and
                                    // the success path to avoid leaking a GDI object per scan.
                                    DeleteObject(ocrReportImage.bitmap);
                                    break;
                                }

                                string attention = "";
                                for (uint i = 0; i < ocrReport.SourceDataLen; ++i)
                                {
                                    attention += ocrReport.CharAttention[i];
                                }
                                // The OCR branch still raises OnScan with the raw code data; the
                                // OCR report fields are used only for the debug log.
                                string barcodeString = System.Text.Encoding.ASCII.GetString(codeData, 0, codeData.Length);
                                strInfo = "OCR recognition pattern:" + ocrReport.DataFormat
                                            + "\r\nMisidentification alert information:" + ocrReport.AlertType
                                            + "\r\nFormat registration number:" + ocrReport.FormatNumber
                                            + "\r\nRecognized string length:" + ocrReport.SourceDataLen
                                            + "\r\nRecognized string:" + System.Text.Encoding.ASCII.GetString(ocrReport.SourceData, 0, (int)ocrReport.SourceDataLen)
                                            + "\r\nCharacter credit information:" + attention
                                            + "\r\n";

                                if (Debug == true) logger.Log(strInfo);

                                //---------------------------
                                // メモリ解放
                                //---------------------------
                                DeleteObject(ocrReportImage.bitmap);

                                // OnScan is raised without a null check, so a subscriber must be
                                // attached before scanning is enabled.
                                OnScan(barcodeString);
                            }
                            else
                            {
                                string barcodeString = System.Text.Encoding.ASCII.GetString(codeData, 0, codeData.Length);
                                strInfo = "Data size:" + dataSize
                                                + "\r\n[Report] "
                                                + "\r\nNumber of digits:" + report.keta
                                                + "\r\nresult:" + barcodeString
                                                + "\r\nCode type:" + report.codetype
                                                + "\r\nIs it a composite:" + report.composite
                                                + "\r\nQuality:" + report.quality
                                                + "\r\nDetails:" + report.extraType
                                                + "\r\nCode synthesis:" + report.codelink
                                                + "\r\n[QR] "
                                                + "\r\nRead result position:" + qrReport.pos
                                                + "\r\nParity:" + qrReport.parity
                                                + "\r\nTotal number of concatenations:" + qrReport.count
                                                + "\r\n";

                                if (Debug == true) logger.Log(strInfo);

                                OnScan(barcodeString);
                            }
                        }
                    }
                }

                //------------------------------------
                // バーコードスキャン無効&有効再設定
                //------------------------------------
                ret = Control.btScanDisable();
                if (ret != 0)
                {
                    strInfo = "btScanDisable error ret[" + ret + "]";
                    MessageBox.Show("Please try again.", "Scan Error");
                }

                ret = Control.btScanEnable();
                if (ret != 0)
                {
                    strInfo = "btScanEnable error ret[" + ret + "]";
                    MessageBox.Show("Please try again.", "Scan Error");
                }
            }
            catch (MissingMethodException)
            {
                MessageBox.Show("Please try again.", "Scan Error");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ", Please try again.", "Scan Error");
            }
        }

        private void ScanData_bulk()
        {
            int ret = 0;
            string strInfo = ""; 

            byte[] bcodeData;
            string bcodeDataStr = "";

            int stringSize = 0;
            ushort symbol = 0;

            try
            {
                //------------------------------
                // 文字列サイズを取得する
                //------------------------------
                stringSize = Control.btScanGetStringSize();
                if (stringSize <= 0)
                {
                    strInfo = "btScanGetStringSize error ret[" + stringSize + "]";
                }
                else
                {
                    //---------------------------
                    // 取得したサイズの文字列を取得
                    //---------------------------
                    bcodeData = new byte[stringSize];

                    ret = Control.btScanGetString(bcodeData, ref symbol);
                    if (ret != 0)
                    {
                        strInfo = "btScanGetString error ret[" + ret + "]";
                    }
                    else
                    {
                        // The bulk path decodes with code page 932, while the per-result path uses
                        // ASCII.
                        bcodeDataStr = System.Text.Encoding.GetEncoding(932).GetString(bcodeData, 0, stringSize);
                        strInfo = "Code length    :" + stringSize
                            + "\r\nSymbol     :" + symbol
                            + "\r\nCode data :" + bcodeDataStr
                            + "\r\n";
                    }
                }

                //------------------------------------
                // バーコードスキャン無効&有効再設定
                //------------------------------------
                //再度スキャンするにはScanEnableを呼び出します。
                ret = Control.btScanDisable();
                if (ret != 0)
                {
                    strInfo = "btScanDisable error ret[" + ret + "]";
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
