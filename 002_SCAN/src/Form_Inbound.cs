/*
 * Runs the inbound scanning screen, which lists one box per scanned part number for today's date
 * and the chosen product date. On load it loads the rows from HT_IB created today with that
 * product date into the static inboundItems list and binds them to the grid. While the form is
 * active it listens to the scanner; each valid scan adds a one-box record to the same list and
 * rebinds the grid. Leaving through Menu or a row click detaches and disables the scanner, and
 * Activated reattaches it and rebinds, so changes made on the detail form show on return.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using SCAN.lib;
using SCAN.lib.db;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SCAN
{
    public class Form_Inbound : Form
    {
        #region DECLARATION

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private DataGrid dataGrid;
        private Button btnMenu;
        private Label label3;
        private Label label2;
        private DateTimePicker dtPickerProduct;
        private Label lbUserTitle;
        private Label lbUser;
        private Label lblInboundDate;

        /// <summary>
        /// Set in Form_Load, so it stays null until the form has loaded once.
        /// </summary>
        public static Form_Inbound _Form_Instance;   //  Define new form 

        LogWriter logger = LogWriter.getInstance();
        /// <summary>
        /// Both lookups are filled once when the form is constructed, so scans are checked against
        /// that snapshot.
        /// </summary>
        Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        Dictionary<string, Item> __ItemList = Item.getItemList();

        /// <summary>
        /// Static and replaced by queryRecord; the detail form receives whatever list instance is
        /// current at click time.
        /// </summary>
        public static List<HT_IB> inboundItems;
        /// <summary>
        /// Guards Activated so the scan handler is attached only once, not on every reactivation.
        /// </summary>
        bool scanHandler = false;
        BtScanLib btScanLib;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.btnMenu = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtPickerProduct = new System.Windows.Forms.DateTimePicker();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lblInboundDate = new System.Windows.Forms.Label();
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
            this.label1.Text = "Inbound";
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
            this.label3.Size = new System.Drawing.Size(189, 38);
            this.label3.Text = "Inbound Date";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 38);
            this.label2.Text = "Product Date";
            // 
            // dtPickerProduct
            // 
            this.dtPickerProduct.CustomFormat = "dd/MM/yyyy";
            this.dtPickerProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.dtPickerProduct.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerProduct.Location = new System.Drawing.Point(212, 140);
            this.dtPickerProduct.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
            this.dtPickerProduct.Name = "dtPickerProduct";
            this.dtPickerProduct.Size = new System.Drawing.Size(260, 38);
            this.dtPickerProduct.TabIndex = 33;
            this.dtPickerProduct.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
            this.dtPickerProduct.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
            this.dtPickerProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datePicker_KeyDown);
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
            // lblInboundDate
            // 
            this.lblInboundDate.BackColor = System.Drawing.Color.LightSkyBlue;
            this.lblInboundDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.lblInboundDate.Location = new System.Drawing.Point(212, 95);
            this.lblInboundDate.Name = "lblInboundDate";
            this.lblInboundDate.Size = new System.Drawing.Size(260, 38);
            this.lblInboundDate.Text = "lblInboundDate";
            // 
            // Form_Inbound
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblInboundDate);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.dtPickerProduct);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Inbound";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Activated += new System.EventHandler(this.Form_Inbound_Activated);
            this.ResumeLayout(false);
        }

        #endregion

        public Form_Inbound()
        {
            InitializeComponent();
            // Shows the userName of the login form instance, which is also written into each
            // scanned record's create_by.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            MaximizeBox = !this.MaximizeBox;
            MinimizeBox = !this.MinimizeBox;


            _Form_Instance = this;
            // Replacing dashes forces slashes where the culture's date separator is a dash.
            lblInboundDate.Text = DateTime.Now.ToString("dd/MM/yyyy tt").Replace('-', '/');

            // Gives the list a value before any grid binding, even though queryRecord below
            // replaces it.
            inboundItems = new List<HT_IB>();

            InitialDataGrid();

            dtPickerProduct.Value = DateTime.Now;
            // Called directly because assigning the same value raises no ValueChanged, and the
            // query must still run.
            datePicker_ValueChanged(sender, e);
        }

        private void btScanLib_OnScan(string result)
        {
            var itemId = result;
            // The scanned text is used directly as the key; a part number missing from the box
            // size list or the item list is reported and the scan adds nothing.
            if (!__PackageTypes.ContainsKey(itemId) || !__ItemList.ContainsKey(itemId))
            {
                Form form = new Form_Msg(String.Format("Item[{0}] not found", itemId), Color.Red);
                form.ShowDialog();
                form.Dispose();
                return;
            }
            // Pieces per box for the part; a value of 20 gives pkg_qty_act "1" and pc_qty_act
            // "20".
            var packing_size = __PackageTypes[itemId];
            logger.Log(string.Format("item_id={0}, packing_size={1}", itemId, packing_size));
            
            // Copying the column map keeps every key present, so the assignments below overwrite
            // values; the array passed to HT_IB follows this dictionary's value order.
            var record = new Dictionary<string, string>(new HT_IB().__COLUMNS);
            Item item;
            // Cannot miss here because the ContainsKey check above already returned on unknown
            // parts.
            __ItemList.TryGetValue(itemId, out item);
            logger.Log(item.__COLUMNS.Values.ToArray());
            string itemDivision;
            item.__COLUMNS.TryGetValue("division", out itemDivision);
            logger.Log("item_div="+itemDivision);

            record["item_id"] = itemId;
            record["item_dvsn_id"] = itemDivision;
            // Same yyyyMMdd format that queryRecord filters create_date on.
            record["create_date"] = DateTime.Now.ToString("yyyyMMdd");
            record["create_time"] = DateTime.Now.ToString("HHmmss");
            record["create_by"] = Form_Login._Form_LoginInstance.userName;
            record["product_date"] = dtPickerProduct.Value.ToString("yyyyMMdd");
            record["pkg_qty_act"] = "1";
            record["pkg_type_act"] = "box";
            record["pc_qty_act"] = packing_size.ToString();
            logger.Log(record.Values.ToArray());
            // Only the in-memory list grows; this method writes nothing to the database.
            inboundItems.Add(new HT_IB(record.Values.ToArray()));
            logger.Log(string.Format("Add item {0} to inboundList size[{1}]", itemId, inboundItems.Count()));
            
            

            List<InboundItemDisplay> itemDataCollection = InboundItemDisplay.LoadCollectionData(inboundItems);

            
            // ? Clear DataGrid
            dataGrid.DataSource = null;
            // Clearing the source before binding a fresh BindingList makes the grid redraw the
            // whole list.
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            // ? Re-Assignment DataGrid
            BindingList<InboundItemDisplay> itemDataList = new BindingList<InboundItemDisplay>(itemDataCollection);
            dataGrid.DataSource = itemDataList;
        }





        private void btnMenu_Click(object sender, EventArgs e)
        {
            // Removal works with a new delegate because delegates compare equal by target and
            // method.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            scanHandler = false;
            btScanLib.Disable();
            Form_InboundMenu._Form_Instance.Show();
            this.Close();
        }

        private void InitialDataGrid()
        {
            var width = 475;
            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            dataGrid.Click += new EventHandler(dataGrid_Click);

            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // DataGrid applies a table style whose MappingName equals the bound list's type name,
            // here the BindingList type bound later.
            tableStyle.MappingName = new BindingList<InboundItemDisplay>().GetType().Name;



            // ? [1] Index Number
            DataGridTextBoxColumn gridIndex = new DataGridTextBoxColumn();
            gridIndex.Width = width*10/100;
            // Each column MappingName must match a property of InboundItemDisplay for its cells to
            // show data.
            gridIndex.MappingName = "No";
            gridIndex.HeaderText = "#";
            tableStyle.GridColumnStyles.Add(gridIndex);
            // ? [2] Parts no
            DataGridTextBoxColumn gridItemId = new DataGridTextBoxColumn();
            gridItemId.Width = width * 40 / 100;    // pixels
            gridItemId.MappingName = "Item_id";
            gridItemId.HeaderText = "Parts no";
            tableStyle.GridColumnStyles.Add(gridItemId);
            // ? [3] Quantity Box
            DataGridTextBoxColumn gridPackageQuantity = new DataGridTextBoxColumn();
            gridPackageQuantity.Width = width*10/100;
            gridPackageQuantity.MappingName = "Pkg_qty";
            gridPackageQuantity.HeaderText = "Box";
            tableStyle.GridColumnStyles.Add(gridPackageQuantity);
            // ? [4] Quantity PCS
            DataGridTextBoxColumn gridItemQuantity = new DataGridTextBoxColumn();
            gridItemQuantity.Width = width*15/100;
            gridItemQuantity.MappingName = "Qty";
            gridItemQuantity.HeaderText = "Qty";
            tableStyle.GridColumnStyles.Add(gridItemQuantity);
            // ? [5] Status
            DataGridTextBoxColumn gridItemStatus = new DataGridTextBoxColumn();
            // Widths come to 47, 190, 47, 71 and 112 pixels, 467 of the 475-pixel grid.
            gridItemStatus.Width = width*30/100-30;
            gridItemStatus.MappingName = "Status";
            gridItemStatus.HeaderText = "Status";
            tableStyle.GridColumnStyles.Add(gridItemStatus);


            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(tableStyle);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            try
            {
                if (inboundItems.Count() == 0) return;
                // Used as an index into inboundItems, so grid row order must match list order.
                int _rowIndex = dataGrid.CurrentCell.RowNumber;

                btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                scanHandler = false;
                btScanLib.Disable();
                Form _Form_Detail = new Form_InboundDetail(inboundItems, _rowIndex);
                _Form_Detail.Show();
                // Hidden rather than closed, so Activated fires on return and rebinds the shared
                // list.
                this.Hide();
            }
            catch (ArgumentOutOfRangeException) { }
        }

        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            dtPickerProduct.CustomFormat = "dd/MM/yyyy";
            // Replaces the list with database rows, so scans added only in memory drop from the
            // grid.
            queryRecord();
        }

        private void datePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed into the picker do not change the date; it changes only through the
            // drop-down.
            e.Handled = true; // Suppress default handling
        }

        private void queryRecord()
        {
            var create_date = DateTime.Now.ToString("yyyyMMdd");
            var product_date = dtPickerProduct.Value.ToString("yyyyMMdd");
            if (create_date.Equals(string.Empty) || product_date.Equals(string.Empty)) return;

            // ? [1] Query from Logistic card
            inboundItems = new List<HT_IB>();

            // Both filter values are eight-digit yyyyMMdd strings formatted from dates.
            var rows = new HT_IB().get(new HT_IB().__COLUMNS, string.Format("create_date='{0}' AND product_date='{1}'", create_date, product_date), null, null, null);
            foreach (var row in rows )
            {
                logger.Log(row);
                inboundItems.Add(new HT_IB(row));
            }


            List<InboundItemDisplay> itemDataCollection = InboundItemDisplay.LoadCollectionData(inboundItems);

            // ? [1] Clear DataGrid
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            // ? [2] Re-Assignment DataGrid
            BindingList<InboundItemDisplay> itemDataList = new BindingList<InboundItemDisplay>(itemDataCollection);
            dataGrid.DataSource = itemDataList;
        }

        private void Form_Inbound_Activated(object sender, EventArgs e)
        {
            if (!scanHandler)
            {
                btScanLib = BtScanLib.getInstance();
                btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
                scanHandler = true;
                // Scanner debug mode is switched off each time the handler is attached.
                btScanLib.Debug = false;
                btScanLib.Enable();
            }

            // ? [1] Parse List<HT_IB> to List<InboundItemDisplay>
            List<InboundItemDisplay> itemDataCollection = InboundItemDisplay.LoadCollectionData(inboundItems);

            // ? [1] Clear DataGrid
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            // ? [2] Re-Assignment DataGrid
            BindingList<InboundItemDisplay> itemDataList = new BindingList<InboundItemDisplay>(itemDataCollection);
            dataGrid.DataSource = itemDataList;
        }
    }
}
