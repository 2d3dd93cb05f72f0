/*
 * Runs the handheld's data sync screen, which moves CSV files between the device database and a PC
 * over a USB cradle. Import opens USB, polls for a connection, calls listen, then loads each CSV
 * in the login form's import directory into a database table. Schedule workbooks are passed to
 * importScheduleCSV2Db after the loop. Export writes unsynced rows to CSV files, marks them
 * synced, deletes old synced rows, and uploads every CSV in the export directory. Form_DS_Load
 * must run before any click, since it sets AppPath and outputPrefix.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bt.SysLib;
using Bt.ScanLib;

using SCAN.lib;
using SCAN.lib.db;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;

namespace SCAN
{
    public partial class Form_DS : Form
    {
        // The Form Instance
        public static Form_DS _Form_Instance;

        // App path
        private string AppPath;

        #region Variables

        /// <summary>
        /// Holds terminal parameter 2 read at load plus "_", and is put in front of each uploaded
        /// file name; it stays empty until Form_DS_Load runs.
        /// </summary>
        private string outputPrefix = "";

        // Set when an import file fails to load; its file then stays in the import directory.
        private bool importFailed = false;

        // Log Writer Object
        readonly SCAN.lib.LogWriter logger = SCAN.lib.LogWriter.getInstance();

        #endregion
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnDs1 = new System.Windows.Forms.Button();
            this.btnDs3 = new System.Windows.Forms.Button();
            this.btnDs2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Data Sync";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnDs1
            // 
            this.btnDs1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.btnDs1.Location = new System.Drawing.Point(70, 139);
            this.btnDs1.Name = "btnDs1";
            this.btnDs1.Size = new System.Drawing.Size(338, 70);
            this.btnDs1.TabIndex = 2;
            this.btnDs1.Text = "Import from PC";
            this.btnDs1.Click += new System.EventHandler(this.btnDs1_Click);
            // 
            // btnDs3
            // 
            this.btnDs3.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.btnDs3.Location = new System.Drawing.Point(70, 374);
            this.btnDs3.Name = "btnDs3";
            this.btnDs3.Size = new System.Drawing.Size(338, 70);
            this.btnDs3.TabIndex = 3;
            this.btnDs3.Text = "Main Menu";
            this.btnDs3.Click += new System.EventHandler(this.btnDs3_Click);
            // 
            // btnDs2
            // 
            this.btnDs2.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.btnDs2.Location = new System.Drawing.Point(70, 255);
            this.btnDs2.Name = "btnDs2";
            this.btnDs2.Size = new System.Drawing.Size(338, 70);
            this.btnDs2.TabIndex = 5;
            this.btnDs2.Text = "Export to PC";
            this.btnDs2.Click += new System.EventHandler(this.btnDs2_Click);
            // 
            // Form_DS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.btnDs2);
            this.Controls.Add(this.btnDs3);
            this.Controls.Add(this.btnDs1);
            this.Controls.Add(this.label1);
            this.Name = "Form_DS";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_DS_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Form_DS()
        {
            InitializeComponent();
        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDs1;
        private System.Windows.Forms.Button btnDs3;
        private System.Windows.Forms.Button btnDs2;

        /// <summary>
        /// Scales the form when the screen is 240 wide, publishes the instance, works out AppPath,
        /// disables the scanner and reads the upload prefix.
        /// </summary>
        private void Form_DS_Load(object sender, EventArgs e)
        {
            //Sets screen size of QVGA (240*320).
            if (Screen.PrimaryScreen.Bounds.Width == 240) //The Hand Held screen is QVGA
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // These flip the current values rather than set them, so each run of Load inverts them
            // again.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            _Form_Instance = this;
            // Store the application path
            string path = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;
            // AppPath is the module path up to its last separator, so "\Program
            // Files\SCAN\SCAN.exe" gives "\Program Files\SCAN".
            int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            AppPath = path.Substring(0, index);

            Bt.ScanLib.Control.btScanDisable();

            // Reserves room for 33 UTF-16 characters (66 bytes); PtrToStringUni then reads up to
            // the first null character.
            IntPtr pVal = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(char)) * 33);
            try
            {
                Bt.SysLib.Terminal.btGetHandyParameter(2u, pVal);
                this.outputPrefix = Marshal.PtrToStringUni(pVal)+"_";

            }
            finally
            {
                // Freed in finally so the unmanaged buffer is released even if the terminal call
                // throws.
                Marshal.FreeCoTaskMem(pVal);
            }
        }

        private void btnDs1_Click(object sender, EventArgs e)
        {
            // All three buttons stay disabled for the whole import, which runs on the UI thread.
            btn_off(sender, e); //X can click Import

            BtCommLib.openUsb();
            int count = 10;
            // Polls once a second. The status check runs before the count test, so after ten
            // failed checks it is called once more but count is already 0, and the error branch is
            // taken whatever that last call returns.
            while(BtCommLib.checkUsbStatus() != 1 && count>0) //X check connection
            {
                count--;
                Thread.Sleep(1000);
            }
            if (count == 0)
            {
                MessageBox.Show("Please attach it on the cradle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                btn_on(sender, e);
            }
            else
            {
                BtCommLib.listen(AppPath + "\\KPListen.txt"); //X listen
                
                // importCSV2Db runs only after listen returns, on the login form's import
                // directory.
                importCSV2Db(Form_Login._Form_LoginInstance.CSV_IMPORT_DIR);
                Form_Menu._Form_MenuInstance.Show();
                // Returns to the menu even when some files failed to import; importCSV2Db has
                // already shown that message.
                this.Close();
            }
        }

        /// <summary>
        /// The CSV files are written and the rows marked synced before any USB check, so this
        /// happens even when no cradle is attached.
        /// </summary>
        private void btnDs2_Click(object sender, EventArgs e)
        {
            btn_off(sender, e); //X can click Import

            string path = Form_Login._Form_LoginInstance.CSV_EXPORT_DIR;
            logger.Log("create dir if not exists [" + @path + "]");
            Utils.mkdir(path);

            outputCSVFile(path); //X output file
            outputScheduleCSVFile(path);
            // Picks up every CSV in the directory, including files left from earlier exports whose
            // upload failed.
            List<FileInfo> files = Utils.listFile(path, "*.csv");
            logger.Log(String.Format("Info: {0} file(s) found.", files.Count));

            // With nothing to send, the buttons are re-enabled and USB is never opened.
            if (files.Count == 0)
            {
                btn_on(sender, e);
                return;
            }
            
            BtCommLib.openUsb();
            int count = 10;
            while (BtCommLib.checkUsbStatus() != 1 && count>0) //X check connection
            {
                count--;
                Thread.Sleep(1000);
            }
            if (count == 0)
            {
                MessageBox.Show("Please attach it on the cradle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                btn_on(sender, e);
            }
            else
            {
                // Uploads happen only when connect returns 0; disconnect runs in finally whether
                // connect failed or an upload threw.
                int retVal = BtCommLib.connect(10u); //X connect
                try
                {
                    if (retVal == 0)
                    {
                        //upload files
                        string remote_dir = Form_Login._Form_LoginInstance.CSV_REMOTE_DIR;
                        foreach (FileInfo file in files)
                        {
                            // With prefix "T01_" and local file HT_IB.csv, the remote name is
                            // remote_dir + "T01_HT_IB.csv". A local file is deleted only after a
                            // successful upload, so failed files are sent again next time.
                            bool res = BtCommLib.uploadFile(file.FullName, remote_dir + outputPrefix + Path.GetFileName(file.FullName), true, true);
                            if (res) SCAN.lib.Utils.removeFile(file.FullName);
                        }
                    }
                }
                finally
                {
                    BtCommLib.disconnect(10u); //X disconnect
                }
                // Buttons come back on whatever connect returned; no message is shown when it
                // fails.
                btn_on(sender, e);
            }
        }

        private void btnDs3_Click(object sender, EventArgs e)
        {
            Form_Menu._Form_MenuInstance.Show();
            this.Close();
        }

        private void importCSV2Db(string buffer_dir){
            logger.Log("create dir if not exists [" + buffer_dir + "]");
            Utils.mkdir(buffer_dir);

            List<FileInfo> files = Utils.listFile(buffer_dir, "*.csv");
            // An empty directory returns here, before the wait message, and leaves importFailed
            // and the static lists below unchanged.
            if (files.Count == 0) return;

            Form waitMsg = new Form_Msg("Please wait while import data", Color.Blue);
            waitMsg.Show();
            waitMsg.Refresh();
            // Refresh paints the message at once, and the short pause lets it show before the
            // blocking import work starts.
            Thread.Sleep(200);
            importFailed = false;

            logger.Log(string.Format("Importing CSV {0} files", files.Count));
            List<FileInfo> workbooks = new List<FileInfo>();
            foreach (FileInfo file in files)
            {
                int count = 0;
                bool loaded = true;
                StreamReader sr = new StreamReader(file.FullName);
                try
                {
                    string fn = Path.GetFileNameWithoutExtension(file.FullName);
                    // Cuts the name at its first dot, so "item.part1.csv" gives "item"; a leading
                    // dot (index 0) is not cut.
                    if (fn.IndexOf('.') > 0) fn = fn.Substring(0, fn.IndexOf('.'));
                    logger.Log(string.Format("Filename: {0}", fn));

                    bool truncateTable = false;
                    Dictionary<string, string> colDefault = null;
                    DbTable table;
                    string line;
                    switch (fn.ToLower())
                    {
                        case "customer":
                            table = new Customer();
                            truncateTable = true;
                            break;
                        case "item":
                            table = new Item();
                            truncateTable = true;
                            break;
                        case "location":
                            table = new Location();
                            truncateTable = true;
                            break;
                        case "packagetype":
                            table = new PackageType();
                            truncateTable = true;
                            break;
                        case "stock":
                            table = new Stock();
                            truncateTable = true;
                            break;
                        case "ht_ob":
                            table = new HT_OB();
                            // For ht_ob, colDefault starts as a copy of the table's column map
                            // with the create fields filled in from the clock and the logged-in
                            // user. The listed keys are then dropped from it; the other tables
                            // pass null.
                            colDefault = new Dictionary<string, string>(table.__COLUMNS);
                            colDefault["create_date"] = DateTime.Now.ToString("yyyyMMdd");
                            colDefault["create_time"] = DateTime.Now.ToString("HHmmss");
                            colDefault["create_by"] = Form_Login._Form_LoginInstance.userName;
                            foreach (String item in new String[] { "id", "pkg_qty_act", "pkg_type_act", "pc_qty_act", "schedule_id", "status","update_date", "update_time", "update_by" })
                            {
                                colDefault.Remove(item);
                            };
                            break;
                        // Any other name is a schedule workbook, loaded after the master files by
                        // importScheduleCSV2Db; the finally block still closes the reader.
                        default:
                            logger.Log("Filename[" + fn + "] is a schedule workbook");
                            workbooks.Add(file);
                            continue;
                    }

                    // The "1=1" condition matches every row, so master tables are emptied and then
                    // refilled from the file, while ht_ob rows are appended.
                    if (truncateTable) table.remove("1=1");
                    while ((line = sr.ReadLine()) != null)
                    {
                        logger.Log("read line: " + line);
                        List<String> arr = SCAN.lib.CsvParser.Parse(line);
                        try
                        {
                            // The result of each bind becomes the input for the next line's bind.
                            // A row counts only when add returns 1, and any failed row marks the
                            // whole file as not loaded.
                            colDefault = table.bindCsvData(arr, colDefault);
                            if (table.add(colDefault) == 1) count++; else loaded = false;
                        }
                        catch (Exception ex)
                        {
                            logger.Log("error on binding: " + ex.Message);
                            loaded = false;
                        }
                    }

                }
                catch (Exception ex)
                {
                    logger.Log(ex.Message);
                    loaded = false;
                }
                finally
                {
                    sr.Close();
                }
                
                logger.Log(String.Format("total import {0} records.", count));
                // A file that loaded is deleted; otherwise it stays and the run is marked failed.
                if (loaded) Utils.removeFile(file.FullName); else importFailed = true;
            }
            // Schedule workbooks are loaded only after every master file has been handled.
            importScheduleCSV2Db(workbooks);

            // The import directory is emptied only when every file loaded; a file that failed stays
            // there, with a message, and the files that loaded are already removed.
            if (!importFailed) Utils.removeDirectory(buffer_dir, false);

            // These static lists are cleared after every non-empty import, whether it failed or
            // not.
            SCAN.lib.db.Customer.CustomerList = null;
            SCAN.lib.db.Location.LocationList = null;
            SCAN.lib.db.PackageType.BoxSizeList = null;
            SCAN.lib.db.Item.ItemList = null;

            waitMsg.Close();
            if (importFailed) MessageBox.Show("Some files could not be imported.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// dbs and statuses are parallel arrays walked by si, so each table is paired with the
        /// status at the same index.
        /// </summary>
        private void outputCSVFile(string buffer_dir)
        {
            //write csv
            DbTable[] dbs = { new HT_IB(), new HT_IB_RC(), new HT_IB_RP(), new HT_OB(), new HT_OB_RC(), new HT_OB_RP(), new HT_ST(), new HT_CL() };
            String[] statuses = { "Confirm", "Complete", "Complete", "Confirm", "Complete", "Complete", "Complete", "Complete" };
            int si = 0;
            string status = "";
            foreach (DbTable table in dbs)
            {
                string today = DateTime.Now.ToString("yyyyMMdd");
                // create_date is compared as yyyyMMdd text, which sorts the same way as the dates
                // it holds, so rows created today or earlier qualify.
                List<String[]> rs = table.get(table.__COLUMNS, "status='" + statuses[si] + "' AND sync=0 AND create_date<='" + today + "'", null, null, null);

                FileUtil.Write(buffer_dir + "\\" + table.__TABLE + ".csv", table.toCsvFormat(rs));

                // Exported "Confirm" rows are stored back as "OK"; "Complete" rows keep their
                // status.
                if (statuses[si] == "Confirm") status = "OK"; else status = statuses[si];
                string sql = @"UPDATE {0} 
                    SET sync=1
                        , update_date='{1}'
                        , update_time='{2}'
                        , update_by='{3}'
                        , status='{4}' 
                    WHERE status='{5}' AND sync=0 AND create_date<='" + today + "'";

                // A null user name becomes empty, and single quotes are doubled so the name fits
                // inside the SQL string literal.
                string userName = (Form_Login._Form_LoginInstance.userName ?? "").Replace("'", "''");
                // This update uses the same WHERE as the select, so exactly the exported rows get
                // sync=1. update_date is written as six-digit yyMMdd, unlike the eight-digit
                // create_date.
                table.executeQuery(string.Format(sql, table.__TABLE, DateTime.Now.ToString("yyMMdd"), DateTime.Now.ToString("HHmmss"), userName, status, statuses[si]));
                //remove
                int days = 7;
                sql = @"DELETE FROM {0}
                        WHERE sync=1
                        AND CAST(update_date as decimal) < {1}
                    ";
                // The cast makes the comparison numeric on yyMMdd values, so synced rows whose
                // update_date is more than seven days old are deleted.
                table.executeQuery(string.Format(sql, table.__TABLE, DateTime.Now.AddDays(-1 * days).ToString("yyMMdd")));
                si++;
            }
        }
        /// <summary>
        /// Disables all three buttons and repaints them at once, so the change shows before the
        /// blocking USB or file work starts.
        /// </summary>
        private void btn_off(object sender, EventArgs e)
        {
            btnDs1.Enabled = false;
            btnDs2.Enabled = false;
            btnDs3.Enabled = false;
            btnDs1.Refresh();
            btnDs2.Refresh();
            btnDs3.Refresh();
        }
        /// <summary>
        /// Re-enables all three buttons and repaints them immediately.
        /// </summary>
        private void btn_on(object sender, EventArgs e)
        {
            btnDs1.Enabled = true;
            btnDs2.Enabled = true;
            btnDs3.Enabled = true;
            btnDs1.Refresh();
            btnDs2.Refresh();
            btnDs3.Refresh();
        }
    }

    
}
