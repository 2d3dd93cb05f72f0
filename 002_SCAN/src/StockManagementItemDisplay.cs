/*
 * Holds one stock check grid row, all text. New instances start with every shown column empty; the
 * form uses such rows for padding and the Total line.
 */
using System.Windows.Forms;
using SCAN.lib;

namespace SCAN
{
    public class StockManagementItemDisplay
    {
        public string No { get; set; }

        public string Item_id { get; set; }

        public string Item_name { get; set; }

        public string Location_id { get; set; }

        public string Product_date { get; set; }

        public string Pkg_qty { get; set; }

        public string Qty { get; set; }

        /// <summary>
        /// Item_id and Item_name are not set here and stay null.
        /// </summary>
        public StockManagementItemDisplay()
        {
            No = "";
            Location_id = "";
            Product_date = "";
            Pkg_qty = "";
            Qty = "";
        }
    }
}
