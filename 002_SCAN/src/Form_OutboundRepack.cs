/*
 * Runs the repack outbound screen. Each barcode scan is checked against the package-type and item
 * lookups, turned into an HT_OB_RP row and shown in a grid, alongside the rows already stored for
 * today and the chosen product date. Form_Load fills the date label, builds the grid style and
 * runs the first query. Activated hooks the shared scanner and rebinds the grid every time the
 * form comes to the front. The static outboundItems list is handed to the detail form, so the scan
 * handler, queryRecord and that form all work on the same rows. Before leaving, the scan handler
 * is removed and the scanner disabled, and scanHandler is reset so Activated hooks it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
    public partial class Form_OutboundRepack : Form
    {
        LogWriter logger = LogWriter.getInstance();
        /// <summary>
        /// Maps a scanned item id to the number of pieces in one box; a scan is rejected when its
        /// id has no entry here.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        /// <summary>
        /// Item records by id, used to find the division of a scanned item.
        /// </summary>
        private Dictionary<string, Item> __ItemList = Item.getItemList();

        public static Form_OutboundRepack _Form_Instance;
        /// <summary>
        /// Static so that the detail form, which receives this list, and this form both see the
        /// same rows.
        /// </summary>
        public static List<HT_OB_RP> outboundItems;
        private BtScanLib btScanLib;
        /// <summary>
        /// True while btScanLib_OnScan is subscribed, which keeps Activated from adding the handler
        /// a second time.
        /// </summary>
        private bool scanHandler = false;
        public Form_OutboundRepack()
        {
            InitializeComponent();
            // Form_Login._Form_LoginInstance must already be set, or constructing this form
            // throws.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            // The designer sets both boxes to false, so toggling them here turns both on once the
            // form has loaded.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            _Form_Instance = this;

            // The "tt" specifier appends the AM/PM designator, and the Replace turns dash date
            // separators into slashes.
            lblOutboundDate.Text = DateTime.Now.ToString("dd/MM/yyyy tt").Replace('-', '/');
            //clear variable and display date
            outboundItems = new List<HT_OB_RP>();
            //clear gridview and display date
            InitialDataGrid();
            // This differs from the designer default, so ValueChanged may already run queryRecord;
            // the explicit call makes sure the grid is loaded even if no event fires, and the
            // query can therefore run twice.
            dtPickerProduct.Value = DateTime.Now;
            this.datePicker_ValueChanged(sender, e);
        }

        void btScanLib_OnScan(string result)
        {
            string item_id = result;

            int pack_qty;
            // pack_qty is pieces per box; for example, an id mapped to 20 yields a row of 1 box
            // and 20 pieces.
            if (!__PackageTypes.TryGetValue(item_id, out pack_qty))
            {
                logger.Log("Unknown item_id=" + item_id);
                return;
            }


            logger.Log(String.Format("item_id={0}, packing_size={1}", item_id, pack_qty));

            // The row starts as a copy of the HT_OB_RP column dictionary, so every column key is
            // present and the assignments below only overwrite values by key.
            Dictionary<string, string> scanData = new Dictionary<string, string>(new HT_OB_RP().__COLUMNS);

            Item ItemObj;
            // TryGetValue leaves ItemObj null when the id is missing, which the check below
            // catches.
            __ItemList.TryGetValue(item_id, out ItemObj);
            if (ItemObj == null)
            {
                logger.Log("Unknown item_id=" + item_id);
                return;
            }
            logger.Log(ItemObj.__COLUMNS.Values.ToArray());

            String item_div;
            // item_div stays null when the item has no "division" entry.
            ItemObj.__COLUMNS.TryGetValue("division", out item_div);
            logger.Log("item_div=" + item_div);

            scanData["item_id"] = item_id;
            scanData["item_dvsn_id"] = item_div;
            scanData["create_date"] = DateTime.Now.ToString("yyyyMMdd");
            scanData["create_time"] = DateTime.Now.ToString("HHmmss");
            scanData["create_by"] = Form_Login._Form_LoginInstance.userName;
            scanData["product_date"] = dtPickerProduct.Value.ToString("yyyyMMdd");
            scanData["pkg_qty_act"] = "1";
            scanData["pkg_type_act"] = "box";
            scanData["pc_qty_act"] = pack_qty.ToString();
            logger.Log(scanData.Values.ToArray());
            // The constructor receives the values in the copied dictionary's enumeration order.
            outboundItems.Add(new HT_OB_RP(scanData.Values.ToArray()));

            logger.Log(String.Format("Add item {0} to inboundList size[{1}]", item_id, outboundItems.Count ));

            List<OutboundRecheckItemDisplay> display = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            // Clearing the source and bindings first makes the grid drop the old list before it
            // binds the new one.
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            BindingList<OutboundRecheckItemDisplay> bindingList = new BindingList<OutboundRecheckItemDisplay>(display);
            dataGrid.DataSource = bindingList;
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // Delegates compare by target and method, so this new instance removes the handler
            // that Activated added.
            btScanLib.OnScan -= new ScanEventHandler(this.btScanLib_OnScan);
            scanHandler = false;
            btScanLib.Disable();
            // The menu form's static instance must exist before this form closes.
            Form_OutboundMenu._Form_Instance.Show();
            this.Close();
        }

        //InitialDataGrid
        private void InitialDataGrid()
        {
            // Each column width is a share of the working-area width; on a 480-pixel area, No gets
            // 48 and Item_id gets 144.
            int gridWidth = SystemInformation.WorkingArea.Width;
            
            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            // InitialDataGrid runs once from Form_Load, so the click handler is attached only
            // once.
            dataGrid.Click += new EventHandler(dataGrid_Click);

            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // The mapping name must equal the type name of the bound list, a BindingList of
            // OutboundRecheckItemDisplay, or these column styles are not applied.
            tableStyle.MappingName = new BindingList<OutboundRecheckItemDisplay>().GetType().Name;

            DataGridTextBoxColumn No = new DataGridTextBoxColumn();
            No.Width = gridWidth * 10 / 100;
            No.MappingName = "No";
            No.HeaderText = "#";

            DataGridTextBoxColumn Item_id = new DataGridTextBoxColumn();
            Item_id.Width = gridWidth * 30 / 100;
            Item_id.MappingName = "Item_id";
            Item_id.HeaderText = "Parts no";

            DataGridTextBoxColumn Location_id = new DataGridTextBoxColumn();
            Location_id.Width = gridWidth * 20/ 100;
            Location_id.MappingName = "Location_id";
            Location_id.HeaderText = "Location";

            DataGridTextBoxColumn Pkg_qty = new DataGridTextBoxColumn();
            Pkg_qty.Width = gridWidth * 10 / 100;
            Pkg_qty.MappingName = "Pkg_qty";
            Pkg_qty.HeaderText = "Box";

            DataGridTextBoxColumn Qty = new DataGridTextBoxColumn();
            Qty.Width = gridWidth * 15 / 100;
            Qty.MappingName = "Qty";
            Qty.HeaderText = "Qty";

            DataGridTextBoxColumn Status = new DataGridTextBoxColumn();
            Status.Width = gridWidth * 20 / 100;
            Status.MappingName = "Status";
            Status.HeaderText = "Status";
 
            tableStyle.GridColumnStyles.Add(No);
            tableStyle.GridColumnStyles.Add(Item_id);
            tableStyle.GridColumnStyles.Add(Location_id);
            tableStyle.GridColumnStyles.Add(Pkg_qty);
            tableStyle.GridColumnStyles.Add(Qty);
            tableStyle.GridColumnStyles.Add(Status);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(tableStyle);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            Form frm;

            try
            {
                // An empty list means no row to open, so the click does nothing.
                if (outboundItems.Count() == 0) return;

                int rowNo = dataGrid.CurrentCell.RowNumber;
                // The scanner is released before the detail form opens. The form is hidden rather
                // than closed, so Activated hooks the scanner again when it returns.
                btScanLib.OnScan -= new ScanEventHandler(this.btScanLib_OnScan);
                scanHandler = false;
                btScanLib.Disable();
                // The detail form receives the shared list and the clicked row index.
                frm = new Form_OutboundRepackDetail(outboundItems, rowNo);
                frm.Show();
                this.Hide();
            }
            catch (System.ArgumentOutOfRangeException ae)
            {
                // An out-of-range row is ignored, and the click then has no effect.
                ae.ToString();
                return;
            }
        }
        private void datePicker_ValueChanged(object sender, EventArgs e)
        {
            queryRecord();
        }

        private void datePicker_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking every key handled keeps key presses from changing the date, so the picker
            // changes only through its drop-down.
            e.Handled = true;
        }

        /// <summary>
        /// Replaces outboundItems with the stored rows created today for the selected product date,
        /// then rebinds the grid. Rows held only in memory are dropped from the list.
        /// </summary>
        private void queryRecord()
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            string selectedDate = dtPickerProduct.Value.ToString("yyyyMMdd");

            if (today.Equals(String.Empty) || selectedDate.Equals(String.Empty)) return;

            outboundItems = new List<HT_OB_RP>();

            // Both dates are yyyyMMdd strings written into the filter, the same format the scan
            // handler stores.
            List<string[]> records = new HT_OB_RP().get(new HT_OB_RP().__COLUMNS, String.Format("create_date='{0}' AND product_date='{1}'", today, selectedDate));

            foreach (string[] itemInfo in records)
            {
                logger.Log(itemInfo);
                outboundItems.Add(new HT_OB_RP(itemInfo));
            }

            List<OutboundRecheckItemDisplay> display = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            BindingList<OutboundRecheckItemDisplay> bindingList = new BindingList<OutboundRecheckItemDisplay>(display);
            dataGrid.DataSource = bindingList;
        }

        private void Form_OutboundRepack_Activated(object sender, EventArgs e)
        {
            // Re-subscribes only after the Menu button or the detail form has unhooked the scanner
            // and cleared scanHandler.
            if (scanHandler == false)
            {
                btScanLib = BtScanLib.getInstance();
                btScanLib.OnScan += new ScanEventHandler(this.btScanLib_OnScan);
                scanHandler = true;
                btScanLib.Debug = false;
                btScanLib.Enable();
            }

            // Rebuilt on each activation, so changes the detail form made to the shared list
            // appear on return.
            List<OutboundRecheckItemDisplay> display = OutboundRecheckItemDisplay.LoadCollectionData(outboundItems);
            dataGrid.DataSource = null;
            dataGrid.DataBindings.Clear();
            dataGrid.Refresh();
            BindingList<OutboundRecheckItemDisplay> bindingList = new BindingList<OutboundRecheckItemDisplay>(display);
            dataGrid.DataSource = bindingList;
        }
    }
}
