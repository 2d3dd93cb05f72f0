/*
 * Lets a manager approve a failed kanban or quantity check. The constructor receives which of the
 * two checks passed, along with the scanned and compared values. Load fills the manager list from
 * the login form's manager list and shows OK or NG for each check. On OK, the password of the
 * chosen manager is compared with the typed text. On a match, one row is written to the Record_KB
 * table of the local SQLite file and the form closes; otherwise an error window appears. openDB
 * and closeDB share dbIdx as the open handle, where 0 means closed.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bt.FileLib;

namespace SCAN
{
    public class NGSCAN : Form
    {
        private MainMenu mainMenu1;
        private Label label1;
        private Label label2;
        private Label ResKAN;
        private Label ResQTY;
        private ComboBox comboBox1;
        private Label label3;
        private TextBox textBox1;
        private Button OKbtn;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Both start as OK, and the constructor switches either one to NG. Load then copies them
        /// into ResKAN and ResQTY.
        /// </summary>
        string kanbanResult = "OK";
        string qtyResult = "OK";
        string rPDS = "";
        string rCKAN = "";
        string rCQTY = "";
        string rSKAN = "";
        string rSQTY = "";
        string okUser = ""; 

        public string dbFilePath = "\\FlashDisk\\BT_FILES\\drv1\\HT_SKT.DB";
        /// <summary>
        /// Holds the handle returned by btSQLiteOpen. A value above 0 means the file is open, and
        /// closeDB resets it to 0.
        /// </summary>
        public int dbIdx = 0;
        public int recordCount = 0;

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
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ResKAN = new System.Windows.Forms.Label();
            this.ResQTY = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.OKbtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(40, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 43);
            this.label1.Text = "KANBAN NO.";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(17, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(223, 43);
            this.label2.Text = "QTY";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ResKAN
            // 
            this.ResKAN.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Bold);
            this.ResKAN.Location = new System.Drawing.Point(237, 12);
            this.ResKAN.Name = "ResKAN";
            this.ResKAN.Size = new System.Drawing.Size(223, 43);
            this.ResKAN.Text = "NG";
            this.ResKAN.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ResQTY
            // 
            this.ResQTY.Font = new System.Drawing.Font("Meiryo UI", 22F, System.Drawing.FontStyle.Bold);
            this.ResQTY.Location = new System.Drawing.Point(237, 54);
            this.ResQTY.Name = "ResQTY";
            this.ResQTY.Size = new System.Drawing.Size(223, 43);
            this.ResQTY.Text = "NG";
            this.ResQTY.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ResQTY.ParentChanged += new System.EventHandler(this.ResQTY_ParentChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.Font = new System.Drawing.Font("Meiryo UI", 16F, System.Drawing.FontStyle.Regular);
            this.comboBox1.Location = new System.Drawing.Point(3, 165);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(149, 34);
            this.comboBox1.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 20F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(17, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(435, 43);
            this.label3.Text = "Please Contact to Manager.";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.label3.ParentChanged += new System.EventHandler(this.label3_ParentChanged);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Meiryo UI", 18F, System.Drawing.FontStyle.Regular);
            this.textBox1.Location = new System.Drawing.Point(172, 165);
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new System.Drawing.Size(159, 37);
            this.textBox1.TabIndex = 10;
            // 
            // OKbtn
            // 
            this.OKbtn.Font = new System.Drawing.Font("Meiryo UI", 20F, System.Drawing.FontStyle.Regular);
            this.OKbtn.Location = new System.Drawing.Point(357, 165);
            this.OKbtn.Name = "OKbtn";
            this.OKbtn.Size = new System.Drawing.Size(103, 37);
            this.OKbtn.TabIndex = 11;
            this.OKbtn.Text = "OK";
            this.OKbtn.Click += new System.EventHandler(this.OKbtn_Click);
            // 
            // NGSCAN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.ClientSize = new System.Drawing.Size(478, 455);
            this.Controls.Add(this.OKbtn);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.ResQTY);
            this.Controls.Add(this.ResKAN);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "NGSCAN";
            this.Text = "NG SCAN";
            this.Load += new System.EventHandler(this.NGSCAN_Load);
            this.ResumeLayout(false);
        }

        public NGSCAN(bool KOK,bool QOK,string PDS,string CKAN,string CQTY,string SKAN,string SQTY)
        {
            if (!KOK) kanbanResult = "NG";
            if (!QOK) qtyResult = "NG";
            rPDS = PDS;
            rCKAN = CKAN;
            rCQTY = CQTY;
            rSKAN = SKAN;
            rSQTY = SQTY;
            // The values are saved before the controls exist. NGSCAN_Load later moves the results
            // into the labels, replacing their designer text of NG.
            InitializeComponent();
        }

        private void NGSCAN_Load(object sender, EventArgs e)
        {
            //VGA/QVGA自動切替
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            // Each property is toggled rather than set. This designer sets none of them, so
            // starting from their defaults the toggle turns the buttons and the control box off.
            this.MaximizeBox = !this.MaximizeBox;      //最大化ボタン無効
            this.MinimizeBox = !this.MinimizeBox;      //最小化ボタン無効
            this.ControlBox = !this.ControlBox;        //コントロールBOX削除


            comboBox1.Items.Clear();
            
            for (int i = 0; i < Form_Login._Form_LoginInstance.mngList.Count; i++)
            {
                // Column 0 of each entry is the manager name, with carriage returns removed. Items
                // keep the order of mngList, so OKbtn_Click can use SelectedIndex to index it
                // directly.
                comboBox1.Items.Add(Form_Login._Form_LoginInstance.mngList[i][0].Replace("\r", ""));
            }
            ResKAN.Text = kanbanResult;
            ResQTY.Text = qtyResult;
        }

        private void OKbtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Column 1 holds the password. With nothing selected the index is -1, and if the
                // lookup throws, the catch below ends the click without any message.
                string mngPass = Form_Login._Form_LoginInstance.mngList[comboBox1.SelectedIndex][1].Replace("\r", "");
                okUser = Form_Login._Form_LoginInstance.mngList[comboBox1.SelectedIndex][0].Replace("\r", "");
                //管理者パスワードチェック
                if (mngPass == textBox1.Text)
                {
                    // The screen closes only once the override record is stored.
                    if (insertRecordKB())
                    {
                        this.Close();
                    }
                    else
                    {
                        Form mf = new Form_Msg("Input error", Color.Red);
                        mf.ShowDialog();
                        mf.Dispose();
                    }

                }
                else
                {
                    // A wrong password opens the error window without blocking and clears the
                    // field for another try.
                    PassErr PE = new PassErr();
                    PE.Show();
                    textBox1.Text = "";
                }
            }
            catch (Exception)
            {
            }
        }

        int openDB()
        {
            // A handle that is already open is left as it is and reported as -1, so callers check
            // dbIdx rather than this return value.
            if (dbIdx > 0) return (-1);

            dbIdx = SQLite.btSQLiteOpen(new StringBuilder(dbFilePath));
            if (dbIdx > 0)//0より大きければ成功
            {
                return (0);
            }
            else
            {
                return (-1);
            }
        }

        int closeDB()
        {
            if (dbIdx <= 0) return (-1);

            int ret = SQLite.btSQLiteClose(dbIdx);
            // The handle is cleared before the result is checked, so a failed close still marks it
            // as closed.
            dbIdx = 0;
            if (ret == 0)
            {
                return (0);
            }
            else
            {
                return (-1);
            }
        }

        string escapeSql(string value)
        {
            if (value == null) return "";
            // Doubling single quotes keeps each value inside its quoted SQL literal. A null value
            // becomes an empty string.
            return value.Replace("'", "''");
        }

        //OKデータストア
        bool insertRecordKB()
        {

            // The return value is ignored because the dbIdx check below covers both a fresh open
            // and a handle that is already open.
            openDB();

            string strTableName = "Record_KB";

            if (dbIdx <= 0)
            {
                return false;
            }

            /* データ保存実処理 */
            StringBuilder query = new StringBuilder("INSERT INTO " + strTableName + " VALUES('"
                                                    + DateTime.Now.ToString("yyMMdd") + "', '"
                                                    + DateTime.Now.ToString("HHmmss") + "', '"
                                                    + escapeSql(Form_Login._Form_LoginInstance.userName) + "', '"
                                                    + escapeSql(Form_Login._Form_LoginInstance.DevNO) + "', '"
                                                    + escapeSql(rPDS) + "', '"
                                                    + escapeSql(rSKAN) + "', '"
                                                    + escapeSql(rSQTY) + "', '"
                                                    + escapeSql(rCKAN) + "', '"
                                                    + escapeSql(rCQTY) + "', '"
                                                    + escapeSql(ResKAN.Text) + "', '"
                                                    + escapeSql(ResQTY.Text) + "', '"
                                                    + escapeSql(okUser) + "');");

            // The row has twelve columns: date, time, login user, device number, PDS, the S and C
            // kanban and quantity values, the two results as shown, and the approving manager.
            int ret = SQLite.btSQLiteExecute(dbIdx, query);

            closeDB();
            // A negative result from the execute call counts as failure. The handle is closed in
            // either case.
            return ret >= 0;
        }

        private void ResQTY_ParentChanged(object sender, EventArgs e)
        {

        }

        private void label3_ParentChanged(object sender, EventArgs e)
        {

        }
    }
}
