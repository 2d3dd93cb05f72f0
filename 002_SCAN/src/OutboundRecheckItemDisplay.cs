/*
 * Turns repack (HT_OB_RP) and recheck (HT_OB_RC) rows into the same flat string records that the
 * repack outbound grid binds to. The property names match the column mapping names set in
 * Form_OutboundRepack. Each overload numbers the records from 1 in list order.
 */
using System;
using System.Collections.Generic;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    class OutboundRecheckItemDisplay
    {
        /// <summary>
        /// Each property feeds one grid column of the same name, so renaming one breaks that
        /// column's mapping.
        /// </summary>
        public String No { get; set; }
        public String Item_id { get; set; }
        public String Location_id { get; set; }
        public String Pkg_qty { get; set; }
        public String Qty { get; set; }
        public String Status { get; set; }

        public OutboundRecheckItemDisplay()
        {
            No = "";//1
            Item_id = "";//2
            Location_id = "";//3
            Pkg_qty = "";//4
            Qty = "";//5
            Status = "";//6
        }

        /// <summary>
        /// Reads five column keys from each row. A missing key throws, and an empty input gives an
        /// empty list.
        /// </summary>
        public static List<OutboundRecheckItemDisplay> LoadCollectionData(List<HT_OB_RC> items)
        {
            List<OutboundRecheckItemDisplay> details = new List<OutboundRecheckItemDisplay>();

            int j = 0;
            foreach (HT_OB_RC item in items)
            {
                details.Add(new OutboundRecheckItemDisplay()
                {
                    No = (++j).ToString(),
                    Item_id = item.__COLUMNS["item_id"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty = item.__COLUMNS["pkg_qty_act"],
                    Qty = item.__COLUMNS["pc_qty_act"],
                    Status = item.__COLUMNS["status"]
                });
            }
            return details;
        }


        /// <summary>
        /// The overload used by Form_OutboundRepack. It reads location_id and status, which the
        /// scan handler never sets, so scanned rows show whatever values the HT_OB_RP column
        /// template holds for those columns.
        /// </summary>
        public static List<OutboundRecheckItemDisplay> LoadCollectionData(List<HT_OB_RP> items)
        {
            List<OutboundRecheckItemDisplay> details = new List<OutboundRecheckItemDisplay>();

            int j = 0;
            // For example, three rows become records numbered "1", "2" and "3", matching their
            // list positions plus one, which is the offset between the displayed number and the
            // row index.
            foreach (HT_OB_RP item in items)
            {
                details.Add(new OutboundRecheckItemDisplay()
                {
                    No = (++j).ToString(),
                    Item_id = item.__COLUMNS["item_id"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty = item.__COLUMNS["pkg_qty_act"],
                    Qty = item.__COLUMNS["pc_qty_act"],
                    Status = item.__COLUMNS["status"]
                });
            }
            return details;
        }
    }
}
