/*
 * Lets a scanner user see every stock location that holds one item and pick a row to change. When
 * a scanned code is accepted, the form fills the code and name fields. It then queries the stock
 * rows for that item and binds them to the grid with box counts, two blank rows and a Total row.
 * Leaving through Menu or a row click detaches the scan handler and disables the scanner, and
 * activating the form again reattaches it. Item names and box sizes are loaded into dictionaries
 * when the form is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SCAN.lib;
using System.Drawing;
using SCAN.lib.db;

namespace SCAN
{
    public class Form_ChangeLocation : Form
    {
        private Label label1;
        private DataGrid dataGrid;
        private Button btnMenu;
        private Label label2;
        private Label lbUserTitle;
        private Label lbUser;
        private Label lblProductName;
        private TextBox txtProductCode;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set in Form_Load so other forms can reach the live instance.
        /// </summary>
        public static Form_ChangeLocation _Form_Instance;
        /// <summary>
        /// Rows bound to the grid; each query replaces this list, and a row click passes it with a
        /// row index to the detail form.
        /// </summary>
        private List<StockManagementItemDisplay> items;
        private BtScanLib btScanLib;
        private LogWriter logger = LogWriter.getInstance();
        /// <summary>
        /// Maps an item id to units per box; queries divide quantity by it, so the scanned item
        /// needs an entry here or the indexer throws.
        /// </summary>
        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();
        /// <summary>
        /// Maps an item code to its item record; a scan is accepted only when its code is a key
        /// here.
        /// </summary>
        private Dictionary<string, Item> __ItemList = Item.getItemList();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.dataGrid = new DataGrid();
            this.btnMenu = new Button();
            this.label2 = new Label();
            this.lbUserTitle = new Label();
            this.lbUser = new Label();
            this.lblProductName = new Label();
            this.txtProductCode = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.MidnightBlue;
            this.label1.Font = new Font("Microsoft Sans Serif", 26F, FontStyle.Bold);
            this.label1.ForeColor = SystemColors.ControlLightLight;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(478, 51);
            this.label1.Text = "Change Location";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.dataGrid.Location = new Point(2, 181);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new Size(475, 353);
            this.dataGrid.TabIndex = 13;
            // 
            // btnMenu
            // 
            this.btnMenu.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnMenu.Location = new Point(3, 540);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new Size(100, 50);
            this.btnMenu.TabIndex = 27;
            this.btnMenu.Text = "Menu";
            this.btnMenu.Click += new EventHandler(this.btnMenu_Click);
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.label2.Location = new Point(3, 95);
            this.label2.Name = "label2";
            this.label2.Size = new Size(189, 38);
            this.label2.Text = "Parts No";
            // 
            // lbUserTitle
            // 
            this.lbUserTitle.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.lbUserTitle.Location = new Point(3, 57);
            this.lbUserTitle.Name = "lbUserTitle";
            this.lbUserTitle.Size = new Size(84, 31);
            this.lbUserTitle.Text = "User :";
            // 
            // lbUser
            // 
            this.lbUser.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lbUser.Location = new Point(93, 61);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new Size(169, 31);
            this.lbUser.Text = "UserName";
            // 
            // lblProductName
            // 
            this.lblProductName.BackColor = Color.LightSkyBlue;
            this.lblProductName.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.lblProductName.Location = new Point(3, 137);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new Size(472, 38);
            this.lblProductName.Text = "lblProductName";
            // 
            // txtProductCode
            // 
            this.txtProductCode.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.txtProductCode.Location = new Point(209, 95);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.Size = new Size(266, 37);
            this.txtProductCode.TabIndex = 37;
            // 
            // Form_ChangeLocation
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.txtProductCode);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnMenu);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ChangeLocation";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.Activated += new EventHandler(this.Form_ChangeLocation_Activated);
            this.ResumeLayout(false);
        }

        public Form_ChangeLocation()
        {
            InitializeComponent();
            // Reads the user name from the login form's static instance, which must already be set
            // before this form is built.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            // Only a 240-pixel-wide primary screen gets the layout scaled down; other widths keep
            // the 478-wide design.
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            _Form_Instance = this;

            lblProductName.Text = "";
            // Starting with an empty list makes grid clicks return early until a scan fills it.
            this.items = new List<StockManagementItemDisplay>();
            this.InitialDataGrid();
        }
        
        void btScanLib_OnScan(string result)
        {
            String itemCode = result;
            // An unknown code shows a red message and leaves the fields and grid as they were.
            if (!__ItemList.Keys.Contains(itemCode))
            {
                Form form = new Form_Msg(String.Format("Item[{0}] not found", itemCode), Color.Red);
                form.ShowDialog();
                return;
            }
            // queryRecord reads the code back from this text box, so it has to be set before the
            // call.
            txtProductCode.Text = itemCode;
            lblProductName.Text = __ItemList[itemCode].__COLUMNS["name"];
            queryRecord();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // Detaching and disabling before switching stops scans from reaching this closing
            // form.
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Disable();
            Form_StockManagementMenu._Form_Instance.Show();
            this.Close();
        }

        private void InitialDataGrid()
        {
            int gridWidth = 475;
            dataGrid.ColumnHeadersVisible = true;
            dataGrid.RowHeadersVisible = false;
            dataGrid.Click += new EventHandler(dataGrid_Click);
            DataGridTableStyle ts1 = new DataGridTableStyle();
            // DataGrid chooses a table style by the bound list's type name, so this style applies
            // only when DataSource is a BindingList of display items, as queryRecord sets it.
            ts1.MappingName = new BindingList<StockManagementItemDisplay>().GetType().Name;
            DataGridTextBoxColumn c0 = new DataGridTextBoxColumn(); 
            // Integer percentages of 475: 10% gives 47, 30% gives 142, and 15% gives 71, for 473
            // pixels in all.
            c0.Width = gridWidth * 10 / 100;
            c0.MappingName = "No";
            c0.HeaderText = "#";
            ts1.GridColumnStyles.Add(c0);
            DataGridTextBoxColumn c1 = new DataGridTextBoxColumn(); 
            c1.Width = gridWidth * 30 / 100;
            c1.MappingName = "Location_id";
            c1.HeaderText = "Location";
            ts1.GridColumnStyles.Add(c1);
            DataGridTextBoxColumn c2 = new DataGridTextBoxColumn();
            c2.Width = gridWidth * 30 / 100;
            c2.MappingName = "Product_date";
            c2.HeaderText = "Product date";
            ts1.GridColumnStyles.Add(c2);
            DataGridTextBoxColumn c3 = new DataGridTextBoxColumn();
            c3.Width = gridWidth * 15 / 100;
            c3.MappingName = "Pkg_qty";
            c3.HeaderText = "Box";
            ts1.GridColumnStyles.Add(c3);
            DataGridTextBoxColumn c4 = new DataGridTextBoxColumn();
            c4.Width = gridWidth * 15 / 100;
            c4.MappingName = "Qty";
            c4.HeaderText = "Qty";
            ts1.GridColumnStyles.Add(c4);
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(ts1);
        }

        void dataGrid_Click(object sender, EventArgs e)
        {
            try
            {
                if (items.Count() == 0) return; // empty datagrid click prevention
                // A row index past the end of the list makes ElementAt throw
                // ArgumentOutOfRangeException, which the catch below absorbs so the click does
                // nothing.
                int rowNum = dataGrid.CurrentCell.RowNumber;
                // A row whose No is empty is not opened; numbered rows come only from stock
                // records.
                if (items.ElementAt(rowNum).No.Equals(String.Empty)) return;
                btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
                btScanLib.Disable();
                // The detail form receives the whole list and the chosen index; this form is
                // hidden rather than closed, and it reattaches the scanner when it is activated
                // again.
                Form form = new Form_ChangeLocationDetail(items, rowNum);
                form.Show();
                this.Hide();
            }
            catch (ArgumentOutOfRangeException ex) { }
        }

        private void queryRecord()
        { 
            String strItemId = txtProductCode.Text;
            // A blank code leaves the previous grid untouched.
            if (strItemId.Trim().Equals(String.Empty)) return;

            double total_pack = 0;
            double total_qty = 0;
            items = new List<StockManagementItemDisplay>();
            // Quotes in the code are doubled so it stays inside the SQL string literal; columns 4,
            // 6 and 7 of each record are read as location, product date and quantity.
            List<String[]> data = new Stock().get(new Stock().__COLUMNS, "item_id='" + strItemId.Replace("'", "''") + "'", null, null, null);
            int count = 0;
            foreach (String[] record in data)
            {
                logger.Log(record);
                // The box count is quantity divided by units per box with at most two decimals: 25
                // units at 10 per box shows "2.5", and 10 at 3 per box shows "3.33".
                items.Add(new StockManagementItemDisplay()
                {
                    No = (++count).ToString(),
                    Item_id = strItemId,
                    Item_name = __ItemList[strItemId].__COLUMNS["name"],
                    Location_id = record[4],
                    Product_date = record[6],
                    Pkg_qty = String.Format("{0:0.##}", (double.Parse(record[7]) / __PackageTypes[strItemId])),
                    Qty = record[7]
                });
            }
            foreach (StockManagementItemDisplay item in items)
            {
                // The box total adds the exact box counts, not the rounded box strings.
                total_pack += double.Parse(item.Qty) / __PackageTypes[strItemId];
                total_qty += double.Parse(item.Qty);
            }
            // Two empty rows separate the records from the Total row, and the Total row sets no
            // No.
            items.Add(new StockManagementItemDisplay()); items.Add(new StockManagementItemDisplay());
            items.Add(new StockManagementItemDisplay() { Location_id = "Total", Pkg_qty = string.Format("{0:0.##}", total_pack), Qty = string.Format("{0:0.##}", total_qty) });

            BindingList<StockManagementItemDisplay> bindingList = new BindingList<StockManagementItemDisplay>(items);
            // A new BindingList each time makes the grid show only the latest query.
            dataGrid.DataSource = bindingList;
        }

        private void Form_ChangeLocation_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, so the handler is removed before it is added and is never
            // attached twice. It is removed when leaving through Menu or a row click.
            btScanLib = BtScanLib.getInstance();
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = false;
            btScanLib.Enable();
        }
    }
}
