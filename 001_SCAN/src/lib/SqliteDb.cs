using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using Bt.FileLib;

namespace SCAN.lib
{
    class SqliteDb
    {
        /// <summary>
        /// Holds the single shared database handle; 0 means closed, and openDB reuses any positive
        /// handle.
        /// </summary>
        public static int dbIdx = 0;

        const int DB_OK = 0;
        const int STEP_ROW = 1;
        const int STRING_MAXLEN = 8192;

        /// <summary>
        /// Returns the open handle, or 0 if opening failed; a failed open leaves dbIdx at 0 or
        /// below, so the next call tries again.
        /// </summary>
        public static int openDB(string file)
        {
            if (dbIdx > 0) return dbIdx;

            dbIdx = SQLite.btSQLiteOpen(new StringBuilder(file));
            if (dbIdx > 0)
            {
                return dbIdx;
            }
            return 0;
        }
        public static bool closeDB()
        {
            if (dbIdx <= 0) return true;

            int ret = SQLite.btSQLiteClose(dbIdx);
            dbIdx = 0;
            return ret == DB_OK;
        }

        /// <summary>
        /// Opens, runs one statement and always closes, so each call costs a full open and close;
        /// the return value is the raw native result.
        /// </summary>
        public static int execute(string sql)
        {
            Int32 ret = 0;
            openDB(Form_Login._Form_LoginInstance.DB_FILE);
            try
            {
                StringBuilder sqlSb = new StringBuilder(sql);
                ret = SQLite.btSQLiteExecute(dbIdx, sqlSb);
            }
            finally
            {
                closeDB();
            }
            return ret;
        }

        public static void query(string sql, ref List<string[]> items)
        {
            int ret = 0;
            int cmdIdx = 0;
            StringBuilder sqlSb = new StringBuilder(sql);
            // One buffer of STRING_MAXLEN + 1 characters is reused for every cell, so a value
            // longer than STRING_MAXLEN is cut by the native read.
            IntPtr value = Marshal.AllocCoTaskMem((Marshal.SizeOf(typeof(char))) * (STRING_MAXLEN + 1));

            openDB(Form_Login._Form_LoginInstance.DB_FILE);
            
            if (dbIdx > 0)
            {
                cmdIdx = SQLite.btSQLiteCmdCreate(dbIdx);
                if (cmdIdx > 0)
                {
                    ret = SQLite.btSQLiteCmdSetCommandText(cmdIdx, sqlSb);
                    if (ret >= DB_OK)
                    {
                        ret = SQLite.btSQLiteCmdExecuteReader(cmdIdx);
                        if (ret >= DB_OK)
                        {
                            int readRet = 0;
                            int retrievedColumnCount = 0;

                            do
                            {
                                readRet = SQLite.btSQLiteCmdRead(cmdIdx);
                                if (readRet < DB_OK)
                                {
                                    break;
                                }
                                else if (readRet == STEP_ROW)
                                {
                                    retrievedColumnCount = SQLite.btSQLiteCmdGetValueCount(cmdIdx);
                                    string[] retrievedColumns = new string[retrievedColumnCount];
                                    for (int idx = 0; idx < retrievedColumnCount; idx++)
                                    {
                                        SQLite.btSQLiteCmdGetValue(cmdIdx, idx, value, STRING_MAXLEN);
                                        // The buffer is read as UTF-16 up to the first null, which
                                        // needs the native call to write a terminated string.
                                        retrievedColumns[idx] = Marshal.PtrToStringUni(value);
                                    }

                                    // Each row becomes its own array, sized from that row's value
                                    // count; rows are appended to the caller's list, which is not
                                    // cleared first.
                                    items.Add(retrievedColumns);
                                }
                            } while (readRet == STEP_ROW);
                        }
                    }
                }
            }

            //-------------------
            // 終了処理
            //-------------------
            if (cmdIdx > 0) SQLite.btSQLiteCmdDelete(cmdIdx);
            Marshal.FreeCoTaskMem(value);
            // Closes the handle directly and then through closeDB, which also resets dbIdx to 0 so
            // the next open call opens a fresh handle.
            if (dbIdx > 0) SQLite.btSQLiteClose(dbIdx);

            closeDB();
        }
    }
}
