using System;
using System.Collections.Generic;
using SCAN.lib;
using SCAN.lib.SCDebug;

namespace SCAN.lib.db
{
    public class HT_IB : DbTable
    {
    /// <summary>
    /// Readonly, so the table name can be set only in the constructors.
    /// </summary>
    private readonly string TABLE;

        private Dictionary<string, string> COLUMNS;

        public override string __TABLE
        {
            get { return TABLE; }
        }

        public override Dictionary<string, string> __COLUMNS
        {
            get { return COLUMNS; }
            // The setter replaces the whole column map, including its set of keys.
            set { COLUMNS = value; }
        }

        /// <summary>
        /// Both constructors must set TABLE and COLUMNS with the same 19 column names. Keys are
        /// column names and values start empty.
        /// </summary>
        public HT_IB()
        {
            this.TABLE = "HT_IB";
            this.COLUMNS = new Dictionary<string, string>()
            {
                  { "id","" }
                , { "item_id",""}
                , { "item_dvsn_id",""}
                , { "customer_id",""}
                , { "customer_dvsn_id",""}
                , { "pkg_qty_act",""}
                , { "pkg_type_act",""}
                , { "pc_qty_act",""}
                , { "location_id",""}
                , { "location_dvsn_id",""}
                , { "product_date",""}
                , { "status",""}
                , { "create_date",""}
                , { "create_time",""}
                , { "create_by",""}
                , { "update_date",""}
                , { "update_time",""}
                , { "update_by",""}
                , { "act_type",""}
            };
        }

        /// <summary>
        /// The base constructor runs before this body, so __TABLE and __COLUMNS are still null
        /// while it executes.
        /// </summary>
        public HT_IB(String[] dat) : base(dat)
        {
            this.TABLE = "HT_IB";
            this.COLUMNS = new Dictionary<string, string>()
            {
                  { "id","" }
                , { "item_id",""}
                , { "item_dvsn_id",""}
                , { "customer_id",""}
                , { "customer_dvsn_id",""}
                , { "pkg_qty_act",""}
                , { "pkg_type_act",""}
                , { "pc_qty_act",""}
                , { "location_id",""}
                , { "location_dvsn_id",""}
                , { "product_date",""}
                , { "status",""}
                , { "create_date",""}
                , { "create_time",""}
                , { "create_by",""}
                , { "update_date",""}
                , { "update_time",""}
                , { "update_by",""}
                , { "act_type",""}
            };        }
    }
}
