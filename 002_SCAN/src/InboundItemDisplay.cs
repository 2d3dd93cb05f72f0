/*
 * Turns inbound records of three record types into numbered row objects for grid binding. Each
 * overload walks its list in order, numbers the rows from 1, and copies fixed column keys, parsing
 * the piece count to an int.
 */
using System.Collections.Generic;
using SCAN.lib.db;

namespace SCAN
{
    class InboundItemDisplay
    {
        string _No;
        string _Item_id;
        string _Customer_id;
        string _Pkg_qty;
        int _Qty;
        string _Status;

        /// <summary>
        /// The property names are the MappingName values a grid column style must use.
        /// </summary>
        public string No { get { return _No; } set { _No = value; } }
        public string Item_id { get { return _Item_id; } set { _Item_id = value; } }
        public string Customer_id { get { return _Customer_id; } set { _Customer_id = value; } }
        public string Pkg_qty { get { return _Pkg_qty; } set { _Pkg_qty = value; } }
        public int Qty { get { return _Qty; } set { _Qty = value; } }
        public string Status { get { return _Status; } set { _Status = value; } }


        /// <summary>
        /// A missing key throws KeyNotFoundException, and an empty or non-numeric pc_qty_act makes
        /// int.Parse throw FormatException.
        /// </summary>
        public static List<InboundItemDisplay> LoadCollectionData(List<HT_IB> items)
        {
            var dItems = new List<InboundItemDisplay>();
            int i = 0;
            foreach(var itemDB in items)
            {
                // (++i) numbers the first row "1".
                dItems.Add(new InboundItemDisplay()
                {
                    No = (++i).ToString(),
                    Item_id = itemDB.__COLUMNS["item_id"],
                    Customer_id = itemDB.__COLUMNS["customer_id"],
                    Pkg_qty = itemDB.__COLUMNS["pkg_qty_act"],
                    Qty = int.Parse(itemDB.__COLUMNS["pc_qty_act"]),
                    Status = itemDB.__COLUMNS["status"]
                });
            }
            return dItems;
        }

        /// <summary>
        /// This overload leaves Customer_id null, and so does the HT_IB_RP overload below.
        /// </summary>
        public static List<InboundItemDisplay> LoadCollectionData(List<HT_IB_RC> items)
        {
            var dItems = new List<InboundItemDisplay>();
            int i = 0;
            foreach (var itemDB in items)
            {
                dItems.Add(new InboundItemDisplay()
                {
                    No = (++i).ToString(),
                    Item_id = itemDB.__COLUMNS["item_id"],
                    Pkg_qty = itemDB.__COLUMNS["pkg_qty_act"],
                    Qty = int.Parse(itemDB.__COLUMNS["pc_qty_act"]),
                    Status = itemDB.__COLUMNS["status"]
                });
            }
            return dItems;
        }

        public static List<InboundItemDisplay> LoadCollectionData(List<HT_IB_RP> items)
        {
            var dItems = new List<InboundItemDisplay>();
            int i = 0;
            foreach (var itemDB in items)
            {
                dItems.Add(new InboundItemDisplay()
                {
                    No = (++i).ToString(),
                    Item_id = itemDB.__COLUMNS["item_id"],
                    Pkg_qty = itemDB.__COLUMNS["pkg_qty_act"],
                    Qty = int.Parse(itemDB.__COLUMNS["pc_qty_act"]),
                    Status = itemDB.__COLUMNS["status"]
                });
            }
            return dItems;
        }
    }
}
