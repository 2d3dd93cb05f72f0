/*
 * Looks up the stock rows for a scanned item code and shows them in a DataGrid, with a box count
 * for each row and a total row at the end. Loading the form sets up the grid columns. Activation
 * subscribes to the shared scanner's OnScan and enables it, and scanHandler stops this from
 * repeating. A scan is checked against the item list that was read when the form was created, then
 * fills in the code and name and makes queryRecord rebuild items and rebind the grid. The Menu
 * button and a tap on a numbered row each unsubscribe and disable the scanner before leaving, so
 * the next activation subscribes again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using lib = SCAN.lib;
using db = SCAN.lib.db;
using SCAN.lib;

namespace SCAN 
{
	/// <summary>
	/// Stocktaking form: lists the stock records of a scanned item.
	/// </summary>
	public class Form_StockTaking : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGrid dataGrid;
		private System.Windows.Forms.Button btnMenu;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lbUserTitle;
		private System.Windows.Forms.Label lbUser;
		private System.Windows.Forms.Label lblProductName;
		private System.Windows.Forms.TextBox txtProductCode;
		
		private lib.LogWriter logger = lib.LogWriter.getInstance();
		public static Form_StockTaking _Form_Instance;
		private List<StockManagementItemDisplay> items;
		/// <summary>
		/// Maps an item code to the quantity in one box, and queryRecord divides every quantity by
		/// it. Each scannable code is expected to have an entry here.
		/// </summary>
		private Dictionary<string, int> __PackageTypes = db.PackageType.getBoxSizeList();
		/// <summary>
		/// OnScan rejects any code that is not a key here and reads the display name from the
		/// matching entry.
		/// </summary>
		private Dictionary<string, db.Item> __ItemList = db.Item.getItemList();
		private lib.BtScanLib btScanLib;
		/// <summary>
		/// This is true while btScanLib_OnScan is attached, so Activated does not add a second
		/// subscription each time the form regains focus.
		/// </summary>
		private bool scanHandler = false;
		
		public Form_StockTaking()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// The name comes from the login form's static instance, so that form must already
			// exist.
			lbUser.Text = Form_Login._Form_LoginInstance.userName;
		}
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
			this.label1 = new System.Windows.Forms.Label();
			this.dataGrid = new System.Windows.Forms.DataGrid();
			this.btnMenu = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lbUserTitle = new System.Windows.Forms.Label();
			this.lbUser = new System.Windows.Forms.Label();
			this.lblProductName = new System.Windows.Forms.Label();
			this.txtProductCode = new System.Windows.Forms.TextBox();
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
			this.label1.Text = "Stocktaking";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// dataGrid
			// 
			this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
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
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(3, 95);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(189, 38);
			this.label2.Text = "Parts No";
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
			// lblProductName
			// 
			this.lblProductName.BackColor = System.Drawing.Color.LightSkyBlue;
			this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
			this.lblProductName.Location = new System.Drawing.Point(3, 137);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(472, 38);
			this.lblProductName.Text = "lblProductName";
			// 
			// txtProductCode
			// 
			this.txtProductCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
			this.txtProductCode.Location = new System.Drawing.Point(209, 95);
			this.txtProductCode.Name = "txtProductCode";
			this.txtProductCode.Size = new System.Drawing.Size(266, 37);
			this.txtProductCode.TabIndex = 37;
			// 
			// Form_StockTaking
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Lavender;
			this.ClientSize = new System.Drawing.Size(478, 615);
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
			this.Name = "Form_StockTaking";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Form_Load);
			this.Activated += new System.EventHandler(this.Form_StockTaking_Activated);
			this.ResumeLayout(false);
		}
		
		#region Button event handler
		
		void Form_Load(object sender, EventArgs e)
		{
			//Set Form size to QVGA if is under VGA mode
			if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 240)
			{
				resolution.ScreenSize.VGAtoQVGA(this);
			}
			
			// InitializeComponent set both to false, so toggling them turns them on.
			this.MaximizeBox = !this.MaximizeBox;
			this.MinimizeBox = !this.MinimizeBox;
			_Form_Instance = this;
			lblProductName.Text = "";
			
			// Starting with an empty list lets dataGrid_Click's count check work before the first
			// scan.
			items = new List<StockManagementItemDisplay>();
			InitialDataGrid();
		}
		
		void btScanLib_OnScan(String result)
		{
			string barcode = result;
			// For an unknown code, a red modal message is shown and the previous code, name and
			// grid stay as they were.
			if (!__ItemList.Keys.Contains(barcode))
			{
				Form errorMsg = new Form_Msg(String.Format("Item[{0}] not found", barcode), System.Drawing.Color.Red);
				errorMsg.ShowDialog();
				return;
			}
			txtProductCode.Text = barcode;
			lblProductName.Text = __ItemList[barcode].__COLUMNS["name"];
			queryRecord();
		}
		
		void btnMenu_Click(object sender, EventArgs e)
		{
			// Setting scanHandler to false means that if this form is activated again, it
			// subscribes again.
			btScanLib.OnScan -= new lib.ScanEventHandler(btScanLib_OnScan);
			scanHandler = false;
			btScanLib.Disable();
			
			Form_StockManagementMenu._Form_Instance.Show();
			this.Close();
		}
		
		#endregion
		
		void InitialDataGrid() 
		{
			int gridWidth = 475;
			dataGrid.ColumnHeadersVisible = true;
			dataGrid.RowHeadersVisible = false;
			dataGrid.Click += new EventHandler(dataGrid_Click);
			DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
			// This evaluates to the bound list's type name ("BindingList`1"), so the style applies
			// to the BindingList that queryRecord assigns.
			dataGridTableStyle.MappingName = new BindingList<StockManagementItemDisplay>().GetType().Name;
			
			DataGridTextBoxColumn column = new DataGridTextBoxColumn();
			// Widths are 475 × 10/100 = 47, 30% = 142 and 15% = 71, which add up to 473.
			column.Width = gridWidth * 10 / 100;
			column.MappingName = "No";
			column.HeaderText = "#";
			dataGridTableStyle.GridColumnStyles.Add(column);
			
			column = new DataGridTextBoxColumn();
			column.Width = gridWidth * 30 / 100;
			column.MappingName = "Location_id";
			column.HeaderText = "Location";
			dataGridTableStyle.GridColumnStyles.Add(column);
			
			column = new DataGridTextBoxColumn();
			column.Width = gridWidth * 30 / 100;
			column.MappingName = "Product_date";
			column.HeaderText = "Product date";
			dataGridTableStyle.GridColumnStyles.Add(column);
			
			column = new DataGridTextBoxColumn();
			column.Width = gridWidth * 15 / 100;
			column.MappingName = "Pkg_qty";
			column.HeaderText = "Box";
			dataGridTableStyle.GridColumnStyles.Add(column);
			
			column = new DataGridTextBoxColumn();
			column.Width = gridWidth * 15 / 100;
			column.MappingName = "Qty";
			column.HeaderText = "Qty";
			dataGridTableStyle.GridColumnStyles.Add(column);
			
			dataGrid.TableStyles.Clear();
			dataGrid.TableStyles.Add(dataGridTableStyle);
		}
		
		void dataGrid_Click(object sender, EventArgs e)
		{
			try
			{
				if (items.Count() == 0) return;
				int i = dataGrid.CurrentCell.RowNumber;
				// Only queryRecord's numbered rows open the detail view.
				if (items.ElementAt(i).No.Equals(String.Empty)) return; 
				btScanLib.OnScan -= new lib.ScanEventHandler(btScanLib_OnScan);
				scanHandler = false;
				btScanLib.Disable();
				
				// The form is hidden rather than closed, so items still hold the data that was
				// handed to the detail form.
				Form detail = new Form_StockTakingDetail(items, i);
				detail.Show();
				this.Hide();
			}
			catch(ArgumentOutOfRangeException){}
		}
		
		private void queryRecord()
		{
			string barcode = txtProductCode.Text;
			// A blank code leaves the grid as it was.
			if (barcode.Trim().Equals(String.Empty)) return;
			
			double sumPkgQty = 0;
			double sumProductQty = 0;
			
			string sql;
			
			items = new List<StockManagementItemDisplay>();
			// Single quotes are doubled for the SQL literal, so A'B becomes 'A''B'.
			sql = "item_id='"+barcode.Replace("'", "''")+"'";
			List<String[]> records = new db.Stock().get(new db.Stock().__COLUMNS, sql, null, null, null);
			int no = 0;
			foreach(string[] record in records)
			{
				logger.Log(record);
				
				items.Add(new StockManagementItemDisplay{
				          	No = (++no).ToString(),
				          	Item_id = barcode,
				          	Item_name = __ItemList[barcode].__COLUMNS["name"],
				          	Location_id = record[4],
				          	Product_date = record[6],
				          	Pkg_qty = String.Format("{0:0.##}", double.Parse(record[7]) / __PackageTypes[barcode]),
				          	Qty = record[7]
				          });
			}
			
			foreach(StockManagementItemDisplay item in items)
			{
				// The box total adds the exact box counts, not the rounded Pkg_qty strings. Three
				// rows of 1/3 box each show 0.33, and the total is 1.
				sumPkgQty += double.Parse(item.Qty) / __PackageTypes[barcode];
				sumProductQty += double.Parse(item.Qty);
			}
			// Two empty rows separate the numbered rows from the total row.
			items.Add(new StockManagementItemDisplay());
			items.Add(new StockManagementItemDisplay());
			items.Add(new StockManagementItemDisplay
			          {
			          	Location_id = "Total",
			          	Pkg_qty = String.Format("{0:0.##}", sumPkgQty),
			          	Qty = String.Format("{0:0.##}", sumProductQty)
			          });
			
			BindingList<StockManagementItemDisplay> list = new BindingList<StockManagementItemDisplay>(items);
			dataGrid.DataSource = list;
		}
		
		#region Scan Key Handle
		
		void Form_StockTaking_Activated(object sender, EventArgs e)
		{
			if (!scanHandler)
			{
				btScanLib = lib.BtScanLib.getInstance();
				btScanLib.OnScan += new lib.ScanEventHandler(btScanLib_OnScan);
				scanHandler = true;
				btScanLib.Debug = false;
				btScanLib.Enable();
			}
		}
		
		#endregion
	}
}
