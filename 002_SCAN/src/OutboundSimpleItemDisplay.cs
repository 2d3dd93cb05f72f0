/*
 * Turns a list of HT_OB outbound rows into flat string display rows, one per input row, keeping
 * the input order. LoadCollectionData reads each row's __COLUMNS dictionary by column name and
 * numbers the rows from 1 in No.
 */
using SCAN.lib.db;
using System.Collections.Generic;

namespace SCAN
{
    internal class OutboundSimpleItemDisplay
    {
        public string No { get; set; }
        public string Item_id { get; set; }
        public string Product_date { get; set; }
        public string Customer_id { get; set; }
        public string Location_id { get; set; }
        public string Pkg_qty_plan { get; set; }
        public string Qty_plan { get; set; }
        public string Pkg_qty_act { get; set; }
        public string Qty_act { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Every field starts as an empty string, so a row built without the loader holds no nulls.
        /// </summary>
        public OutboundSimpleItemDisplay()
        {
            No = "";
            Item_id = "";
            Product_date = "";
            Customer_id = "";
            Location_id = "";
            Pkg_qty_plan = "";
            Pkg_qty_act = "";
            Qty_plan = "";
            Qty_act = "";
            Status = "";
        }

        /// <summary>
        /// An empty input list gives an empty result.
        /// </summary>
        public static List<OutboundSimpleItemDisplay> LoadCollectionData(List<lib.db.HT_OB> items)
        {
            List<OutboundSimpleItemDisplay> data = new List<OutboundSimpleItemDisplay>();
            // Pre-incremented, so the first row gets No "1", the second "2", and so on.
            int counter = 0;

            foreach (HT_OB item in items)
            {
                // Qty_plan and Qty_act come from the pc_ columns, not the pkg_ ones; values are
                // copied as stored strings, unparsed.
                data.Add(new OutboundSimpleItemDisplay()
                {
                    No = (++counter).ToString(),
                    Item_id = item.__COLUMNS["item_id"],
                    Product_date = item.__COLUMNS["product_date"],
                    Customer_id = item.__COLUMNS["customer_id"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty_plan = item.__COLUMNS["pkg_qty_plan"],
                    Qty_plan = item.__COLUMNS["pc_qty_plan"],
                    Pkg_qty_act = item.__COLUMNS["pkg_qty_act"],
                    Qty_act = item.__COLUMNS["pc_qty_act"],
                    Status = item.__COLUMNS["status"]
                });
            }
            return data;
        }
    }
}
