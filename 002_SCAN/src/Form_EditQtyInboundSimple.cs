/*
 * Dialog that edits the box count of one inbound row in a list the caller passes in. The
 * constructor fills the text box and item label from the chosen row. OK checks the count and turns
 * it into a piece count using the item's box size. It then writes both counts into the row, clears
 * the row's status, and updates the matching HT_IB record. Finally it hands the list back through
 * Form_InboundSimple.inboundItems and closes; Cancel only closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    public class Form_EditQtyInboundSimple : Form
    {
        /// <summary>
        /// The caller's list is edited in place, and currentItem is the index of the row being
        /// edited.
        /// </summary>
        private List<HT_IB> inboundItems;
        private int currentItem;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox new_box_qty_inbound;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblItem;
        /// <summary>
        /// Box size per item id, loaded when the form is created, which btnOK_Click looks up by the
        /// id shown in lblItem.
        /// </summary>
        Dictionary<String, int> __PackageTypes = PackageType.getBoxSizeList();

        /// <summary>
        /// selectedIndex must be a valid index, and the row must have pkg_qty_act and item_id
        /// columns.
        /// </summary>
        public Form_EditQtyInboundSimple(List<HT_IB> inboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.inboundItems = inboundItems;
            this.currentItem = selectedIndex;
            new_box_qty_inbound.Text = inboundItems.ElementAt(selectedIndex).__COLUMNS["pkg_qty_act"];
            lblItem.Text = inboundItems.ElementAt(selectedIndex).__COLUMNS["item_id"];
        }

        /// <summary>
        /// Doubles single quotes because each text value goes inside a single-quoted literal in the
        /// UPDATE.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string qty = new_box_qty_inbound.Text;
            int boxQty;
            // An empty entry, the exact text "0" or text that is no whole number is rejected.
            if (qty.Length <= 0 || qty == "0" || !int.TryParse(qty, out boxQty))
            {
                Form msg = new Form_Msg("Please Input Qty", Color.Blue);
                msg.ShowDialog();
                msg.Dispose();
                return;
            }
            string itemId = lblItem.Text;
            // An item id missing from the map makes this lookup throw. For example, 3 boxes with a
            // box size of 12 give a pcQty of 36.
            int boxSize = __PackageTypes[itemId];
            int pcQty = boxQty * boxSize;

            HT_IB row = inboundItems.ElementAt(currentItem);
            // The row changes before the database call, so the list keeps the new values even if
            // the UPDATE matches no record.
            row.__COLUMNS["pkg_qty_act"] = qty;
            row.__COLUMNS["pc_qty_act"] = pcQty.ToString();
            row.__COLUMNS["status"] = "";

            String customer_id = inboundItems.ElementAt(currentItem).__COLUMNS["customer_id"];
            String product_date = inboundItems.ElementAt(currentItem).__COLUMNS["product_date"];
            String create_date = inboundItems.ElementAt(currentItem).__COLUMNS["create_date"];
            // Only a record still in status Confirm with sync 0 is updated, matched on item,
            // customer, product date and create date. The update date and time are stamped as
            // yyMMdd and HHmmss.
            String updateSql = @"UPDATE HT_IB 
                    SET status=''
                        , pkg_qty_act = '{0}'
                        , pc_qty_act = '{1}'
                        , update_date='{2}'
                        , update_time='{3}'
                        , update_by='{4}' 
                    WHERE item_id='{5}' AND customer_id='{6}' AND product_date='{7}' AND create_date='{8}' AND status='Confirm' AND sync=0 ";
            DbTable dbTable = new DbTable();
            dbTable.executeQuery(string.Format(updateSql
                , EscapeSql(qty)
                , pcQty.ToString()
                , DateTime.Now.ToString("yyMMdd")
                , DateTime.Now.ToString("HHmmss")
                , EscapeSql(Form_Login._Form_LoginInstance.userName)
                , EscapeSql(itemId)
                , EscapeSql(customer_id)
                , EscapeSql(product_date)
                , EscapeSql(create_date)));

            inboundItems[currentItem] = row;
            // The list is published to the inbound form's static field, which is how the calling
            // form sees the change.
            Form_InboundSimple.inboundItems = inboundItems;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.new_box_qty_inbound = new System.Windows.Forms.TextBox();
            this.lblItem = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(46, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(387, 59);
            this.label1.Text = "Update Quantity";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(40, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(229, 49);
            this.label2.Text = "New box qty";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Lime;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.btnOK.Location = new System.Drawing.Point(27, 191);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(191, 69);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Yellow;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.button2.Location = new System.Drawing.Point(261, 191);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(192, 69);
            this.button2.TabIndex = 3;
            this.button2.Text = "CANCEL";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // new_box_qty_inbound
            // 
            this.new_box_qty_inbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.new_box_qty_inbound.Location = new System.Drawing.Point(275, 116);
            this.new_box_qty_inbound.MaxLength = 50;
            this.new_box_qty_inbound.Multiline = true;
            this.new_box_qty_inbound.Name = "new_box_qty_inbound";
            this.new_box_qty_inbound.Size = new System.Drawing.Size(165, 49);
            this.new_box_qty_inbound.TabIndex = 4;
            this.new_box_qty_inbound.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.new_box_qty_inbound.WordWrap = false;
            // 
            // lblItem
            // 
            this.lblItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.lblItem.ForeColor = System.Drawing.Color.Red;
            this.lblItem.Location = new System.Drawing.Point(53, 59);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(374, 43);
            this.lblItem.Text = "--";
            this.lblItem.TextAlign = System.Drawing.ContentAlignment.TopCenter;

            // 
            // Form_EditQtyInboundSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 280);
            this.Controls.Add(this.lblItem);
            this.Controls.Add(this.new_box_qty_inbound);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.ControlBox = false;
            this.Location = new System.Drawing.Point(0, 180);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_EditQtyInboundSimple";
            this.Text = "Update quantity";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
        private System.ComponentModel.IContainer components = null;
    }
}
