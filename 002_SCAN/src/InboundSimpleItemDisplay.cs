/*
 * Turns HT_IB rows into flat string records that a grid can bind to, one record per row, numbered
 * in list order.
 */
using System;
using System.Collections.Generic;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    /// <summary>
    /// Each public property is a grid column; the property names are what a grid column style's
    /// mapping name must match.
    /// </summary>
    class InboundSimpleItemDisplay
    {
        public String No { get; set; }
        public String Item_id { get; set; }
        public String Customer_id { get; set; }
        public String Pkg_qty { get; set; }
        public String Qty { get; set; }
        public String Status { get; set; }

        public InboundSimpleItemDisplay()
        {
            // Starting from empty strings means an unset property shows as blank rather than null.
            No = "";//1
            Item_id = "";//2
            Customer_id = "";//3
            Pkg_qty = "";//4
            Qty = "";//5
            Status = "";//6
        }

        /// <summary>
        /// No counts up from 1 in list order. A row whose column dictionary lacks any of the five
        /// read keys makes the indexer throw.
        /// </summary>
        public static List<InboundSimpleItemDisplay> LoadCollectionData(List<HT_IB> items)
        {
            List<InboundSimpleItemDisplay> details = new List<InboundSimpleItemDisplay>();

            int j = 0;
            foreach (HT_IB item in items)
            {
                details.Add(new InboundSimpleItemDisplay()
                {
                    No = (++j).ToString(),
                    Item_id = item.__COLUMNS["item_id"],
                    Customer_id = item.__COLUMNS["customer_id"],
                    Pkg_qty = item.__COLUMNS["pkg_qty_act"],
                    Qty = item.__COLUMNS["pc_qty_act"],
                    Status = item.__COLUMNS["status"]
                });
            }
            return details;
        }
    }
}
