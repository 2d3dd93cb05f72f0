/*
 * Describes the HT_IB table to the DbTable base: its name and a dictionary keyed by column name
 * whose values all start as empty strings. The parameterless constructor gives an object with no
 * row data. The array constructor builds the same dictionary and then hands the data to setRow, so
 * one object holds one row of this table. Column offers the names as constants for code that
 * refers to individual columns.
 */
using System;
using System.Collections.Generic;
using SCAN.lib;

namespace SCAN.lib.db
{
    public class HT_IB : DbTable
    {
        /// <summary>
        /// Column names of HT_IB, also used by HT_IB_RP.
        /// </summary>
        public static class Column
        {
            /// <summary>
            /// These names match the keys of the constructors' dictionary, except act_type, which
            /// has a key there but no constant here.
            /// </summary>
            public static string id = "id";
            public static string itemId = "item_id";
            public static string itemDvsnId = "item_dvsn_id";
            public static string customerId = "customer_id";
            public static string customerDvsnId = "customer_dvsn_id";
            public static string pkgQtyAct = "pkg_qty_act";
            public static string pkgTypeAct = "pkg_type_act";
            public static string pcQtyAct = "pc_qty_act";
            public static string locationId = "location_id";
            public static string locationDvsnId = "location_dvsn_id";
            public static string productDate = "product_date";
            public static string status = "status";
            public static string createDate = "create_date";
            public static string createTime = "create_time";
            public static string createBy = "create_by";
            public static string updateDate = "update_date";
            public static string updateTime = "update_time";
            public static string updateBy = "update_by";
        }

    /// <summary>
    /// Assigned in both constructors and exposed only through the read-only __TABLE override.
    /// </summary>
    private readonly string TABLE;

        /// <summary>
        /// Keys are column names and values are the row's values as strings. The __COLUMNS setter
        /// can replace the whole dictionary.
        /// </summary>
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

        public HT_IB()
        {
            this.TABLE = "HT_IB";
            // Builds 19 keys, all with empty values. The same list is repeated in the other
            // constructor, so a column added here must be added there too.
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
        /// The row's values are put into the columns by position once they are set.
        /// </summary>
        public HT_IB(String[] dat) : base(dat)
        {
            // base(dat) runs before these assignments, so during the base constructor TABLE and
            // COLUMNS are still null.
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
            // Comes after TABLE and COLUMNS are set, so __TABLE and __COLUMNS already return this
            // table's name and keys while setRow runs.
            setRow(dat);
        }
    }
}
