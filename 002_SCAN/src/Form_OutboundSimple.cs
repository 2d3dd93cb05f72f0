/*
 * A handheld-scanner form that keeps a list of outbound rows for one outbound date, one action
 * type and an optional customer filter. Changing the date or the customer reloads the shared
 * static list outboundItems from the HT_OB store through queryRecord. Each scan is checked against
 * cached item and box-size dictionaries. It then either folds into a pending row for the same item
 * and customer or appends a new row, adding one box and that box's pieces. Activated attaches the
 * scanner handler and rebinds the grid. Each path that opens a scanner-sensitive dialog detaches
 * the scanner first and calls Activated afterwards to reattach it and redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    public class Form_OutboundSimple : Form
    {
        /// <summary>
        /// Designer container released in Dispose; no component is added to it in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.DataGrid dataGrid;
        private System.Windows.Forms.Label lbUserTitle;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dtPickerOutbound;
        private System.Windows.Forms.Button btnConfirmAll;
        private System.Windows.Forms.ComboBox list_cust;

        /* --declare-- */
        LogWriter logger = LogWriter.getInstance();

        /* db */
        Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        /// <summary>
        /// Lookup tables are loaded once, when the form is constructed, so items added to the
        /// database later are not seen by this form; __ItemList and __PackageTypes are both looked
        /// up by the scanned barcode.
        /// </summary>
        Dictionary<string, Item> __ItemList = Item.getItemList();
        Dictionary<string, Customer> __CustomerList = Customer.getCustomerList();

        /* session */
        public static Form_OutboundSimple _Form_Instance;
        /// <summary>
        /// Static so the edit and confirm dialogs, which receive this list and a row index, work on
        /// the same rows the grid shows; grid row i is always list element i because the display
        /// list is rebuilt from this list each time.
        /// </summary>
        public static List<HT_OB> outboundItems;
        /// <summary>
        /// One of "OB", "OB_RP" or "OB_RC"; it picks the title, filters queryRecord and is stamped
        /// on every new row.
        /// </summary>
        private string act_type;
        /// <summary>
        /// Row last clicked in the grid, restored as the current row after a dialog closes.
        /// </summary>
        private int datagridIndex;

        /* libs */
        BtScanLib btScanLib;
        /// <summary>
        /// True while btScanLib_OnScan is attached; Activated checks it so the handler is added
        /// only once, and every detach path sets it back to false.
        /// </summary>
        private bool scanHandler = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// btnMenu is a local here and reaches btnBack_Click only through its Click wiring;
        /// KeyPreview lets Form_OutboundSimple_KeyDown see F1 and F4 before the focused control
        /// does.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.lbUserTitle = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lblPage = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dtPickerOutbound = new System.Windows.Forms.DateTimePicker();
            this.btnConfirmAll = new System.Windows.Forms.Button();
            this.list_cust = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Button btnMenu = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnMenu
            // 
            btnMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            btnMenu.Location = new System.Drawing.Point(9, 539);
            btnMenu.Name = "btnMenu";
            btnMenu.Size = new System.Drawing.Size(120, 50);
            btnMenu.TabIndex = 27;
            btnMenu.Text = "F1  Menu";
            btnMenu.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(478, 51);
            this.lblTitle.Text = "Simple Outbound";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.dataGrid.Location = new System.Drawing.Point(9, 149);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(460, 380);
            this.dataGrid.TabIndex = 13;
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.lbUserTitle.Location = new System.Drawing.Point(19, 61);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new System.Drawing.Size(84, 31);
            this.lbUserTitle.Text = "User :";
            // 
            // lbUser
            // 
            this.lbUser.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lbUser.Location = new System.Drawing.Point(105, 62);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(169, 31);
            this.lbUser.Text = "UserName";
            // 
            // lblPage
            // 
            this.lblPage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblPage.Location = new System.Drawing.Point(374, 61);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(70, 31);
            this.lblPage.Text = "1/2";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPage.Visible = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(313, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 31);
            this.label2.Text = "Page :";
            this.label2.Visible = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(19, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(203, 38);
            this.label4.Text = "Outbound Date";
            // 
            // dtPickerOutbound
            // 
            this.dtPickerOutbound.CustomFormat = "dd/MM/yyyy";
            this.dtPickerOutbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.dtPickerOutbound.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtPickerOutbound.Location = new System.Drawing.Point(252, 104);
            this.dtPickerOutbound.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
            this.dtPickerOutbound.Name = "dtPickerOutbound";
            this.dtPickerOutbound.Size = new System.Drawing.Size(200, 38);
            this.dtPickerOutbound.TabIndex = 34;
            this.dtPickerOutbound.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
            this.dtPickerOutbound.ValueChanged += new System.EventHandler(this.dtPickerOutbound_ValueChanged);
            // 
            // btnConfirmAll
            // 
            this.btnConfirmAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.btnConfirmAll.Location = new System.Drawing.Point(349, 539);
            this.btnConfirmAll.Name = "btnConfirmAll";
            this.btnConfirmAll.Size = new System.Drawing.Size(120, 50);
            this.btnConfirmAll.TabIndex = 41;
            this.btnConfirmAll.Text = "F4  Confirm";
            this.btnConfirmAll.Click += new System.EventHandler(this.btnConfirmAll_Click);
            // 
            // list_cust
            // 
            this.list_cust.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
            this.list_cust.Items.Add("ALL");
            this.list_cust.Location = new System.Drawing.Point(303, 58);
            this.list_cust.Name = "list_cust";
            this.list_cust.Size = new System.Drawing.Size(150, 37);
            this.list_cust.TabIndex = 52;
            this.list_cust.TextChanged += new System.EventHandler(this.list_cust_TextChanged);
            // 
            // Form_OutboundSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.list_cust);
            this.Controls.Add(this.btnConfirmAll);
            this.Controls.Add(this.dtPickerOutbound);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.lblTitle);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OutboundSimple";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Load);
            this.Activated += new System.EventHandler(this.Form_OutboundSimple_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_OutboundSimple_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Needs Form_Login._Form_LoginInstance to be set, since the user name is read from it.
        /// </summary>
        public Form_OutboundSimple(string type)
        {
            InitializeComponent();
            act_type = type;
            datagridIndex = 0;
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            if (act_type == "OB")
            {
                lblTitle.Text = "Simple Outbound";
            }
            if (act_type == "OB_RP")
            {
                lblTitle.Text = "Repack Outbound";
            }
            if (act_type == "OB_RC")
            {
                lblTitle.Text = "Recheck Outbound";
            }

            // The first element of each customer record is taken as the id shown in the combo,
            // after the "ALL" entry added by the designer.
            List<String[]> lstCus = new Customer().getAll();
            foreach (String[] customer in lstCus)
            {
                list_cust.Items.Add(customer[0]);
            }
            // "ALL" means no customer filter in queryRecord and any customer accepted on scan.
            list_cust.Text = "ALL";
        }

        /* functional */
        private void Form_Load(object sender, EventArgs e)
        {
            /* VGA */
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                // A 240-pixel-wide screen is treated as QVGA and the layout is rescaled.
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            // Both flags are false from InitializeComponent, so these toggles leave them true.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            // Published so other forms can reach this instance through the static field.
            _Form_Instance = this;
            outboundItems = new List<HT_OB>();

            // The table style has to be in place before data is bound, otherwise the grid shows
            // default columns.
            InitialDataGrid();
            dtPickerOutbound.Value = DateTime.Now;
            // The explicit call reloads the list for the current date whether or not the
            // assignment above raised ValueChanged.
            dtPickerOutbound_ValueChanged(sender, e);
        }

        /// <summary>
        /// Scan handler: an empty result is only logged; an unknown barcode, a customer mismatch or
        /// a missing owner shows a message and leaves the list as it was.
        /// </summary>
        private void btScanLib_OnScan(string result)
        {
            string barcode = result;

            if (barcode.Length == 0)
            {
                logger.Log(string.Format("Scan Barcode Outbound Simple Error! : item_id={0}", barcode));
            }
            else
            {
                Item item;
                // TryGetValue leaves item null when the barcode is not in the cache.
                __ItemList.TryGetValue(barcode, out item);
                // An item without a box size is refused as well, before any pending row is taken.
                if (item == null || !__PackageTypes.ContainsKey(barcode))
                {
                    Form _f_notFound = new Form_Msg("barcode \"" + barcode + "\" not found.", Color.Red);
                    _f_notFound.ShowDialog();
                    _f_notFound.Dispose();
                    return;
                }
                logger.Log(item.__COLUMNS.Values.ToArray());
                string customer_id;
                // A missing "customer_id" key leaves customer_id null, which falls through to the
                // "not Owner" branch below.
                item.__COLUMNS.TryGetValue("customer_id", out customer_id);
                logger.Log("customer_id=" + customer_id);

                /* current customer in ui */
                string selectedCustomer = list_cust.Text;
                // With a specific customer selected, an item of another customer is refused; with
                // "ALL" any owner passes.
                if (selectedCustomer != "ALL" && selectedCustomer != customer_id)
                {
                    Form _f_msg = new Form_Msg("Barcode Customer Not Match \"" + selectedCustomer + "\"", Color.Blue);
                    _f_msg.ShowDialog();
                    _f_msg.Dispose();
                }
                else if (customer_id != null && customer_id.Length > 0)
                {
                    //addElement ------------------------------------------------------------
                    float pkg_last = 0;
                    // Quantities of the pending row being absorbed; they stay 0 when no pending
                    // row matches, so a first scan gives 1 box.
                    int pcs_last = 0;
                    int index_key = -1;
                    // Ends as "" when no matching row is found or when a pending row is absorbed;
                    // otherwise it holds the status of the last matching row that is not "OK".
                    string stat = "";
                    // One-based number of the last matching row, used only in the "Confirm"
                    // message.
                    int rowNo = 1;
                    if (outboundItems.Count > 0)
                    {
                        for (int i = 0; i < outboundItems.Count; i++)
                        {
                            // Only rows not yet sent ("OK") are considered; a pending row (empty
                            // status) is absorbed into the new row and ends the search, a
                            // "Confirm" row blocks the scan.
                            if (outboundItems.ElementAt<HT_OB>(i).__COLUMNS["item_id"] == barcode &&
                                outboundItems.ElementAt<HT_OB>(i).__COLUMNS["customer_id"] == customer_id &&
                                outboundItems.ElementAt<HT_OB>(i).__COLUMNS["status"] != "OK")
                            {
                                // The search does not stop at a "Confirm" row, so a later pending
                                // row for the same item still absorbs the scan.
                                stat = outboundItems.ElementAt<HT_OB>(i).__COLUMNS["status"];
                                if (stat == "")
                                {
                                    index_key = i;
                                    // The stored quantities are text, so they are parsed back; a
                                    // non-numeric value throws here.
                                    pkg_last = float.Parse(outboundItems.ElementAt<HT_OB>(i).__COLUMNS["pkg_qty_act"]);
                                    pcs_last = int.Parse(outboundItems.ElementAt<HT_OB>(i).__COLUMNS["pc_qty_act"]);
                                    logger.Log(string.Format("index_key : {0} , pack_qty_act_before : {1}", index_key.ToString(), pkg_last.ToString(), outboundItems.ElementAt<HT_OB>(i).__COLUMNS["act_type"].ToString()));
                                    if (index_key >= 0)
                                    {
                                        // The loop stops below once this row is taken, so the
                                        // rows shifted down by the removal are not looked at.
                                        outboundItems.RemoveAt(index_key);
                                    }
                                }
                                rowNo = (i + 1);
                                if (stat == "") break;
                            }
                        }
                    }
                    //-----------------------------------------------------------------------

                    if (stat == "")
                    {
                        string item_div;
                        item.__COLUMNS.TryGetValue("division", out item_div);
                        logger.Log("item_div=" + item_div);
                        string cus_div;
                        item.__COLUMNS.TryGetValue("customer_dvsn_id", out cus_div);
                        logger.Log("customer_dvsn_id=" + cus_div);

                        // The item is known to have a package type entry, checked on entry above.
                        int boxSize = __PackageTypes[barcode];
                        // Example: a pending row with 2 boxes and 24 pieces and a box size of 12
                        // becomes 3 boxes and 36 pieces; with no pending row, 1 box and 12 pieces.
                        float pkg = pkg_last + 1;
                        int pcs = pcs_last + boxSize;

                        logger.Log(string.Format("item_id={0}, packing_size={1}", barcode, boxSize));
                        // Copying the default HT_OB column map gives every column a value, and
                        // only the keys set below are overwritten.
                        Dictionary<string, string> data_input_row_outbound = new Dictionary<string, string>(new HT_OB().__COLUMNS);
                        data_input_row_outbound["item_id"] = barcode;
                        data_input_row_outbound["item_dvsn_id"] = item_div;
                        data_input_row_outbound["customer_id"] = customer_id;
                        data_input_row_outbound["customer_dvsn_id"] = cus_div;
                        data_input_row_outbound["outbound_date"] = dtPickerOutbound.Value.ToString("yyyyMMdd");
                        data_input_row_outbound["product_date"] = "19000101";
                        // create_date takes the picker's date while create_time takes the clock,
                        // so a row for another day still carries the scan time.
                        data_input_row_outbound["create_date"] = dtPickerOutbound.Value.ToString("yyyyMMdd");
                        data_input_row_outbound["create_time"] = DateTime.Now.ToString("HHmmss");
                        data_input_row_outbound["create_by"] = Form_Login._Form_LoginInstance.userName;
                        data_input_row_outbound["pkg_qty_act"] = pkg.ToString();
                        data_input_row_outbound["pkg_type_act"] = "box";
                        data_input_row_outbound["pc_qty_act"] = pcs.ToString();
                        data_input_row_outbound["act_type"] = act_type;
                        logger.Log(data_input_row_outbound.Values.ToArray());
                        //add item to outbound list
                        outboundItems.Add(new HT_OB(data_input_row_outbound.Values.ToArray()));

                        logger.Log(string.Format("Add item {0} to inboundList size[{1}]", barcode, outboundItems.Count));
                        List<OutboundSimpleItemDisplay> dataDisplay = OutboundSimpleItemDisplay.LoadCollectionData(outboundItems);
                        // Clearing and rebinding to a new BindingList makes the grid rebuild its
                        // rows from the current list.
                        dataGrid.DataSource = null;
                        dataGrid.DataBindings.Clear();
                        dataGrid.Refresh();
                        BindingList<OutboundSimpleItemDisplay> source = new BindingList<OutboundSimpleItemDisplay>(dataDisplay);
                        this.dataGrid.DataSource = source;
                        // Selects the new last row, which is the one just added.
                        dataGrid.CurrentRowIndex = (outboundItems.Count() - 1);
                    }

                    // Any other status left in stat, neither "" nor "Confirm", adds nothing and
                    // shows nothing.
                    if (stat == "Confirm")
                    {
                        Form _f_msg = new Form_Msg("Barcode is status \"Confirm\" at row No." + rowNo.ToString(), Color.Blue);
                        _f_msg.ShowDialog();
                        _f_msg.Dispose();
                    }
                }
                else
                {
                    logger.Log("Barcode " + barcode + "not Found Customer ");
                    Form _f_msg = new Form_Msg("barcode \"" + barcode + "\" not Owner.", Color.Red);
                    _f_msg.ShowDialog();
                    _f_msg.Dispose();
                }
            }
        }

        /// <summary>
        /// Also reached through F1; detaches and disables the scanner before showing the outbound
        /// menu form, which must already exist.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            scanHandler = false;
            btScanLib.Disable();
            Form_OutboundMenu._Form_Instance.Show();
            Close();
        }

        /// <summary>
        /// Widths are integer percentages of 475: 28, 190, 71, 47, 71 and 118 minus 30 = 88.
        /// </summary>
        private void InitialDataGrid()
        {
            int maxWidth;
            maxWidth = 475;

            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;

            // The Click handler is attached here, so this method must run only once per form or
            // each click would open its dialog twice.
            dataGrid.Click += new System.EventHandler(this.dataGrid_Click);

            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // The style applies only when this name equals the type name of the bound BindingList;
            // column MappingNames must match property names of OutboundSimpleItemDisplay.
            tableStyle.MappingName = new BindingList<OutboundSimpleItemDisplay>().GetType().Name;

            DataGridTextBoxColumn col = new DataGridTextBoxColumn();
            col.Width = (maxWidth * 6 / 100);
            col.MappingName = "No";
            col.HeaderText = "#";
            tableStyle.GridColumnStyles.Add(col);

            DataGridTextBoxColumn col1 = new DataGridTextBoxColumn();
            col1.Width = (maxWidth * 40 / 100);
            col1.MappingName = "Item_id";
            col1.HeaderText = "Item";
            tableStyle.GridColumnStyles.Add(col1);

            DataGridTextBoxColumn col2 = new DataGridTextBoxColumn();
            col2.Width = (maxWidth * 15 / 100);
            col2.MappingName = "Customer_id";
            col2.HeaderText = "Cust";
            tableStyle.GridColumnStyles.Add(col2);

            DataGridTextBoxColumn col3 = new DataGridTextBoxColumn();
            col3.Width = (maxWidth * 10 / 100);
            col3.MappingName = "Pkg_qty_act";
            col3.HeaderText = "Box"; //qty_box = pkg_qty_act
            tableStyle.GridColumnStyles.Add(col3);

            DataGridTextBoxColumn col4 = new DataGridTextBoxColumn();
            col4.Width = (maxWidth * 15 / 100); //qty_pcs = qty_act
            col4.MappingName = "Qty_act";
            col4.HeaderText = "Qty";
            tableStyle.GridColumnStyles.Add(col4);

            DataGridTextBoxColumn col5 = new DataGridTextBoxColumn();
            col5.Width = (maxWidth * 25 / 100) - 30;
            col5.MappingName = "Status";
            col5.HeaderText = "Status";
            tableStyle.GridColumnStyles.Add(col5);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(tableStyle);
        }

        /// <summary>
        /// Opens an editor that depends on the clicked row's status; an index outside the list,
        /// such as -1 with no current row, ends in the catch below.
        /// </summary>
        private void dataGrid_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (outboundItems.Count() > 0)
                {
                    datagridIndex = dataGrid.CurrentRowIndex;
                    // A pending row goes to the confirm editor, which receives the list and the
                    // row index and may change that row.
                    if (outboundItems.ElementAt<HT_OB>(datagridIndex).__COLUMNS["status"] == "")
                    {
                        // The scanner is released while a modal dialog is open; Activated,
                        // called once the dialog closes, reattaches it.
                        btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                        scanHandler = false;
                        btScanLib.Disable();
                        Form _f = new Form_OutboundSimpleConfirm("", Color.Blue, outboundItems, datagridIndex);
                        _f.ShowDialog();
                        _f.Dispose();
                        Form_OutboundSimple_Activated(this, EventArgs.Empty);
                    }
                    else
                    {
                        if (outboundItems.ElementAt<HT_OB>(datagridIndex).__COLUMNS["status"] == "OK")
                        {
                            // Rows already sent only show a message; the scanner stays attached,
                            // so no reattach is needed.
                            Form _f_msg = new Form_Msg("Can not edit data send to server Complete.", Color.Blue);
                            _f_msg.ShowDialog();
                            _f_msg.Dispose();
                        }
                        if (outboundItems.ElementAt<HT_OB>(datagridIndex).__COLUMNS["status"] == "Confirm")
                        {
                            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                            scanHandler = false;
                            btScanLib.Disable();
                            // A "Confirm" row asks whether to edit it, with the number shown
                            // one-based.
                            Form _f_msg3 = new Form_OutboundMsgOKCancel("Want to edit item No." + (datagridIndex + 1).ToString() + " ?", Color.Blue, outboundItems, datagridIndex);
                            _f_msg3.ShowDialog();
                            _f_msg3.Dispose();
                            Form_OutboundSimple_Activated(this, EventArgs.Empty);
                        }
                        // Restores the selection the dialogs may have moved.
                        dataGrid.CurrentRowIndex = datagridIndex;
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                logger.Log(ex.Message);
            }
        }

        /// <summary>
        /// Filters by the picker date as yyyyMMdd and act_type, plus customer_id unless "ALL" is
        /// selected; single quotes in the customer id are doubled before it goes into the filter
        /// text.
        /// </summary>
        private void queryRecord()
        {
            string customer_id = this.list_cust.Text;
            string outbound_date = dtPickerOutbound.Value.ToString("yyyyMMdd");
            if (outbound_date.Equals(string.Empty)) return;
            // A new list replaces the old one, so rows added by scans since the last load give way
            // to what the store returns.
            outboundItems = new List<HT_OB>();
            List<string[]> queryResult = null;
            if (customer_id == "ALL")
            {
                queryResult = new HT_OB().get(new HT_OB().__COLUMNS, string.Format("outbound_date='{0}' AND act_type='{1}'", outbound_date, act_type), null, null, null);
            }
            else
            {
                queryResult = new HT_OB().get(new HT_OB().__COLUMNS, string.Format("outbound_date='{0}' AND act_type='{1}' AND customer_id='{2}'", outbound_date, act_type, customer_id.Replace("'", "''")), null, null, null);
            }
            foreach (string[] element in queryResult)
            {
                logger.Log(element);
                outboundItems.Add(new HT_OB(element));
            }
            List<OutboundSimpleItemDisplay> dataDisplay = OutboundSimpleItemDisplay.LoadCollectionData(outboundItems);

            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            BindingList<OutboundSimpleItemDisplay> source = new BindingList<OutboundSimpleItemDisplay>(dataDisplay);
            this.dataGrid.DataSource = source; ;
        }

        /// <summary>
        /// Runs when the form is activated and when called directly after a dialog closes; it
        /// reattaches the scanner only if a detach path cleared scanHandler.
        /// </summary>
        private void Form_OutboundSimple_Activated(object sender, EventArgs e)
        {
            if (scanHandler == false)
            {
                btScanLib = BtScanLib.getInstance();
                btScanLib.OnScan += new ScanEventHandler(this.btScanLib_OnScan);
                scanHandler = true;
                btScanLib.Debug = false;
                btScanLib.Enable();
            }
            // The grid is always rebound from the list, since a dialog may have changed or removed
            // rows.
            List<OutboundSimpleItemDisplay> dataDisplay = OutboundSimpleItemDisplay.LoadCollectionData(outboundItems);

            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            BindingList<OutboundSimpleItemDisplay> source = new BindingList<OutboundSimpleItemDisplay>(dataDisplay);
            this.dataGrid.DataSource = source; ;

            if (outboundItems.Count() > 0)
            {
                // Example: with 3 rows and index 3 after the last row was removed, the index
                // becomes 2; it is lowered by one step only.
                if (outboundItems.Count() == datagridIndex) { datagridIndex = datagridIndex - 1; };
                dataGrid.CurrentRowIndex = datagridIndex;
            }

        }

        /// <summary>
        /// Reapplies the display format and reloads the rows for the new date.
        /// </summary>
        private void dtPickerOutbound_ValueChanged(object sender, EventArgs e)
        {
            dtPickerOutbound.CustomFormat = "dd/MM/yyyy";
            queryRecord();
        }

        /// <summary>
        /// Compares the key's enum name, so only F1 (back) and F4 (confirm all) are handled.
        /// </summary>
        private void Form_OutboundSimple_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "F1")
            {
                btnBack_Click(sender, e);
            }
            if (e.KeyCode.ToString() == "F4")
            {
                btnConfirmAll_Click(sender, e);
            }
        }

        /// <summary>
        /// Counts rows with an empty status; none gives a message, otherwise the confirm-all dialog
        /// gets the list, that count and act_type. On an empty list nothing happens and the scanner
        /// stays attached.
        /// </summary>
        private void btnConfirmAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (outboundItems.Count() > 0)
                {
                    int pendingCount = 0;
                    for (int i = 0; i < outboundItems.Count; i++)
                    {

                        if (outboundItems.ElementAt<HT_OB>(i).__COLUMNS["status"] == "")
                        {
                            pendingCount++;
                        }

                    }

                    if (pendingCount == 0)
                    {
                        btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                        scanHandler = false;
                        btScanLib.Disable();
                        Form _f_msg = new Form_Msg("No item, pending confirmation.", Color.Blue);
                        _f_msg.ShowDialog();
                        _f_msg.Dispose();
                    }
                    else
                    {
                        if (pendingCount > 0)
                        {
                            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                            scanHandler = false;
                            btScanLib.Disable();
                            Form _f_confirmAll = new Form_OutboundSimpleAllConfirm("", Color.Blue, outboundItems, pendingCount, act_type);
                            _f_confirmAll.ShowDialog();
                            _f_confirmAll.Dispose();
                        }
                    }
                    // Reattaches the scanner detached by either branch and redraws the grid.
                    Form_OutboundSimple_Activated(this, EventArgs.Empty);
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                logger.Log(ex.Message);
            }

        }

        /// <summary>
        /// Each change of the combo text, whether typed or picked, reloads the rows for that
        /// customer filter.
        /// </summary>
        private void list_cust_TextChanged(object sender, EventArgs e)
        {
            queryRecord();
        }

    }
}
