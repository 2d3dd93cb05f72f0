/*
 * Asks the user to confirm removal of one outbound item. The constructor shows a coloured message
 * and keeps the item list and the selected index. OK deletes the matching unsynced Confirm row
 * from the HT_OB table, clears that item's status in memory and hands the list back to
 * Form_OutboundSimple's static field. Cancel just closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using SCAN.lib;
namespace SCAN
{
    public partial class Form_OutboundMsgOKCancel : Form
    {
        public Form_OutboundMsgOKCancel(string message, Color color, System.Collections.Generic.List<SCAN.lib.db.HT_OB> outboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.lblMessage.Text = message;
            this.lblMessage.ForeColor = color;
            this.outboundItems = outboundItems;
            this.currentItem = selectedIndex;
        }

        /// <summary>
        /// Doubles single quotes so values fit inside quoted SQL literals, e.g. O'Neil becomes
        /// O''Neil. Null passes through, and string.Format then renders it as empty.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string item_id = outboundItems.ElementAt(this.currentItem).__COLUMNS["item_id"];
                string customer_id = outboundItems.ElementAt(this.currentItem).__COLUMNS["customer_id"];
                string product_date = outboundItems.ElementAt(this.currentItem).__COLUMNS["product_date"];
                string create_date = outboundItems.ElementAt(this.currentItem).__COLUMNS["create_date"];
                string act_type = outboundItems.ElementAt(this.currentItem).__COLUMNS["act_type"];
                var ht_ob = new lib.db.HT_OB();
                // The row is matched on all these columns plus status Confirm and sync 0, so rows
                // already synced are left alone.
                ht_ob.remove(string.Format("product_date='{0}' AND item_id='{1}' AND customer_id='{2}' AND status='{3}'  AND sync='{4}' AND create_date='{5}' AND act_type='{6}'", Escape(product_date), Escape(item_id), Escape(customer_id), "Confirm", "0", Escape(create_date), Escape(act_type)));

                var item = outboundItems.ElementAt(this.currentItem);
                item.__COLUMNS["status"] = "";
                outboundItems[this.currentItem] = item;
                Form_OutboundSimple.outboundItems = outboundItems;
                

                // Close sits inside the try, so on any failure the error is only logged and the
                // dialog stays open.
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Log(ex.Message);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
