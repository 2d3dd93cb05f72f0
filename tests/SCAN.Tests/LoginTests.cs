/*
 * Drives the login screen on the simulated device. The user list is read from the user file, and a
 * scanned uid picks its user. A wrong password shows an error and opens no menu, while the right
 * one opens the menu and records the uid and terminal number. A user line with quoted,
 * comma-holding fields is then appended, reloaded and used to log in.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SCAN;
using Xunit;

namespace SCAN.Tests
{
    public class LoginTests
    {
        [Fact]
        public void ScannedUidSelectsUserAndPasswordOpensMenu()
        {
            Device.Run(() =>
            {
                Form_Login login = Device.Start();
                // Clearing the menu instance first lets the null and non-null checks below tell
                // whether this login opened the menu.
                Form_Menu._Form_MenuInstance = null;
                ComboBox users = Device.Get<ComboBox>(login, "cmbUsername");
                Assert.Equal(new[] { "Admin", "Operator" }, new[] { (string)users.Items[0], (string)users.Items[1] });

                Bt.ScanLib.Control.btScanEnable();
                Bt.ScanLib.Control.Trigger("U0002");
                Assert.Equal("Operator", users.Text);

                Device.Get<TextBox>(login, "txtPassword").Text = "wrong";
                Device.Call(login, "btnLogin_Click", null, EventArgs.Empty);
                Assert.True(Device.Get<Label>(login, "lblError").Visible);
                Assert.Equal("Input Error", Device.Get<Label>(login, "lblError").Text);
                Assert.Null(Form_Menu._Form_MenuInstance);

                Device.Get<TextBox>(login, "txtPassword").Text = "5678";
                Device.Call(login, "btnLogin_Click", null, EventArgs.Empty);
                Assert.NotNull(Form_Menu._Form_MenuInstance);
                Assert.True(Form_Menu._Form_MenuInstance.Visible);
                Assert.Equal("U0002", login.userName);
                Assert.Equal("HT01", login.DevNO);

                // A quoted field keeps its comma.
                File.AppendAllText(login.USER_INFO_FILE, "\"Lee, K\",U0003,\"9,9\",Warehouse,Staff\n");
                // Both the user store and the combo box are emptied so SetUserInfo rebuilds them
                // from the file, appended line included.
                Users.GetInstance().Clear();
                users.Items.Clear();
                login.SetUserInfo();
                users.SelectedIndex = users.Items.IndexOf("Lee, K");
                // The password keeps its comma, as its quoted field did; the login stores the
                // third field's uid U0003.
                Device.Get<TextBox>(login, "txtPassword").Text = "9,9";
                Device.Call(login, "btnLogin_Click", null, EventArgs.Empty);
                Assert.Equal("U0003", login.userName);
            });
        }
    }
}
