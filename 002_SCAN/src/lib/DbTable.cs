/*
 * Base for table wrappers that build SQL text from a dictionary of column names to values, run it
 * through SqliteDb and log each statement first. Derived classes supply the table name and column
 * set by overriding __TABLE and __COLUMNS. The dictionary's key order drives the column lists in
 * SELECT and INSERT and the positional binding in setRow and bindCsvData. Query results come back
 * as string arrays, which toCsvFormat and _getAllCsv turn into quoted CSV lines.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SCAN.lib
{
    public class DbTable  
    {

        /// <summary>
        /// Backing storage used only when a derived class leaves the virtual properties below
        /// unoverridden.
        /// </summary>
        private string TABLE;
        private Dictionary<string, string> COLUMNS;


        public virtual string __TABLE
        {
            get
            {
                return TABLE;
            }

            set
            {
                TABLE = value;
            }
        }

        public virtual Dictionary<string, string> __COLUMNS
        {

            get
            {
                return COLUMNS;
            }

            set
            {
                COLUMNS = value;
            }
        }

        /// <summary>
        /// Shared LogWriter instance; every statement-building method logs its SQL here before
        /// running it.
        /// </summary>
        protected LogWriter logger = LogWriter.getInstance();

        public DbTable() { }
    
        /// <summary>
        /// The row is ignored here; filling columns is left to setRow.
        /// </summary>
        public DbTable(string[] row) { }

        /// <summary>
        /// Puts the row's values into the columns by position; each derived constructor calls it
        /// once it has set its columns.
        /// </summary>
        protected void setRow(string[] row)
        {

            // Keys are copied first so values can be written back inside the loop. The row needs
            // at least as many entries as there are columns, and any extra entries are ignored.
            string[] cols = new string[__COLUMNS.Keys.Count];
            __COLUMNS.Keys.CopyTo(cols, 0);

            for (int i = 0; i < cols.Length; i++)
            {
                __COLUMNS[cols[i]] = row[i];
            }
        }

        public string toCsvFormat(List<string[]> rows)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var row in rows)
            {
                int tmpCounter = 0;
                foreach (object col in row)
                {
                    // Trims the value, doubles embedded double quotes and wraps it in quotes, e.g.
                    // a"b becomes "a""b".
                    String strCol = "\"" + col.ToString().Trim().Replace("\"", "\"\"") + "\"";

                    if (col.GetType().ToString().Equals("System.DateTime")) {
                        strCol = String.Format("\"{0}\"", ((DateTime)col).ToString("yyMMdd HHmmss"));
                    }
                    // A comma goes before every field but the first in each line.
                    sb.Append( (tmpCounter++ > 0 ? "," : "") + strCol);
                }
                sb.AppendLine();

            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies csv entries into the columns in key order. With null cols, it fills a copy of
        /// __COLUMNS so the table's own template stays unchanged; a passed dictionary is changed in
        /// place and returned. A short csv leaves later columns at their old values, and extra
        /// entries are dropped.
        /// </summary>
        public Dictionary<string, string> bindCsvData(List<string> csv, Dictionary<string, string> cols)
        {
            int csvIndex = 0;

            if (cols == null) {
                cols = new Dictionary<string, string>(__COLUMNS);   
            }
            
            try
            {
                string[] colsKeys = new string[cols.Keys.Count];
                cols.Keys.CopyTo(colsKeys, 0);

                foreach (string col in colsKeys)
                {
                    if (csvIndex >= csv.Count)
                        break;

                    cols[col] = csv[csvIndex++];
                }
            }
            catch (Exception)
            {

                throw;
            }

            return cols;
        }


        /// <summary>
        /// One placeholder per column, e.g. three columns give "?,?,?"; no columns give an empty
        /// string.
        /// </summary>
        protected string toQsParams(Dictionary<string, string> cols)
        {
            string columns = "";

            foreach (var col in cols)
            {
                columns += "?,";
            }

            return (columns.Length > 0 ? columns.Substring(0, columns.Length - 1) : "");
        }

        /// <summary>
        /// Keys joined by commas, in the same enumeration order getValues uses, so INSERT columns
        /// and values line up.
        /// </summary>
        protected string getColumns(Dictionary<string, string> cols)
        {
            string columns = "";

            foreach (var col in cols)
            {
                columns += col.Key + ",";
            }
            
            return (columns.Length > 0 ? columns.Substring(0, columns.Length - 1) : "");
        }

        protected string getValues(Dictionary<string, string> cols, string delimiter)
        {
            int tmpCounter = 0;
            string col_values = "";
            foreach (var col in cols)
            {
                // sets delimiter except for the first one
                col_values += (tmpCounter++ > 0 ? delimiter : "") + "\"" + col.Value.Trim().Replace("\"", "\"\"") + "\"";
            }

            return col_values;

        }

        protected string toQueryString(Dictionary<string, string> cols, string delimiter)
        {
                int tmpCounter = 0;
                string col_values = "";
                foreach (var col in cols)
                {
                    // sets delimiter except for the first one
                    col_values += (tmpCounter++ > 0 ? delimiter : "") + col.Key + "='" + col.Value.Trim().Replace("'", "''") + "'";
                }

                return col_values;
            }

        /// <summary>
        /// Inserts one row built from cols into __TABLE. A result of 0 from SqliteDb.execute gives
        /// 1, any other result gives 0; exceptions are logged and rethrown.
        /// </summary>
        public int add(Dictionary<string, string> cols) {
  
            int recordCount= -1;

            try
            {
                string _query= @"INSERT INTO {0}
                    ({1}) VALUES ({2});";
       
                _query= string.Format(_query, __TABLE, getColumns(cols), getValues(cols, ","));
         
                logger.Log("SQL: " + _query);

                recordCount= SqliteDb.execute(_query) != 0 ? 0 : 1;

            }
            catch (Exception e)
            {
                logger.Log(e.Message);
                throw;
            }

            return recordCount;
        }

        public List<string[]> executeQuery(string sql) {
            List<string[]> queryResults= new List<string[]>();

            logger.Log("SQL: " + sql);
            SqliteDb.query(sql, ref queryResults);

            return queryResults;
        }

        /// <summary>
        /// Only the keys of column_values are used, as the selected columns. Clauses are appended
        /// as given when non-null, and ordertype matters only with orderby, e.g. (cols, "qty&gt;0",
        /// "10", "qty", null) gives SELECT ... FROM T WHERE qty&gt;0 ORDER BY qty Asc LIMIT 10.
        /// </summary>
        public List<string[]> @get(Dictionary<string, string> column_values, string constraint_clause, string limit = null, string orderby = null, string ordertype = null)
        {
            ordertype= ordertype ?? "Asc"; // default value

            List<string[]> queryResults= new List<string[]>();

            string _query = "SELECT "
            + getColumns(column_values) +" FROM "+ __TABLE + (constraint_clause != null ? " WHERE " + constraint_clause : "")
            + (orderby != null ? " ORDER BY "+ orderby +" "+ ordertype +"" : "") + (limit != null ? " LIMIT "+ limit : "");
          
            logger.Log("SQL: " + _query);
            SqliteDb.query(_query, ref queryResults);

            return queryResults;
        }

        /// <summary>
        /// A null where becomes 1=1, so the update then applies to every row.
        /// </summary>
        public int set(Dictionary<string, string> cols, string where) {
            where= where ?? "1=1";

            string[] colsKeys= new string[cols.Count];
            cols.Keys.CopyTo(colsKeys, 0);

            // REMOVE COMMAS
            foreach (var col in colsKeys)
            {
                // Values made only of digits, commas and dots lose their commas, e.g. 1,234.50
                // becomes 1234.50; cols is changed in place.
                string pattern = @"^[\d,\.]+$";
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(cols[col], pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (m.Success) cols[col] = cols[col].Replace(",", "");
            }   

            string _query= "UPDATE "+ __TABLE +" SET "+ toQueryString(cols, ",") +" WHERE "+ @where;
  
            logger.Log("SQL: " + _query);
            // Returns SqliteDb.execute's result unchanged.
            return SqliteDb.execute(_query);
        }
        
        public int remove(string where) {
            
           
            // A null condition is refused: a console message, -1, and no SQL is run.
            if (@where == null)
            {
                Console.WriteLine("Removing without where condition is not allowed!");
                return -1;
            }

            string _query= "DELETE " +" FROM "+ __TABLE +" WHERE "+ @where;
                
            logger.Log("SQL: " + _query);
            return SqliteDb.execute(_query);
        }

        /// <summary>
        /// Selects every column of __COLUMNS with no filter, order or limit.
        /// </summary>
        public List<string[]> getAll() {
            return this.get(__COLUMNS, null, null, null, null);
        }

        /// <summary>
        /// Virtual so a derived table can change its CSV export, while _getAllCsv keeps the base
        /// behaviour callable.
        /// </summary>
        public virtual string getAllCsv() {
             return this._getAllCsv();
        }

        public string _getAllCsv() {
            var resultsQuery= this.get(__COLUMNS, null, null, null, null);
            return this.toCsvFormat(resultsQuery);
        }

    }
}
