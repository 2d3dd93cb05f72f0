using System;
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
            });
        }
    }
}
