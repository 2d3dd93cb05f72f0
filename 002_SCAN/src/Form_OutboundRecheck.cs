/*
 * Lists outbound recheck records for today and a chosen product date, and adds a one-box record to
 * that list for each barcode scan. Form_Load builds the grid styles, sets the picker to now and
 * runs queryRecord, which replaces the static outboundItems with rows whose create_date is today
 * and whose product_date is the picked date. Activated subscribes the scanner handler once,
 * guarded by scanHandler, and rebinds the grid each time the form regains focus. The Menu button
 * and a grid click both unsubscribe and disable the scanner before leaving; a grid click passes
 * the shared list and the clicked row to the detail form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace SCAN
{
    public class Form_OutboundRecheck : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGrid dataGrid;
        private System.Windows.Forms.Button btnMenu;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lblOutboundDate;
        private System.Windows.Forms.DateTimePicker dtPickerProduct;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Set in Form_Load so other forms can reach the live instance.
        /// </summary>
        public static Form_OutboundRecheck _Form_Instance;

        /// <summary>
        /// Shared list behind the grid; queryRecord assigns a new list, so anything holding an
        /// earlier reference keeps the old one.
        /// </summary>
        public static List<lib.db.HT_OB_RC> outboundItems;

        private lib.LogWriter logger = lib.LogWriter.getInstance();

        /// <summary>
        /// Box size per item id; a scanned box records this value as its piece count. Both lookups
        /// are loaded once, when the form is constructed.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = lib.db.PackageType.getBoxSizeList();
        private Dictionary<string, lib.db.Item> __ItemList = lib.db.Item.getItemList();

        private lib.BtScanLib btScanLib;
        /// <summary>
        /// True while btScanLib_OnScan is subscribed; Activated fires on every focus gain, and
        /// without this guard a second subscription would add each scan twice.
        /// </summary>
        private bool scanHandler = false;

        public Form_OutboundRecheck()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Form_Login._Form_LoginInstance must already exist when this form is constructed.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.btnMenu = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lblOutboundDate = new System.Windows.Forms.Label();
            this.dtPickerProduct = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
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
            this.label1.Text = "Recheck Outbound";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.dataGrid.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.dataGrid.Location = new System.Drawing.Point(2, 186);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(475, 348);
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
            this.label3.Size = new System.Drawing.Size(203, 38);
            this.label3.Text = "Outbound Date";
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
            // lblOutboundDate
            // 
            this.lblOutboundDate.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblOutboundDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.lblOutboundDate.Location = new System.Drawing.Point(212, 95);
            this.lblOutboundDate.Name = "lblOutboundDate";
            this.lblOutboundDate.Size = new System.Drawing.Size(260, 38);
            this.lblOutboundDate.Text = "lblOutboundDate";
            // 
            // dtPickerProduct
            // 
            this.dtPickerProduct.CustomFormat = "dd/MM/yyyy";
            this.dtPickerProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.dtPickerProduct.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerProduct.Location = new System.Drawing.Point(212, 141);
            this.dtPickerProduct.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
            this.dtPickerProduct.Name = "dtPickerProduct";
            this.dtPickerProduct.Size = new System.Drawing.Size(260, 38);
            this.dtPickerProduct.TabIndex = 47;
            this.dtPickerProduct.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
            this.dtPickerProduct.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            this.dtPickerProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datePicker_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 141);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 38);
            this.label2.Text = "Product Date";
            // 
            // Form_OutboundRecheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.dtPickerProduct);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblOutboundDate);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OutboundRecheck";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Activated += new System.EventHandler(this.Form_OutboundRecheck_Activated);
            this.ResumeLayout(false);

        }
        #endregion

        private void Form_Load(object sender, System.EventArgs e)
        {
            // A 240-pixel-wide screen gets the layout scaled down, since the designer laid it out
            // 478 wide.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            // The designer sets both boxes to false, so these two lines leave them true.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            _Form_Instance = this;

            // The "/" in the custom format is the culture's date separator, so a '-' separator
            // would print dashes; Replace turns them back into slashes.
            lblOutboundDate.Text = DateTime.Now.ToString("dd/MM/yyyy tt").Replace('-', '/');
            outboundItems = new List<lib.db.HT_OB_RC>();
            // Table styles are added before any binding so the columns apply on the first bind.
            InitialDataGrid();
            dtPickerProduct.Value = DateTime.Now;

            // Setting Value raises ValueChanged only when the date actually changes, so
            // queryRecord is called here to make sure the first query runs.
            datePicker_ValueChanged(sender, e);
        }

        /// <summary>
        /// Runs for each scan while subscribed. It builds an HT_OB_RC record for one box of the
        /// scanned item, appends it to outboundItems and rebinds the grid.
        /// </summary>
        private void btScanLib_OnScan(string result)
        {
            // The barcode text is used as the item id. An id missing from the box-size list or the
            // item list is refused with a message.
            string item_id = result;
            int packing_size;
            lib.db.Item item;
            // The || short-circuits, so item is read only when the box-size lookup also succeeded.
            if (!__PackageTypes.TryGetValue(item_id, out packing_size) || !__ItemList.TryGetValue(item_id, out item))
            {
                Form form = new Form_Msg(String.Format("Item[{0}] not found", item_id), Color.Red);
                form.ShowDialog();
                form.Dispose();
                return;
            }
            logger.Log(string.Format("item_id={0}, packing_size={1}", item_id, packing_size));

            // Copies the empty column template; the record is rebuilt from this copy's values, so
            // its positions follow the template's key order.
            Dictionary<string, string> scanData = new Dictionary<string, string>(new lib.db.HT_OB_RC().__COLUMNS);
            logger.Log(item.__COLUMNS.Values.ToArray());
            string item_div;
            // A missing "division" key leaves item_div null, and null is then stored as
            // item_dvsn_id.
            item.__COLUMNS.TryGetValue("division", out item_div);
            logger.Log("item_div=" + item_div);
            scanData["item_id"] = item_id;
            scanData["item_dvsn_id"] = item_div;
            scanData["create_date"] = DateTime.Now.ToString("yyyyMMdd");
            scanData["create_time"] = DateTime.Now.ToString("HHmmss");
            scanData["create_by"] = Form_Login._Form_LoginInstance.userName;
            // create_date is today and product_date is the picker's date, which are the same two
            // values queryRecord filters on.
            scanData["product_date"] = dtPickerProduct.Value.ToString("yyyyMMdd");
            // Each scan counts as one box. For example, a packing size of 24 stores pkg_qty_act
            // "1" and pc_qty_act "24".
            scanData["pkg_qty_act"] = "1";
            scanData["pkg_type_act"] = "box";
            scanData["pc_qty_act"] = packing_size.ToString();
            logger.Log(scanData.Values.ToArray());
            outboundItems.Add(new lib.db.HT_OB_RC(scanData.Values.ToArray()));
            logger.Log(string.Format("Add item {0} to outboundList size[{1}]",item_id, outboundItems.Count));
            var dailyDisplay = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            // The DataSource is cleared and a fresh BindingList is assigned so the grid rebuilds
            // its rows; queryRecord and Activated use the same sequence.
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            var bindingList = new BindingList<OutboundRecheckItemDisplay>(dailyDisplay);
            dataGrid.DataSource = bindingList;
        }

        private void btnMenu_Click(object sender, System.EventArgs e)
        {
            // The delegate created here is a new object, but it still removes the subscription
            // because delegates compare equal by target and method.
            btScanLib.OnScan -= new lib.ScanEventHandler(this.btScanLib_OnScan);
            scanHandler = false;
            btScanLib.Disable();
            Form_OutboundMenu._Form_Instance.Show();
            this.Close();
        }
        
        /// <summary>
        /// Column widths are integer percentages of 475. For example, 30% gives 14250 / 100 = 142.
        /// </summary>
        private void InitialDataGrid()
        {
            int width = 475;

            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            // InitialDataGrid runs once per instance from Form_Load, so this handler is attached
            // once.
            dataGrid.Click += new System.EventHandler(this.dataGrid_Click);
            
            DataGridTableStyle gridTableStyle = new DataGridTableStyle();
            // The style applies only when MappingName equals the Name of the bound list's type,
            // which is BindingList<OutboundRecheckItemDisplay>.
            gridTableStyle.MappingName = typeof(BindingList<OutboundRecheckItemDisplay>).Name;
            
            DataGridTextBoxColumn column2 = new DataGridTextBoxColumn();
            column2.Width = width * 10 / 100;
            column2.MappingName = "No";
            column2.HeaderText = "#";
            gridTableStyle.GridColumnStyles.Add(column2);
            
            DataGridTextBoxColumn column3 = new DataGridTextBoxColumn();
            column3.Width = width * 30 / 100;
            column3.MappingName = "Item_id";
            column3.HeaderText = "Parts no";
            gridTableStyle.GridColumnStyles.Add(column3);
            
            DataGridTextBoxColumn column4 = new DataGridTextBoxColumn();
            column4.Width = width * 20 / 100;
            column4.MappingName = "Location_id";
            column4.HeaderText = "Location";
            gridTableStyle.GridColumnStyles.Add(column4);
            
            DataGridTextBoxColumn column5 = new DataGridTextBoxColumn();
            column5.Width = width * 10 / 100;
            column5.MappingName = "Pkg_qty";
            column5.HeaderText = "Box";
            gridTableStyle.GridColumnStyles.Add(column5);
            
            DataGridTextBoxColumn column6 = new DataGridTextBoxColumn();
            column6.Width = width * 15 / 100;
            column6.MappingName = "Qty";
            column6.HeaderText = "Qty";
            gridTableStyle.GridColumnStyles.Add(column6);
            
            DataGridTextBoxColumn column7 = new DataGridTextBoxColumn();
            column7.Width = width * 20 / 100;
            column7.MappingName = "Status";
            column7.HeaderText = "Status";
            gridTableStyle.GridColumnStyles.Add(column7);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(gridTableStyle);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            // An ArgumentOutOfRangeException is swallowed, which leaves the form as it was.
            try
            {
                if (outboundItems.Count() == 0)
                    return;
                // The grid row number is used as an index into outboundItems; this works because
                // the display rows are built in list order.
                int row = dataGrid.CurrentCell.RowNumber;
                btScanLib.OnScan -= new lib.ScanEventHandler(this.btScanLib_OnScan);
                scanHandler = false;
                btScanLib.Disable();
                Form detailForm = new Form_OutboundRecheckDetail(outboundItems, row);
                detailForm.Show();
                // The form is hidden, not closed, so Activated subscribes the scanner again when
                // it is shown.
                this.Hide();
            }
            catch (ArgumentOutOfRangeException) { }
            
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            queryRecord();
        }

        private void datePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking every key as handled suppresses keyboard input, leaving the dropdown as the
            // only way to change the date.
            e.Handled = true;
        }

        /// <summary>
        /// Reloads outboundItems from the database for today's create_date and the picked
        /// product_date, then rebinds the grid.
        /// </summary>
        private void queryRecord()
        {
            string currDateStr = DateTime.Now.ToString("yyyyMMdd");
            string dateStr = dtPickerProduct.Value.ToString("yyyyMMdd");
            if (currDateStr.Equals(string.Empty) || dateStr.Equals(string.Empty))
                return;

            outboundItems = new List<lib.db.HT_OB_RC>();

            // Both dates go into the filter as yyyyMMdd strings, the same format btScanLib_OnScan
            // stores. For example, "create_date='20240105' AND product_date='20240103'".
            List<string[]> records = new lib.db.HT_OB_RC().get(new lib.db.HT_OB_RC().__COLUMNS,
                string.Format("create_date='{0}' AND product_date='{1}'", currDateStr, dateStr), null, null, null);

            foreach (string[] record in records)
            {
                logger.Log(record);
                outboundItems.Add(new lib.db.HT_OB_RC(record));
            }

            var dailyDisplay = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            var bindingList = new BindingList<OutboundRecheckItemDisplay>(dailyDisplay);
            dataGrid.DataSource = bindingList;

        }

        /// <summary>
        /// Subscribes and enables the scanner when it isn't already subscribed. It then rebinds the
        /// grid, which picks up changes made to the list while the form was hidden.
        /// </summary>
        private void Form_OutboundRecheck_Activated(object sender, EventArgs e)
        {

            if (!scanHandler)
            {
                btScanLib = lib.BtScanLib.getInstance();
                btScanLib.OnScan += new lib.ScanEventHandler(this.btScanLib_OnScan);
                scanHandler = true;
                btScanLib.Debug = false;
                btScanLib.Enable();
            }

            var dailyDisplay = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            var bindingList = new BindingList<OutboundRecheckItemDisplay>(dailyDisplay);
            dataGrid.DataSource = bindingList;

        }
    }
}
