/*
 * A stock lookup screen driven by the handheld scanner. When the form is activated it subscribes
 * once to the shared BtScanLib. A scanned part number is checked against the cached item list, its
 * name is shown, and queryRecord loads every Stock row for that item. Those rows become numbered
 * display rows, followed by two blank rows and a Total row, bound to the DataGrid. Clicking a
 * numbered row, or pressing Menu, first unsubscribes and disables the scanner, then moves to the
 * detail form or the menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SCAN.lib;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace SCAN
{
    public class Form_StockCheck : Form
    {
        private Label label1;
        private DataGrid dataGrid;
        private Button btnMenu;
        private Label label2;
        private Label lbUserTitle;
        private Label lbUser;
        private Label lblProductName;
        private TextBox txtProductCode;
        private IContainer components = null;

        /// <summary>
        /// Set in Form_Load to the most recently loaded instance, so other forms can reach it.
        /// </summary>
        public static Form_StockCheck _Form_Instance;
        private List<StockManagementItemDisplay> items;
        private BtScanLib btScanLib;
        /// <summary>
        /// True while btScanLib_OnScan is attached. Activated checks it so that each reactivation
        /// does not add a second handler, and it is cleared wherever the handler is removed.
        /// </summary>
        private bool scanHandler = false;

        LogWriter logger = LogWriter.getInstance();

        // Database object
        #region DB_Object
        Dictionary<string, int> __PackageTypes = SCAN.lib.db.PackageType.getBoxSizeList();
        Dictionary<string, SCAN.lib.db.Item> __ItemList = SCAN.lib.db.Item.getItemList();
        #endregion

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
            this.label1.Text = "Stock Check";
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
            this.txtProductCode.Location = new Point(160, 95);
            this.txtProductCode.Name = "txtProductCode";
            this.txtProductCode.Size = new Size(315, 37);
            this.txtProductCode.TabIndex = 37;
            // 
            // Form_StockCheck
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
            this.Name = "Form_StockCheck";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.Activated += new EventHandler(this.Form_StockCheck_Activated);
            this.ResumeLayout(false);
        }

        public Form_StockCheck()
        {
            InitializeComponent();
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width == 240) resolution.ScreenSize.VGAtoQVGA(this);
            // InitializeComponent set both boxes to false, so these toggles turn them on.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            Form_StockCheck._Form_Instance = this;
            lblProductName.Text = "";
            // Starts empty, so a grid click before any scan returns at the count check.
            items = new List<StockManagementItemDisplay>();
            InitialDataGrid();
        }

        private void btScanLib_OnScan(string result)
        {
            string _partNo = result;

            // The scanned text must match a key of the cached item list exactly. An unknown code
            // shows an error and leaves the previous grid and product name as they were.
            if (Array.IndexOf(__ItemList.Keys.ToArray(), _partNo) == -1)
            {
                Form errorMsg = new Form_Msg(string.Format("Item[{0}] not found", _partNo), Color.Red);
                errorMsg.ShowDialog();
                return;
            }
            txtProductCode.Text = _partNo;
            lblProductName.Text = __ItemList[_partNo].__COLUMNS["name"];
            queryRecord();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            // The scanner object is shared, so the handler is detached before closing. Otherwise
            // later scans would still call into this closed form.
            btScanLib.OnScan -= btScanLib_OnScan;
            scanHandler = false;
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
            // The grid applies a table style only when its MappingName equals the bound list's
            // type name. queryRecord must therefore bind a BindingList of
            // StockManagementItemDisplay, or these columns are not used.
            ts1.MappingName = typeof(BindingList<StockManagementItemDisplay>).Name;

            DataGridTextBoxColumn No = new DataGridTextBoxColumn();
            // Widths are integer percentages of 475: 10, 30, 30, 15 and 15 percent give 47, 142,
            // 142, 71 and 71 pixels.
            No.Width = gridWidth * 10 / 100;
            No.MappingName = "No";
            No.HeaderText = "#";
            ts1.GridColumnStyles.Add(No);

            DataGridTextBoxColumn Location_id = new DataGridTextBoxColumn();
            Location_id.Width = gridWidth * 30 / 100;
            Location_id.MappingName = "Location_id";
            Location_id.HeaderText = "Location";
            ts1.GridColumnStyles.Add(Location_id);


            DataGridTextBoxColumn Product_date = new DataGridTextBoxColumn();
            Product_date.Width = gridWidth * 30 / 100;
            Product_date.MappingName = "Product_date";
            Product_date.HeaderText = "Product date";
            ts1.GridColumnStyles.Add(Product_date);

            DataGridTextBoxColumn Pkg_qty = new DataGridTextBoxColumn();
            Pkg_qty.Width = gridWidth * 15 / 100;
            Pkg_qty.MappingName = "Pkg_qty";
            Pkg_qty.HeaderText = "Box";
            ts1.GridColumnStyles.Add(Pkg_qty);

            DataGridTextBoxColumn Qty = new DataGridTextBoxColumn();
            Qty.Width = gridWidth * 15 / 100;
            Qty.MappingName = "Qty";
            Qty.HeaderText = "Qty";
            ts1.GridColumnStyles.Add(Qty);

            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(ts1);
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            try
            {
                if (items.Count() == 0) return;
                int rowIndex = dataGrid.CurrentCell.RowNumber;
                // The blank padding rows and the Total row all have an empty No, so only real
                // stock rows open the detail form.
                if (items.ElementAt(rowIndex).No.Equals(string.Empty)) return;
                btScanLib.OnScan -= btScanLib_OnScan;
                scanHandler = false;
                btScanLib.Disable();
                // The detail form gets the whole list, including the padding and Total rows, plus
                // the clicked index into it.
                Form detail = new Form_StockCheckDetail(items, rowIndex);
                detail.Show();
                this.Hide();
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
            }
        }

        private void queryRecord()
        {
            string _PartNo = txtProductCode.Text;
            // A blank part number leaves the grid as it was.
            if (_PartNo.Trim().Equals(string.Empty)) return;
            double total_pkg = 0, total_qty = 0;
            items = new List<StockManagementItemDisplay>();
            // The part number is placed in the filter with each single quote doubled, so a quote
            // inside it stays part of the SQL string literal.
            List<string[]> dbList = new SCAN.lib.db.Stock().get(new SCAN.lib.db.Stock().__COLUMNS
                                                                , "item_id='" + _PartNo.Replace("'", "''") + "'", null, null, null);
            int _No = 0;
            foreach (string[] dbItem in dbList)
            {
                logger.Log(dbItem);
                // Row fields are read by position: 4 is the location, 6 the product date, 7 the
                // piece count. Boxes are pieces divided by box size, rounded to at most two
                // decimals, e.g. 250 / 100 gives "2.5" and 100 / 30 gives "3.33".
                items.Add(new StockManagementItemDisplay
                {
                    No = (++_No).ToString(),
                    Item_id = _PartNo,
                    Item_name = __ItemList[_PartNo].__COLUMNS["name"],
                    Location_id = dbItem[4],
                    Product_date = dbItem[6],
                    Pkg_qty = string.Format("{0:0.##}", double.Parse(dbItem[7]) / __PackageTypes[_PartNo]),
                    Qty = dbItem[7]
                });
            }

            foreach (StockManagementItemDisplay item in items)
            {
                // The box total adds the exact pieces per box, so three rows of 10 pieces with box
                // size 30 show 1, though each row shows 0.33.
                total_pkg += double.Parse(item.Qty) / __PackageTypes[_PartNo];
                // Pieces are summed exactly from each row's Qty text, e.g. 250 and 100 give a
                // Total Qty of "350".
                total_qty += double.Parse(item.Qty);
            }

            // Two empty rows set the Total row apart, and their empty No makes clicks on them do
            // nothing.
            items.Add(new StockManagementItemDisplay());
            items.Add(new StockManagementItemDisplay());
            items.Add(new StockManagementItemDisplay
            {
                Location_id = "Total",
                Pkg_qty = string.Format("{0:0.##}", total_pkg),
                Qty = string.Format("{0:0.##}", total_qty)
            });

            BindingList<StockManagementItemDisplay> dataset = new BindingList<StockManagementItemDisplay>(items);
            dataGrid.DataSource = dataset;
        }

        private void Form_StockCheck_Activated(object sender, EventArgs e)
        {
            if (!scanHandler)
            {
                // Activated also fires when the form is shown again after the detail form, and the
                // flag keeps it to one subscription per attach.
                btScanLib = BtScanLib.getInstance();
                btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
                scanHandler = true;
                btScanLib.Debug = false;
                btScanLib.Enable();
            }
        }
    }
}
