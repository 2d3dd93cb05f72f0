/*
 * A table row class for HT_OB_RP. It gives DbTable its table name and a dictionary of 17 column
 * names through the two overrides. Both constructors build the same dictionary with every value
 * empty. The array constructor also hands the array to the base class and then calls setRow with
 * it.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    public class HT_OB_RP : DbTable
    {

        #region DBC_DEFINE_DO_NOT_MODIFY
        private readonly string TABLE;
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
            get { return COLUMNS; }
            // The setter swaps in a whole new dictionary, so any reference taken earlier from
            // __COLUMNS keeps pointing at the old one.
            set { COLUMNS = value; }
        }

        public HT_OB_RP()
        {
            TABLE = "HT_OB_RP";
            COLUMNS = new Dictionary<string, string>() 
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"product_date",""},
                {"outbound_date",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"location_id",""},
                {"location_dvsn_id",""},
                {"status",""},
                {"create_date",""},
                {"create_time",""},
                {"create_by",""},
                {"update_date",""},
                {"update_time",""},
                {"update_by",""}
            };
        }

        public HT_OB_RP(string[] p)
            : base(p)
        {
            TABLE = "HT_OB_RP";
            COLUMNS = new Dictionary<string, string>() 
            {
                {"id",""},
                {"item_id",""},
                {"item_dvsn_id",""},
                {"product_date",""},
                {"outbound_date",""},
                {"pkg_qty_act",""},
                {"pkg_type_act",""},
                {"pc_qty_act",""},
                {"location_id",""},
                {"location_dvsn_id",""},
                {"status",""},
                {"create_date",""},
                {"create_time",""},
                {"create_by",""},
                {"update_date",""},
                {"update_time",""},
                {"update_by",""}
            };
            // setRow runs only after COLUMNS has been built. The base constructor runs before this
            // body, while COLUMNS is still null.
            setRow(p);
        }
        #endregion

    }
}
