/*
 * Maps rows of the MTR_Location table to a column dictionary and caches every location in a static
 * dictionary, keyed by the record's first value. The cache is loaded on the first getLocationList
 * call.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    class Location : DbTable
    {
        private readonly string TABLE;
        private Dictionary<string, string> COLUMNS;

        public override string __TABLE
        {
            get { return TABLE; }
        }

        public override Dictionary<string, string> __COLUMNS
        {
            get { return COLUMNS; }
            set { COLUMNS = value; }
        }

        public Location()
        {
            this.TABLE = "MTR_Location";
            // The key order here is the column order that setRow and the positional records are
            // expected to follow.
            Dictionary<string, string> columns = new Dictionary<string, string>();
            columns.Add("id", "");
            columns.Add("division", "");
            columns.Add("name", "");
            columns.Add("create_date", "");
            columns.Add("create_time", "");
            columns.Add("create_by", "");
            this.COLUMNS = columns;
        }

        public Location(string[] record) : base(record) 
        {
            this.TABLE = "MTR_Location";
            Dictionary<string, string> columns = new Dictionary<string, string>();
            columns.Add("id", "");
            columns.Add("division", "");
            columns.Add("name", "");
            columns.Add("create_date", "");
            columns.Add("create_time", "");
            columns.Add("create_by", "");
            this.COLUMNS = columns;
            // setRow runs only after COLUMNS has been rebuilt, so it fills this instance's
            // template.
            setRow(record);
        }

        private static Dictionary<string, Location> _LocationList = null;
        /// <summary>
        /// Write-only setter; assigning null makes the next getLocationList reload the table.
        /// </summary>
        public static Dictionary<string, Location> LocationList
        {
            set { _LocationList = value; }
        }

        public static Dictionary<string, Location> getLocationList()
        {
            if (_LocationList == null)
            {
                _LocationList = new Dictionary<string, Location>();
                var items = new Location().getAll();
                foreach (var item in items)
                {
                    // item[0] is the key, and a duplicate key makes Add throw ArgumentException,
                    // which leaves the cache partly filled.
                    _LocationList.Add(item[0], new Location(item));
                }
            }
            return _LocationList;
        }
    }
}
