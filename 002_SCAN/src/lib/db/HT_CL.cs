/*
 * Describes the HT_CL table as a fixed name plus a map of eighteen column names to string values,
 * all empty at construction. The name is set only in the constructor, while __COLUMNS can be read
 * and replaced, so callers can fill the map or swap in another one; both are overrides of DbTable
 * members.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    class HT_CL : DbTable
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

        public HT_CL()
            : base()
        {
            this.TABLE = "HT_CL";
            this.COLUMNS = new Dictionary<string, string>()
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"location_id",""},
                {"location_dvsn_id",""},
                {"olocation_id",""},
                {"olocation_dvsn_id",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"product_date",""},
                {"status",""},
                {"create_date",""},
                {"create_time",""},
                {"create_by",""},
                {"update_date",""},
                {"update_time",""},
                {"update_by",""},
            };
        }
    }
}
