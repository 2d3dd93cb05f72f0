/*
 * Runs the repack inbound screen. It loads the records created today for the chosen product date,
 * adds an in-memory row for each scanned code, and opens a detail form for a tapped row. Scans
 * arrive through the shared BtScanLib instance. Its handler is attached in Activated and detached
 * before the form leaves for the menu or the detail form, and the scanHandler flag stops a second
 * attachment. The static inboundItems list is the shared state: queryRecord replaces it, a scan
 * appends to it, and every grid refresh rebuilds the rows from it through
 * InboundItemDisplay.LoadCollectionData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SCAN.lib;
using SCAN.lib.db;
using System.Linq;

namespace SCAN
{
    public partial class Form_InboundRepack : Form
    {
        /// <summary>
        /// Static so other forms can reach this screen; it is set in Form_Load.
        /// </summary>
        public static Form_InboundRepack _Form_Instance;
        private LogWriter logger = LogWriter.getInstance();

        /// <summary>
        /// Box sizes keyed by item code. A scanned code must be in both this map and __ItemList
        /// before a row is added.
        /// </summary>
        private Dictionary<String, Int32> __PackageTypes = PackageType.getBoxSizeList();
        private Dictionary<String, Item> __ItemList = Item.getItemList();
        private BtScanLib btScanLib;

        /// <summary>
        /// True while btScanLib_OnScan is subscribed; Activated checks it so that reactivating the
        /// form does not add a second handler.
        /// </summary>
        bool scanHandler = false;

        /// <summary>
        /// Static so the detail form works on the same row objects as this form; it is replaced in
        /// Form_Load and on every query.
        /// </summary>
        public static List<HT_IB_RP> inboundItems;

        public Form_InboundRepack()
        {
            InitializeComponent();

            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        void Form_Load(object sender, EventArgs e)
        {
            // A 240-pixel-wide screen gets the layout scaled down.
            if (Screen.PrimaryScreen.Bounds.Width == 240) // VGA to QVGA
            {
                SCAN.resolution.ScreenSize.VGAtoQVGA(this);
            }

            // Inverts the designer values of false, so both boxes end up enabled.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            _Form_Instance = this;

            // Any '-' that the culture's date separator puts into the text is turned into '/'.
            lblInboundDate.Text = DateTime.Now.ToString("dd/MM/yyyy tt").Replace('-','/');

            inboundItems = new List<HT_IB_RP>();

            InitialDataGrid();
            dtPickerProduct.Value = DateTime.Now;
            // Called directly so the grid is filled even if setting Value raised no change event.
            datePicker_ValueChanged(sender, e);
        }

        private void btScanLib_OnScan(string result)
        {
            String itemId = result;
            // A code missing from the box size list or the item list is reported and adds nothing.
            if (!__PackageTypes.ContainsKey(itemId) || !__ItemList.ContainsKey(itemId))
            {
                Form form = new Form_Msg(String.Format("Item[{0}] not found", itemId), System.Drawing.Color.Red);
                form.ShowDialog();
                form.Dispose();
                return;
            }
            int boxSize = __PackageTypes[itemId];
            logger.Log(String.Format("item_id={0}, packing_size={1}", itemId, boxSize));

            // The new row is built from the values of a copy of a fresh HT_IB_RP's column
            // dictionary, in that dictionary's order, so the template is left unchanged.
            Dictionary<string, string> columns = new Dictionary<string, string>(new HT_IB_RP().__COLUMNS);
            Item item;
            // Always found, because the key check above passed.
            __ItemList.TryGetValue(itemId, out item);
          logger.Log(item.__COLUMNS.Values.ToArray());

            string item_div;
            item.__COLUMNS.TryGetValue("division", out item_div);
          logger.Log("item_div=" + item_div);

            columns["item_id"] = itemId;
            columns["item_dvsn_id"] = item_div;
            // Uses today's date, which is also the create_date that queryRecord filters on.
            columns["create_date"] = DateTime.Now.ToString("yyyyMMdd");
            columns["create_time"] = DateTime.Now.ToString("HHmmss");
            columns["create_by"] = Form_Login._Form_LoginInstance.userName;
            columns["product_date"] = dtPickerProduct.Value.ToString("yyyyMMdd");
            // Each scan records one box of boxSize pieces; for example, a box size of 24 gives
            // pkg_qty_act "1" and pc_qty_act "24".
            columns["pkg_qty_act"] = "1";
            columns["pkg_type_act"] = "box";
            columns["pc_qty_act"] = boxSize.ToString();

        logger.Log(columns.Values.ToArray());

            // Only the in-memory list grows here; this method makes no database call.
            inboundItems.Add(new HT_IB_RP(columns.Values.ToArray()));
            logger.Log(String.Format("Add item {0} to inboundList size[{1}]", itemId, inboundItems.Count));
            List<InboundItemDisplay> items = null;

            items = InboundItemDisplay.LoadCollectionData(inboundItems);

            // The source and bindings are cleared before the new list is bound, so the grid drops
            // the old rows.
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            var bindingList = new BindingList<InboundItemDisplay>(items);
            dataGrid.DataSource = bindingList;
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // The handler is detached and the scanner disabled before closing, so scans stop
            // reaching this form.
            btScanLib.OnScan -= btScanLib_OnScan;
            scanHandler = false;
            btScanLib.Disable();

            Form_InboundMenu._Form_Instance.Show();
            this.Close();
        }

        #region dataGrid
        private void InitialDataGrid()
        {
            // Column widths are integer percentages of this width: 47, 190, 47 and 71 pixels, and
            // Status 142 - 30 = 112, for a total of 467.
            int GRID_WIDTH = 475;

            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            this.dataGrid.Click += new System.EventHandler(this.dataGrid_Click);
            DataGridTableStyle tableStyle = new DataGridTableStyle();

            // Uses the runtime type name of BindingList<InboundItemDisplay>, which is the type
            // every refresh assigns as DataSource, so this style is applied.
            tableStyle.MappingName = new BindingList<InboundItemDisplay>().GetType().Name;

            DataGridTextBoxColumn dgtbcNo = new DataGridTextBoxColumn();
            dgtbcNo.Width = GRID_WIDTH * 10 / 100;
            // Each mapping name must match a property of InboundItemDisplay for the column to show
            // data.
            dgtbcNo.MappingName = "No";
            dgtbcNo.HeaderText = "#";
            tableStyle.GridColumnStyles.Add(dgtbcNo);

            DataGridTextBoxColumn dgtbcItemNo = new DataGridTextBoxColumn();
            dgtbcItemNo.Width = GRID_WIDTH * 40 / 100;
            dgtbcItemNo.MappingName = "Item_id";
            dgtbcItemNo.HeaderText = "Parts no";
            tableStyle.GridColumnStyles.Add(dgtbcItemNo);

            DataGridTextBoxColumn dgtbcPkgQty = new DataGridTextBoxColumn();
            dgtbcPkgQty.Width = GRID_WIDTH * 10 / 100;
            dgtbcPkgQty.MappingName = "Pkg_qty";
            dgtbcPkgQty.HeaderText = "Box";
            tableStyle.GridColumnStyles.Add(dgtbcPkgQty);

            DataGridTextBoxColumn dgtbcQty = new DataGridTextBoxColumn();
            dgtbcQty.Width = GRID_WIDTH * 15 / 100;
            dgtbcQty.MappingName = "Qty";
            dgtbcQty.HeaderText = "Qty";
            tableStyle.GridColumnStyles.Add(dgtbcQty);

            DataGridTextBoxColumn dgtbcState = new DataGridTextBoxColumn();
            dgtbcState.Width = GRID_WIDTH * 30 / 100 - 30;
            dgtbcState.MappingName = "Status";
            dgtbcState.HeaderText = "Status";
            tableStyle.GridColumnStyles.Add(dgtbcState);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(tableStyle);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            // An ArgumentOutOfRangeException is swallowed, so a click that finds no valid row does
            // nothing.
            try
            {
                if (inboundItems.Count() == 0) return;

                // The grid row number is used directly as the index into inboundItems.
                var pos = dataGrid.CurrentCell.RowNumber;

                btScanLib.OnScan -= btScanLib_OnScan;
                scanHandler = false;
                btScanLib.Disable();

                // The detail form gets the shared list. This form hides instead of closing, so
                // Activated re-subscribes and redraws from the list when it is shown again.
                Form form = new Form_InboundRepackDetail(inboundItems, pos);
                form.Show();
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
            // Every key press on the picker is marked handled.
            e.Handled = true;
        }

        private void queryRecord()
        {
            // Always today's date, so only records created today are shown, whatever the product
            // date.
            string create_date = DateTime.Now.ToString("yyyyMMdd");
            string product_date = dtPickerProduct.Value.ToString("yyyyMMdd");

            if (create_date.Equals(String.Empty) || product_date.Equals(String.Empty)) return;

            // Replaces the list, so rows held only in memory are not carried over to the new date.
            inboundItems = new List<HT_IB_RP>();

            // The filter has the form create_date='yyyyMMdd' AND product_date='yyyyMMdd', built
            // from the two strings above.
            List<string[]> items = new HT_IB_RP().get(new HT_IB_RP().__COLUMNS,
                        String.Format("create_date='{0}' AND product_date='{1}'", create_date, product_date), null, null, null);

            foreach (string[] item in items)
            {
                logger.Log(item);
                inboundItems.Add(new HT_IB_RP(item));
            }

            List<InboundItemDisplay> displayItems = InboundItemDisplay.LoadCollectionData(inboundItems);

            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            var bindingList = new BindingList<InboundItemDisplay>(displayItems);
            dataGrid.DataSource = bindingList;
        }
        #endregion

        private void Form_InboundRepack_Activated(object sender, EventArgs e)
        {
            // Attaches the handler once per stay on this form; btnMenu_Click and dataGrid_Click
            // clear the flag when leaving.
            if (!scanHandler)
            {
                btScanLib = BtScanLib.getInstance();
                btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
                scanHandler = true;
                btScanLib.Debug = false;
                btScanLib.Enable();
            }

            // Rebuilds the grid from the shared list, so changes made while another form was shown
            // appear here.
            List<InboundItemDisplay> items = InboundItemDisplay.LoadCollectionData(inboundItems);

            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();

            var bindingList = new BindingList<InboundItemDisplay>(items);
            dataGrid.DataSource = bindingList;
        }
    }
}
