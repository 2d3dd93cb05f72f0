// Test helpers: the terminal's storage in a temporary folder, one UI thread for every form, and
// the answering of the dialogs that the screens open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SCAN;
using SCAN.lib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SCAN.Tests
{
    static class Device
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "scan-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), "data");
        static Form_Login login;
        static Control ui;

        /// <summary>Runs the body on the one UI thread that every form of the tests lives on.</summary>
        public static void Run(Action body)
        {
            if (ui == null)
            {
                ManualResetEvent ready = new ManualResetEvent(false);
                Thread thread = new Thread(() =>
                {
                    ui = new Control();
                    ui.CreateControl();
                    ready.Set();
                    Application.Run();
                });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }
            Exception failure = null;
            ui.Invoke((MethodInvoker)(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            }));
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// A fresh storage (settings, users, an empty database from the schema) and a fresh login
        /// screen on it, shown as the program shows it.
        /// </summary>
        public static Form_Login Start()
        {
            Directory.CreateDirectory(Root);
            foreach (string dir in new[] { "in", "out", "log" })
            {
                if (Directory.Exists(Path.Combine(Root, dir))) Directory.Delete(Path.Combine(Root, dir), true);
                Directory.CreateDirectory(Path.Combine(Root, dir));
            }
            File.Copy(Path.Combine(Data, "Settings.csv"), Path.Combine(Root, "Settings.csv"), true);
            File.Copy(Path.Combine(Data, "UserInfo.csv"), Path.Combine(Root, "UserInfo.csv"), true);
            File.Delete(Path.Combine(Root, "HT_LORVELIX.db"));
            // What an earlier test left open goes: its forms, their scan handlers, the users read.
            foreach (Form form in new List<Form>(EnumerateOpen())) form.Dispose();
            typeof(BtScanLib).GetField("scanevent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(BtScanLib.getInstance(), null);
            Users.GetInstance().Clear();
            login = new Form_Login();
            Point(login);
            Form_Login._Form_LoginInstance = login;
            SqliteDb.execute(File.ReadAllText(Path.Combine(Data, "HT_LORVELIX.sql")));
            login.Show();
            return login;
        }

        static void Point(Form_Login form)
        {
            form.AppPath = Root;
            form.DB_FILE = Path.Combine(Root, "HT_LORVELIX.db");
            form.SETTINGS_FILE = Path.Combine(Root, "Settings.csv");
            form.USER_INFO_FILE = Path.Combine(Root, "UserInfo.csv");
            form.LOG_DIR = Path.Combine(Root, "log") + "/";
            form.CSV_IMPORT_DIR = Path.Combine(Root, "in") + "/";
            form.CSV_EXPORT_DIR = Path.Combine(Root, "out") + "/";
        }

        /// <summary>Logs in as the first user of UserInfo.csv and returns the main menu.</summary>
        public static Form_Menu LogIn()
        {
            Form_Login form = Start();
            Bt.ScanLib.Control.btScanEnable();
            Bt.ScanLib.Control.Trigger("U0001");
            Get<TextBox>(form, "txtPassword").Text = "1234";
            Call(form, "btnLogin_Click", null, EventArgs.Empty);
            return Form_Menu._Form_MenuInstance;
        }

        /// <summary>While fail is set, the table refuses inserts and updates, as a failed save on the device.</summary>
        public static void FailWrites(string table, bool fail)
        {
            SqliteDb.execute(fail ? "CREATE TRIGGER down BEFORE INSERT ON " + table + " BEGIN SELECT RAISE(ABORT, 'down'); END;"
                + "CREATE TRIGGER down2 BEFORE UPDATE ON " + table + " BEGIN SELECT RAISE(ABORT, 'down'); END;"
                : "DROP TRIGGER down; DROP TRIGGER down2;");
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// Runs the body; each modal dialog that it opens (message boxes, the project's message
        /// forms) is answered with the given result, and its texts are returned, one entry a dialog.
        /// </summary>
        public static List<string> Answer(Action body, DialogResult answer = DialogResult.OK)
        {
            List<string> seen = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in new List<Form>(EnumerateOpen()))
                {
                    if (!form.Modal || !form.Visible) continue;
                    seen.Add(TextOf(form));
                    form.DialogResult = answer;
                }
            };
            timer.Start();
            try { body(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static IEnumerable<Form> EnumerateOpen()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }

        /// <summary>The caption and the texts of a dialog (a message box keeps its text in a field).</summary>
        static string TextOf(Form form)
        {
            string text = form.Text;
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null) text += "|" + message.GetValue(form);
            foreach (Control c in form.Controls) text += "|" + c.Text;
            return text;
        }
    }
}
