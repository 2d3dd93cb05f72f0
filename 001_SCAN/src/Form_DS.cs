using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bt.FileLib;

namespace SCAN
{
	/// <summary>
	/// データ同期
	/// </summary>
	public class Form_DS : System.Windows.Forms.Form 
	{
        /// <summary>
        /// This is set in Form_DS_Load, so it stays null until the form has loaded once.
        /// </summary>
        public static Form_DS _FormInstance = null;

        private string AppPath;

        private lib.LogWriter logger = lib.LogWriter.getInstance();

		private string outputPrefix = "";
		private System.Windows.Forms.Label label1;
        private Button btnDs1;
        private Button btnDs3;
        private Button btnDs2;
        private System.ComponentModel.IContainer components = null;

		public Form_DS()
		{
			InitializeComponent();
		}

        /// <summary>
        /// form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_DS_Load(object sender, EventArgs e)
        {
            // QVGA,表示領域を半分
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                // The layout is drawn for a 480-wide screen (client 478 x 615), so a 240-wide QVGA
                // screen gets it scaled down.
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // 最小／最大化ボタンだけ表示
            // Windows CEでは最大化ボタンは使えないみたい
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            _FormInstance = this;

            // 実行中のアセンブリの情報を取得
            Type myType = this.GetType();
            Module[] modules = myType.Assembly.GetModules();
            string myName = modules[0].FullyQualifiedName;

            // The module path is cut at its last directory separator, so on the device
            // "\Program Files\SCAN\SCAN.exe" gives "\Program Files\SCAN".
            int ipos = myName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            this.AppPath = myName.Substring(0, ipos);

            // ディセーブル
            Bt.ScanLib.Control.btScanDisable();

            // 出力先ファイル名用のメモリを確保
            IntPtr buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(char)) * 33);
            try
            {
                // ファイル名作成に使うハンディ設定値を取得
                Bt.SysLib.Terminal.btGetHandyParameter(2, buffer);
                this.outputPrefix = Marshal.PtrToStringUni(buffer) + "_";
            }
            finally
            {
                // 確保したメモリは忘れずに解放するように！
                Marshal.FreeCoTaskMem(buffer);
            }
        }

        /// <summary>
        /// DataImport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDs1_Click(object sender, EventArgs e)
        {
            // Import and Export both poll checkUsbStatus up to 10 times, 1 second apart, waiting
            // for it to return 1 before giving up.
            lib.BtCommLib.openUsb();
            int waitcount = 10;
            while (lib.BtCommLib.checkUsbStatus() != 1 && waitcount > 0)
            {
                waitcount--;
                System.Threading.Thread.Sleep(1000);
            }

            // detached
            if (waitcount == 0)
            {
                MessageBox.Show("Please attach it on the cradle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // The listen file is read from the folder the executable runs from.
            lib.BtCommLib.listen(AppPath + @"\KPListen.txt");
        }

        /// <summary>
        /// エクスポート
        /// CSVファイル作成後SV側へ転送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDs2_Click(object sender, EventArgs e)
        {
            // output dir
            var csv_dir = Form_Login._Form_LoginInstance.CSV_EXPORT_DIR;
            // This export's CSV files are written first. The directory listing below then also
            // picks up any file left from an earlier failed upload, so those are sent again.
            outputCSVFile(csv_dir);
            // get all csv list
            
            List<FileInfo> csvs = lib.Utils.listFile(csv_dir, "*.csv");
            logger.Log(string.Format("Info: {0} file(s) found.", csvs.Count));
            // With nothing to send, the cradle is never opened.
            if (csvs.Count == 0) return;

            // USB接続待ち
            lib.BtCommLib.openUsb();
            int waitcount = 10;
            while (lib.BtCommLib.checkUsbStatus() != 1 && waitcount > 0)
            {
                waitcount--;
                System.Threading.Thread.Sleep(1000);
            }

            // detached
            if (waitcount == 0)
            {
                MessageBox.Show("Please attach it on the cradle.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            
            // Files are uploaded only when connect returns 0, but disconnect still runs in finally
            // whatever connect returned.
            int iret = lib.BtCommLib.connect(10);
            try
            {
                if (iret == 0)
                {

                    string remote_dir = Form_Login._Form_LoginInstance.CSV_REMOTE_DIR;
                    foreach (var csvfile in csvs)
                    {
                        // CSVファイルをSV側へ転送し、成功したらローカルから削除します。
                        bool bret = lib.BtCommLib.uploadFile(csvfile.FullName, remote_dir + Path.GetFileName(csvfile.FullName), true, true);
                        if (bret)
                            lib.Utils.removeFile(csvfile.FullName);
                    }
                }
            }
            finally
            {
                // ディスコネクト
                lib.BtCommLib.disconnect(10);
            }
        }


        /// <summary>
        /// インポートしたCSVをDBに取り込み、メインメニューへ戻る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDs3_Click(object sender, EventArgs e)
        {
            // The import runs before the menu is shown, so leaving through Main Menu is what loads
            // received files into the database.
            importCSV2Db(Form_Login._Form_LoginInstance.CSV_IMPORT_DIR);
            Form_Menu._Form_MenuInstance.Show();
            this.Close();
        }


        /// <summary>
        /// Every CSV in buffer_dir is loaded into the database, each row tagged with the logged-in
        /// user and the file name without extension as its workbook. When there are no files or the
        /// database does not open, the method returns early and the files stay in place.
        /// </summary>
        private void importCSV2Db(string buffer_dir)
        {
            logger.Log("create dir if not exists [" + buffer_dir + "]");
            lib.Utils.mkdir(buffer_dir);

            // get all csv list
            var csvs = lib.Utils.listFile(buffer_dir, "*.csv");
            if (csvs.Count == 0) return;

            logger.Log(string.Format("Importing CSV {0} files", csvs.Count));
            int flagCount = 0;

            int handle = lib.SqliteDb.openDB(Form_Login._Form_LoginInstance.DB_FILE);
            if (handle <= 0) return;

            foreach (var csvfile in csvs)
            {
                var reader = new StreamReader(csvfile.FullName);
                try
                {
                    string workbook = Path.GetFileNameWithoutExtension(csvfile.FullName);
                    String line;
                    // Every line, the first included, is parsed as a data row, so a header line
                    // would be inserted as well.
                    while ((line = reader.ReadLine()) != null)
                    {
                        List<string> row = lib.CsvParser.Parse(line);
                        Schedule schedule = new Schedule(row.ToArray()
                                        , Form_Login._Form_LoginInstance.userName
                                        , workbook);
                        StringBuilder sb = schedule.getInsertSql();
                        int iRet = Bt.FileLib.SQLite.btSQLiteExecute(handle, sb);
                        // The first failed insert stops the rest of this file, but later files are
                        // still read.
                        if (iRet < 0)
                            break;
                        flagCount++;
                    }
                }
                finally
                {
                    reader.Close();
                }
            }
            // This runs after all files are read, whether or not every insert succeeded.
            lib.Utils.removeDirectory(buffer_dir, false);
            logger.Log(string.Format("total import {0} records.", flagCount));
            lib.SqliteDb.closeDB();
        }

        /// <summary>
        /// find workbook and write them out in CSV file
        /// </summary>
        /// <param name="buffer_dir"></param>
        private void outputCSVFile(string buffer_dir)
        {
            // This writes one CSV per workbook into buffer_dir. Unsuccessful workbooks also get a
            // _NG file for their NG rows, and unidentified serial numbers go to one timestamped
            // file. buffer_dir is joined directly to file names, so it must end with a separator.
            List<string[]> workbooks = new List<string[]>();
            List<string[]> results = new List<string[]>();
            
            logger.Log("create dir if not exists [" + buffer_dir + "]");
            lib.Utils.mkdir(buffer_dir);
                                    
            string sql = Schedule.getSuccessWorkbookSql();
            logger.Log(sql);
            lib.SqliteDb.query(sql, ref workbooks);
            logger.Log(string.Format("result: {0} workbooks", workbooks.Count));

            foreach (var workbook in workbooks)
            {
                // Doubling single quotes keeps a file name that contains one inside the SQL string
                // literal.
                string filename = workbook[0].Replace("'", "''");
                // Successful workbooks are flagged exported before their rows are read.
                // Unsuccessful workbooks are never flagged here, so they are written out again on
                // every export.
                sql = @"UPDATE Schedule SET export=1 WHERE filename='" + filename + "'";
                logger.Log(sql);
                lib.SqliteDb.execute(sql);

                // create_date is rebuilt from its last, middle and first character pairs, so
                // "250314" becomes "14-Mar-25". Any month pair other than 01 to 11 prints as Dec.
                // create_time "0930" becomes "09:30", and an empty update_by falls back to
                // create_by.
                sql = @"SELECT 
                        SUBSTR(create_date,-2,2) 
                        || '-' || CASE SUBSTR( create_date, 3, 2)
		                        WHEN '01'
			                        THEN 'Jan'
		                        WHEN '02'
			                        THEN 'Feb'
		                        WHEN '03'
			                        THEN 'Mar'
		                        WHEN '04'
			                        THEN 'Apr'
		                        WHEN '05'
			                        THEN 'May'
		                        WHEN '06'
			                        THEN 'Jun'
		                        WHEN '07'
			                        THEN 'Jul'
		                        WHEN '08'
			                        THEN 'Aug'
		                        WHEN '09'
			                        THEN 'Sep'
		                        WHEN '10'
			                        THEN 'Oct'
		                        WHEN '11'
			                        THEN 'Nov'
		                        ELSE 'Dec'
		                        END
                        || '-' || SUBSTR(create_date,1,2) create_date
                        --, create_time
                        , SUBSTR(create_time,1,2) || ':' || SUBSTR( create_time, 3, 2) create_time
                        , customer
                        , serial_no
                        , nsl_no
                        , weight
                        , vessel_name
                        , url_no
                        , status
                        , CASE update_by
                            WHEN ''
                                THEN create_by
                            ELSE update_by
                            END update_by
                        FROM Schedule
                        WHERE filename='" + filename + "'";
                logger.Log(sql);
                lib.SqliteDb.query(sql, ref results);
                logger.Log(string.Format("result: {0} rows", results.Count));

                if (results.Count > 0)
                {
                    logger.Log(string.Format("removing file {0}", buffer_dir + workbook[0] + ".csv"));
                    // File.AppendText appends to an existing file, so the old one is removed first
                    // and each export rewrites the file in full.
                    lib.Utils.removeFile(buffer_dir + workbook[0] + ".csv");

                    logger.Log(string.Format("append file {0}", buffer_dir + workbook[0] + ".csv"));
                    using (var file = File.AppendText(buffer_dir + workbook[0] + ".csv"))
                    {
                        file.WriteLine(Schedule.getCsvHeaderColumnName(","));

                        foreach (var row in results)
                        {
                            bool first = true;
                            foreach (string column in row)
                            {
                                file.Write(string.Format("{0}\"{1}\"", first ? "" : ",", column));
                                first = false;
                            }
                            file.WriteLine("");
                        }
                    }
                }               
            }

            sql = Schedule.getUnsuccessWorkbookSql();
            logger.Log(sql);
            workbooks = new List<string[]>();
            lib.SqliteDb.query(sql, ref workbooks);
            logger.Log(string.Format("result: {0} workbooks", workbooks.Count));

            foreach (var workbook in workbooks)
            {
                string filename = workbook[0].Replace("'", "''");
                // This is the same query as for successful workbooks. The row indexes used below
                // follow its column order: 0 date, 1 time, 3 serial_no, 8 status, 9 update_by.
                sql = @"SELECT 
                        SUBSTR(create_date,-2,2) 
                        || '-' || CASE SUBSTR( create_date, 3, 2)
		                        WHEN '01'
			                        THEN 'Jan'
		                        WHEN '02'
			                        THEN 'Feb'
		                        WHEN '03'
			                        THEN 'Mar'
		                        WHEN '04'
			                        THEN 'Apr'
		                        WHEN '05'
			                        THEN 'May'
		                        WHEN '06'
			                        THEN 'Jun'
		                        WHEN '07'
			                        THEN 'Jul'
		                        WHEN '08'
			                        THEN 'Aug'
		                        WHEN '09'
			                        THEN 'Sep'
		                        WHEN '10'
			                        THEN 'Oct'
		                        WHEN '11'
			                        THEN 'Nov'
		                        ELSE 'Dec'
		                        END
                        || '-' || SUBSTR(create_date,1,2) create_date
                        , SUBSTR(create_time,1,2) || ':' || SUBSTR( create_time, 3, 2) create_time
                        , customer
                        , serial_no
                        , nsl_no
                        , weight
                        , vessel_name
                        , url_no
                        , status
                        , CASE update_by
                            WHEN ''
                                THEN create_by
                            ELSE update_by
                            END update_by
                        FROM Schedule
                        WHERE filename='" + filename + "'";
                results = new List<string[]>();
                logger.Log(sql);
                lib.SqliteDb.query(sql, ref results);
                logger.Log(string.Format("result: {0} rows", results.Count));

                if (results.Count > 0)
                {
                    // create all schedule result
                    bool hasNg = false;
                    logger.Log(string.Format("removing file {0}", buffer_dir + workbook[0] + ".csv"));
                    lib.Utils.removeFile(buffer_dir + workbook[0] + ".csv");

                    logger.Log(string.Format("append file {0}", buffer_dir + workbook[0] + ".csv"));
                    using (var file = File.AppendText(buffer_dir + workbook[0] + ".csv"))
                    {
                        file.WriteLine(Schedule.getCsvHeaderColumnName(","));

                        foreach (var row in results)
                        {
                            // The status must be exactly "NG", case-sensitive, for a row to count
                            // as a mismatch.
                            if (row[8].Equals("NG")) hasNg = true;
                            bool first = true;
                            foreach (string column in row)
                            {
                                file.Write(string.Format("{0}\"{1}\"", first ? "" : ",", column));
                                first = false;
                            }
                            file.WriteLine("");
                        }
                    }
                    if (hasNg)
                    {
                        // output ng csv and show to user
                        logger.Log(string.Format("removing file {0}", buffer_dir + workbook[0] + "_NG.csv"));
                        // Like the main file, the NG file is removed before appending so it holds
                        // only this export's rows.
                        lib.Utils.removeFile(buffer_dir + workbook[0] + "_NG.csv");
                        
                        logger.Log(string.Format("append file {0}", buffer_dir + workbook[0] + "_NG.csv"));
                        using (var file = File.AppendText(buffer_dir + workbook[0] + "_NG.csv"))
                        {
                            file.WriteLine(Schedule.getNgCsvHeaderColumnName(","));
                            foreach (var row in results)
                            {
                                if (row[8].Equals("NG"))
                                {
                                    // The NG file keeps only date, time, serial number, status and
                                    // update_by.
                                    file.WriteLine(string.Format(lib.Utils.getCsvFormatString(5), row[0], row[1], row[3], row[8], row[9]));
                                }
                            }
                        }
                    }                    
                }
            }

            sql = UnidentifySerialNo.getSelectSql().ToString();
            results = new List<string[]>();
            logger.Log(sql);
            lib.SqliteDb.query(sql, ref results);
            logger.Log(string.Format("result: {0} rows", results.Count));

            if (results.Count > 0)
            {
                // The second-resolution timestamp gives each export its own file name, which is
                // why no old file is removed first.
                string unidentifyCsv = string.Format("unidentify_serial_no_{0}.csv", DateTime.Now.ToString("yyMMddHHmmss"));
                logger.Log(string.Format("append file {0}", buffer_dir + unidentifyCsv));
                using (var file = File.AppendText(buffer_dir + unidentifyCsv))
                {
                    file.WriteLine(UnidentifySerialNo.getCsvHeaderColumnName(","));
                    foreach (var row in results)
                    {
                        file.WriteLine(string.Format(lib.Utils.getCsvFormatString(5), row[0], row[1], row[2], row[3], row[4]));
                    }
                }

                // Rows are flagged only after the file is closed, and only when some were found.
                lib.SqliteDb.execute("UPDATE Undetect_sno SET export=1 WHERE export=0");
            }
        }


        /// <summary>
        /// K/P対応版
        /// KPの解除
        /// </summary>
        private void KP_Disconnect()
        {
            int iret = 0;        // リターンコード
            string msg = "";    // メッセージ
            try
            {
                // 切断(btCommDisconnect)
                iret = Bt.CommLib.KProtocol.btCommDisconnect(10, 8);
                if (iret != 0)
                {
                    msg = "btCommDisconnect error ret[" + iret + "]";
                    MessageBox.Show(msg, "Error");
                    return;
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// K/P対応版
        /// ShopPro対応のBTSMPによるファイル転送
        /// ファイル名変更
        /// </summary>
        private void btn_KPFileRename_Click(object sender, EventArgs e)
        {
            int iret = 0;        // リターンコード
            string msg = "";    // メッセージ

            System.Text.StringBuilder strOld = new System.Text.StringBuilder("");
            System.Text.StringBuilder strNew = new System.Text.StringBuilder("");
            try
            {
                strOld = new System.Text.StringBuilder(@"KPRenameOld.dat");
                strNew = new System.Text.StringBuilder(@"KPRenameNew.dat");

                // ファイル名を変更する関数です。(btCommRenameFile)
                iret = Bt.CommLib.KProtocol.btCommRenameFile(strOld, strNew, 10, 8);
                if (iret != 0)
                {
                    msg = "btCommRenameFile error ret[" + iret + "]";
                    return;
                }

                // メッセージ
                msg = "サーバ側のファイル名を変更しました。\r\n";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// K/P対応版
        /// ShopPro対応のBTSMPによるファイル削除
        /// </summary>
        private void btn_KPFileDelete_Click(object sender, EventArgs e)
        {
            int iret = 0;        // リターンコード
            string msg = "";    // メッセージ

            System.Text.StringBuilder strDel = new System.Text.StringBuilder("");
            try
            {
                strDel = new System.Text.StringBuilder(@"KPRemote.dat");
                // ファイル削除を行います。(btCommRemoveFile)
                iret = Bt.CommLib.KProtocol.btCommRemoveFile(strDel, 10, 8);
                if (iret != 0)
                {
                    msg = "btCommRemoveFile error ret[" + iret + "]";
                    MessageBox.Show(msg, "Error");
                    return;
                }

                // メッセージ
                msg = "サーバ側のファイルを削除しました。\r\n";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// K/P対応版
        /// KP対応のBTSMPによるファイル受信
        /// </summary>
        private void Rcv_Master(string lf, string rf)
        {
            int iret = 0;        // リターンコード
            string msg = "";    // メッセージ

            System.Text.StringBuilder strLcl = new System.Text.StringBuilder("");
            System.Text.StringBuilder strRmt = new System.Text.StringBuilder("");
            try
            {
                strLcl = new System.Text.StringBuilder(lf);
                strRmt = new System.Text.StringBuilder(rf);

                // ファイル受信を行います。(btCommGetFile)
                iret = Bt.CommLib.KProtocol.btCommGetFile(strRmt, strLcl, 10, 8);
                if (iret != 0)
                {
                    msg = "btCommGetFile error ret[" + iret + "]";
                    MessageBox.Show(msg, "Error");
                    return;
                }

                msg = "ファイルを受信しました。\r\n";
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Data Sync";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnDs1
            // 
            this.btnDs1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.btnDs1.Location = new System.Drawing.Point(70, 139);
            this.btnDs1.Name = "btnDs1";
            this.btnDs1.Size = new System.Drawing.Size(338, 70);
            this.btnDs1.TabIndex = 2;
            this.btnDs1.Text = "Import";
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
            this.btnDs2.Text = "Export";
            this.btnDs2.Click += new System.EventHandler(this.btnDs2_Click);
            // 
            // Form_DS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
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

		
	}
}
