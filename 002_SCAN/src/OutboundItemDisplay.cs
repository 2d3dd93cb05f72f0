/*
 * Turns lists of outbound database rows into display rows whose fields are all strings. Each of
 * the three LoadCollectionData overloads takes a different row type, reads named entries from that
 * row's __COLUMNS map and copies them into a new OutboundItemDisplay, numbering rows from one in
 * list order. The constructor first sets every field to an empty string, so any field an overload
 * does not set reads as empty rather than null.
 */
using System;
using System.Collections.Generic;
using SCAN.lib.db;


namespace SCAN
{
    class OutboundItemDisplay
    {
        /// <summary>
        /// Backing fields for the string properties below; they hold the column text as read from
        /// the map, with no parsing into numbers or dates.
        /// </summary>
        private String no;
        private String product_date;
        private String customer_id;
        private String location_id;
        private String pkg_qty_plan;
        private String qty_plan;
        private String pkg_qty_act;
        private String qty_act;

        public String No
        {
            get { return no; }
            set { no = value; }
        }

        public String Product_date
        {
            get { return product_date; }
            set { product_date = value; }
        }

        public String Customer_id
        {
            get { return customer_id; }
            set { customer_id = value; }
        }

        public String Location_id
        {
            get { return location_id; }
            set { location_id = value; }
        }

        public String Pkg_qty_plan
        {
            get { return pkg_qty_plan; }
            set { pkg_qty_plan = value; }
        }

        public String Qty_plan
        {
            get { return qty_plan; }
            set { qty_plan = value; }
        }

        public String Pkg_qty_act
        {
            get { return pkg_qty_act; }
            set { pkg_qty_act = value; }
        }

        public String Qty_act
        {
            get { return qty_act; }
            set { qty_act = value; }
        }

        public OutboundItemDisplay()
        {
            No = "";

            Product_date = "";
            Customer_id = "";
            Location_id = "";

            Pkg_qty_plan = "";
            Pkg_qty_act = "";

            Qty_plan = "";
            Qty_act = "";
        }

        /// <summary>
        /// Builds one display row per HT_OB item in input order, and an empty list gives an empty
        /// result. Each key is read with the dictionary indexer, so a map lacking one of these keys
        /// throws KeyNotFoundException. The plan and actual piece quantities come from the
        /// pc_qty_plan and pc_qty_act keys.
        /// </summary>
        public static List<OutboundItemDisplay> LoadCollectionData(List<HT_OB> items)
        {
            List<OutboundItemDisplay> itemsDisplay = new List<OutboundItemDisplay>();
            // Pre-incremented once per row, so No runs "1", "2", "3" for a three-item list.
            int index = 0;

            foreach (HT_OB item in items)
            {
                itemsDisplay.Add(new OutboundItemDisplay()
                {
                    No = (++index).ToString(),
                    Product_date = item.__COLUMNS["product_date"],
                    Customer_id = item.__COLUMNS["customer_id"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty_plan = item.__COLUMNS["pkg_qty_plan"],
                    Qty_plan = item.__COLUMNS["pc_qty_plan"],
                    Pkg_qty_act = item.__COLUMNS["pkg_qty_act"],
                    Qty_act = item.__COLUMNS["pc_qty_act"]
                });
            }

            return itemsDisplay;
        }

        /// <summary>
        /// Same mapping as the HT_OB overload except that Customer_id is not read, so it keeps the
        /// constructor's empty string.
        /// </summary>
        public static List<OutboundItemDisplay> LoadCollectionData(List<HT_OB_RC> items)
        {
            List<OutboundItemDisplay> itemsDisplay = new List<OutboundItemDisplay>();
            int index = 0;

            foreach (HT_OB_RC item in items)
            {
                itemsDisplay.Add(new OutboundItemDisplay()
                {
                    No = (++index).ToString(),
                    Product_date = item.__COLUMNS["product_date"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty_plan = item.__COLUMNS["pkg_qty_plan"],
                    Qty_plan = item.__COLUMNS["pc_qty_plan"],
                    Pkg_qty_act = item.__COLUMNS["pkg_qty_act"],
                    Qty_act = item.__COLUMNS["pc_qty_act"]
                });
            }

            return itemsDisplay;
        }

        /// <summary>
        /// Same mapping as the HT_OB_RC overload, for HT_OB_RP rows; Customer_id likewise stays
        /// empty.
        /// </summary>
        public static List<OutboundItemDisplay> LoadCollectionData(List<HT_OB_RP> items)
        {
            List<OutboundItemDisplay> itemsDisplay = new List<OutboundItemDisplay>();
            int index = 0;

            foreach (HT_OB_RP item in items)
            {
                itemsDisplay.Add(new OutboundItemDisplay()
                {
                    No = (++index).ToString(),
                    Product_date = item.__COLUMNS["product_date"],
                    Location_id = item.__COLUMNS["location_id"],
                    Pkg_qty_plan = item.__COLUMNS["pkg_qty_plan"],
                    Qty_plan = item.__COLUMNS["pc_qty_plan"],
                    Pkg_qty_act = item.__COLUMNS["pkg_qty_act"],
                    Qty_act = item.__COLUMNS["pc_qty_act"]
                });
            }

            return itemsDisplay;
        }
    }
}
