/*
 * The HT_ST table is described as a DbTable by its table name and a dictionary of column names
 * with empty starting values. It covers item and location keys, actual package and piece
 * quantities, product date, status, and create and update stamps.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    class HT_ST : DbTable
    {
        private readonly string TABLE = "HT_ST";
        /// <summary>
        /// This dictionary is per instance. The __COLUMNS setter replaces the whole dictionary, so
        /// keys not in the new one are gone.
        /// </summary>
        private Dictionary<string, string> COLUMNS;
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
                COLUMNS = value;
            }
        }
        
        /// <summary>
        /// There are sixteen columns in all, with every value set to an empty string.
        /// </summary>
        public HT_ST()
        {
            COLUMNS = new Dictionary<string, string>
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"location_id",""},
                {"location_dvsn_id",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"product_date",""},
                {"status",""},
                {"create_date",""}, {"create_time",""}, {"create_by",""}, {"update_date",""},{"update_time",""},  {"update_by",""}
            };

        }
        

    }
}
