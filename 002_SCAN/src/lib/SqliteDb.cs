/*
 * Wraps the Bt.FileLib.SQLite native calls behind a single static handle. Both execute and query
 * open the file named by Form_Login's DB_FILE, run their SQL and close again, so no handle stays
 * open between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace SCAN.lib
{
    class SqliteDb
    {

        /// <summary>
        /// 0 means no database is open; a positive value is the open handle.
        /// </summary>
        public static int dbIdx = 0;

        public static int openDB(string file)
        {
            // An open handle is reused rather than opened a second time.
            if (dbIdx > 0)
                return dbIdx;

            dbIdx = Bt.FileLib.SQLite.btSQLiteOpen(new StringBuilder(file));
            if (dbIdx > 0) {
                return dbIdx;
            }
            return 0;
        }

        public static bool closeDB()
        {
            // Having nothing open counts as a successful close.
            if (dbIdx <= 0)
                return true;
            int ret = Bt.FileLib.SQLite.btSQLiteClose(dbIdx);
            dbIdx = 0;
            return ret == 0;
        }

        public static int execute(string sql)
        {
            int ret = 0;
            openDB(Form_Login._Form_LoginInstance.DB_FILE);
            try
            {
                StringBuilder sbSql = new StringBuilder(sql);
                ret = Bt.FileLib.SQLite.btSQLiteExecute(dbIdx, sbSql);
            }
            finally
            {
                closeDB();
            }
            // Returns the native result code unchanged.
            return ret;
        }

        public static void query(string sql, ref List<string[]> items)
        {
            int ret = 0;
            int sqlCmdIdx = 0;
            StringBuilder sbSql = new StringBuilder(sql);
            // Room for 8193 UTF-16 chars is allocated while 8192 is passed as the size to
            // GetValue, which leaves one char beyond the stated size.
            IntPtr valueBuffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(char)) * 8193);

            openDB(Form_Login._Form_LoginInstance.DB_FILE);
            
            // Every failure jumps to L, which leaves items unchanged and still frees the command,
            // the buffer and the handle.
            if (dbIdx <= 0)
                goto L;

            sqlCmdIdx = Bt.FileLib.SQLite.btSQLiteCmdCreate(dbIdx);//Create command by DB index
            if (sqlCmdIdx <= 0)
                goto L;
            ret = Bt.FileLib.SQLite.btSQLiteCmdSetCommandText(sqlCmdIdx, sbSql);
            if (ret < 0)
                goto L;
            ret = Bt.FileLib.SQLite.btSQLiteCmdExecuteReader(sqlCmdIdx);//Execute SQL command by command index
            if (ret < 0)
                goto L;
            int val = 0;
            do
            {
                // A return of 1 means a row was read and the loop continues. Any other
                // non-negative value ends the loop, and a negative value breaks out of it.
                val = Bt.FileLib.SQLite.btSQLiteCmdRead(sqlCmdIdx);
                if (val < 0)
                {
                    break;
                }
                if (val == 1)
                {
                    int valueCount = Bt.FileLib.SQLite.btSQLiteCmdGetValueCount(sqlCmdIdx);
                    string[] item = new string[valueCount];
                    for (int i = 0; i < valueCount; i++)
                    {
                        Bt.FileLib.SQLite.btSQLiteCmdGetValue(sqlCmdIdx, i, valueBuffer, 8192);
                        // The value is read back as a null-terminated UTF-16 string.
                        item[i] = Marshal.PtrToStringUni(valueBuffer);
                    }
                    items.Add(item);
                }
            } while (val == 1);

        L:
            if (sqlCmdIdx > 0)
                Bt.FileLib.SQLite.btSQLiteCmdDelete(sqlCmdIdx);
            Marshal.FreeCoTaskMem(valueBuffer);
            // closeDB closes the handle once and resets dbIdx.
            closeDB();
        }
    }
}
