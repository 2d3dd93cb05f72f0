/*
 * Wraps the device scanner library behind one shared window object that receives scanner
 * notifications as window messages and hands each read to subscribers as a string. Callers get the
 * instance from getInstance, subscribe to OnScan and call Enable. When message 848 arrives with
 * WParam 0, WndProc runs ScanData_once, which fetches every pending result, logs details when
 * Debug is set, raises the event per read, and then disables and re-enables the scanner so it
 * keeps reading. ScanData_bulk reads the buffered data as one string and leaves scanning disabled.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Microsoft.WindowsCE.Forms;
using System.Text;
using Bt.ScanLib;
using Bt.LibDef;

namespace SCAN.lib
{
    public delegate void ScanEventHandler(string result);

    class BtScanLib : MessageWindow
    {
        [DllImport("coredll.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Delegate list behind OnScan, changed only through the synchronized add and remove
        /// accessors.
        /// </summary>
        private ScanEventHandler scanevent;

        /// <summary>
        /// One shared LogWriter, used for debug read details and for exceptions caught while
        /// reading.
        /// </summary>
        private static LogWriter logger = LogWriter.getInstance();

        /// <summary>
        /// The single instance; created on the first getInstance call and never cleared by this
        /// class.
        /// </summary>
        private static BtScanLib btScanLib = null;

        private bool debug;
        public bool Debug
        {
            get { return debug; }
            set { debug = value; }
        }

        public event ScanEventHandler OnScan
        {
            // Synchronized accessors lock on the instance, so a subscribe and an unsubscribe from
            // different threads cannot interleave and lose a handler while the combined delegate
            // is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                scanevent += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                scanevent -= value;
            }
        }

        /// <summary>
        /// The first call runs the private constructor, which configures the scan service once;
        /// every later call returns the same object.
        /// </summary>
        public static BtScanLib getInstance()
        {
            if (btScanLib == null)
            {
                btScanLib = new BtScanLib();
            }

            return btScanLib;
        }

        /// <summary>
        /// Private so that objects come only from getInstance; passes 0 to btScanSetServiceEnable
        /// before any Enable call can be made.
        /// </summary>
        private BtScanLib()
        {
            //------------------------
            // Use API Library
            Bt.ScanLib.Utility.btScanSetServiceEnable(0);
        }

        public void Enable()
        {
            Control.btScanEnable();
        }

        public void Disable()
        {
            Control.btScanDisable();
        }


        /// <summary>
        /// Because the class is a MessageWindow, scanner notifications reach this override as
        /// messages. Only message 848 with WParam 0 triggers a read; every message, handled or not,
        /// then goes on to base.WndProc for default processing.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            switch (msg.Msg)
            {
                case 848:
                    if (msg.WParam.ToInt32() == 0)
                    {
                        ScanData_once();
                    }
                    break;
            }

            base.WndProc(ref msg);
        }

        /// <summary>
        /// Reads all results the library holds for one notification. For each index it asks for the
        /// data size, allocates exactly that many bytes, fetches the data and report structures,
        /// then decodes the bytes as ASCII and raises OnScan. A nonpositive size or a nonzero
        /// return stops the loop, so reads after a failed index are not delivered, but the disable
        /// and enable cycle after the loop still runs.
        /// </summary>
        private void ScanData_once()
        {
            int iRet = 0;
            String msg = "";

            int iReadQty = 0;
            byte[] cScanString = { };
            int iDataSize = 0;

            BT_SCAN_REPORT report = new BT_SCAN_REPORT();
            BT_SCAN_QR_REPORT qr = new BT_SCAN_QR_REPORT();

            try
            {
                iReadQty = Control.btScanGetResultCount();
                // A count of zero or less skips the loop; only msg records it, and the scanner is
                // still cycled below.
                if (iReadQty <= 0)
                {
                    msg = "btScanGetResultCount error ret[" + iReadQty + "]";
                }
                else if (iReadQty > 0)
                {
                    for (uint cnt = 0; cnt < iReadQty; cnt++)
                    {
                        iDataSize = Control.btScanGetDataSize(cnt);
                        if (iDataSize <= 0)
                        {
                            msg = "btScanGetDataSize error ret[" + iDataSize + "]";
                            break;
                        }

                        cScanString = new byte[iDataSize];

                        report = new BT_SCAN_REPORT();
                        qr = new BT_SCAN_QR_REPORT();
                        iRet = Control.btScanGetData(cnt, cScanString, ref report, ref qr);
                        if (iRet != 0)
                        {
                            msg = "btScanGetData error ret[" + iRet + "]";
                            break;
                        }

                        // Code type 99 takes the OCR branch, which fetches an extra OCR report and
                        // image; any other type is logged as a symbol read.
                        if (report.codetype == 99)
                        {
                            //  Obtains OCR recognition result.
                            BT_SCAN_OCR_REPORT report_OCR = new BT_SCAN_OCR_REPORT();
                            BT_SCAN_OCR_REPORT_IMAGE report_IMAGE = new BT_SCAN_OCR_REPORT_IMAGE();
                            iRet = Control.btScanGetOCRData(ref report_OCR, ref report_IMAGE);
                            if (iRet != 0)
                            {
                                msg = "btScanGetOCRData error";
                                // The bitmap handle returned with the OCR image is freed with
                                // DeleteObject on this failure path, and again after logging on
                                // the success path.
                                DeleteObject(report_IMAGE.bitmap);
                                break;
                            }

                            String strCreditInfo = "";
                            // Appends one CharAttention entry per recognised character with no
                            // separator; with SourceDataLen 3, entries 0, 1 and 2 are appended in
                            // order.
                            for (UInt32 ii = 0; ii < report_OCR.SourceDataLen; ii++)
                            {
                                strCreditInfo += report_OCR.CharAttention[ii];
                            }
                            msg = "OCR recognition pattern:" + report_OCR.DataFormat +
                                        "\r\nMisidentification alert information:" + report_OCR.AlertType +
                                        "\r\nFormat registration number:" + report_OCR.FormatNumber +
                                        "\r\nRecognized string length:" + report_OCR.SourceDataLen +
                                        "\r\nRecognized string:" + System.Text.Encoding.ASCII.GetString(report_OCR.SourceData, 0, (int)report_OCR.SourceDataLen) +
                                        "\r\nCharacter credit information:" + strCreditInfo +
                                        "\r\n";

                            if (Debug) logger.Log(msg);
                            DeleteObject(report_IMAGE.bitmap);

                            String result = System.Text.Encoding.ASCII.GetString(cScanString, 0, cScanString.Length);
                            // The event carries the plain scan buffer, not the OCR SourceData that
                            // was only logged. Nothing is raised while no screen is subscribed.
                            if (scanevent != null) scanevent(result);
                        }
                        else
                        {
                            msg = "Data size:" + iDataSize +
                                        "\r\n[Report] " +
                                        "\r\nNumber of digits:" + report.keta +
                                        "\r\nresult:" + System.Text.Encoding.ASCII.GetString(cScanString, 0, cScanString.Length) +
                                        "\r\nCode type:" + report.codetype +
                                        "\r\nIs it a composite:" + report.composite +
                                        "\r\nQuality:" + report.quality +
                                        "\r\nDetails:" + report.extraType +
                                        "\r\nCode synthesis:" + report.codelink +
                                        "\r\n[QR] " +
                                        "\r\nRead result position:" + qr.pos +
                                        "\r\nParity:" + qr.parity +
                                        "\r\nTotal number of concatenations:" + qr.count +
                                        "\r\n";

                            if (Debug) logger.Log(msg);

                            String result = System.Text.Encoding.ASCII.GetString(cScanString, 0, cScanString.Length);
                            // Nothing is raised while no screen is subscribed.
                            if (scanevent != null) scanevent(result);
                        }

                    }
                }

                // Disables scan, then enables it again to keep scanning.
                iRet = Control.btScanDisable();
                if (iRet != 0)
                {
                    msg = "btScanDisable error ret[" + iRet + "]";
                }
                // Enable runs whether or not disable succeeded; if both fail, msg keeps only the
                // enable error.
                iRet = Control.btScanEnable();
                if (iRet != 0)
                {
                    msg = "btScanEnable error ret[" + iRet + "]";
                }

                // Returning here skips both catch blocks; a MissingMethodException from the
                // library ends the read with no log and no scanner cycle.
                return;
            }
            catch (MissingMethodException)
            {

            }
            catch (Exception e)
            {
                // A failing subscriber or scan call is logged, and the scanner is cycled as after
                // a read so that it keeps scanning.
                logger.Log(e.ToString());
                Control.btScanDisable();
                Control.btScanEnable();
            }
        }
        /// <summary>
        /// Fetches the string length first and allocates that many bytes, and drType receives the
        /// symbol type by reference. Unlike ScanData_once it raises no event, and every exception
        /// is ignored.
        /// </summary>
        private void ScanData_bulk()
        {
            int iRet = 0;
            String msg = "";

            byte[] cScanString;
            String ScanString = "";
            int iSize = 0;
            UInt16 drType = 0;

            try
            {
                //  Gets the length of code data by the character.
                iSize = Control.btScanGetStringSize();
                if (iSize <= 0)
                {
                    msg = "btScanGetStringSize error ret[" + iSize + "]";
                }
                else
                {
                    //  Obtains code data.
                    cScanString = new byte[iSize];
                    iRet = Control.btScanGetString(cScanString, ref drType);
                    if (iRet != 0)
                    {
                        msg = "btScanGetString error ret[" + iRet + "]";
                    }
                    else
                    {
                        // Decodes with code page 932 over exactly iSize bytes, the length reported
                        // by btScanGetStringSize.
                        ScanString = Encoding.GetEncoding(932).GetString(cScanString, 0, iSize);

                        msg = "Code length    :" + iSize +
                              "\r\nSymbol     :" + drType +
                              "\r\nCode data :" + ScanString +
                              "\r\n";
                    }
                }

                // It disables scan.
                iRet = Control.btScanDisable();
                if (iRet != 0)
                {
                    msg = "btScanDisable error ret[" + iRet + "]";
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
