/*
 * Shows the outbound plan for one date and customer as a grid of parts, with planned boxes,
 * planned quantity and a progress status. On load it fills the customer combo from a shared
 * customer dictionary, installs the grid's column style and runs a query. The query runs again
 * whenever the date, the customer or the form's focus changes. Each query rebuilds the static
 * outboundScheduleItems list from HT_OB rows grouped by item. Tapping a row passes that list, the
 * date, the customer and the row index to Form_Outbound, and this form then hides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using SCAN.lib.db;
using SCAN.lib;

namespace SCAN
{
    public class Form_OutboundSchedule : Form
    {
        private LogWriter logger = LogWriter.getInstance();
        static Dictionary<string, Int32> __PackageTypes = PackageType.getBoxSizeList();
        /// <summary>
        /// Loaded once per process and shared by all instances; the dictionary keys feed the
        /// customer combo box.
        /// </summary>
        static Dictionary<string, Customer> __CustomerList = Customer.getCustomerList();

        public static Form _Form_Instance;


        public Form_OutboundSchedule()
        {
            InitializeComponent();
            // Reads the login form's static instance, so that form must already exist when this
            // one is constructed.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // A 240-pixel-wide screen gets the layout rescaled, since the designer layout is 478
            // pixels wide.
            if (Screen.PrimaryScreen.Bounds.Width == 240) {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            MaximizeBox = !MaximizeBox;
            MinimizeBox = !MinimizeBox;

            _Form_Instance = this;
            // Setting Value fires ValueChanged before the combo is bound; queryRecord then hits a
            // null SelectedValue and returns through its catch.
            dtPickerOutboundDate.Value = DateTime.Now;


            // Each item is a KeyValuePair, and Key serves as both display and value, so
            // SelectedValue is the key string used as customer_id.
            cmbCustomer.DataSource = new BindingSource(__CustomerList, null);
            cmbCustomer.DisplayMember = "Key";
            cmbCustomer.ValueMember = "Key";

            InitialDataGrid();

            //Display init data in data grid
            queryRecord();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            Form_OutboundMenu._Form_Instance.Show();
            Close();
        }

        private void InitialDataGrid()
        {
            // Column widths are integer percentages of this width: 47, 190, 47, 71 and 142-30=112,
            // totalling 467.
            const int gridWidth = 475;

            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            dataGrid.Click += new System.EventHandler(this.dataGrid_Click);

            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
            // The grid applies a style only when MappingName equals the bound list's type name
            // ("BindingList`1"), which queryRecord supplies by binding a BindingList.
            dataGridTableStyle.MappingName = typeof(BindingList<OutboundItemScheduleDisplay>).Name;

            DataGridTextBoxColumn noColumn = new DataGridTextBoxColumn();
            noColumn.Width = (gridWidth * 10 / 100);
            noColumn.MappingName = "No";
            noColumn.HeaderText = "#";
            dataGridTableStyle.GridColumnStyles.Add(noColumn);

            DataGridTextBoxColumn itemIdColumn = new DataGridTextBoxColumn();
            itemIdColumn.Width = (gridWidth * 40 / 100);
            itemIdColumn.MappingName = "Item_id";
            itemIdColumn.HeaderText = "Parts no";
            dataGridTableStyle.GridColumnStyles.Add(itemIdColumn);

            DataGridTextBoxColumn pkgColumn = new DataGridTextBoxColumn();
            pkgColumn.Width = (gridWidth * 10 / 100);
            pkgColumn.MappingName = "Pkg_qty";
            pkgColumn.HeaderText = "Box";
            dataGridTableStyle.GridColumnStyles.Add(pkgColumn);

            DataGridTextBoxColumn qtyColumn = new DataGridTextBoxColumn();
            qtyColumn.Width = (gridWidth * 15 / 100);
            qtyColumn.MappingName = "Qty";
            qtyColumn.HeaderText = "Qty";
            dataGridTableStyle.GridColumnStyles.Add(qtyColumn);

            DataGridTextBoxColumn statusColumn = new DataGridTextBoxColumn();
            statusColumn.Width = (gridWidth * 30 / 100)-30;
            statusColumn.MappingName = "Status";
            statusColumn.HeaderText = "Status";
            dataGridTableStyle.GridColumnStyles.Add(statusColumn);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStyle);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            try
            {
                if (outboundScheduleItems.Count() == 0) return;

                // The grid row number doubles as an index into outboundScheduleItems, because the
                // grid's BindingList wraps that same list in the same order.
                int rowIndex = dataGrid.CurrentCell.RowNumber;
                Form form = new Form_Outbound(dtPickerOutboundDate.Value,
                    cmbCustomer.SelectedValue.ToString(),
                    outboundScheduleItems,
                    rowIndex);
                form.Show();
                Hide();
            }
            catch (ArgumentOutOfRangeException) { }
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            queryRecord();
        }

        private void datePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press on the picker is marked handled, so keyboard input is swallowed and
            // the date changes only through the picker itself.
            e.Handled = true;
        }

        private void cmbCustomer_SelectedIndexChanged(object sender, EventArgs e)
        {
            queryRecord();
        }

        /// <summary>
        /// Shared with Form_Outbound and replaced by a new list on every query, so a form opened
        /// earlier keeps the list it was given.
        /// </summary>
        static public List<OutboundItemScheduleDisplay> outboundScheduleItems;
        private void queryRecord()
        {
            string date;
            string customerId;
            // SelectedValue is null while the combo is still unbound, which throws here and makes
            // the query silently skip.
            try
            {
                date = dtPickerOutboundDate.Value.ToString("yyyyMMdd");
                customerId = cmbCustomer.SelectedValue.ToString();
            }
            catch (Exception) { return; }

            if (date.Equals(string.Empty) || customerId.Equals(string.Empty)) return;

            outboundScheduleItems = new List<OutboundItemScheduleDisplay>() ;
            // Quotes in the customer id are doubled, and the date is digits only. The result
            // columns are item, summed boxes, planned pieces and actual pieces.
            string query = string.Format(@"
                SELECT item_id, sum(pkg_qty_plan) AS box_plan, sum(pc_qty_plan) AS qty_plan, sum(pc_qty_act) AS qty_act 
                FROM HT_OB
                WHERE customer_id='{0}' AND outbound_date='{1}'
                GROUP BY item_id", customerId.Replace("'", "''"), date);

            DbTable queryTable = new DbTable();
            List<string[]> result = queryTable.executeQuery(query);

            int rowIndex = 0;
            foreach (string[] row in result)
            {
                string status = "";

                // Example statuses: plan 10 and actual 10 gives Complete, plan 10 and actual 4
                // gives Working, and actual 0 leaves it blank, even when plan is also 0.
                int plan = int.Parse(row[2]);
                int actual = int.Parse(row[3]);
                if (plan == actual && actual != 0)
                {
                    status = "Complete";
                }
                else if(actual > 0)
                {
                    status = "Working";
                }

                // Numbering starts at 1. Qty shows the planned pieces, not the actual count.
                outboundScheduleItems.Add(new OutboundItemScheduleDisplay(){
                    No = (++rowIndex).ToString(),
                    Item_id = row[0], 
                    Pkg_qty = row[1], 
                    Qty = int.Parse(row[2]), 
                    Status = status });
            }

            BindingList<OutboundItemScheduleDisplay> outboundScheduleItemList = new BindingList<OutboundItemScheduleDisplay>(outboundScheduleItems);
            dataGrid.DataSource = outboundScheduleItemList;
        }

        /// <summary>
        /// The form re-reads the schedule each time it regains focus, so status and counts are
        /// refreshed on return.
        /// </summary>
        private void Form_OutboundSchedule_GotFocus(object sender, EventArgs e)
        {
            queryRecord();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed 478x615 top-most layout without a control box. The combo's
        /// SelectedValueChanged event is wired to cmbCustomer_SelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.btnMenu = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtPickerOutboundDate = new System.Windows.Forms.DateTimePicker();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.cmbCustomer = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "Outbound";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.dataGrid.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.dataGrid.Location = new System.Drawing.Point(2, 181);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(475, 353);
            this.dataGrid.TabIndex = 13;
            // 
            // btnMenu
            // 
            this.btnMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.btnMenu.Location = new System.Drawing.Point(3, 540);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(100, 50);
            this.btnMenu.TabIndex = 27;
            this.btnMenu.Text = "Menu";
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(3, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(206, 38);
            this.label3.Text = "Outbound Date";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 38);
            this.label2.Text = "Customer";
            // 
            // dtPickerOutboundDate
            // 
            this.dtPickerOutboundDate.CustomFormat = "dd/MM/yyyy";
            this.dtPickerOutboundDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.dtPickerOutboundDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerOutboundDate.Location = new System.Drawing.Point(215, 95);
            this.dtPickerOutboundDate.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
            this.dtPickerOutboundDate.Name = "dtPickerOutboundDate";
            this.dtPickerOutboundDate.Size = new System.Drawing.Size(260, 38);
            this.dtPickerOutboundDate.TabIndex = 33;
            this.dtPickerOutboundDate.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
            this.dtPickerOutboundDate.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            this.dtPickerOutboundDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datePicker_KeyDown);
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbUserTitle.Location = new System.Drawing.Point(3, 57);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new System.Drawing.Size(84, 31);
            this.lbUserTitle.Text = "User :";
            // 
            // lbUser
            // 
            this.lbUser.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbUser.Location = new System.Drawing.Point(93, 61);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(169, 31);
            this.lbUser.Text = "UserName";
            // 
            // cmbCustomer
            // 
            this.cmbCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.cmbCustomer.Location = new System.Drawing.Point(215, 140);
            this.cmbCustomer.Name = "cmbCustomer";
            this.cmbCustomer.Size = new System.Drawing.Size(260, 37);
            this.cmbCustomer.TabIndex = 37;
            this.cmbCustomer.SelectedValueChanged += new System.EventHandler(this.cmbCustomer_SelectedIndexChanged);
            // 
            // Form_OutboundSchedule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.cmbCustomer);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.dtPickerOutboundDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OutboundSchedule";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.GotFocus += new System.EventHandler(this.Form_OutboundSchedule_GotFocus);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The picker displays dd/MM/yyyy, while queryRecord formats the same value as yyyyMMdd for
        /// the database.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtPickerOutboundDate;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.ComboBox cmbCustomer;
    }
}
