/*
 * Describes the MTR_Stock table for DbTable. The constructor fixes the table name and eleven
 * columns, all with empty values. DbTable reads these keys in dictionary order for column lists
 * and positional binding.
 */
using System.Collections.Generic;
using SCAN.lib;

namespace SCAN.lib.db
{
    class Stock : DbTable
    {
        /// <summary>
        /// Separate from the base class's private fields of the same names; the overrides below
        /// read these instead.
        /// </summary>
        private readonly string TABLE;
        private Dictionary<string, string> COLUMNS;
        /// <summary>
        /// Get-only override returning the name set in the constructor, so DbTable's SQL targets
        /// MTR_Stock.
        /// </summary>
        public override string __TABLE
        {
            get
            {
                return TABLE;
            }
        }

        public override Dictionary<string, string> __COLUMNS
        {
            get
            {
                return COLUMNS;
            }
            set
            {
                COLUMNS= value;
            }
        }

        public Stock()
        {
            TABLE= "MTR_Stock";
            COLUMNS=  new Dictionary<string, string>();

            // Positional input such as a CSV row must follow this column order.
            COLUMNS.Add("item_id", "");
            COLUMNS.Add("item_dvsn_id", "");
            COLUMNS.Add("customer_id", "");
            COLUMNS.Add("customer_dvsn_id", "");
            COLUMNS.Add("location_id", "");
            COLUMNS.Add("location_dvsn_id", "");
            COLUMNS.Add("product_date", "");
            COLUMNS.Add("qty", "");
            COLUMNS.Add("create_date", "");
            COLUMNS.Add("create_time", "");
            COLUMNS.Add("create_by", "");
        }
    }
}
