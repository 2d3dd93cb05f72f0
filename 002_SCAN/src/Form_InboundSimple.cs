/*
 * Runs a handheld scanning screen that builds a list of inbound lines for one inbound date and
 * act_type, optionally narrowed to one customer. Each non-empty barcode scan checks the item's
 * owner against the customer filter and the box-size table. It then either adds a one-box line, or
 * removes the item's pending line and re-adds it at the end with one more box; a confirmed line
 * only produces a message. The shared static inboundItems list is reloaded from the HT_IB table
 * whenever the date or customer filter changes, shown in the grid through a freshly built
 * BindingList, and handed to confirm and edit dialogs. Before each confirm or edit dialog the
 * scanner is unsubscribed and disabled, and Form_Inbound_Activated resubscribes it and rebinds the
 * grid afterward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using SCAN.lib;
using SCAN.lib.db;

namespace SCAN
{
 public class Form_InboundSimple : Form
 {
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.DataGrid dataGrid;
    private System.Windows.Forms.Button btnMenu;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.DateTimePicker dtPickerProduct;
    private System.Windows.Forms.Label lbUserTitle;
    private System.Windows.Forms.Label lbUser;
    private System.Windows.Forms.Label lblInboundDate;
    private System.Windows.Forms.Button btnConfirmAll;
    private System.Windows.Forms.DateTimePicker dtPickerInbound;
    private System.Windows.Forms.ComboBox list_cust;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Assigned in Form_Load, not in the constructor, so it stays null until the form has loaded
    /// once.
    /// </summary>
    public static Form_InboundSimple _Form_Instance;
        
    /// <summary>
    /// Static, so every instance of this form and the dialogs it receives work on one list; rows
    /// are read by their "status" column, where "" is pending, "Confirm" is confirmed and "OK"
    /// means sent to the server.
    /// </summary>
    public static List<HT_IB> inboundItems;
    private String act_type;
    /// <summary>
    /// Row chosen in the grid, kept so Form_Inbound_Activated can select it again after a dialog
    /// closes.
    /// </summary>
    private int datagridIndex; 
    LogWriter logger = LogWriter.getInstance();
    /// <summary>
    /// Maps a barcode to its box size; the size is added to the piece quantity on each scan, and a
    /// barcode missing here is rejected.
    /// </summary>
    private Dictionary<String, int> __PackageTypes = PackageType.getBoxSizeList();
    private Dictionary<String, Item> __ItemList = Item.getItemList();
    private Dictionary<String, Customer> __CustomerList = Customer.getCustomerList();
    private BtScanLib btScanLib;
    /// <summary>
    /// True while btScanLib_OnScan is subscribed; it stops Form_Inbound_Activated from subscribing
    /// a second time, which would run the handler twice per scan.
    /// </summary>
    private bool scanHandler = false;

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblTitle = new System.Windows.Forms.Label();
        this.dataGrid = new System.Windows.Forms.DataGrid();
        this.btnMenu = new System.Windows.Forms.Button();
        this.label3 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.dtPickerProduct = new System.Windows.Forms.DateTimePicker();
        this.lbUserTitle = new System.Windows.Forms.Label();
        this.lbUser = new System.Windows.Forms.Label();
        this.lblInboundDate = new System.Windows.Forms.Label();
        this.btnConfirmAll = new System.Windows.Forms.Button();
        this.dtPickerInbound = new System.Windows.Forms.DateTimePicker();
        this.list_cust = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // lblTitle
        // 
        this.lblTitle.BackColor = System.Drawing.Color.MidnightBlue;
        this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Bold);
        this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlLightLight;
        this.lblTitle.Location = new System.Drawing.Point(0, 0);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(478, 51);
        this.lblTitle.Text = "Simple Inbound";
        this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // dataGrid
        // 
        this.dataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.dataGrid.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
        this.dataGrid.Location = new System.Drawing.Point(9, 149);
        this.dataGrid.Name = "dataGrid";
        this.dataGrid.Size = new System.Drawing.Size(460, 380);
        this.dataGrid.TabIndex = 13;
        // 
        // btnMenu
        // 
        this.btnMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
        this.btnMenu.Location = new System.Drawing.Point(9, 539);
        this.btnMenu.Name = "btnMenu";
        this.btnMenu.Size = new System.Drawing.Size(120, 50);
        this.btnMenu.TabIndex = 27;
        this.btnMenu.Text = "F1  Menu";
        this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
        // 
        // label3
        // 
        this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
        this.label3.Location = new System.Drawing.Point(19, 107);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(189, 38);
        this.label3.Text = "Inbound Date";
        // 
        // label2
        // 
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
        this.label2.Location = new System.Drawing.Point(5, 143);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(189, 38);
        this.label2.Text = "Product Date";
        this.label2.Visible = false;
        // 
        // dtPickerProduct
        // 
        this.dtPickerProduct.CustomFormat = "dd/MM/yyyy";
        this.dtPickerProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
        this.dtPickerProduct.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtPickerProduct.Location = new System.Drawing.Point(206, 150);
        this.dtPickerProduct.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
        this.dtPickerProduct.Name = "dtPickerProduct";
        this.dtPickerProduct.Size = new System.Drawing.Size(260, 38);
        this.dtPickerProduct.TabIndex = 33;
        this.dtPickerProduct.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
        this.dtPickerProduct.Visible = false;
        this.dtPickerProduct.ValueChanged += new System.EventHandler(this.datePicker_ValueChanged);
        this.dtPickerProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.datePicker_KeyDown);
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
        // lblInboundDate
        // 
        this.lblInboundDate.BackColor = System.Drawing.Color.LightSkyBlue;
        this.lblInboundDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Regular);
        this.lblInboundDate.Location = new System.Drawing.Point(275, 104);
        this.lblInboundDate.Name = "lblInboundDate";
        this.lblInboundDate.Size = new System.Drawing.Size(175, 38);
        this.lblInboundDate.Text = "lblInboundDate";
        this.lblInboundDate.Visible = false;
        // 
        // btnConfirmAll
        // 
        this.btnConfirmAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
        this.btnConfirmAll.Location = new System.Drawing.Point(349, 539);
        this.btnConfirmAll.Name = "btnConfirmAll";
        this.btnConfirmAll.Size = new System.Drawing.Size(120, 50);
        this.btnConfirmAll.TabIndex = 37;
        this.btnConfirmAll.Text = "F4  Confirm";
        this.btnConfirmAll.Click += new System.EventHandler(this.btnConfirmAll_Click);
        // 
        // dtPickerInbound
        // 
        this.dtPickerInbound.CustomFormat = "dd/MM/yyyy";
        this.dtPickerInbound.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
        this.dtPickerInbound.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtPickerInbound.Location = new System.Drawing.Point(252, 104);
        this.dtPickerInbound.MinDate = new System.DateTime(2021, 1, 1, 0, 0, 0, 0);
        this.dtPickerInbound.Name = "dtPickerInbound";
        this.dtPickerInbound.Size = new System.Drawing.Size(200, 38);
        this.dtPickerInbound.TabIndex = 44;
        this.dtPickerInbound.Value = new System.DateTime(2021, 4, 1, 0, 0, 0, 0);
        this.dtPickerInbound.ValueChanged += new System.EventHandler(this.dtPickerInbound_ValueChanged);
        this.dtPickerInbound.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtPickerInbound_KeyDown);
        // 
        // list_cust
        // 
        this.list_cust.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Regular);
        this.list_cust.Items.Add("ALL");
        this.list_cust.Location = new System.Drawing.Point(303, 58);
        this.list_cust.Name = "list_cust";
        this.list_cust.Size = new System.Drawing.Size(150, 37);
        this.list_cust.TabIndex = 51;
        this.list_cust.TextChanged += new System.EventHandler(this.list_cust_TextChanged);
        // 
        // Form_InboundSimple
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Lavender;
        this.ClientSize = new System.Drawing.Size(478, 615);
        this.ControlBox = false;
        this.Controls.Add(this.list_cust);
        this.Controls.Add(this.dtPickerInbound);
        this.Controls.Add(this.btnConfirmAll);
        this.Controls.Add(this.lblInboundDate);
        this.Controls.Add(this.lbUserTitle);
        this.Controls.Add(this.lbUser);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.btnMenu);
        this.Controls.Add(this.dataGrid);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.dtPickerProduct);
        this.KeyPreview = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form_InboundSimple";
        this.TopMost = true;
        this.Load += new System.EventHandler(this.Form_Load);
        this.Activated += new System.EventHandler(this.Form_Inbound_Activated);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_InboundSimple_KeyDown);
        this.ResumeLayout(false);
    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }
    #endregion

    #region Inbound Simple Function    

    /// <summary>
    /// Turns one scan into one change of inboundItems. Example: box size 12 and no line yet gives a
    /// line with 1 box and 12 pieces; a pending line with 2 boxes and 24 pieces is removed and
    /// replaced by one with 3 boxes and 36 pieces.
    /// </summary>
    private void btScanLib_OnScan(string result)
    {
      string barcode = result;
      if(barcode.Length == 0) {
         logger.Log(string.Format("Scan Barcode Inbound Simple Error! : item_id={0} " ,barcode));
         return;
      }
      Item item;
      __ItemList.TryGetValue(barcode, out item);
      string customer_id = null;
      if (item != null)
      {
        logger.Log(item.__COLUMNS.Values.ToArray());
        item.__COLUMNS.TryGetValue("customer_id", out customer_id);
      }
      logger.Log("customer_id=" + customer_id);

      // With "ALL" any owner passes; with a specific filter, an unknown barcode has a null
      // customer_id and so gets the mismatch message.
      string customerFilter = this.list_cust.Text;
      if (customerFilter != "ALL" && customerFilter != customer_id) {
        Form form_err_custNM = new Form_Msg("Barcode Customer Not Match \"" + customerFilter + "\"", Color.Blue );
        form_err_custNM.ShowDialog();
        form_err_custNM.Dispose();
        return;
      }
      #region  barcode check owner.
      // An empty or missing owner, which includes any unknown barcode under "ALL", goes to the
      // "not Owner" message at the end.
      if (customer_id != null && customer_id.Length > 0)
      { 
          if (!__PackageTypes.ContainsKey(barcode)) {
            Form form_err_notFound = new Form_Msg(String.Format("Item[{0}] not found", barcode), Color.Red);
            form_err_notFound.ShowDialog();
            form_err_notFound.Dispose();
            return;
          }
      #region ErrorMessage
          float pack_quantity=0;
          int item_qty=0;
          int index=-1;
          string matchStatus = "";
          int rowNo = 0;
          // Only lines with the same item and customer whose status is not "OK" are considered.
          if(inboundItems.Count>0) {            
              for(int i = 0;i <inboundItems.Count; i++)
              {
                  if (inboundItems.ElementAt(i).__COLUMNS["item_id"] == barcode && inboundItems.ElementAt(i).__COLUMNS["customer_id"] == customer_id && inboundItems.ElementAt(i).__COLUMNS["status"] != "OK")
                  {
                      // The search stops at the first pending line, so the scan adds a box to it
                      // whatever other lines follow; without one, matchStatus ends up as the status of
                      // the last matching non-OK line.
                      matchStatus = inboundItems.ElementAt(i).__COLUMNS["status"];
                      if (matchStatus == "") {
                          index = i;
                          // The pending line's counts become the base that the new line adds one
                          // box and one box size to.
                          pack_quantity = float.Parse(inboundItems.ElementAt(i).__COLUMNS["pkg_qty_act"]);
                          item_qty = int.Parse(inboundItems.ElementAt(i).__COLUMNS["pc_qty_act"]);
                          logger.Log($"index_key : {index.ToString()} , pack_qty_act_before : {pack_quantity.ToString()}, act_type : {inboundItems.ElementAt(i).__COLUMNS["act_type"]}");
                          if (index >= 0)
                          {
                              inboundItems.RemoveAt(index);    //remove old item
                          } }
                      rowNo = i + 1;
                      if (matchStatus == "") break;
                  }
              }
          } 
        // True when a pending line was removed, or when no non-OK line matched at all; in both
        // cases a new line is appended.
        if (matchStatus == "") {  
      #endregion ErrorMessage
        string item_div; item.__COLUMNS.TryGetValue("division", out item_div);
        logger.Log("item_div=" + item_div);

        string customer_div; item.__COLUMNS.TryGetValue("customer_dvsn_id", out customer_div);
        logger.Log("customer_dvsn_id=" + customer_div);            

        int packing_size = __PackageTypes[barcode];
        float packing_add = pack_quantity + 1;
        int qty = item_qty + packing_size;
        logger.Log(String.Format("item_id={0}, packing_size={1}",barcode, packing_size)); 
        
        // A copy of a fresh HT_IB column set serves as the template, so any column not overwritten
        // below, status included, keeps the template's value. The values go to the HT_IB
        // constructor by position, in the order this dictionary enumerates them.
        Dictionary<String, String> item_column_values = new Dictionary<String, String>(new HT_IB().__COLUMNS);
        item_column_values["item_id"] = barcode;
        item_column_values["item_dvsn_id"] = item_div;
        item_column_values["customer_id"] = customer_id;
        item_column_values["customer_dvsn_id"] = customer_div;
        // create_date from the picker and the fixed product_date of "19000101" match the filter in
        // queryRecord, so the line is found again when the list is reloaded.
        item_column_values["create_date"] = dtPickerInbound.Value.ToString("yyyyMMdd");
        item_column_values["create_time"] = DateTime.Now.ToString("HHmmss");
        item_column_values["create_by"] = Form_Login._Form_LoginInstance.userName;
        item_column_values["product_date"] = "19000101";
        item_column_values["pkg_qty_act"] = packing_add.ToString();
        item_column_values["pkg_type_act"] = "box"; 
        item_column_values["pc_qty_act"] = qty.ToString(); 
        item_column_values["act_type"] = act_type;
        logger.Log(item_column_values.Values.ToArray());
        inboundItems.Add(new HT_IB(item_column_values.Values.ToArray()));
        logger.Log(String.Format("Add item {0} to inboundList size[{1}]", barcode, inboundItems.Count));
        List<InboundSimpleItemDisplay> displayCollections = InboundSimpleItemDisplay.LoadCollectionData(inboundItems);
        #region Refresh Datagrid
        // The grid is unbound and cleared before it is bound to a new BindingList, so the removed
        // and added lines both show.
        dataGrid.DataSource = null;
        dataGrid.DataBindings.Clear();        
        dataGrid.Refresh();
        BindingList<InboundSimpleItemDisplay> bindCollection = new BindingList<InboundSimpleItemDisplay>(displayCollections);
        dataGrid.DataSource = bindCollection;
        // The new line is always the last one, so it becomes the selected row.
        dataGrid.CurrentRowIndex = inboundItems.Count() - 1;
        #endregion Refresh Datagrid

        }
          // A line whose status is neither "" nor "Confirm" leaves the list unchanged and shows
          // nothing.
          if (matchStatus == "Confirm")
          {
            Form form_err_inboundLoop = new Form_Msg("Barcode is status \"Confirm\" at row No." + rowNo.ToString(), Color.Blue);
            form_err_inboundLoop.ShowDialog();
            form_err_inboundLoop.Dispose();
          }

        } 
        else {
          logger.Log("Barcode " + barcode + "not Found Customer ");
          Form form_err_custNotM = new Form_Msg("barcode \"" + barcode + "\" not Owner." , Color.Red);
          form_err_custNotM.ShowDialog();
          form_err_custNotM.Dispose();
          }
      #endregion barcode check owner.
      }

    #endregion Inbound Simple Function

      #region MenuButton
   

      /// <summary>
      /// Releases the scanner before returning to the inbound menu, so scans no longer reach this
      /// form once it is closed.
      /// </summary>
      private void btnMenu_Click(object sender, EventArgs e)
      {
          btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
          scanHandler = false;
          btScanLib.Disable();
          Form_InboundMenu._Form_Instance.Show();
          this.Close();
      }
      #endregion MenuButton
      
      #region DataGrid

      /// <summary>
      /// Sets up the grid columns as percentages of a 475-pixel width: 28, 190, 71, 47, 57 and 75
      /// pixels, 468 in all. It also attaches the click handler, so it must run only once per form.
      /// </summary>
      private void InitialDataGrid()
    {
        int screenSize = 475;
        dataGrid.ColumnHeadersVisible = true;
        dataGrid.RowHeadersVisible = false;
        dataGrid.Click += new EventHandler(dataGrid_Click);

        DataGridTableStyle tableStyle = new DataGridTableStyle();
        // The style applies only when its MappingName matches the bound list's type name, so the
        // name is taken from a BindingList of the same element type that is later used as
        // DataSource.
        tableStyle.MappingName = new BindingList<InboundSimpleItemDisplay>().GetType().Name; 

        DataGridTextBoxColumn No = new DataGridTextBoxColumn();
        No.Width = screenSize * 6 / 100;
        No.MappingName = "No"; //field of "No" in InboundSimpleItemDisplay Class
        No.HeaderText = "#";
        tableStyle.GridColumnStyles.Add(No);

        DataGridTextBoxColumn Item = new DataGridTextBoxColumn();
        Item.Width = screenSize * 40 / 100;
        Item.MappingName = "Item_id"; //field of "Item"
        Item.HeaderText = "Parts no";
        tableStyle.GridColumnStyles.Add(Item);

        DataGridTextBoxColumn Customer = new DataGridTextBoxColumn();
        Customer.Width = screenSize * 15 / 100;
        Customer.MappingName = "Customer_id";
        Customer.HeaderText = "Cust";
        tableStyle.GridColumnStyles.Add(Customer);

        DataGridTextBoxColumn BoxQty = new DataGridTextBoxColumn();
        BoxQty.Width = screenSize * 10 / 100;
        BoxQty.MappingName = "Pkg_qty";
        BoxQty.HeaderText = "Box";
        tableStyle.GridColumnStyles.Add(BoxQty);

        DataGridTextBoxColumn CellQty = new DataGridTextBoxColumn();
        CellQty.Width = screenSize * 12 / 100;
        CellQty.MappingName = "Qty"; //field of "QTY"
        CellQty.HeaderText = "Qty";
        tableStyle.GridColumnStyles.Add(CellQty);

        DataGridTextBoxColumn Status = new DataGridTextBoxColumn();
        Status.Width = screenSize * 20 / 100 - 20;
        Status.MappingName = "Status"; //field of "Status"
        Status.HeaderText = "Status";
        tableStyle.GridColumnStyles.Add(Status);

        dataGrid.TableStyles.Clear();
        dataGrid.TableStyles.Add(tableStyle);
    }

    /// <summary>
    /// Opens the right dialog for the tapped row: the confirm dialog for a pending line, a message
    /// for an "OK" line, and an edit prompt for a "Confirm" line.
    /// </summary>
    private void dataGrid_Click(object sender, EventArgs e)
    {
        // ElementAt throws ArgumentOutOfRangeException when CurrentRowIndex is outside the list;
        // that case is only logged.
        try
        {
          if(inboundItems.Count()==0) return;
          datagridIndex = dataGrid.CurrentRowIndex;
          if (inboundItems.ElementAt(datagridIndex).__COLUMNS["status"]=="") {  
             // Removing a new delegate for the same method and target unsubscribes the handler, so
             // scans made while the dialog is open do not add lines here.
             btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
             scanHandler = false;
             btScanLib.Disable();
             Form form_confirm = new Form_InboundSimpleConfirm("", Color.Blue, inboundItems, datagridIndex);
             form_confirm.ShowDialog();
             form_confirm.Dispose();
             // Resubscribes the scanner, because scanHandler is now false, and rebinds the grid to
             // show what the dialog changed.
             Form_Inbound_Activated(this, EventArgs.Empty);
             return;
          }
          if (inboundItems.ElementAt(datagridIndex).__COLUMNS["status"] == "OK") {
            Form form_err_complete = new Form_Msg("Can not edit data send to server Complete.", Color.Blue);
            form_err_complete.ShowDialog();
            form_err_complete.Dispose(); }
          if (inboundItems.ElementAt(datagridIndex).__COLUMNS["status"] == "Confirm")
          {
            btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
            scanHandler = false;
            btScanLib.Disable();

            Form form_edit = new Form_InboundMsgOKCancel("Want to edit item No." + (datagridIndex + 1).ToString() +" ?", Color.Blue, inboundItems, datagridIndex);
            form_edit.ShowDialog();
            form_edit.Dispose();          
            Form_Inbound_Activated(this, EventArgs.Empty);
          }
            // Rebinding can move the selection, so the tapped row is selected again.
            dataGrid.CurrentRowIndex = datagridIndex;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            logger.Log(ex.Message);
        }
    }
    #endregion DataGrid

    #region controller events
    /// <summary>
    /// Attached to the hidden product-date picker; a value change does nothing.
    /// </summary>
    private void datePicker_ValueChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Key presses on the hidden product-date picker do nothing.
    /// </summary>
    private void datePicker_KeyDown(object sender, KeyEventArgs e)
    {
    }
    /// <summary>
    /// Replaces the shared list with the HT_IB rows for the chosen inbound date, this act_type and
    /// the fixed product date, limited to one customer unless the filter is "ALL".
    /// </summary>
    private void queryRecord()
    {

        string customerFilter = this.list_cust.Text;
        string inbound_date = dtPickerInbound.Value.ToString("yyyyMMdd");
        string product_date = "19000101";
        if (inbound_date.Equals(string.Empty) || product_date.Equals(string.Empty))    return;         

        // The list object is replaced rather than cleared.
        inboundItems = new List<HT_IB>();
        List<string[]> inboundItemList;
        if(customerFilter=="ALL"){
          inboundItemList = new HT_IB().get(column_values: new HT_IB().__COLUMNS, constraint_clause: string.Format("create_date='{0}' AND product_date='{1}' AND act_type='{2}'", inbound_date, product_date, act_type));
        }else{
          // Single quotes in the customer id are doubled before it is placed in the SQL text.
          inboundItemList = new HT_IB().get(column_values: new HT_IB().__COLUMNS, constraint_clause: string.Format("create_date='{0}' AND product_date='{1}' AND act_type='{2}' AND customer_id='{3}'", inbound_date, product_date, act_type, customerFilter.Replace("'", "''")));
        }   
        
        foreach (string[] result_row in inboundItemList)
        {
          logger.Log(result_row);
          inboundItems.Add(new HT_IB(result_row));
        }

        List<InboundSimpleItemDisplay> displayCollections = InboundSimpleItemDisplay.LoadCollectionData(inboundItems);

        dataGrid.DataSource = null;
        dataGrid.DataBindings.Clear();
        dataGrid.Refresh();
        BindingList<InboundSimpleItemDisplay> bindCollection = new BindingList<InboundSimpleItemDisplay>(displayCollections);
        dataGrid.DataSource = bindCollection;
    }
    #endregion   controller events
 
    /// <summary>
    /// Scales the layout down on a 240-pixel-wide screen, then builds the grid and loads today's
    /// records.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
        if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 240)
        {
            resolution.ScreenSize.VGAtoQVGA(this);     
        }
       
        //Form Size for Window Mobile 6.5
        this.MaximizeBox = !this.MaximizeBox;
        this.MinimizeBox = !this.MinimizeBox;
        // The published instance becomes available only from this point.
        _Form_Instance = this;

        inboundItems = new List<HT_IB>();
        InitialDataGrid();
        // The date becomes today's date, replacing the fixed value set in the designer code.
        this.dtPickerInbound.Value = DateTime.Now;

        // Called directly so the records for today are loaded whether or not setting Value raised
        // ValueChanged.
        dtPickerInbound_ValueChanged(sender, e);
    }

    /// <summary>
    /// The type becomes act_type, which sets the title for "IB", "IB_RP" and "IB_RC", filters every
    /// query and is stored in every new line.
    /// </summary>
    public Form_InboundSimple(String type)
    {
      InitializeComponent();
      this.act_type = type;
      datagridIndex = 0;
      this.lbUser.Text = Form_Login._Form_LoginInstance.userName;
      if(act_type == "IB")
      {
          this.lblTitle.Text = "Simple Inbound";
      }
      if (act_type == "IB_RP")
      {
          this.lblTitle.Text = "Repack Inbound";
      }
      if (act_type == "IB_RC")
      {
          this.lblTitle.Text = "Recheck Inbound";
      }
      //Add Cust To Combobox
      foreach ( String[] cust_arr in new Customer().getAll())
      {
        // The first column of each customer row becomes a filter entry, after the "ALL" entry
        // added by the designer code.
        this.list_cust.Items.Add(cust_arr[0]);
      }        
      this.list_cust.Text = "ALL";
    }



    /// <summary>
    /// Runs on every activation and after each dialog: subscribes and enables the scanner only if
    /// it is not already subscribed, then rebinds the grid to the current list.
    /// </summary>
    private void Form_Inbound_Activated(object sender, EventArgs e)
    {
        if (!scanHandler)
        {
            btScanLib = BtScanLib.getInstance();
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            scanHandler = true;
            btScanLib.Debug = false;
            btScanLib.Enable();

        }
       
        List<InboundSimpleItemDisplay> displayCollections = InboundSimpleItemDisplay.LoadCollectionData(inboundItems);
        dataGrid.DataSource = null;
        dataGrid.DataBindings.Clear();
        dataGrid.Refresh();
        BindingList<InboundSimpleItemDisplay> bindCollection = new BindingList<InboundSimpleItemDisplay>(displayCollections);
        dataGrid.DataSource = bindCollection;
        if (inboundItems.Count() > 0)
        {
            // When the remembered row is one past the end, for example index 3 in a list of 3, it
            // is moved back to the last row.
            if (inboundItems.Count() == datagridIndex)
            {
                datagridIndex--;
            }
            dataGrid.CurrentRowIndex = datagridIndex;
        }
    }



    /// <summary>
    /// KeyPreview is set, so these keys reach the form even while a child control has focus; F1
    /// acts as the menu button and F4 as the confirm button.
    /// </summary>
    private void Form_InboundSimple_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode.ToString() == "F1")
        {
            btnMenu_Click(sender, e);
        }
        if (e.KeyCode.ToString() == "F4")
        {
            btnConfirmAll_Click(sender, e);
        }
 
    }

    /// <summary>
    /// Counts the pending lines, for example 2 of 5 when three are already confirmed or sent. The
    /// count goes with the list and act_type to the confirm-all dialog; with no pending lines only
    /// a message is shown. Either way Form_Inbound_Activated resubscribes the scanner and rebinds
    /// the grid.
    /// </summary>
    private void btnConfirmAll_Click(object sender, EventArgs e)
    {
        try
        {
          if(inboundItems.Count()==0) return;
          int cnt = 0;
          for (int i = 0; i < inboundItems.Count; i++)
          {
              if (inboundItems.ElementAt(i).__COLUMNS["status"] == "")
              {
                  cnt++;
              }
          }
          if (cnt == 0)
          {
              btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
              scanHandler = false;
              btScanLib.Disable();
              Form form_err = new Form_Msg("No item, pending confirmation.", Color.Blue);
              form_err.ShowDialog();
              form_err.Dispose();
          }
          if (cnt > 0) { 
             btScanLib.OnScan -= new ScanEventHandler(btScanLib_OnScan);
             scanHandler = false;
             btScanLib.Disable();
             Form form_confirm = new Form_InboundSimpleAllConfirm("", Color.Blue, inboundItems, cnt, act_type);
             form_confirm.ShowDialog();
             form_confirm.Dispose();
          }
          Form_Inbound_Activated(this, EventArgs.Empty);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            logger.Log(ex.Message);
        }
    }

    /// <summary>
    /// A new inbound date reloads the list for that date.
    /// </summary>
    private void dtPickerInbound_ValueChanged(object sender, EventArgs e)
    {
        dtPickerInbound.CustomFormat = "dd/MM/yyyy";
        queryRecord();
    }

    /// <summary>
    /// Every key is marked handled; F1 and F4 are still seen first by the form's own handler
    /// because KeyPreview is set.
    /// </summary>
    private void dtPickerInbound_KeyDown(object sender, KeyEventArgs e)
    {
        e.Handled = true;
    }

    /// <summary>
    /// Each change of the customer text, including the value set in the constructor, reloads the
    /// list.
    /// </summary>
    private void list_cust_TextChanged(object sender, EventArgs e)
    {
        queryRecord();
    }

}
}
