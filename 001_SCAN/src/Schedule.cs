/*
 * Describes one row of the Schedule table and builds the SQL and CSV header text used with that
 * table. A row is built either from every column value or from a split input line plus a user and
 * a filename; the second form stamps the creation date and time itself. getInsertSql writes such a
 * row into the table. The static builders read rows back by file: the select and CSV headers list
 * columns in the same order, and the workbook queries group rows by filename to find files that
 * are fully OK, files with NG rows, and old files. The static schedules list is shared by every
 * caller that reads or assigns it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SCAN
{
    class Schedule
    {
        /// <summary>
        /// getInsertSql and getSelectSql use this name, but the workbook and removal queries spell
        /// out Schedule in their own text, so changing this field does not change them.
        /// </summary>
        public static string table_name = "Schedule";

        /// <summary>
        /// Database column names, concatenated into the insert and select text.
        /// </summary>
        public static class Column
        {
            public static string id = "id";
            public static string customer = "customer";
            public static string serial_no = "serial_no";
            public static string nsl_no = "nsl_no";
            public static string weight = "weight";
            public static string vessel_name = "vessel_name";
            public static string url_no = "url_no";
            public static string filename = "filename";
            public static string create_date = "create_date";
            public static string create_time = "create_time";
            public static string create_by = "create_by";
            public static string update_date = "update_date";
            public static string update_time = "update_time";
            public static string update_by = "update_by";
            public static string status = "status";
            public static string match_count = "match_count";
            public static string export = "export";
        }

        /// <summary>
        /// Header labels for CSV output. The create and update date, time and user fields share the
        /// labels Date, Time and User, so a header built from either set reads the same.
        /// </summary>
        public static class DisplayColumnName
        {
            public static string id = "Id";
            public static string customer = "Customer";
            public static string serial_no = "Serial No";
            public static string nsl_no = "NSL No";
            public static string weight = "Weight";
            public static string vessel_name = "Vessel name";
            public static string url_no = "URL NO";
            public static string filename = "Filename";
            public static string create_date = "Date";
            public static string create_time = "Time";
            public static string create_by = "User";
            public static string update_date = "Date";
            public static string update_time = "Time";
            public static string update_by = "User";
            public static string status = "STATUS";
            public static string match_count = "Match count";
            public static string export = "Export";
        }

        /// <summary>
        /// Backing list for schedules and LoadCollectionData. It stays null until something assigns
        /// schedules.
        /// </summary>
        static List<Schedule> _schedules;
        int _id;
        string _customer;
        string _serialNo;
        string _nslNo;
        string _weight;
        string _vesselName;
        string _urlNo;
        string _filename;
        string _createDate;
        string _createTime;
        string _createBy;
        string _updateDate;
        string _updateTime;
        string _updateBy;
        string _status;
        /// <summary>
        /// Defaults to 0 when a row is built from tokens, because that constructor never sets it.
        /// </summary>
        int _matchCount;
        /// <summary>
        /// Export flag; getSuccessWorkbookSql keeps only rows where this column is 0.
        /// </summary>
        int _export;

        public static List<Schedule> schedules
        {
            get { return _schedules; }
            set { _schedules = value; }
        }

        public int Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Customer
        {
            get { return this._customer; }
            set { this._customer = value; }
        }

        public string Serial_no
        {
            get { return this._serialNo; }
            set { this._serialNo = value; }
        }

        public string Nsl_no
        {
            get { return this._nslNo; }
            set { this._nslNo = value; }
        }

        public string Weight
        {
            get { return this._weight; }
            set { this._weight = value; }
        }

        public string Vessel_name
        {
            get { return this._vesselName; }
            set { this._vesselName = value; }
        }

        public string Url_no
        {
            get { return this._urlNo; }
            set { this._urlNo = value; }
        }

        public string Filename
        {
            get { return this._filename; }
            set { this._filename = value; }
        }

        public string Create_date
        {
            get { return this._createDate; }
            set { this._createDate = value; }
        }

        public string Create_time
        {
            get { return this._createTime; }
            set { this._createTime = value; }
        }

        public string Create_by
        {
            get { return this._createBy; }
            set { this._createBy = value; }
        }

        public string Update_date
        {
            get { return this._updateDate; }
            set { this._updateDate = value; }
        }

        public string Update_time
        {
            get { return this._updateTime; }
            set { this._updateTime = value; }
        }

        public string Update_by
        {
            get { return this._updateBy; }
            set { this._updateBy = value; }
        }

        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        public int Match_count
        {
            get { return this._matchCount; }
            set { this._matchCount = value; }
        }

        public int Export
        {
            get { return this._export; }
            set { this._export = value; }
        }

        /// <summary>
        /// Sets all seventeen fields through their properties, in column order, with no checks.
        /// </summary>
        public Schedule(int Id, string customer, string serial_no, string nsl_no, string weight,
                        string vessel_name, string url_no, string filename, string create_date,
                        string create_time, string create_by, string update_date, string update_time,
                        string update_by, string status, int match_count, int export)
        {
            this.Id = Id;
            this.Customer = customer;
            this.Serial_no = serial_no;
            this.Nsl_no = nsl_no;
            this.Weight = weight;
            this.Vessel_name = vessel_name;
            this.Url_no = url_no;
            this.Filename = filename;
            this.Create_date = create_date;
            this.Create_time = create_time;
            this.Create_by = create_by;
            this.Update_date = update_date;
            this.Update_time = update_time;
            this.Update_by = update_by;
            this.Status = status;
            this.Match_count = match_count;
            this.Export = export;
        }

        /// <summary>
        /// Needs a token array of at least six entries, read in the order customer, serial, NSL,
        /// weight, vessel and URL; a shorter array throws IndexOutOfRangeException. Id, the update
        /// fields, status, match count and export keep their defaults (0 or null).
        /// </summary>
        public Schedule(string[] token, string user, string filename)
        {
            Customer = token[0];
            Serial_no = token[1];
            Nsl_no = token[2];
            Weight = token[3];
            Vessel_name = token[4];
            Url_no = token[5];
            Filename = filename;

            // Two-digit year, month, day gives a six-digit stamp whose numeric order follows
            // calendar order. The workbook queries rely on this when they cast the stamp to
            // decimal.
            Create_date = DateTime.Now.ToString("yyMMdd");
            // Twenty-four-hour hour, minute, second, so a time such as 3:07:09 PM is stored as
            // 150709.
            Create_time = DateTime.Now.ToString("HHmmss");
            Create_by = user;
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so changes to the result change the list; it
        /// is null if schedules was never assigned.
        /// </summary>
        public static List<Schedule> LoadCollectionData()
        {
            return schedules;
        }

        /// <summary>
        /// Doubles every double quote, so ab"c becomes ab""c, which reads back as ab"c inside the
        /// double-quoted values of getInsertSql. A null value stays null, and string concatenation
        /// turns it into nothing, so a null field is written as "".
        /// </summary>
        static string EscapeSqlValue(string value)
        {
            if (value == null) return null;
            return value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Writes only the ten columns the token constructor fills; id, the update fields, status,
        /// match_count and export get whatever the table gives by default. Each value is wrapped in
        /// double quotes after passing through EscapeSqlValue.
        /// </summary>
        public StringBuilder getInsertSql()
        {
            StringBuilder q = new StringBuilder
            (
                "INSERT INTO " + Schedule.table_name + "("
                    + Schedule.Column.customer + ","
                    + Schedule.Column.serial_no + ","
                    + Schedule.Column.nsl_no + ","
                    + Schedule.Column.weight + ","
                    + Schedule.Column.vessel_name + ","
                    + Schedule.Column.url_no + ","
                    + Schedule.Column.filename + ","
                    + Schedule.Column.create_date + ","
                    + Schedule.Column.create_time + ","
                    + Schedule.Column.create_by
                + " ) VALUES("
                    + "\"" + EscapeSqlValue(this.Customer) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Serial_no) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Nsl_no) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Weight) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Vessel_name) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Url_no) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Filename) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Create_date) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Create_time) + "\"" + ","
                    + "\"" + EscapeSqlValue(this.Create_by) + "\""
                + ");"
            );
            return q;
        }

        /// <summary>
        /// Has no WHERE clause, so it reads every row. The ten columns come in the same order as
        /// the labels in getCsvHeaderColumnName.
        /// </summary>
        public static StringBuilder getSelectSql()
        {
            StringBuilder q = new StringBuilder
            (
                "SELECT "
                    + Schedule.Column.update_date + ","
                    + Schedule.Column.update_time + ","
                    + Schedule.Column.customer + ","
                    + Schedule.Column.serial_no + ","
                    + Schedule.Column.nsl_no + ","
                    + Schedule.Column.weight + ","
                    + Schedule.Column.vessel_name + ","
                    + Schedule.Column.url_no + ","
                    + Schedule.Column.status + ","
                    + Schedule.Column.update_by
                + " FROM " + Schedule.table_name + ""
            );
            return q;
        }

        /// <summary>
        /// Joins ten labels with the delimiter and adds none at the end. With "," the result is
        /// Date,Time,Customer,Serial No,NSL No,Weight,Vessel name,URL NO,STATUS,User. The first two
        /// labels come from the create fields, but they are the same text as the update labels that
        /// getSelectSql puts first.
        /// </summary>
        public static StringBuilder getCsvHeaderColumnName(string delimiter)
        {
            StringBuilder q = new StringBuilder(
                Schedule.DisplayColumnName.create_date + delimiter
                + Schedule.DisplayColumnName.create_time + delimiter
                + Schedule.DisplayColumnName.customer + delimiter
                + Schedule.DisplayColumnName.serial_no + delimiter
                + Schedule.DisplayColumnName.nsl_no + delimiter
                + Schedule.DisplayColumnName.weight + delimiter
                + Schedule.DisplayColumnName.vessel_name + delimiter
                + Schedule.DisplayColumnName.url_no + delimiter
                + Schedule.DisplayColumnName.status + delimiter
                + Schedule.DisplayColumnName.update_by
            );
            return q;
        }

        /// <summary>
        /// Five labels; with "," the result is Date,Time,Serial No,STATUS,User. This header fits
        /// rows of those five values, not the ten columns from getSelectSql.
        /// </summary>
        public static StringBuilder getNgCsvHeaderColumnName(string delimiter)
        {
            StringBuilder q = new StringBuilder(
                Schedule.DisplayColumnName.create_date + delimiter
                + Schedule.DisplayColumnName.create_time + delimiter
                + Schedule.DisplayColumnName.serial_no + delimiter
                + Schedule.DisplayColumnName.status + delimiter
                + Schedule.DisplayColumnName.update_by
            );
            return q;
        }

        /// <summary>
        /// Age limits in days, counted back from now: 3 days for getRemoveOldSuccessSql and 10 days
        /// for getRemoveExpireSql.
        /// </summary>
        static int REMOVE_OLD_SUCCESS_BEFORE_DAY = 3;
        static int REMOVE_OLD_EXPIRED_BEFORE_DAY = 10;

        /// <summary>
        /// The innermost select maps Recheck to OK and an empty status to NG. It leaves every other
        /// status as it is. Grouping by filename and status leaves one row per distinct status in
        /// each file, so c counts distinct statuses. With c = 1 and MIN(status) = 'OK', every row
        /// of the file is OK or Recheck. For example, rows OK and Recheck both map to OK, so c = 1
        /// and the file is kept. Rows OK and an empty status give OK and NG, so c = 2 and the file
        /// is dropped. The join then keeps only rows where export is 0, and it returns the latest
        /// date, using create_date when update_date is empty.
        /// </summary>
        public static string getSuccessWorkbookSql()
        {
            string q = "  SELECT s.filename"
                    + "\r\n\t                    , MAX("
                    + "\r\n\t\t                    CASE s.update_date"
                    + "\r\n\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t                    THEN CAST(s.create_date as decimal)"
                    + "\r\n\t\t\t                    ELSE CAST(s.update_date as decimal)"
                    + "\r\n\t\t                    END"
                    + "\r\n\t                    ) AS maxdate"
                    + "\r\n                    FROM Schedule s"
                    + "\r\n                    INNER JOIN"
                    + "\r\n                    ("
                    + "\r\n\t                    SELECT filename "
                    + "\r\n\t\t                    , MIN(status) AS status"
                    + "\r\n\t\t                    , count(*) AS c"
                    + "\r\n\t                    FROM"
                    + "\r\n\t                    ("
                    + "\r\n\t\t                    SELECT filename, status, count(*)"
                    + "\r\n\t\t                    FROM"
                    + "\r\n\t\t                    ("
                    + "\r\n\t\t\t                    SELECT filename, "
                    + "\r\n\t\t\t\t                    CASE status"
                    + "\r\n\t\t\t\t                    WHEN 'Recheck'"
                    + "\r\n\t\t\t\t\t                    THEN 'OK'"
                    + "\r\n\t\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t\t                    THEN 'NG'"
                    + "\r\n\t\t\t\t                    ELSE status"
                    + "\r\n\t\t\t                    END status"
                    + "\r\n\t\t\t                    FROM Schedule"
                    + "\r\n\t\t                    ) a"
                    + "\r\n\t\t                    GROUP BY filename, status"
                    + "\r\n\t                    )"
                    + "\r\n\t                    GROUP BY filename"
                    + "\r\n\t                    HAVING status = 'OK'"
                    + "\r\n\t                    AND c = 1"
                    + "\r\n                    ) a"
                    + "\r\n                    ON a.filename = s.filename"
                    + "\r\n                    WHERE s.export = 0"
                    + "\r\n                    GROUP BY s.filename"
                    + "\r\n                    ";
            return q;
        }

        /// <summary>
        /// Uses the same status mapping as getSuccessWorkbookSql, but it has no c = 1 test and no
        /// export filter. Because the minimum is a text comparison, 'NG' sorts before 'OK', so a
        /// file with any NG or empty row qualifies even if its other rows are OK. If a status sorts
        /// before 'NG', it becomes the minimum and the file is not returned. The maxdate column is
        /// worked out as in the success query, over all of the file's rows.
        /// </summary>
        public static string getUnsuccessWorkbookSql()
        {
            string q = "  SELECT s.filename"
                    + "\r\n\t                    , MAX("
                    + "\r\n\t\t                    CASE s.update_date"
                    + "\r\n\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t                    THEN CAST(s.create_date as decimal)"
                    + "\r\n\t\t\t                    ELSE CAST(s.update_date as decimal)"
                    + "\r\n\t\t                    END"
                    + "\r\n\t                    ) AS maxdate"
                    + "\r\n                    FROM Schedule s"
                    + "\r\n                    INNER JOIN"
                    + "\r\n                    ("
                    + "\r\n\t                    SELECT filename "
                    + "\r\n\t\t                    , MIN(status) AS status"
                    + "\r\n\t\t                    , count(*) AS c"
                    + "\r\n\t                    FROM"
                    + "\r\n\t                    ("
                    + "\r\n\t\t                    SELECT filename, status, count(*)"
                    + "\r\n\t\t                    FROM"
                    + "\r\n\t\t                    ("
                    + "\r\n\t\t\t                    SELECT filename, "
                    + "\r\n\t\t\t\t                    CASE status"
                    + "\r\n\t\t\t\t                    WHEN 'Recheck'"
                    + "\r\n\t\t\t\t\t                    THEN 'OK'"
                    + "\r\n\t\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t\t                    THEN 'NG'"
                    + "\r\n\t\t\t\t                    ELSE status"
                    + "\r\n\t\t\t                    END status"
                    + "\r\n\t\t\t                    FROM Schedule"
                    + "\r\n\t\t                    ) a"
                    + "\r\n\t\t                    GROUP BY filename, status"
                    + "\r\n\t                    )"
                    + "\r\n\t                    GROUP BY filename"
                    + "\r\n\t                    HAVING status = 'NG'"
                    + "\r\n                    ) a"
                    + "\r\n                    ON a.filename = s.filename"
                    + "\r\n                    GROUP BY s.filename"
                    + "\r\n                    ";
            return q;
        }

        //remove old and expired data
        public static string getRemoveExpireSql()
        {
            // Builds the cutoff ten days back from now in the same six-digit yyMMdd form as the
            // stored dates.
            String pattern;
            DateTime cutoff = DateTime.Now.AddDays(-1 * REMOVE_OLD_EXPIRED_BEFORE_DAY);
            pattern = cutoff.ToString("yyMMdd");

            // Returns each filename with its latest date, taking create_date when update_date is
            // empty, and keeps only files whose latest date is before the cutoff. The cutoff is
            // put into the text without quotes, so it is compared as a number with the decimal
            // maxdate. Because the test is strictly less than, a file last touched on the cutoff
            // day is not returned. The query only selects and deletes nothing.
            string q = String.Format("  SELECT filename, "
                    + "\r\n                    MAX("
                    + "\r\n\t                    CASE update_date"
                    + "\r\n\t\t                    WHEN ''"
                    + "\r\n\t\t\t                    THEN CAST(create_date as decimal)"
                    + "\r\n\t\t                    ELSE CAST(update_date as decimal)"
                    + "\r\n\t                    END"
                    + "\r\n\t                    ) AS maxdate"
                    + "\r\n                    FROM Schedule "
                    + "\r\n                    GROUP BY filename"
                    + "\r\n                    HAVING maxdate < {0}"
                    + "\r\n                    ", pattern);
            return q;
        }

        //remove success sheet
        public static string getRemoveOldSuccessSql()
        {
            // Same cutoff form as getRemoveExpireSql, but three days back.
            String pattern;
            DateTime cutoff = DateTime.Now.AddDays(-1 * REMOVE_OLD_SUCCESS_BEFORE_DAY);
            pattern = cutoff.ToString("yyMMdd");

            // Uses the all-OK rule of getSuccessWorkbookSql together with the age cutoff from
            // HAVING maxdate. Unlike getSuccessWorkbookSql, this query has no export filter, so
            // exported rows count toward maxdate and exported files can be returned. A file needs
            // every row to be OK or Recheck and a latest date before the cutoff.
            string q = String.Format("  SELECT s.filename"
                    + "\r\n\t                    , MAX("
                    + "\r\n\t\t                    CASE s.update_date"
                    + "\r\n\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t                    THEN CAST(s.create_date as decimal)"
                    + "\r\n\t\t\t                    ELSE CAST(s.update_date as decimal)"
                    + "\r\n\t\t                    END"
                    + "\r\n\t                    ) AS maxdate"
                    + "\r\n                    FROM Schedule s"
                    + "\r\n                    INNER JOIN"
                    + "\r\n                    ("
                    + "\r\n\t                    SELECT filename "
                    + "\r\n\t\t                    , MIN(status) AS status"
                    + "\r\n\t\t                    , count(*) AS c"
                    + "\r\n\t                    FROM"
                    + "\r\n\t                    ("
                    + "\r\n\t\t                    SELECT filename, status, count(*)"
                    + "\r\n\t\t                    FROM"
                    + "\r\n\t\t                    ("
                    + "\r\n\t\t\t                    SELECT filename, "
                    + "\r\n\t\t\t\t                    CASE status"
                    + "\r\n\t\t\t\t                    WHEN 'Recheck'"
                    + "\r\n\t\t\t\t\t                    THEN 'OK'"
                    + "\r\n\t\t\t\t                    WHEN ''"
                    + "\r\n\t\t\t\t\t                    THEN 'NG'"
                    + "\r\n\t\t\t\t                    ELSE status"
                    + "\r\n\t\t\t                    END status"
                    + "\r\n\t\t\t                    FROM Schedule"
                    + "\r\n\t\t                    ) a"
                    + "\r\n\t\t                    GROUP BY filename, status"
                    + "\r\n\t                    )"
                    + "\r\n\t                    GROUP BY filename"
                    + "\r\n\t                    HAVING status = 'OK'"
                    + "\r\n\t                    AND c = 1"
                    + "\r\n                    ) a"
                    + "\r\n                    ON a.filename = s.filename"
                    + "\r\n                    GROUP BY s.filename"
                    + "\r\n                    HAVING maxdate < {0}"
                    + "\r\n                    ", pattern);
            return q;
        }
    }
}
