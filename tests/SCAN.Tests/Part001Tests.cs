/*
 * Runs the schedule workflow end to end on the simulated device. Workbook CSVs are placed in a
 * temporary cradle folder and imported into Schedule. QR-and-serial scans then mark rows OK or NG,
 * or log an unknown serial. Export writes per-workbook result files and uploads them to the cradle
 * folder. Expired schedule and undetected-serial rows are deleted at login. The tests share Pc,
 * which points BT_PC_DIR at a new folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SCAN;
using SCAN.lib;
using SCAN.lib.db;
using Xunit;

namespace SCAN.Tests
{
    public class Part001Tests
    {
        /// <summary>A fresh PC folder on the cradle (BT_PC_DIR).</summary>
        internal static string Pc()
        {
            string pc = Path.Combine(Path.GetTempPath(), "scan-pc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pc);
            // Every later import and upload goes through this variable. Each call gives a new
            // folder, so files never carry over between tests.
            Environment.SetEnvironmentVariable("BT_PC_DIR", pc);
            return pc;
        }

        static string Status(string serial)
        {
            // Assumes at least one Schedule row with the serial, and reads only the first row's
            // status.
            return new DbTable().executeQuery("SELECT status FROM Schedule WHERE serial_no='" + serial + "'")[0][0];
        }

        static void Menu(string button)
        {
            Device.Call(Form_Menu._Form_MenuInstance, button, null, EventArgs.Empty);
        }

        [Fact]
        public void ImportedWorkbookIsMatchedByQrAndSerial()
        {
            Device.Run(() =>
            {
                Device.LogIn();
                // The cradle folder mirrors the device root under to_device; the check on
                // Device.Root's in folder below shows these files arrive there.
                string inbox = Path.Combine(Pc(), "to_device", Device.Root.TrimStart('/'), "in");
                Directory.CreateDirectory(inbox);
                File.WriteAllText(Path.Combine(inbox, "WB1.csv"),
                    "CUST,ABC1234,NSL1,100,VESSEL,http://qr/?d=QR001\nCUST,XYZ9876,NSL2,200,VESSEL,http://qr/?d=QR002\n");
                File.WriteAllText(Path.Combine(inbox, "customer.csv"), "C1,D1,Customer one\n");
                // A blank line stops this workbook: it stays in the import folder, the others go.
                File.WriteAllText(Path.Combine(inbox, "WB2.csv"), "CUST,QQQ0001,NSL3,300,VESSEL,http://qr/?d=QR003\n\nCUST,QQQ0002,NSL4,400,VESSEL,http://qr/?d=QR004\n");

                Menu("btnDataSync_Click");
                // The dialogs the import shows are collected here instead of blocking.
                List<string> imported = Device.Answer(() => Device.Call(Form_DS._Form_Instance, "btnDs1_Click", null, EventArgs.Empty));
                string user = Form_Login._Form_LoginInstance.userName;
                Assert.Equal(new[] { "ABC1234|WB1|" + user, "XYZ9876|WB1|" + user },
                    new DbTable().executeQuery("SELECT serial_no, filename, create_by FROM Schedule WHERE filename='WB1' ORDER BY id").Select(r => string.Join("|", r)));
                Assert.Single(new DbTable().executeQuery("SELECT * FROM MTR_Customer"));
                // Only the line before WB2's blank line is imported, so QQQ0002 is absent.
                Assert.Equal("QQQ0001", new DbTable().executeQuery("SELECT serial_no FROM Schedule WHERE filename='WB2'").Single()[0]);
                Assert.Equal(new[] { "WB2.csv" }, Directory.GetFiles(Path.Combine(Device.Root, "in")).Select(Path.GetFileName));
                Assert.Contains("could not be imported", Assert.Single(imported));

                Menu("btnQrMatching_Click");
                Assert.False(Form_Menu._Form_MenuInstance.Visible);
                List<string> shown = Device.Answer(() =>
                {
                    // A QR and then a serial form one pair: QR001 belongs to ABC1234, so the pair
                    // matches and ABC1234's status becomes OK.
                    Bt.ScanLib.Control.Trigger("http://qr/?d=QR001");
                    Bt.ScanLib.Control.Trigger("ABC1234");
                });
                Assert.Contains("Matched", Assert.Single(shown));
                Assert.Equal("OK", Status("ABC1234"));

                shown = Device.Answer(() =>
                {
                    // QR001 paired with XYZ9876 fails and sets it NG. ZZZ0000 fails too and is
                    // stored as an undetected serial, giving two mismatch messages.
                    Bt.ScanLib.Control.Trigger("http://qr/?d=QR001");
                    Bt.ScanLib.Control.Trigger("XYZ9876");
                    Bt.ScanLib.Control.Trigger("ZZZ0000");
                });
                Assert.Equal(2, shown.Count(s => s.Contains("Does not match")));
                Assert.Equal("NG", Status("XYZ9876"));
                Assert.Equal("ZZZ0000", new DbTable().executeQuery("SELECT barcodetxt FROM Undetect_sno")[0][0]);
                Device.Call(Form_QrMatching._FormInstance, "btnMenu_Click", null, EventArgs.Empty);
            });
        }

        [Fact]
        public void ExportWritesScheduleResultsAndUploadsThem()
        {
            Device.Run(() =>
            {
                Device.LogIn();
                string pc = Pc();
                // Schedule dates here are six digits (yyMMdd), unlike the eight-digit dates of the
                // outbound tables.
                string today = DateTime.Now.ToString("yyMMdd");
                // WB_NG holds one OK and one NG row, which shows that the _NG file takes only NG
                // rows.
                foreach (string row in new[] { "'WB_OK','S1','OK'", "'WB_OK2','S4','OK'", "'WB_NG','S2','OK'", "'WB_NG','S3','NG'" })
                    SqliteDb.execute("INSERT INTO Schedule (filename, serial_no, status, create_date, create_time, create_by) VALUES (" + row + ",'" + today + "','0930','U0001')");
                SqliteDb.execute("INSERT INTO Undetect_sno (barcodetxt, create_date, create_time, create_by) VALUES ('ZZZ0000','" + today + "','0931','U0001')");

                Menu("btnDataSync_Click");
                // Ds2 runs under Answer because it shows dialogs; Ds3 then leaves the files in the
                // PC folder and none in the device's out folder.
                Device.Answer(() => Device.Call(Form_DS._Form_Instance, "btnDs2_Click", null, EventArgs.Empty));
                Device.Call(Form_DS._Form_Instance, "btnDs3_Click", null, EventArgs.Empty);

                // Each upload carries the terminal's number (Settings.csv), and each workbook's
                // file only its own rows.
                Assert.Contains("\"S1\"", File.ReadAllText(Path.Combine(pc, "HT01_WB_OK.csv")));
                Assert.DoesNotContain("\"S4\"", File.ReadAllText(Path.Combine(pc, "HT01_WB_OK.csv")));
                Assert.DoesNotContain("\"S1\"", File.ReadAllText(Path.Combine(pc, "HT01_WB_OK2.csv")));
                Assert.Contains("\"S3\"", File.ReadAllText(Path.Combine(pc, "HT01_WB_NG.csv")));
                string ng = File.ReadAllText(Path.Combine(pc, "HT01_WB_NG_NG.csv"));
                Assert.Contains("S3", ng);
                Assert.DoesNotContain("S2", ng);
                Assert.Contains("ZZZ0000", File.ReadAllText(Directory.GetFiles(pc, "HT01_unidentify_serial_no_*.csv").Single()));
                Assert.True(File.Exists(Path.Combine(pc, "HT01_HT_IB.csv")));
                Assert.Empty(Directory.GetFiles(Path.Combine(Device.Root, "out")));
                // Export marks the undetected serial with export = '1'.
                Assert.Equal("1", new DbTable().executeQuery("SELECT export FROM Undetect_sno")[0][0]);
            });
        }

        [Fact]
        public void ExpiredWorkbooksAreDeletedAtLogin()
        {
            Device.Run(() =>
            {
                Form_Login login = Device.Start();
                // Dates are 11 days ago, 4 days ago and today.
                string[] days = { DateTime.Now.AddDays(-11).ToString("yyMMdd"), DateTime.Now.AddDays(-4).ToString("yyMMdd"), DateTime.Now.ToString("yyMMdd") };
                foreach (string row in new[] { "'OLD','S1','NG','" + days[0], "'DONE','S2','OK','" + days[1], "'NEW','S3','OK','" + days[2], "'PENDING','S4','','" + days[1] })
                    SqliteDb.execute("INSERT INTO Schedule (filename, serial_no, status, create_date) VALUES (" + row + "')");
                foreach (string day in new[] { days[0], days[2] })
                    SqliteDb.execute("INSERT INTO Undetect_sno (barcodetxt, create_date) VALUES ('U" + day + "','" + day + "')");

                // OLD (11 days, NG) and DONE (4 days, OK) go. PENDING (4 days, empty status) and
                // NEW (today) stay. Of the undetected serials, only today's survives.
                Device.Call(login, "removeExpireData");
                Assert.Equal(new[] { "NEW", "PENDING" }, new DbTable().executeQuery("SELECT filename FROM Schedule ORDER BY filename").Select(r => r[0]));
                Assert.Equal("U" + days[2], new DbTable().executeQuery("SELECT barcodetxt FROM Undetect_sno").Single()[0]);
            });
        }
    }
}
