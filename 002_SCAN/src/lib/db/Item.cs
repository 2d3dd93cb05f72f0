/*
 * A table row class for MTR_Item with 14 columns, laid out the same way as the other DbTable row
 * classes. A static dictionary caches every item row, keyed by the first field of each row.
 * getItemList fills it from getAll on first use, and setting ItemList to null makes the next call
 * reload it.
 */
using System.Collections.Generic;

namespace SCAN.lib.db
{
    class Item : DbTable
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
            set { COLUMNS = value; }
        }

        public Item()
        {
            TABLE = "MTR_Item";
            COLUMNS = new Dictionary<string, string>() 
            {
                {"id", ""},
                {"division", ""},
                {"name", ""},
                {"customer_id", ""},
                {"customer_dvsn_id", ""},
                {"unit_price", ""},
                {"order_point", ""},
                {"safety_stock", ""},
                {"trgt_ivnt_turnover", ""},
                {"location_fix", ""},
                {"location_last", ""},
                {"create_date", ""},
                {"create_time", ""},
                {"create_by", ""}
            };
        }

        public Item(string[] p) : base(p)
        {
            TABLE = "MTR_Item";
            COLUMNS = new Dictionary<string, string>() 
            {
                {"id", ""},
                {"division", ""},
                {"name", ""},
                {"customer_id", ""},
                {"customer_dvsn_id", ""},
                {"unit_price", ""},
                {"order_point", ""},
                {"safety_stock", ""},
                {"trgt_ivnt_turnover", ""},
                {"location_fix", ""},
                {"location_last", ""},
                {"create_date", ""},
                {"create_time", ""},
                {"create_by", ""}
            };
            // Called once COLUMNS exists, because the base constructor runs before this body.
            setRow(p);
        }
        #endregion


        // Cache items list for fast read.
        private static Dictionary<string, Item> _ItemList = null;

        // Set null when data changed
        public static Dictionary<string, Item> ItemList
        {
            // Any assigned value replaces the cache as is. Only null makes getItemList reload, and
            // forms that already copied the dictionary into a field keep the old one.
            set { _ItemList = value; }
        }

        public static Dictionary<string, Item> getItemList()
        {
            // The cache is loaded once and then shared by every caller until it is reset.
            if (_ItemList == null)
            {
                _ItemList = new Dictionary<string, Item>();
                List<string[]> dbList = new Item().getAll();
                foreach (string[] dbItem in dbList)
                {
                    // Each row's first field is its key, so keys must be unique or Add throws.
                    _ItemList.Add(dbItem[0], new Item(dbItem));
                }
            }
            return _ItemList;
        }

    }
}
