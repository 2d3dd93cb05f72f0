using System;
using System.Collections.Generic;
using System.Text;


namespace SCAN
{
    public class Schedule
    {
        //スケジュール一覧
        public static List<Schedule> schedules { get; set; }

        //データベースカラム名
        public static string table_name = "Schedule";
        public static class Column
        {
            public static string id = "id";
            public static string shipping_date = "shipping_date";
            public static string customer = "customer";
            public static string seq_no = "seq_no";
            public static string ctn_no = "ctn_no";
            public static string zalmerel_no = "zalmerel_no";
            public static string lorvafen_no = "lorvafen_no";
            public static string pallet_no = "pallet_no";
            public static string back_no = "back_no";
            public static string qty = "qty";
            public static string parts_read_qty = "parts_read_qty";
            public static string label_read_qty = "label_read_qty";
            public static string filename = "filename";
            public static string create_date = "create_date";
            public static string create_time = "create_time";
            public static string create_by = "create_by";
            public static string update_date = "update_date";
            public static string update_time = "update_time";
            public static string update_by = "update_by";
            public static string status = "status";
            public static string status1 = "status1";
            public static string match_count = "match_count";
            public static string export = "export";
        };

        //表示カラム名
        public static class DisplayColumnName
        {
            public static string id = "Id";
            public static string shipping_date = "Shipping date";
            public static string customer = "Customer";
            public static string seq_no = "No";
            public static string ctn_no = "CTN No";
            public static string zalmerel_no = "ZALMEREL P/N";
            public static string lorvafen_no = "Customer P/N";
            public static string pallet_no = "PALLET NO.";
            public static string back_no = "BACK NO.";
            public static string qty = "Qty";
            public static string parts_read_qty = "Parts read";
            public static string label_read_qty = "Label read";
            public static string filename = "Filename";
            public static string create_date = "Work date";
            public static string create_time = "Work time";
            public static string create_by = "User ID";
            public static string update_date = "Work date";
            public static string update_time = "Work time";
            public static string update_by = "User ID";
            public static string status = "STATUS";
            public static string status1 = "STATUS";
            public static string match_count = "Match count";
            public static string export = "Export";
        };

        public int Id { get; set; }
        public string Shipping_date { get; set; }
        public string Customer { get; set; }
        public string Seq_no { get; set; }
        public string Ctn_no { get; set; }
        public string Zalmerel_no { get; set; }
        public string Lorvafen_no { get; set; }
        public string Pallet_no { get; set; }
        public string Back_no { get; set; }
        public int Qty { get; set; }
        public int Parts_read_qty { get; set; }
        public int Label_read_qty { get; set; }
        public string Filename { get; set; }
        public string Create_date { get; set; }
        public string Create_time { get; set; }
        public string Create_by { get; set; }
        public string Update_date { get; set; }
        public string Update_time { get; set; }
        public string Update_by { get; set; }
        public string Status { get; set; }
        public string Status1 { get; set; }
        public int Match_count { get; set; }
        public int Export { get; set; }

        //10日保存
        private static int REMOVE_OLD_SUCCESS_BEFORE_DAY = 10;

        //30日保存
        private static int REMOVE_OLD_EXPIRED_BEFORE_DAY = 30;


        public Schedule()
        {
        }

        public Schedule(string user, string filename)
        {

            this.Filename = filename;
            this.Create_date = DateTime.Now.ToString("yyMMdd");
            this.Create_time = DateTime.Now.ToString("HHmmss");
            this.Create_by = user;
        }

        public static List<Schedule> LoadCollectionData()
        {
            return Schedule.schedules;
        }

        //SQL文字列リテラル用エスケープ
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\"", "\"\"");
        }

        //insert文作成
        public StringBuilder getInsertSql()
        {

            StringBuilder insertScheduleSql = new StringBuilder(
                "INSERT INTO " + Schedule.table_name + "("
                + Schedule.Column.shipping_date + ","
                + Schedule.Column.customer + ","
                + Schedule.Column.seq_no + ","
                + Schedule.Column.ctn_no + ","
                + Schedule.Column.zalmerel_no + ","
                + Schedule.Column.lorvafen_no + ","
                + Schedule.Column.pallet_no + ","
                + Schedule.Column.back_no + ","
                + Schedule.Column.qty + ","
                + Schedule.Column.filename + ","
                + Schedule.Column.create_date + ","
                + Schedule.Column.create_time + ","
                + Schedule.Column.create_by
                + " ) VALUES(\""
                + EscapeSqlValue(this.Shipping_date) + "\",\""
                + EscapeSqlValue(this.Customer) + "\",\""
                + EscapeSqlValue(this.Seq_no) + "\",\""
                + EscapeSqlValue(this.Ctn_no) + "\",\""
                + EscapeSqlValue(this.Zalmerel_no) + "\",\""
                + EscapeSqlValue(this.Lorvafen_no) + "\",\""
                + EscapeSqlValue(this.Pallet_no) + "\",\""
                + EscapeSqlValue(this.Back_no) + "\","
                + this.Qty + ",\""
                + EscapeSqlValue(this.Filename) + "\",\""
                + EscapeSqlValue(this.Create_date) + "\",\""
                + EscapeSqlValue(this.Create_time) + "\",\""
                + EscapeSqlValue(this.Create_by) + "\");"
                );

            return insertScheduleSql;
        }


        //CSVのヘッダー文字列作成
        public static StringBuilder getCsvHeaderColumnName(String delimiter)
        {

            StringBuilder header = new StringBuilder(
                "#" + delimiter
                        + DisplayColumnName.shipping_date + delimiter
                        + DisplayColumnName.create_date + delimiter
                        + DisplayColumnName.create_time + delimiter
                        + DisplayColumnName.seq_no + delimiter
                        + DisplayColumnName.zalmerel_no + delimiter
                        + DisplayColumnName.lorvafen_no + delimiter
                        + DisplayColumnName.qty + delimiter
                        + DisplayColumnName.update_by + delimiter
                        + DisplayColumnName.status
                );

            return header;
        }

        /// <summary>
        /// 完了済みシートの取得
        /// </summary>
        /// <returns></returns>
        public static string getSuccessWorkbookSql()
        {

            string sb = "  SELECT s.filename"
	                    + "     , MAX("
		                + "     CASE s.update_date"
			            + "        WHEN ''"
				        + "        THEN CAST(s.create_date as decimal)"
			            + "        ELSE CAST(s.update_date as decimal)"
		                + "     END"
	                    + " ) AS maxdate"
                    + " FROM Schedule s"
                    + " INNER JOIN"
                    + " ("
	                + " SELECT filename "
		                + " , MIN(status) AS status"
		                + " , count(*) AS c"
	                    + " FROM"
	                    + " ("
		                + " SELECT filename, status, count(*)"
		                + " FROM"
		                + " ("
			            + " SELECT filename, "
				            + " CASE status"
                                + " WHEN 'OK'"
                                    + " THEN 'WORKING'"
                                + " WHEN 'Complete'"
                                    + " THEN 'OK'"
							 + "		WHEN ''"
							 + "		 THEN CASE status1"
							 + "			WHEN 'OK'"
							 + "				THEN 'WORKING'"
							 + " WHEN 'Complete'"
								+ "	THEN 'WORKING'"
							 + " WHEN 'NG'"
							 + "				THEN 'NG'"
							 + "			ELSE status1"
							 + "			END" 
                                + " ELSE status"
                                + " END status"
			                    + " FROM Schedule"
		                    + " ) a"
		                    + " GROUP BY filename, status"
	                    + " )"
	                    + " GROUP BY filename"
	                    + " HAVING status = 'OK'"
	                    + " AND c = 1"
                    + " ) a"
                    + " ON a.filename = s.filename"
                    + " WHERE s.export = 0"
                    + " GROUP BY s.filename"
                    + " ";

            return sb;

        }

        /// <summary>
        /// 失敗したワークブックの取得
        /// filenameの中にステータスが複数あるもの
        /// </summary>
        /// <returns></returns>
        public static string getUnsuccessWorkbookSql()
        {

            string sb = "  SELECT s.filename"
	                    + "     , MAX("
		                + "     CASE s.update_date"
			            + "        WHEN ''"
				        + "        THEN CAST(s.create_date as decimal)"
			            + "        ELSE CAST(s.update_date as decimal)"
		                + "     END"
	                    + " ) AS maxdate"
                    + " FROM Schedule s"
                    + " INNER JOIN"
                    + " ("
	                + " SELECT filename "
		                + " , MIN(status) AS status"
		                + " , count(*) AS c"
	                    + " FROM"
	                    + " ("
		                + " SELECT filename, status, count(*)"
		                + " FROM"
		                + " ("
			            + " SELECT filename, "
				            + " CASE status"
                                + " WHEN 'OK'"
                                    + " THEN 'WORKING'"
                                + " WHEN 'Complete'"
                                    + " THEN 'OK'"
							 + "		WHEN ''"
							 + "		 THEN CASE status1"
							 + "			WHEN 'OK'"
							 + "				THEN 'WORKING'"
							 + " WHEN 'Complete'"
								+ "	THEN 'WORKING'"
							 + " WHEN 'NG'"
							 + "				THEN 'NG'"
							 + "			ELSE status1"
							 + "			END" 
                                + " ELSE status"
                                + " END status"
			                    + " FROM Schedule"
		                    + " ) a"
		                    + " GROUP BY filename, status"
	                    + " )"
	                    + " GROUP BY filename"
                        + " HAVING c > 1"
                    + " ) a"
                    + " ON a.filename = s.filename"
                    + " GROUP BY s.filename"
                    + " ";


            return sb;

        }

        /// <summary>
        /// 最後の更新日が30日以上前のスケジュール
        /// </summary>
        /// <returns>sqlクエリ</returns>
        public static string getRemoveExpireSql()
        {
            DateTime w_date = DateTime.Now;
            w_date = w_date.AddDays(REMOVE_OLD_EXPIRED_BEFORE_DAY * -1);
            string criteria_date = w_date.ToString("yyMMdd");

            string sql = "  SELECT filename, "
                        + "MAX("
	                    + "     CASE update_date"
		                + "        WHEN ''"
			            + "        THEN CAST(create_date as decimal)"
		                + "        ELSE CAST(update_date as decimal)"
	                    + " END"
	                    + ") AS maxdate"
                    + " FROM Schedule "
                    + " GROUP BY filename"
                    + " HAVING maxdate < " + criteria_date + ""
                    + " ";

            return sql;
        }


        /// <summary>
        /// 最後の更新日が10日以上前の成功スケジュール
        /// </summary>
        /// <returns>sqlクエリ</returns>
        public static string getRemoveOldSuccessSql()
        {

            DateTime w_date = DateTime.Now;
            w_date = w_date.AddDays( REMOVE_OLD_SUCCESS_BEFORE_DAY * -1);
            string criteria_date = w_date.ToString("yyMMdd");

            string sql = "  SELECT s.filename"
	                    + "     , MAX("
		                + "         CASE s.update_date"
			            + "        WHEN ''"
				        + "        THEN CAST(s.create_date as decimal)"
			            + "        ELSE CAST(s.update_date as decimal)"
		                + "     END"
	                    + " ) AS maxdate"
                        + " FROM Schedule s"
                        + " INNER JOIN"
                        + " ("
	                    + " SELECT filename "
		                + " , MIN(status) AS status"
		                + " , count(*) AS c"
	                    + " FROM"
	                    + " ("
		                + " SELECT filename, status, count(*)"
		                + " FROM"
		                + " ("
			            + " SELECT filename, "
				            + " CASE status"
                                + " WHEN 'OK'"
                                    + " THEN 'WORKING'"
                                + " WHEN 'Complete'"
                                    + " THEN 'OK'"
							 + "		WHEN ''"
							 + "		 THEN CASE status1"
							 + "			WHEN 'OK'"
							 + "				THEN 'WORKING'"
							 + " WHEN 'Complete'"
								+ "	THEN 'WORKING'"
							 + " WHEN 'NG'"
							 + "				THEN 'NG'"
							 + "			ELSE status1"
							 + "			END" 
                                + " ELSE status"
                                + " END status"
			                    + " FROM Schedule"
		                    + " ) a"
		                    + " GROUP BY filename, status"
	                    + " )"
	                    + " GROUP BY filename"
	                    + " HAVING status = 'OK'"
	                    + " AND c = 1"
                        + " ) a"
                        + " ON a.filename = s.filename"
                        + " GROUP BY s.filename"
                        + " HAVING maxdate < " + criteria_date + ""
                        + " ";
            return sql;

        }

    }
}
