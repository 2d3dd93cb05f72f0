/*
 * Holds one scanned serial number that could not be matched, stored in the Undetect_sno table, and
 * builds the SQL text used with it. Column holds the database column names and DisplayColumnName
 * the display labels. getSelectSql and getCsvHeaderColumnName list the same five fields in the
 * same order, so a selected row lines up with the CSV header. Rows are added with getInsertSql,
 * read for export while export is 0, and purged by getRemoveExpireSql once their create date is
 * more than ten days old.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SCAN
{
    class UnidentifySerialNo
    {
        public static class Column
        {
            public static string id = "id";
            public static string barcode_txt = "barcodetxt";
            public static string create_date = "create_date";
            public static string create_time = "create_time";
            public static string create_by = "create_by";
            public static string export = "export";
        }

        public static class DisplayColumnName {
            public static string id = "Id";
            public static string barcode_txt = "Serial No";
            public static string create_date = "Date";
            public static string create_time = "Time";
            public static string create_by = "User";
            public static string export = "Export";
        }

        /// <summary>
        /// getRemoveExpireSql names the table directly, so changing this value does not change the
        /// delete.
        /// </summary>
        public static String table_name = "Undetect_sno";

        public static List<UnidentifySerialNo> unidentifySerialNos { get; set; }

        int id;
        string barcode_txt;
        string create_date;
        string create_time;
        string create_by;
        int export;
        public int Id { get => id; set => id = value; }
        public string Barcode_txt { get => barcode_txt; set => barcode_txt = value; }
        public string Create_date { get => create_date; set => create_date = value; }
        public string Create_time { get => create_time; set => create_time = value; }
        public string Create_by { get => create_by; set => create_by = value; }
        public int Export { get => export; set => export = value; }

        public UnidentifySerialNo(int Id,string barcode_txt, string create_date, string create_time, string create_by,int export) {
            this.Id = Id;
            this.Barcode_txt = barcode_txt;
            this.Create_date = create_date;
            this.Create_time = create_time;
            this.Create_by = create_by;
            this.Export = export;

        }
        /// <summary>
        /// token needs at least three entries, in the order serial number, date, time. Id and
        /// Export stay 0.
        /// </summary>
        public UnidentifySerialNo(String[] token, String user) {
            this.Barcode_txt = token[0];
            this.Create_date = token[1];
            this.Create_time = token[2];
            this.Create_by = user;
        }

        /// <summary>
        /// Doubles double quotes because getInsertSql wraps each value in a double-quoted literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// id and export are left out of the column list, so the insert gives them no value.
        /// </summary>
        public StringBuilder getInsertSql()
        {
            StringBuilder sql = new StringBuilder()
                .Append("INSERT INTO ")
                .Append(table_name)
                .Append("(")
                .Append(Column.barcode_txt).Append(",")
                .Append(Column.create_date).Append(",")
                .Append(Column.create_time).Append(",")
                .Append(Column.create_by)
                .Append(" ) VALUES(\"")
                    .Append(EscapeSql(Barcode_txt)).Append("\",\"")
                    .Append(EscapeSql(Create_date)).Append("\",\"")
                    .Append(EscapeSql(Create_time)).Append("\",\"")
                    .Append(EscapeSql(Create_by)).Append("\");");
            return sql;
        }

        public static StringBuilder getSelectSql()
        {
            // The constant 'NG' fills the Status column of the CSV header, and only rows whose
            // export is 0 are returned.
            StringBuilder sql = new StringBuilder("SELECT ")
                .Append(Column.create_date).Append(",")
                .Append(Column.create_time).Append(",")
                .Append(Column.barcode_txt).Append(", 'NG',")
                .Append(Column.create_by)
                .Append(" FROM ")
                    .Append(table_name)
                    .Append(" WHERE ")
                        .Append(Column.export).Append("=0");
            return sql;
        }

        public static StringBuilder getCsvHeaderColumnName(String delimiter)
        {
            StringBuilder header = new StringBuilder()
                .Append(DisplayColumnName.create_date).Append(delimiter)
                .Append(DisplayColumnName.create_time).Append(delimiter)
                .Append(DisplayColumnName.barcode_txt).Append(delimiter)
                .Append("Status").Append(delimiter)
                .Append(DisplayColumnName.create_by);
            return header;
        }

        static int REMOVE_OLD_EXPIRED_BEFORE_DAY = 10;
        /// <summary>
        /// The cutoff is today minus REMOVE_OLD_EXPIRED_BEFORE_DAY, formatted as yyMMdd. The stored
        /// create_date is cast to decimal and compared as a number, so rows dated before the cutoff
        /// day are deleted and rows dated on it are kept.
        /// </summary>
        public static String getRemoveExpireSql() {
            DateTime today = DateTime.Now;
            today=today.AddDays(REMOVE_OLD_EXPIRED_BEFORE_DAY*(-1));
            String calDate = today.ToString("yyMMdd");

            String removeExpire = String.Format(
                @"  DELETE
                    FROM Undetect_sno 
                    WHERE CAST(create_date as decimal) < {0}
                    ", calDate);
            return removeExpire;
        }
    }
}
