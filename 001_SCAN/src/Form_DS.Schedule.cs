/*
 * Moves schedule data between CSV files and the SQLite database, and wraps K protocol file calls.
 * importScheduleCSV2Db opens the database itself, inserts every line of each CSV as a Schedule
 * row, deletes the files that loaded in full, and sets the shared importFailed flag for the rest.
 * outputScheduleCSVFile calls lib.SqliteDb.query and execute without opening or closing the
 * database. It rebuilds one CSV per workbook in buffer_dir, adds an _NG file when a workbook has
 * NG rows, and writes a timestamped file of unidentified serial numbers. The K protocol methods
 * pass fixed arguments 10 and 8 and catch every exception.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Bt.FileLib;

namespace SCAN
{
	/// <summary>
	/// データ同期
	/// </summary>
	public partial class Form_DS : System.Windows.Forms.Form 
	{
        /// <summary>
        /// Every schedule workbook CSV in csvs is loaded into the database, each row tagged with the
        /// logged-in user and the file name without extension as its workbook. A file that loaded
        /// in full is removed; when a file fails or the database does not open, importFailed is set
        /// and importCSV2Db keeps the failed files in the import folder.
        /// </summary>
        private void importScheduleCSV2Db(List<FileInfo> csvs)
        {
            // An empty list returns before the database is opened and leaves importFailed
            // untouched.
            if (csvs.Count == 0) return;

            logger.Log(string.Format("Importing CSV {0} files", csvs.Count));
            // Counts successful inserts across every file in this call. This includes rows
            // inserted before a later row stopped their file, so the logged total can exceed the
            // rows of the removed files.
            int flagCount = 0;

            int handle = lib.SqliteDb.openDB(Form_Login._Form_LoginInstance.DB_FILE);
            // A non-positive handle means the open failed, so every file stays in the import
            // folder.
            if (handle <= 0) { importFailed = true; return; }

            foreach (var csvfile in csvs)
            {
                bool loaded = true;
                var reader = new StreamReader(csvfile.FullName);
                try
                {
                    // The tag is the bare file name, so a file named A.csv tags its rows A.
                    string workbook = Path.GetFileNameWithoutExtension(csvfile.FullName);
                    String line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Every line is parsed and inserted as a schedule row, including a header
                        // line if the file has one.
                        List<string> row = lib.CsvParser.Parse(line);
                        Schedule schedule = new Schedule(row.ToArray()
                                        , Form_Login._Form_LoginInstance.userName
                                        , workbook);
                        StringBuilder sb = schedule.getInsertSql();
                        int iRet = Bt.FileLib.SQLite.btSQLiteExecute(handle, sb);
                        // The first failed insert stops the rest of this file, which then stays in
                        // the import folder; later files are still read.
                        if (iRet < 0)
                        {
                            loaded = false;
                            break;
                        }
                        flagCount++;
                    }
                }
                catch (Exception ex)
                {
                    // A line too short for a schedule row stops this file the same way, and the
                    // database is still closed below.
                    logger.Log(ex.Message);
                    loaded = false;
                }
                finally
                {
                    reader.Close();
                }
                if (loaded) lib.Utils.removeFile(csvfile.FullName); else importFailed = true;
            }
            logger.Log(string.Format("total import {0} records.", flagCount));
            lib.SqliteDb.closeDB();
        }

        /// <summary>
        /// find workbook and write them out in CSV file
        /// </summary>
        /// <param name="buffer_dir"></param>
        private void outputScheduleCSVFile(string buffer_dir)
        {
            List<string[]> workbooks = new List<string[]>();
            List<string[]> results = new List<string[]>();
            
            // buffer_dir is joined to file names by plain concatenation, so it must end with a
            // path separator for the files to land inside it.
            logger.Log("create dir if not exists [" + buffer_dir + "]");
            lib.Utils.mkdir(buffer_dir);
                                    
            // For each workbook from getSuccessWorkbookSql, all its Schedule rows are flagged
            // export=1 before they are read. The flag is set even when the select then returns no
            // rows.
            string sql = Schedule.getSuccessWorkbookSql();
            logger.Log(sql);
            lib.SqliteDb.query(sql, ref workbooks);
            logger.Log(string.Format("result: {0} workbooks", workbooks.Count));

            foreach (var workbook in workbooks)
            {
                results = new List<string[]>();
                // Single quotes are doubled so the name fits inside an SQL string literal, e.g.
                // a'b becomes a''b. The unescaped workbook[0] is still used for the file name.
                string filename = workbook[0].Replace("'", "''");
                sql = @"UPDATE Schedule SET export=1 WHERE filename='" + filename + "'";
                logger.Log(sql);
                lib.SqliteDb.execute(sql);

                // create_date is read as six characters: characters 5–6 go first, characters 3–4
                // become a month abbreviation, and characters 1–2 go last. Any middle pair outside
                // 01–11 falls to Dec. create_time 0930 becomes 09:30. An empty update_by falls
                // back to create_by, while a NULL one matches no WHEN and stays NULL.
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

                // A workbook with no rows gets no file, so an older CSV of the same name in
                // buffer_dir is left as it was.
                if (results.Count > 0)
                {
                    logger.Log(string.Format("removing file {0}", buffer_dir + workbook[0] + ".csv"));
                    // The old file is removed first because File.AppendText would otherwise add to
                    // it, repeating the header and rows.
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
                                // Each value is wrapped in double quotes, with a comma before
                                // every value but the first. A row of A and B writes "A","B", and
                                // WriteLine then ends the line.
                                file.Write(string.Format("{0}\"{1}\"", first ? "" : ",", column));
                                first = false;
                            }
                            file.WriteLine("");
                        }
                    }
                }               
            }

            // The second pass covers workbooks from getUnsuccessWorkbookSql; it writes the same
            // full CSV but never touches the export flag.
            sql = Schedule.getUnsuccessWorkbookSql();
            logger.Log(sql);
            workbooks = new List<string[]>();
            lib.SqliteDb.query(sql, ref workbooks);
            logger.Log(string.Format("result: {0} workbooks", workbooks.Count));

            foreach (var workbook in workbooks)
            {
                string filename = workbook[0].Replace("'", "''");
                // Same columns and formatting as the first query, so row indexes match: 0 date, 1
                // time, 2 customer, 3 serial_no, 8 status, 9 update_by.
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
                            // The comparison is exact and case-sensitive, so only the status
                            // string NG counts.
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
                        // Like the full CSV, the NG file is deleted before appending so each run
                        // rebuilds it.
                        lib.Utils.removeFile(buffer_dir + workbook[0] + "_NG.csv");
                        
                        logger.Log(string.Format("append file {0}", buffer_dir + workbook[0] + "_NG.csv"));
                        using (var file = File.AppendText(buffer_dir + workbook[0] + "_NG.csv"))
                        {
                            file.WriteLine(Schedule.getNgCsvHeaderColumnName(","));
                            foreach (var row in results)
                            {
                                if (row[8].Equals("NG"))
                                {
                                    // Only NG rows are copied, with five columns: date, time,
                                    // serial_no, status and update_by, laid out by the format from
                                    // getCsvFormatString(5).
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
                // The timestamp down to the second gives each run its own file; two runs in the
                // same second would append to one file.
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

                // Rows are marked exported only after the file is closed and only when the query
                // returned rows. The update then flags every row still at export=0.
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
                // A non-zero return code is shown in a dialog. An exception from the call is
                // caught and dropped, so the caller never learns of a failure.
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
                // Renames the fixed server file KPRenameOld.dat to KPRenameNew.dat. Unlike the
                // other K protocol calls here, a non-zero code shows no dialog.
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
                // Always targets the fixed remote name KPRemote.dat; a non-zero code is shown in a
                // dialog, and exceptions are swallowed.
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
            // Failures surface only as a dialog for a non-zero code. An exception is caught and
            // ignored, and in both cases nothing reaches the caller.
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

		
	}
}
