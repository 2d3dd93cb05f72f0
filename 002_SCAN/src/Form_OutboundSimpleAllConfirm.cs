/*
 * Inserts a confirmed copy of each outbound row whose status column is empty, then reports how
 * many inserts succeeded. The caller passes in the list and a pending count. OK walks the list and
 * rewrites each pending row's columns. It calls the row's add with those columns and, depending on
 * the return value, keeps the new columns or restores the old ones. The list, changed in place, is
 * then handed to Form_OutboundSimple through its static field, a Form_Msg shows the count, and
 * this dialog closes; Cancel closes without touching the list or that field.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace SCAN
{
    /// <summary>
    /// Confirms every pending row of Form_OutboundSimple; the outbound twin of
    /// Form_InboundSimpleAllConfirm.
    /// </summary>
    public class Form_OutboundSimpleAllConfirm : Form
    {
        private MainMenu mainMenu1;
        private Label lblMessage;
        private Button btnOk;
        private Button btnClose;
        private Label lblWaitConfirm;
        private System.ComponentModel.IContainer components = null;

        static readonly SCAN.lib.LogWriter logger = SCAN.lib.LogWriter.getInstance();

        /// <summary>
        /// Rows shared with the caller; OK changes their column dictionaries in place.
        /// </summary>
        List<SCAN.lib.db.HT_OB> outboundItems;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.lblMessage = new Label();
            this.btnOk = new Button();
            this.btnClose = new Button();
            this.lblWaitConfirm = new Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.lblMessage.ForeColor = System.Drawing.Color.Blue;
            this.lblMessage.Location = new System.Drawing.Point(3, 1);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(472, 46);
            this.lblMessage.Text = "Confirm all ?";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.PaleGreen;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Regular);
            this.btnOk.Location = new System.Drawing.Point(28, 121);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(184, 66);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.PaleGreen;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Regular);
            this.btnClose.Location = new System.Drawing.Point(232, 121);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(226, 66);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "CANCEL";
            this.btnClose.Click += new EventHandler(this.button1_Click);
            // 
            // lblWaitConfirm
            // 
            this.lblWaitConfirm.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.lblWaitConfirm.ForeColor = System.Drawing.Color.Red;
            this.lblWaitConfirm.Location = new System.Drawing.Point(53, 47);
            this.lblWaitConfirm.Name = "lblWaitConfirm";
            this.lblWaitConfirm.Size = new System.Drawing.Size(374, 46);
            this.lblWaitConfirm.Text = "--";
            this.lblWaitConfirm.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Form_OutboundSimpleAllConfirm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 215);
            this.ControlBox = false;
            this.Controls.Add(this.lblWaitConfirm);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblMessage);
            this.Location = new System.Drawing.Point(0, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OutboundSimpleAllConfirm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public Form_OutboundSimpleAllConfirm(String message, System.Drawing.Color color, List<SCAN.lib.db.HT_OB> outboundItems, int waitConfirm, string type)
        {
            InitializeComponent();
            lblMessage.ForeColor = color;
            this.outboundItems = outboundItems;
            // Shows the count the caller passed in, so 3 gives "3 row"; it is not recounted from
            // the list.
            lblWaitConfirm.Text = waitConfirm.ToString() + " row";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            lblWaitConfirm.Text = "Waitting...";
            // Repaints the label now, because the loop below runs on the UI thread and the label
            // would otherwise not update until the loop ends.
            lblWaitConfirm.Refresh();

            int ret;
            int recordConfirm = 0;
            for (int i = 0; i < outboundItems.Count; i++)
            {
                SCAN.lib.db.HT_OB dbItem = outboundItems.ElementAt(i);
                // Only rows with an empty status are inserted, and a confirmed row now has status
                // Confirm, so a later run skips it.
                if(dbItem.__COLUMNS["status"]== "")
                {
                    // Put back when the insert fails, so the row stays pending for the next run.
                    Dictionary<string, string> columnsOld = new Dictionary<string, string>(dbItem.__COLUMNS);
                    dbItem.__COLUMNS["location_id"] =  "A1" ;
                    dbItem.__COLUMNS["location_dvsn_id"] =  "1" ;
                    dbItem.__COLUMNS["status"] = "Confirm" ;
                    // These keys are removed from the item's own dictionary, so the insert does
                    // not supply them and a saved item keeps that shape.
                    dbItem.__COLUMNS.Remove("id");
                    dbItem.__COLUMNS.Remove("update_date");
                    dbItem.__COLUMNS.Remove("update_time");
                    dbItem.__COLUMNS.Remove("update_by");
                    ret = dbItem.add(dbItem.__COLUMNS);
                    logger.Log("ret=" + ret);
                    // Only a return of 1 counts as success; for example, three pending rows with
                    // one failed insert end as "Confirmed 2 row".
                    if(ret == 1)
                    {
                        outboundItems[i] = dbItem;
                        recordConfirm++;
                    }
                    else
                    {
                        dbItem.__COLUMNS = columnsOld;
                    }
                }
            }
            // Pass the updated list back through Form_OutboundSimple's static field.
            Form_OutboundSimple.outboundItems = outboundItems;
            Form _Form = new Form_Msg("Confirmed " + recordConfirm.ToString() + " row", System.Drawing.Color.Blue);
            _Form.ShowDialog();
            _Form.Dispose();
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
