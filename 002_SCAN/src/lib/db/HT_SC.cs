/*
 * The HT_SC table is described as a DbTable by its table name and a column dictionary.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    class HT_SC : DbTable
    {
        private readonly string TABLE = "HT_SC";
        /// <summary>
        /// Keys are column names and values start empty. Each instance builds its own dictionary,
        /// and the setter can swap in another.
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
        /// The six columns are id, the two item keys and the create date, time and user.
        /// </summary>
        public HT_SC()
        {
            COLUMNS = new Dictionary<string, string>
            {
                {"id",""}, {"item_id",""}, {"item_dvsn_id",""}, {"create_date",""}, {"create_time",""}, {"create_by",""}
            };
        }
    }
}
