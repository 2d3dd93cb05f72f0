/*
 * Runs a two-scan matching screen on a barcode terminal: the first scan must be a URL, and its
 * value after "d=" selects schedule rows by the end of url_no; the second scan must contain the
 * serial number of one of those rows. ScanStep carries the state between scanner events. It moves
 * from 0 to 1 on a QR hit, and back to 0 only after a successful serial match, through form_Reset.
 * A serial hit sets the row to OK or Recheck; a miss marks the serial's row NG among all open
 * schedules, or records the scan as unidentified when no row matches. Form_Load starts the scanner
 * and btnMenu_Click stops it before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SCAN.lib;

namespace SCAN
{
    /// <summary>
    /// 
    /// Schedule Match Screen
    /// 
    /// </summary>
    public class Form_QrMatching : Form
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static LogWriter logger = LogWriter.getInstance();

        /// <summary>
        /// Form instance
        /// </summary>
        public static Form_QrMatching _FormInstance;

        public int recordCount;

        /// <summary>
        /// Scan program located
        /// </summary>
        private BtScanLib btScanLib;
        /// <summary>
        /// 0 means the next scan is read as a QR code, 1 means it is read as a serial number; the
        /// scan handler chooses its branch from this value.
        /// </summary>
        private int ScanStep;
        /// <summary>
        /// Rows of [id, serial_no, status] whose url_no matched the last QR scan; null until a QR
        /// scan succeeds and again after form_Reset.
        /// </summary>
        private List<string[]> Schedules;
        /// <summary>
        /// Rows of [id, serial_no, status] whose status is neither OK nor Recheck, ordered by
        /// serial_no; reloaded on load and after each successful match, and searched only when the
        /// QR-matched rows miss.
        /// </summary>
        private List<string[]> All_Schedules;
        /// <summary>
        /// Each entry is {pos, len}: a 1-based start and a length used to cut a piece out of the
        /// scanned serial text for comparison.
        /// </summary>
        private List<int[]> Rules;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.TextBox txtDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtQrCode;
        private System.Windows.Forms.TextBox txtSerialNo;
        private System.Windows.Forms.Label lblQrCodeStatus;
        private System.Windows.Forms.Label lblSerialNoStatus;

        public Form_QrMatching()
        {
            recordCount = 0;
            ScanStep = 0;
            Schedules = null;
            All_Schedules = null;
            Rules = new List<int[]>();

            // Rules are tried in this list order for each schedule, and the first cut-out equal to
            // the schedule's serial wins.
            Rules.Add(new int[] { 3, 7 });
            Rules.Add(new int[] { 1, 7 });
            Rules.Add(new int[] { 1, 6 });
            Rules.Add(new int[] { 1, 12 });
            Rules.Add(new int[] { 1, 11 });
            Rules.Add(new int[] { 1, 10 });
            Rules.Add(new int[] { 1, 9 });
            Rules.Add(new int[] { 2, 12 });
            Rules.Add(new int[] { 2, 11 });
            Rules.Add(new int[] { 2, 10 });
            Rules.Add(new int[] { 2, 9 });
            Rules.Add(new int[] { 2, 8 });
            Rules.Add(new int[] { 2, 7 });
            Rules.Add(new int[] { 2, 6 });
            Rules.Add(new int[] { 1, 13 });
            Rules.Add(new int[] { 1, 8 });
            Rules.Add(new int[] { 23, 7 });
            Rules.Add(new int[] { 1, 20 });

            components = null;
            InitializeComponent();
        }


        private void Form_Load(object sender, EventArgs e)
        {
	        // Shrinks the layout only when the primary screen is 240 pixels wide; the designer
	        // sizes assume a 478 by 615 client area.
	        if (Screen.PrimaryScreen.Bounds.Width == 240)
	        {
                resolution.ScreenSize.VGAtoQVGA(this);
	        }
	        
            // Maximize, Minimize control disable
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

	        // Publishes this form through a static field once it has loaded.
	        _FormInstance = this;

            this.txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

            All_Schedules = new List<string[]>();
            SqliteDb.query("select id, serial_no, status from schedule where status!=\"OK\" and status!=\"Recheck\" order by serial_no",
                            ref All_Schedules);

            // Scanner driver initial
            this.btScanLib = BtScanLib.getInstance();
            // Scans arrive only through this handler, so it must be attached before Enable starts
            // the scanner.
            this.btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            this.btScanLib.Debug = true;
            this.btScanLib.Enable();

            this.ScanStep = 0;

        }

        private static string escapeSql(string value)
        {
            // Doubles each double quote so the value can sit inside a double-quoted SQL literal,
            // e.g. ab"c becomes ab""c; null passes through.
            return value == null ? null : value.Replace("\"", "\"\"");
        }

        private void btScanLib_OnScan(string result)
        {
            // Removes CR and LF the scanner may append, so they reach neither the comparisons nor
            // the SQL.
            result = result.Replace("\n", "").Replace("\r", "");
            logger.Log( string.Format("OnScan: result={0}, scanStep={1}", result, ScanStep) );

            switch (ScanStep)
            {
                case 0:
                    // A scan not starting with "http" is rejected and ScanStep stays 0, so the
                    // next scan is again read as a QR code.
                    if ( !result.StartsWith("http") )
                    {
                        MessageBox.Show("Please try again.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        return;
                    }

                    this.txtQrCode.Text = result.Substring(result.IndexOf("d=")+2);

                    Schedules = new List<string[]>();
                    // Matches every schedule whose url_no ends with "=" followed by the QR value,
                    // compared as it is, letter case included.
                    SqliteDb.query("select id, serial_no, status from schedule where substr(url_no, -"
                                    + (this.txtQrCode.Text.Length + 1) + ") = \"=" + escapeSql(this.txtQrCode.Text) + "\"",
                                    ref Schedules);

                    // Any number of matching rows moves to step 1; all of them are candidates for
                    // the serial scan.
                    if (Schedules.Count > 0)
                    {
                        this.lblQrCodeStatus.Text = "OK";
                        this.lblQrCodeStatus.BackColor = Color.Green;
                        this.lblQrCodeStatus.ForeColor = Color.White;
                        ScanStep = 1;
                    }
                    else
                    {
                        this.lblQrCodeStatus.Text = "NG";
                        this.lblQrCodeStatus.BackColor = Color.Red;
                        this.lblQrCodeStatus.ForeColor = Color.White;

                        // On a QR miss ScanStep stays 0, so the operator simply rescans the QR
                        // code.
                        BtSysLib.vibrateOn(100, 1);
                        BtSysLib.buzzerOn(400, 1);
                        BtSysLib.vibrateOn(100, 1);
                    }
                    break;

                case 1:
                    string current_status = "";
                    string serial_no = "";
                    // current_status and serial_no are filled only when a row matches; otherwise
                    // they keep their empty values.
                    string schedule_id = findScheduleId(result, Schedules, ref current_status, ref serial_no);

                    string sql;

                    if (schedule_id!=null)
                    {
                        this.lblSerialNoStatus.Text = "OK";
                        this.lblSerialNoStatus.BackColor = Color.Green;
                        this.lblSerialNoStatus.ForeColor = Color.White;

                        this.txtSerialNo.Text = serial_no;

                        // A row already NG or Recheck becomes Recheck, any other status becomes
                        // OK; match_count is raised by one either way, and the date and time are
                        // stored as yyMMdd and HHmmss text.
                        sql = String.Format("update schedule " +
                            "   set status=\"{0}\" " +
                            "     , update_date=\"{1}\" " +
                            "     , update_time=\"{2}\" " +
                            "     , update_by=\"{3}\" " +
                            "     , match_count=match_count+1 " +
                            " where id={4}",
                            (current_status.Equals("NG") || current_status.Equals("Recheck")) ? "Recheck" : "OK",
                            DateTime.Now.ToString("yyMMdd"),
                            DateTime.Now.ToString("HHmmss"),
                            escapeSql(Form_Login._Form_LoginInstance.userName),
                            schedule_id);

                        SqliteDb.execute(sql);

                        Success success = new Success();
                        success.ShowDialog();

                        // Returns to step 0 and reloads the open schedules, so a row just set to
                        // OK or Recheck drops out of the fallback search.
                        form_Reset();
                    }
                    else
                    {
                        this.lblSerialNoStatus.Text = "NG";
                        this.lblSerialNoStatus.BackColor = Color.Red;
                        this.lblSerialNoStatus.ForeColor = Color.White;

                        // match All_Schedules again
                        schedule_id = findScheduleId(result, All_Schedules, ref current_status, ref serial_no);

                        if (schedule_id != null)
                        {
                            this.txtSerialNo.Text = serial_no;

                            sql = String.Format("update schedule " +
                                "   set status=\"{0}\" " +
                                "     , update_date=\"{1}\" " +
                                "     , update_time=\"{2}\" " +
                                "     , update_by=\"{3}\" " +
                                "     , match_count=match_count+1 " +
                                " where id={4}",
                                "NG",
                                DateTime.Now.ToString("yyMMdd"),
                                DateTime.Now.ToString("HHmmss"),
                                escapeSql(Form_Login._Form_LoginInstance.userName),
                                schedule_id);

                            SqliteDb.execute(sql);
                        }
                        else
                        {
                            // No open schedule contains this serial, so the raw scan is shown and
                            // stored as an unidentified serial.
                            this.txtSerialNo.Text = result;

                            // The scan text with the current date and time, in the same yyMMdd and
                            // HHmmss form used by the updates above.
                            string[] values = new string[3] {
                                result,
                                DateTime.Now.ToString("yyMMdd"),
                                DateTime.Now.ToString("HHmmss"),
                            };

                            UnidentifySerialNo usn = new UnidentifySerialNo(values, Form_Login._Form_LoginInstance.userName);
                            sql = usn.getInsertSql().ToString();

                            SqliteDb.execute(sql);
                        }


                        // Every serial miss ends here, whichever record was written.
                        BtSysLib.vibrateOn(100, 1);
                        BtSysLib.buzzerOn(400, 1);
                        BtSysLib.vibrateOn(100, 1);

                        ErrorNG error = new ErrorNG();
                        // ScanStep stays 1 after a miss, so the next scan is compared again with
                        // the same QR-matched rows.
                        error.ShowDialog();
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Returns the id of the first row, in list order, for which some rule cuts out of the scan
        /// a piece equal to that row's serial; returns null when the list is null, empty or has no
        /// match.
        /// </summary>
        private string findScheduleId(string serial_no, List<string[]> schedules, ref string current_status, ref string matched_serial_no)
        {
            if (schedules == null || schedules.Count == 0)
                return null;
            
            int i;

            logger.Log("barcode serial_no="+serial_no);

            foreach(string[] s in schedules)
            {
                // Fast skip: a row whose serial does not appear anywhere in the scan cannot equal
                // any cut-out.
                if (serial_no.IndexOf(s[1]) == -1)
                {
                    logger.Log( string.Format("db serial_no[{0}] isn't the part of scan text[{1}], skip...", s[1], serial_no) );
                    continue;
                }


                i=0;
                foreach(int[] rule in Rules)
                {
                    int pos = rule[0];
                    int len = rule[1];

                    // A rule whose start lies past the end of the scan is skipped, but i still
                    // counts it, so the logged rule ids follow the list order.
                    if (pos > serial_no.Length)
                    {
                        // Debug
                        logger.Log(
                            string.Format("rule_id={0},pos={1},len={2},serial_len={3},db={4}",
                                        ++i,
                                        pos,
                                        len,
                                        serial_no.Length,
                                        s[1])
                        );
                        continue;
                    }
                    
                    // Debug
                    logger.Log(
                        string.Format("rule_id={0},pos={1},len={2},serial_len={3},db={4},cutout={5}",
                                    ++i,
                                    pos,
                                    len,
                                    serial_no.Length,
                                    s[1],
                                    serial_no.Substring(pos-1, pos+len-1 > serial_no.Length ? serial_no.Length-pos+1 : len)
                                    )
                    );
                    
                    // A cut-out that would run past the end is clipped to the rest of the text.
                    // Example: for an 8-character scan and rule {2, 12}, 2+12-1 = 13 exceeds 8, so
                    // the length becomes 8-2+1 = 7 and characters 2 to 8 are compared.
                    if (serial_no.Substring(pos-1, pos+len-1 > serial_no.Length ? serial_no.Length-pos+1 : len).Equals(s[1]))
                    {
                        current_status = s[2];
                        matched_serial_no = s[1];
                        
                        logger.Log(string.Format("matched id={0}, current_status={1}, serial_no={2}", s[0], current_status, matched_serial_no));
                        return s[0];
                    }
                }
            }

            return null;
        }


        private void btnMenu_Click(object sender, EventArgs e)
        {
            // A new delegate for the same method and target is equal to the one added in
            // Form_Load, so this removes that subscription.
            this.btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);

            Form_Menu._Form_MenuInstance.Show();
            this.btScanLib.Disable();
            // Closing raises Closed, whose handler disposes the form.
            this.Close();
        }

        private void form_Reset()
        {
            this.ScanStep = 0;
            Schedules = null;

            // Reloads the open schedules, so status changes written since the last load are
            // reflected in the fallback search.
            All_Schedules = new List<string[]>();
            SqliteDb.query("select id, serial_no, status from schedule where status!=\"OK\" and status!=\"Recheck\" order by serial_no",
                            ref All_Schedules);

            this.txtQrCode.Text = "";
            this.lblQrCodeStatus.Text = "";
            this.lblQrCodeStatus.BackColor = Color.SkyBlue;
            
            this.txtSerialNo.Text = "";
            this.lblSerialNoStatus.Text = "";
            this.lblSerialNoStatus.BackColor = Color.SkyBlue;
        }

        // Release resources when the form closes
        private void Form_QrMatching_Closed(object sender, EventArgs e)
        {
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the fixed-position controls and attaches the Load, Closed and menu-button
        /// handlers; Form_Load and the Closed handler run only because they are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnMenu = new System.Windows.Forms.Button();
            this.txtDate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtQrCode = new System.Windows.Forms.TextBox();
            this.txtSerialNo = new System.Windows.Forms.TextBox();
            this.lblQrCodeStatus = new System.Windows.Forms.Label();
            this.lblSerialNoStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 26F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "QR Matching";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(4, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 38);
            this.label2.Text = "Date";
            // 
            // btnMenu
            // 
            this.btnMenu.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.btnMenu.Location = new System.Drawing.Point(7, 538);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(222, 51);
            this.btnMenu.TabIndex = 4;
            this.btnMenu.Text = "Main Menu";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // txtDate
            // 
            this.txtDate.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtDate.Location = new System.Drawing.Point(254, 70);
            this.txtDate.Name = "txtDate";
            this.txtDate.ReadOnly = true;
            this.txtDate.Size = new System.Drawing.Size(212, 32);
            this.txtDate.TabIndex = 1;
            this.txtDate.WordWrap = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(4, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(205, 38);
            this.label3.Text = "QR code";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(4, 185);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(205, 38);
            this.label4.Text = "QR schedule";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(4, 253);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(205, 38);
            this.label5.Text = "Serial No.";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Regular);
            this.label6.Location = new System.Drawing.Point(4, 316);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(237, 38);
            this.label6.Text = "Serial schedule";
            // 
            // txtQrCode
            // 
            this.txtQrCode.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtQrCode.Location = new System.Drawing.Point(254, 128);
            this.txtQrCode.Name = "txtQrCode";
            this.txtQrCode.Size = new System.Drawing.Size(212, 32);
            this.txtQrCode.TabIndex = 2;
            // 
            // txtSerialNo
            // 
            this.txtSerialNo.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtSerialNo.Location = new System.Drawing.Point(254, 259);
            this.txtSerialNo.Name = "txtSerialNo";
            this.txtSerialNo.Size = new System.Drawing.Size(212, 32);
            this.txtSerialNo.TabIndex = 3;
            // 
            // lblQrCodeStatus
            // 
            this.lblQrCodeStatus.BackColor = System.Drawing.Color.SkyBlue;
            this.lblQrCodeStatus.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.lblQrCodeStatus.ForeColor = System.Drawing.Color.White;
            this.lblQrCodeStatus.Location = new System.Drawing.Point(366, 185);
            this.lblQrCodeStatus.Name = "lblQrCodeStatus";
            this.lblQrCodeStatus.Size = new System.Drawing.Size(100, 43);
            this.lblQrCodeStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblSerialNoStatus
            // 
            this.lblSerialNoStatus.BackColor = System.Drawing.Color.SkyBlue;
            this.lblSerialNoStatus.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.lblSerialNoStatus.ForeColor = System.Drawing.Color.White;
            this.lblSerialNoStatus.Location = new System.Drawing.Point(366, 311);
            this.lblSerialNoStatus.Name = "lblSerialNoStatus";
            this.lblSerialNoStatus.Size = new System.Drawing.Size(100, 43);
            this.lblSerialNoStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Form_QrMatching
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblSerialNoStatus);
            this.Controls.Add(this.lblQrCodeStatus);
            this.Controls.Add(this.txtSerialNo);
            this.Controls.Add(this.txtQrCode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.Name = "Form_QrMatching";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Closed += new System.EventHandler(this.Form_QrMatching_Closed);
            this.ResumeLayout(false);

        }
    }
}
