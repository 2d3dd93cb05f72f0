/*
 * Shows the outbound lines of one scheduled item for a date and customer in a grid, and lets the
 * user page through the schedule items and confirm their status. The constructor only stores the
 * date, customer, schedule list and start index. Form_Load sets up the grid columns and then calls
 * form_Reset, which reloads rows through queryRecord and sets the buttons. Clicking a row hands
 * the shared static row list to a detail form and hides this one; GotFocus calls form_Reset again,
 * so the grid is queried anew whenever the form regains focus. Confirm writes per-row statuses to
 * the database and rolls them up into the schedule item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
	public class Form_Outbound : Form
    {
        private Label label1;
        private DataGrid dataGrid;
        private Button btnBack;
        private Label label3;
        private Label lbUserTitle;
        private Label lbUser;
        private Label lblPage;
        private Label label2;
        private Button btnNext;
        private Button btnPrev;
        private Button btnConfirm;
        private Label lblPartsNo;

        private DateTime outboundDate;
        private string customerId;
        /// <summary>
        /// Schedule rows the user pages through; currentItem is a zero-based index into this list.
        /// </summary>
        private List<OutboundItemScheduleDisplay> outboundScheduleItems;
        private int currentItem;

        /// <summary>
        /// Set in Form_Load so other forms can reach the open instance.
        /// </summary>
        public static Form_Outbound _Form_Instance;
        /// <summary>
        /// Database rows for the current schedule item, rebuilt by every queryRecord call; the
        /// detail form receives this same list object.
        /// </summary>
        public static List<HT_OB> outboundItems;
        /// <summary>
        /// Display rows: the converted database rows followed by two blank rows and a Total row.
        /// </summary>
        private List<OutboundItemDisplay> items;

        private IContainer components = null;

        private LogWriter logger = LogWriter.getInstance();

        /// <summary>
        /// Set to false by form_Reset when the current schedule item is not "Complete".
        /// </summary>
        private bool isFull = true;

        /// <summary>
        /// When true, Back, Next and Prev ask before leaving; Confirm resets it to false.
        /// </summary>
        private bool isModified = false;

        private Dictionary<string, int> __PackageTypes = PackageType.getBoxSizeList();

        private Dictionary<string, Item> __ItemList = Item.getItemList();

        /// <summary>
        /// No data is loaded here; the query runs when the form loads.
        /// </summary>
        public Form_Outbound(DateTime outboundDate, string customerId, List<OutboundItemScheduleDisplay> list, int index)
        {
			this.InitializeComponent();
            this.outboundDate = outboundDate;
            this.customerId = customerId;
            this.outboundScheduleItems = list;
            this.currentItem = index;
            
        }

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
            this.btnBack = new Button();
            this.label3 = new Label();
            this.lbUserTitle = new Label();
            this.lbUser = new Label();
            this.lblPage = new Label();
            this.label2 = new Label();
            this.btnNext = new Button();
            this.btnPrev = new Button();
            this.btnConfirm = new Button();
            this.lblPartsNo = new Label();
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
            this.label1.Text = "Outbound";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // dataGrid
            // 
            this.dataGrid.BackgroundColor = Color.FromArgb(128, 128, 128);
            this.dataGrid.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.dataGrid.Location = new Point(2, 151);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new Size(475, 369);
            this.dataGrid.TabIndex = 13;
            // 
            // btnBack
            // 
            this.btnBack.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnBack.Location = new Point(3, 540);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(100, 50);
            this.btnBack.TabIndex = 27;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // label3
            // 
            this.label3.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.label3.Location = new Point(3, 99);
            this.label3.Name = "label3";
            this.label3.Size = new Size(189, 38);
            this.label3.Text = "Parts no";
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
            // lblPage
            // 
            this.lblPage.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.lblPage.Location = new Point(404, 61);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new Size(70, 31);
            this.lblPage.Text = "1/2";
            this.lblPage.TextAlign = ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            this.label2.Location = new Point(310, 57);
            this.label2.Name = "label2";
            this.label2.Size = new Size(88, 31);
            this.label2.Text = "Page :";
            // 
            // btnNext
            // 
            this.btnNext.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.btnNext.Location = new Point(239, 540);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(94, 51);
            this.btnNext.TabIndex = 75;
            this.btnNext.Text = "Next >>";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            this.btnPrev.Location = new Point(139, 540);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(94, 51);
            this.btnPrev.TabIndex = 74;
            this.btnPrev.Text = "<< Prev";
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Enabled = false;
            this.btnConfirm.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold);
            this.btnConfirm.Location = new Point(358, 540);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(116, 51);
            this.btnConfirm.TabIndex = 73;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.Visible = false;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // lblPartsNo
            // 
            this.lblPartsNo.BackColor = Color.LightSkyBlue;
            this.lblPartsNo.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Regular);
            this.lblPartsNo.Location = new Point(209, 99);
            this.lblPartsNo.Name = "lblPartsNo";
            this.lblPartsNo.Size = new Size(265, 38);
            this.lblPartsNo.Text = "lblPartsNo";
            this.lblPartsNo.TextAlign = ContentAlignment.TopCenter;
            // 
            // Form_Outbound
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            this.ClientSize = new Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.lblPartsNo);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.lbUserTitle);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.label1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Outbound";
            this.TopMost = true;
            this.Load += new EventHandler(this.Form_Load);
            this.GotFocus += new EventHandler(this.Form_Outbound_GotFocus);
            this.ResumeLayout(false);
        }

		private void Form_Load(object sender, System.EventArgs e)
		{
            // 240x320 Haitian PDA
			if (Screen.PrimaryScreen.Bounds.Width == 240)
			{
				resolution.ScreenSize.VGAtoQVGA(this);
			}
            // InitializeComponent sets both boxes to false, so these toggles turn them on.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;
            Form_Outbound._Form_Instance = this;

            // The table style must be installed before form_Reset binds data, so the column
            // mappings apply to the first load.
            InitialDataGrid();
            // Needs the login form's static instance to be set already.
            lbUser.Text = Form_Login._Form_LoginInstance.userName;
            // With index 0 and five schedule items this shows "1/5".
            lblPage.Text = String.Format("{0}/{1}", currentItem + 1, outboundScheduleItems.Count);
			form_Reset();

		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
            
            if(isModified) {
                DialogResult dr = MessageBox.Show("Are you sure to exit page? The unsave data will be lost.",
                        "Confirmation",
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                    return;
                 
            }
            
            // Shows the schedule form through its static instance before this form closes.
            Form_OutboundSchedule._Form_Instance.Show();
			base.Close();
		}

		/// <summary>
		/// Reloads the grid for currentItem and recomputes the buttons. With three items, index 0
		/// enables only Next, index 2 enables only Prev, and index 1 enables both.
		/// </summary>
		private void form_Reset()
		{
            lblPartsNo.Text = outboundScheduleItems.ElementAt(currentItem).Item_id;
            queryRecord();

			btnConfirm.Enabled = false;
            // Confirm is enabled only when the status is not exactly "Complete"; the designer also
            // leaves the button hidden.
            if (!outboundScheduleItems.ElementAt(currentItem).Status.Equals("Complete"))
            {
                isFull = false;
                btnConfirm.Enabled = true;
            }
               

			btnPrev.Enabled = false;
			btnNext.Enabled = false;
			if (currentItem < outboundScheduleItems.Count-1)
			{
                btnNext.Enabled = true;
			}
			if(currentItem > 0)
			{
                btnPrev.Enabled = true;
			}

		}

		private void InitialDataGrid()
		{
			// Each column width is a percentage of W with integer division: 7% gives 33, 20% gives
			// 95, 11% gives 52, and the seven columns add up to 464 pixels.
			int W = 475;

            // Setup DataGrid Columns
			dataGrid.ColumnHeadersVisible = true;
			dataGrid.RowHeadersVisible = false;
            // Attached here, and this method is called once from Form_Load; calling it again would
            // add a second click handler.
            dataGrid.Click += new EventHandler(dataGrid_Click);


            // list object properties and current value for each property
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(dataGrid))
            {
                string name = p.Name;
                object value = p.GetValue(dataGrid);
                logger.Log(string.Format("{0}={1}", name, value));
            }

            // list non-public instance fields of the class
            FieldInfo[] fields = typeof(DataGrid).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var field in fields)
            {
                logger.Log(string.Format("{0}", field.Name));
            }

           
            DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
            // The mapping name is the type name of the bound list ("BindingList`1"), which matches
            // the BindingList that queryRecord assigns as the data source.
            dataGridTableStyle.MappingName = new BindingList<OutboundItemDisplay>().GetType().Name;

			DataGridTextBoxColumn mySeqColumn = new DataGridTextBoxColumn();
			mySeqColumn.Width = W * 7 / 100;
			// Each MappingName must equal a property name of OutboundItemDisplay, or the column
			// stays empty.
			mySeqColumn.MappingName = "No";
			mySeqColumn.HeaderText = "#";
			dataGridTableStyle.GridColumnStyles.Add(mySeqColumn);

			DataGridTextBoxColumn myProductDateColumn = new DataGridTextBoxColumn();
			myProductDateColumn.Width = W * 20 / 100;
			myProductDateColumn.MappingName = "Product_date";
			myProductDateColumn.HeaderText = "P/D date";
			dataGridTableStyle.GridColumnStyles.Add(myProductDateColumn);

            DataGridTextBoxColumn myLocationColumn = new DataGridTextBoxColumn();
            myLocationColumn.Width = W * 20 / 100;
            myLocationColumn.MappingName = "Location_id";
            myLocationColumn.HeaderText = "Location";
            dataGridTableStyle.GridColumnStyles.Add(myLocationColumn);

			DataGridTextBoxColumn myPkgPlanColumn = new DataGridTextBoxColumn();
			myPkgPlanColumn.Width = W * 12 / 100;
			myPkgPlanColumn.MappingName = "Pkg_qty_plan";
            myPkgPlanColumn.HeaderText = "B/Plan";
			dataGridTableStyle.GridColumnStyles.Add(myPkgPlanColumn);

			DataGridTextBoxColumn myPkgActColumn = new DataGridTextBoxColumn();
			myPkgActColumn.Width = W * 11 / 100;
			myPkgActColumn.MappingName = "Pkg_qty_act";
            myPkgActColumn.HeaderText = "B/Act";
			dataGridTableStyle.GridColumnStyles.Add(myPkgActColumn);

            DataGridTextBoxColumn myPCPlanColumn = new DataGridTextBoxColumn();
            myPCPlanColumn.Width = W * 15 / 100;
            myPCPlanColumn.MappingName = "Qty_plan";
            myPCPlanColumn.HeaderText = "ps/Plan";
            dataGridTableStyle.GridColumnStyles.Add(myPCPlanColumn);

            DataGridTextBoxColumn myPCActColumn = new DataGridTextBoxColumn();
            myPCActColumn.Width = W * 13 / 100;
            myPCActColumn.MappingName = "Qty_act";
            myPCActColumn.HeaderText = "ps/Act";
            dataGridTableStyle.GridColumnStyles.Add(myPCActColumn);

            // Clearing first leaves this style as the only one.
            dataGrid.TableStyles.Clear();
			dataGrid.TableStyles.Add(dataGridTableStyle);
		}

		/// <summary>
		/// Passes the grid's current row index unchanged, together with the shared list, to the
		/// detail form. Any ArgumentOutOfRangeException from this block is ignored, and the form
		/// stays as it is.
		/// </summary>
		private void dataGrid_Click(object sender, EventArgs e)
		{
            try
            {
                if (outboundItems.Count() == 0)
                    return;
                int rowIndex = dataGrid.CurrentCell.RowNumber;
                Form form = new Form_OutboundDetail(outboundItems, rowIndex);
                form.Show();
                // The form is hidden rather than closed, so its GotFocus handler can reload the
                // grid when it is shown again.
                this.Hide();
            }
            catch (ArgumentOutOfRangeException) { 
            
            }
		}

		/// <summary>
		/// Fills the cell with light gray and draws Pkg_qty_plan centered in bold; rows at or past
		/// the count of database rows get empty text. The vertical offset uses the font size as the
		/// text height.
		/// </summary>
		private void tbcStatus_OnPaint1(Graphics g, Rectangle Bounds,CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
		{
            string s = RowNum < outboundItems.Count ? items[RowNum].Pkg_qty_plan : "";

			ForeBrush = new SolidBrush(Color.Black);
			BackBrush= new SolidBrush(Color.LightGray);

			g.FillRectangle(BackBrush, Bounds.X,Bounds.Y, Bounds.Width, Bounds.Height);

			Font MyFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
			SizeF SizeH = g.MeasureString(s, MyFont);

			g.DrawString(s, MyFont, ForeBrush, Bounds.X + (Bounds.Width - SizeH.Width) / 2, Bounds.Y + (Bounds.Height-MyFont.Size) / 2);
		}

		/// <summary>
		/// Doubles single quotes, so "ab'c" becomes "ab''c"; null stays null.
		/// </summary>
		private static string EscapeSql(string value)
		{
            return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Rows are selected by the date as eight digits (year, month, day) and by the escaped
		/// customer and item ids.
		/// </summary>
		private void queryRecord()
		{
            outboundItems = new List<HT_OB>();
            OutboundItemScheduleDisplay displayItem = outboundScheduleItems.ElementAt(currentItem);

            double totalPkg = 0, totalPkgAct= 0, totalPC = 0, totalPCAct = 0;
            List<String[]> queryResult = new HT_OB().get(
                new HT_OB().__COLUMNS,
                String.Format("outbound_date='{0}' AND customer_id='{1}' AND item_id='{2}'", 
                    outboundDate.ToString("yyyyMMdd"), 
                    EscapeSql(customerId),
                    EscapeSql(displayItem.Item_id)),
                null, null, null);

            // Each raw row is logged before it is wrapped in an HT_OB.
            foreach (String[] r in queryResult)
            {
                logger.Log(r);
                outboundItems.Add(new HT_OB(r));
            }


            // Display rows are converted before the totals are computed, so the blank and Total
            // rows come after them.
            items = OutboundItemDisplay.LoadCollectionData(outboundItems);

            
            foreach(HT_OB ob in outboundItems)
            {
                // The plan columns are parsed with no default, so they must hold numbers.
                totalPkg += Double.Parse(ob.__COLUMNS["pkg_qty_plan"]);
                totalPC += Double.Parse(ob.__COLUMNS["pc_qty_plan"]);
                // An empty actual quantity (a line not yet picked) counts as 0, as in confirm.
                totalPkgAct += Double.Parse(ob.__COLUMNS["pkg_qty_act"].Equals(String.Empty) ? "0" : ob.__COLUMNS["pkg_qty_act"]);
                totalPCAct += Double.Parse(ob.__COLUMNS["pc_qty_act"].Equals(String.Empty) ? "0" : ob.__COLUMNS["pc_qty_act"]);
            }
            // Two blank rows and then the Total row. For example, box plans of 3 and 2.5 give
            // "5.5", and pieces of 10.2 plus 4 give 14.2, which is rounded up to "15".
            items.Add(new OutboundItemDisplay());
            items.Add(new OutboundItemDisplay());
            items.Add(new OutboundItemDisplay() {
                Location_id = "Total",
                Pkg_qty_plan = String.Format("{0:0.##}", totalPkg),
                Pkg_qty_act = String.Format("{0:0.##}", totalPkgAct),
                Qty_plan = String.Format("{0:0.##}", (int)(Math.Ceiling(totalPC))),
                Qty_act = String.Format("{0:0.##}", (int)(Math.Ceiling(totalPCAct)))
            });

            // A new BindingList replaces the data source on every reload.
            BindingList<OutboundItemDisplay> DisplayItems = new BindingList<OutboundItemDisplay>(items);
            dataGrid.DataSource = DisplayItems;

		}

		

        /// <summary>
        /// Next is enabled only below the last index, so the increment stays within range;
        /// form_Reset then requeries for the new item.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult dr = MessageBox.Show("Are you sure to go next page? The unsave data will be lost.",
                        "Confirmation",
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                    return;

            }

            currentItem += 1;
            lblPage.Text = String.Format("{0}/{1}", currentItem + 1, outboundScheduleItems.Count);
            form_Reset();
        }

        /// <summary>
        /// Prev is enabled only above index 0, so the decrement never goes below zero.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (isModified)
            {
                DialogResult dr = MessageBox.Show("Are you sure to go previous page? The unsave data will be lost.",
                        "Confirmation",
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                    return;

            }
            currentItem -= 1;
            lblPage.Text = String.Format("{0}/{1}", currentItem + 1, outboundScheduleItems.Count);
            form_Reset();
        }

        /// <summary>
        /// Rows already "Complete" are only counted. Otherwise a plan equal to the actual gives
        /// "Complete", and a partial actual above zero on a row with empty status gives "Working".
        /// For example, plan 5 and actual 2 gives "Working", while plan 5 with actual 0 or 7 is
        /// left unchanged. Here the quantities are parsed as integers.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            int completeCount = 0;
            
            for(int i=0; i<outboundItems.Count; i++ )
            {
                HT_OB ob = outboundItems.ElementAt(i);
                logger.Log("ob.id" + ob.__COLUMNS["id"]);

                if (ob.__COLUMNS["status"].Equals("Complete"))
                {
                    completeCount++;
                    continue;
                }

                string status = "";
                int pkg_plan = int.Parse(ob.__COLUMNS["pkg_qty_plan"]);
                int pkg_act = int.Parse(
                    (ob.__COLUMNS["pkg_qty_act"].Equals(String.Empty) ? "0" : ob.__COLUMNS["pkg_qty_act"]));

                if (pkg_plan == pkg_act && !ob.__COLUMNS["status"].Equals("Complete"))
                {
                    status = "Complete";
                    completeCount++;
                }
                else if (pkg_plan > pkg_act && pkg_act > 0 && ob.__COLUMNS["status"].Equals(""))
                {
                    status = "Working";
                }

                logger.Log("status=" + status);
                if (!status.Equals(""))
                {
                    logger.Log("update column values");
                    // Writes into the same object as ob, so the shared list shows the new status.
                    outboundItems[i].__COLUMNS["status"] = status;
                    outboundItems[i].__COLUMNS["update_date"] = DateTime.Now.ToString("yyyyMMdd");
                    outboundItems[i].__COLUMNS["update_time"] = DateTime.Now.ToString("HHmmss");
                    outboundItems[i].__COLUMNS["update_by"] = Form_Login._Form_LoginInstance.userName;
                    logger.Log("update done");
                    // The copy keeps the row's own dictionary intact when "id" is removed. The
                    // remaining columns become the values to set, and the id becomes the row
                    // filter.
                    Dictionary<string, string> _cols = new Dictionary<string, string>(ob.__COLUMNS);
                    string rowId = _cols["id"];
                    logger.Log("remove id from cols dict");
                    _cols.Remove("id");
                    logger.Log("call update sql");
                    ob.set(_cols, "id=" + rowId);
                }
            }
            // If every row is complete, the schedule item becomes "Complete". If only some are, it
            // becomes "Working". If none are, its status is kept.
            if (completeCount == outboundItems.Count)
            {
                outboundScheduleItems[currentItem].Status = "Complete";
                btnConfirm.Enabled = false;
            }
            else if (completeCount > 0 && completeCount < outboundItems.Count)
            {
                outboundScheduleItems[currentItem].Status = "Working";
            }


            isModified = false;
            // Hands the updated list back to the schedule form's static field.
            Form_OutboundSchedule.outboundScheduleItems = outboundScheduleItems;
            Form form = new Form_Msg("Data save completed", Color.Black);
            form.ShowDialog();
  
        }

        /// <summary>
        /// Runs whenever focus returns, so edits made in the detail form appear after a fresh
        /// query.
        /// </summary>
        private void Form_Outbound_GotFocus(object sender, EventArgs e)
        {
            form_Reset();
        }
	}
}
