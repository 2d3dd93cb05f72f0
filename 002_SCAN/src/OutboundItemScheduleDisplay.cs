/*
 * Turns outbound records into numbered grid rows, one row for each record, in list order.
 */
using System;
using System.Collections.Generic;
using SCAN.lib.db;

namespace SCAN
{
    public class OutboundItemScheduleDisplay
    {
        public String No { get; set; }
        public String Item_id { get; set; }
        public String Pkg_qty { get; set; }
        public Int32 Qty { get; set; }
        public String Status { get; set; }

        /// <summary>
        /// Numbers rows from 1 as text. Each record must have the item_id, pkg_qty_act, pc_qty_act
        /// and status keys, and Int32.Parse throws if pc_qty_act is not an integer.
        /// </summary>
        public static List<OutboundItemScheduleDisplay> LoadCollectionData(List<HT_OB> items)
        {
            List<OutboundItemScheduleDisplay> collectionData = new List<OutboundItemScheduleDisplay>();

            int no = 0;

            foreach (HT_OB data in items)
            {
                collectionData.Add(new OutboundItemScheduleDisplay
                {
                    No = (++no).ToString(),
                    Item_id = data.__COLUMNS["item_id"],
                    Pkg_qty = data.__COLUMNS["pkg_qty_act"],
                    Qty = Int32.Parse(data.__COLUMNS["pc_qty_act"]),
                    Status = data.__COLUMNS["status"],
                });
            }

            return collectionData;
        }
    }
}
