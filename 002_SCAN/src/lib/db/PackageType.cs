/*
 * Maps the MTR_Package table with six columns. Through getBoxSizeList it keeps a static cache from
 * item_id to qty, built from the rows whose package_id is 'box'. The cache is filled on the first
 * call and reused afterwards; the BoxSizeList setter replaces it, and assigning null makes the
 * next call query again.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace SCAN.lib.db
{
    class PackageType : DbTable
    {
        private readonly string TABLE;
        private Dictionary<string, string> COLUMNS;

        public override string __TABLE { get { return this.TABLE; } }
        public override Dictionary<string, string> __COLUMNS
        {
            get { return this.COLUMNS; }
            set { this.COLUMNS = value; }
        }
        public PackageType() 
        {
            TABLE = "MTR_Package";
            var fields = new Dictionary<string, string>();
            fields.Add("item_id", "");
            fields.Add("package_id", "");
            fields.Add("qty", "");
            fields.Add("create_date", "");
            fields.Add("create_time", "");
            fields.Add("create_by", "");
            COLUMNS = fields;
        }
        /// <summary>
        /// Builds the same column set as the parameterless constructor, then fills it from row
        /// through setRow.
        /// </summary>
        public PackageType(string[] row) : base(row)
        {
            TABLE = "MTR_Package";
            var fields = new Dictionary<string, string>();
            fields.Add("item_id", "");
            fields.Add("package_id", "");
            fields.Add("qty", "");
            fields.Add("create_date", "");
            fields.Add("create_time", "");
            fields.Add("create_by", "");
            COLUMNS = fields;
            setRow(row);
        }

        private static Dictionary<string, int> _BoxSizeList = null;
        static public Dictionary<string, int> BoxSizeList { set { _BoxSizeList = value; } }
        static public Dictionary<string,int> getBoxSizeList()
        {
            if (_BoxSizeList == null)
            {
                _BoxSizeList = new Dictionary<string, int>();
                var pkgTbl = new lib.db.PackageType();
                var fields = new Dictionary<string, string>();
                fields.Add("item_id", "");
                fields.Add("qty", "");
                // Each returned row is read as item_id at index 0 and qty at index 1. A
                // non-numeric qty makes int.Parse throw, and a repeated item_id makes Add throw;
                // either way the partly filled cache stays assigned.
                var rows = pkgTbl.get(fields, "package_id='box'");
                foreach (var row in rows)
                {
                    _BoxSizeList.Add(row[0], int.Parse(row[1]));
                }
            }
            return _BoxSizeList;
        }

    }
}
