// Stand-in for the handheld's communication library (Bt.CommLib): the PC on the cradle is the
// folder named by the environment variable BT_PC_DIR, and the terminal is on the cradle only while
// that folder exists.
using System;
using System.IO;
using System.Text;

namespace Bt.CommLib
{
    public static class Usb
    {
        private static int open = 1;
        private static uint function = 0;
        private static uint storage = 0;

        public static int btUSBGetSetting(ref int openStatus, ref uint usbSetting, ref uint storageSetting)
        {
            openStatus = open;
            usbSetting = function;
            storageSetting = storage;
            return 0;
        }

        public static int btUSBClose() { open = 0; return 0; }

        public static int btUSBOpen(uint usbSetting, uint storageSetting)
        {
            open = 1;
            function = usbSetting;
            storage = storageSetting;
            return 0;
        }

        public static int btUSBGetConnectStatus(ref int connectStatus)
        {
            connectStatus = KProtocol.OnCradle() ? 1 : 0;
            return 0;
        }
    }

    public static class KProtocol
    {
        internal static bool OnCradle()
        {
            string pc = Environment.GetEnvironmentVariable("BT_PC_DIR");
            return !string.IsNullOrEmpty(pc) && Directory.Exists(pc);
        }

        private static string OnPc(StringBuilder remote)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("BT_PC_DIR"), remote.ToString().Replace('\\', '/').TrimStart('/'));
        }

        public static int btCommConnect(uint timeout, int port) { return OnCradle() ? 0 : -1; }

        public static int btCommDisconnect(uint timeout, int port) { return 0; }

        /// <summary>
        /// The PC pushes its files: each file under BT_PC_DIR/to_device/ moves to the same path under
        /// the device's root, and one line a file is written to logFile.
        /// </summary>
        public static int btCommListen(uint timeout, int port, StringBuilder logFile)
        {
            if (!OnCradle()) return -1;
            try
            {
                string from = Path.Combine(Environment.GetEnvironmentVariable("BT_PC_DIR"), "to_device");
                StringBuilder log = new StringBuilder();
                if (Directory.Exists(from))
                    foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                    {
                        string to = "/" + file.Substring(from.Length).TrimStart('/');
                        Directory.CreateDirectory(Path.GetDirectoryName(to));
                        if (File.Exists(to)) File.Delete(to);
                        File.Move(file, to);
                        log.AppendLine(to);
                    }
                File.AppendAllText(logFile.ToString().Replace('\\', '/'), log.ToString());
                return 0;
            }
            catch (Exception) { return -1; }
        }

        public static int btCommPutFile(StringBuilder local, StringBuilder remote, bool overWrite, bool createFolder, uint timeout, int port)
        {
            if (!OnCradle()) return -1;
            try
            {
                string to = OnPc(remote);
                if (createFolder) Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(local.ToString().Replace('\\', '/'), to, overWrite);
                return 0;
            }
            catch (Exception) { return -1; }
        }

        public static int btCommGetFile(StringBuilder remote, StringBuilder local, uint timeout, int port)
        {
            if (!OnCradle()) return -1;
            try
            {
                File.Copy(OnPc(remote), local.ToString().Replace('\\', '/'), true);
                return 0;
            }
            catch (Exception) { return -1; }
        }

        public static int btCommRenameFile(StringBuilder oldName, StringBuilder newName, uint timeout, int port)
        {
            if (!OnCradle()) return -1;
            try
            {
                File.Move(OnPc(oldName), OnPc(newName));
                return 0;
            }
            catch (Exception) { return -1; }
        }

        public static int btCommRemoveFile(StringBuilder name, uint timeout, int port)
        {
            if (!OnCradle() || !File.Exists(OnPc(name))) return -1;
            File.Delete(OnPc(name));
            return 0;
        }
    }
}
