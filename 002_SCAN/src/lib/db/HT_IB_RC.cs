/*
 * Describes the HT_IB_RC table as a fixed name plus a map of sixteen column names to string
 * values. The parameterless constructor leaves every value empty; the array constructor builds the
 * same empty map and then fills it from p through setRow.
 */
using System;
using System.Collections.Generic;

namespace SCAN.lib.db
{
    public class HT_IB_RC : DbTable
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

        public HT_IB_RC()
            : base()
        {
            this.TABLE = "HT_IB_RC";
            // This list must match the one in the array constructor key for key, so that both ways
            // of building a row expose the same columns.
            this.COLUMNS = new Dictionary<string, string>()
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"location_id",""},
                {"location_dvsn_id",""},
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

        /// <summary>
        /// Assigns COLUMNS a fresh map, then puts p's values into it by position.
        /// </summary>
        public HT_IB_RC(String[] p)
            : base(p)
        {
            // The base constructor has already run with p by this point, before this map exists;
            // setRow is called only after the assignment below so that it has a map to fill.
            this.TABLE = "HT_IB_RC";
            this.COLUMNS = new Dictionary<string, string>()
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"location_id",""},
                {"location_dvsn_id",""},
                {"product_date",""},
                {"status",""},
                {"create_date",""},
                {"create_time",""},
                {"create_by",""},
                {"update_date",""},
                {"update_time",""},
                {"update_by",""},
            };
            setRow(p);
        }
    }
}
