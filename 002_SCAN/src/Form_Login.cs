/*
 * Runs the handheld's login screen. On load it reads users and device settings from CSV files,
 * sends the device number to the terminal, and purges expired database rows. A user is chosen from
 * the combo box or by scanning a barcode whose text is looked up as a Uid, and both paths leave
 * the Uid in the hidden lblUid label. Login compares the typed password with the user at the
 * combo's selected index, then detaches the scanner, opens the menu form and hides this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SCAN.lib;

using CsvReadWrite;
using System.Security.Cryptography.X509Certificates;

namespace SCAN
{
    public class Form_Login : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblUid;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.ComboBox cmbUsername;
        private System.Windows.Forms.Button Exit;

        /// <summary>
        /// Set in Form_Login_Load before SetUserInfo runs, which writes DevNO through it; it stays
        /// set after a login hides the form.
        /// </summary>
        public static Form_Login _Form_LoginInstance;
        /// <summary>
        /// Keyed by Uid. It is the shared dictionary from Users.GetInstance, so its entries outlive
        /// this form.
        /// </summary>
        public Dictionary<string, Users.User> userList;
        /// <summary>
        /// Kept parallel to cmbUsername.Items: both get one entry per CSV row in the same order, so
        /// a combo index picks the matching user here.
        /// </summary>
        public List<Users.User> passwordList;
        public List<List<String>> mngList;

        LogWriter logger = LogWriter.getInstance();
        public List<List<String>> Settings;
        /// <summary>
        /// Form_Login_Load replaces this with the executable's folder; the file and directory
        /// fields below do not derive from it.
        /// </summary>
        public string AppPath = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX";
        public string userName = "";
        /// <summary>
        /// Default until SetUserInfo reads the first cell of the settings file.
        /// </summary>
        public string DevNO = "HT01";
        public string DB_FILE = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\HT_LORVELIX.db";
        public string SETTINGS_FILE = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\Settings.csv";
        public string USER_INFO_FILE = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\UserInfo.csv";
        public string LOG_DIR = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\log\\";
        public string CSV_IMPORT_DIR = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\in\\";
        public string CSV_EXPORT_DIR = "\\FlashDisk\\BT_FILES\\drv1\\LORVELIX\\out\\";
        public string CSV_REMOTE_DIR = "";
        private lib.BtScanLib btScanLib;
        public Form_Login()
        {
            InitializeComponent();

            //barcode
            btScanLib = BtScanLib.getInstance();
            // Scanning stays active until a successful login detaches this handler and disables
            // the scanner.
            btScanLib.OnScan += new ScanEventHandler(btScanLib_OnScan);
            btScanLib.Debug = false;
            btScanLib.Enable();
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
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnLogin = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblUid = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.cmbUsername = new System.Windows.Forms.ComboBox();
            this.Exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.txtPassword.Location = new System.Drawing.Point(70, 336);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(338, 49);
            this.txtPassword.TabIndex = 2;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(70, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(264, 55);
            this.label2.Text = "User Name";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(70, 278);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(264, 55);
            this.label3.Text = "Password";
            // 
            // btnLogin
            // 
            this.btnLogin.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Regular);
            this.btnLogin.Location = new System.Drawing.Point(70, 443);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(338, 50);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Text = "Log in";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(478, 51);
            this.label1.Text = "User Login ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblUid
            // 
            this.lblUid.Location = new System.Drawing.Point(365, 119);
            this.lblUid.Name = "lblUid";
            this.lblUid.Size = new System.Drawing.Size(86, 20);
            this.lblUid.Text = "lblUid";
            this.lblUid.Visible = false;
            // 
            // lblError
            // 
            this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(70, 393);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(338, 41);
            this.lblError.Text = "Input Error";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblError.Visible = false;
            // 
            // cmbUsername
            // 
            this.cmbUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 28F, System.Drawing.FontStyle.Regular);
            this.cmbUsername.Location = new System.Drawing.Point(70, 205);
            this.cmbUsername.Name = "cmbUsername";
            this.cmbUsername.Size = new System.Drawing.Size(338, 49);
            this.cmbUsername.TabIndex = 1;
            this.cmbUsername.SelectedIndexChanged += new System.EventHandler(this.cmbUsername_SelectedIndexChanged);
            // 
            // Exit
            // 
            this.Exit.Font = new System.Drawing.Font("Microsoft Sans Serif", 26F, System.Drawing.FontStyle.Regular);
            this.Exit.Location = new System.Drawing.Point(70, 522);
            this.Exit.Name = "Exit";
            this.Exit.Size = new System.Drawing.Size(338, 50);
            this.Exit.TabIndex = 7;
            this.Exit.Text = "App Close";
            this.Exit.Click += new System.EventHandler(this.Exit_Click);
            // 
            // Form_Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(478, 615);
            this.ControlBox = false;
            this.Controls.Add(this.Exit);
            this.Controls.Add(this.cmbUsername);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lblUid);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPassword);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Login";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Login_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The scanned text is treated as a Uid. An unknown code vibrates, buzzes and shows the
        /// error label. A known code selects the user's name in the combo, which also fires
        /// cmbUsername_SelectedIndexChanged.
        /// </summary>
        void btScanLib_OnScan(string result)
        {
            Users.User user;
            if (!userList.TryGetValue(result, out user)) {
                BtSysLib.vibrateOn(100, 1);
                BtSysLib.buzzerOn(400, 1);
                lblError.Visible = true;
                return;
            }
            lblUid.Text = result;
            // IndexOf finds the first item equal to the name. If two users share a name, the first
            // is selected, and the change handler then overwrites lblUid with that entry's Uid.
            cmbUsername.SelectedIndex = cmbUsername.Items.IndexOf(user.Name);

            lblError.Visible = false;

            txtPassword.Focus();

        }
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box runs the same check as the login button.
            if(e.KeyCode.ToString() == "Return")
                btnLogin_Click(sender, e);
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection, SelectedIndex is -1, so the indexer throws and the catch
                // shows the error label.
                string password = passwordList[cmbUsername.SelectedIndex].Password;
                if (password == txtPassword.Text)
                {
                    // userName receives the Uid held in lblUid, not the display name.
                    userName = lblUid.Text;
                    lblError.Visible = false;
                    // Removing a new delegate for the same method and target detaches the handler
                    // added in the constructor.
                    btScanLib.OnScan -= new ScanEventHandler(this.btScanLib_OnScan);
                    btScanLib.Disable();

                    Form MenuScreen = new Form_Menu();
                    MenuScreen.Show();
                    // The form is hidden rather than closed, so _Form_LoginInstance and its public
                    // fields stay usable by later forms.
                    this.Hide();                    
                }
                else
                {
                    lblError.Visible = true;
                    txtPassword.Focus();
                }
            }
            catch (Exception ex) { lblError.Visible = true; }
        }

        private void Form_Login_Load(object sender, EventArgs e)
        {
            if (Screen.PrimaryScreen.Bounds.Width == 240)
            {
                resolution.ScreenSize.VGAtoQVGA(this);
            }

            // InitializeComponent sets both to false, so these lines turn them on.
            this.MaximizeBox = !this.MaximizeBox;
            this.MinimizeBox = !this.MinimizeBox;

            _Form_LoginInstance = this;

            // The folder is the module path cut at its last separator; for example, \A\B\app.exe
            // gives \A\B.
            string path = this.GetType().Assembly.GetModules()[0].FullyQualifiedName;
            int index = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            AppPath = path.Substring(0, index);

            // SetUserInfo must follow the _Form_LoginInstance assignment above, because it writes
            // DevNO through that field.
            SetUserInfo();
            removeExpireData();


        }
        public void SetUserInfo()
        {
            // Rows go into the shared dictionary with Add, so a repeated Uid in the file, or a
            // second call of this method, throws ArgumentException.
            userList = Users.GetInstance();
            passwordList = new List<Users.User>();
            
            /* user list */
            {
                List<string> rowData = null;
                using (CsvReader cr = new CsvReader(USER_INFO_FILE))
                {
                    while ((rowData = cr.ReadRow()) != null)
                    {
                        // Each row needs at least five cells, in the order name, Uid, password,
                        // department, role; a shorter row throws.
                        Users.User user = new Users.User()
                        {
                            Name = rowData[0],
                            Uid = rowData[1],
                            Password = rowData[2],
                            Dept = rowData[3],
                            Role = rowData[4]
                        };
                        userList.Add(rowData[1], user);
                        cmbUsername.Items.Add(rowData[0]);
                        passwordList.Add(user);
                    }
                }
            }

            /* Settings list */
            {
                Settings = new List<List<String>>();

                List<string> rowData = null;
                using (CsvReader cr = new CsvReader(SETTINGS_FILE))
                {
                    while ((rowData = cr.ReadRow()) != null)
                    {
                        Settings.Add(rowData);
                    }
                    try
                    {
                        // An empty settings file makes Settings[0] throw, and the catch shows the
                        // exception in a message box.
                        _Form_LoginInstance.DevNO = Settings[0][0].Replace("\r", "");
                        // The buffer holds 33 UTF-16 chars, which is 66 bytes. The copy writes
                        // DevNO plus a terminating null; "HT01" gives 5 chars, or 10 bytes, so
                        // DevNO fits up to 32 chars.
                        IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(
                            System.Runtime.InteropServices.Marshal.SizeOf(typeof(char)) * 33);
                        byte[] devNoBytes = System.Text.Encoding.Unicode.GetBytes(_Form_LoginInstance.DevNO + '\0');
                        System.Runtime.InteropServices.Marshal.Copy(devNoBytes, 0, ptr, devNoBytes.Length);
                        Bt.SysLib.Terminal.btSetHandyParameter(2, ptr);
                        System.Runtime.InteropServices.Marshal.FreeCoTaskMem(ptr);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.ToString(), "Alert");
                    }
                }
            }



        }
        private void removeExpireData()
        {
            SqliteDb.execute(UnidentifySerialNo.getRemoveExpireSql());
            // Each select lists the workbooks (filename, maxdate) to remove: those untouched for
            // 10 days, and the fully successful ones untouched for 3 days.
            foreach (string workbookSelect in new string[] { Schedule.getRemoveExpireSql(), Schedule.getRemoveOldSuccessSql() })
            {
                // Each select is wrapped as a derived table and only its filename column is read,
                // so every Schedule row with a listed filename is deleted.
                SqliteDb.execute("DELETE FROM Schedule WHERE filename IN (SELECT filename FROM (" + workbookSelect + "))");
            }
        }
        private void cmbUsername_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps lblUid in step with the combo. A -1 index throws, and the catch leaves the
                // previous Uid in place.
                lblUid.Text = passwordList[cmbUsername.SelectedIndex].Uid;
            } 
            catch(Exception ex){ }
        }
        private void Exit_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the message loop for every open form.
            Application.Exit();
        }
    }
}
