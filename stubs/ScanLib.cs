// Stand-in for the handheld's scanner library (Bt.ScanLib). The trigger is a line on standard
// input (or a call of Control.Trigger); the line becomes the read result while scanning is enabled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Bt.LibDef;
using Microsoft.WindowsCE.Forms;

namespace Bt.ScanLib
{
    public static class Control
    {
        private static bool enabled;
        private static byte[] result;
        private static Thread reader;

        public static int btScanEnable() { enabled = true; return 0; }
        public static int btScanDisable() { enabled = false; return 0; }

        /// <summary>Pulls the trigger with one code: what a line on standard input does.</summary>
        public static void Trigger(string code)
        {
            if (!enabled)
            {
                Console.Error.WriteLine("scanner disabled, scan dropped: " + code);
                return;
            }
            result = Encoding.ASCII.GetBytes(code);
            MessageWindow[] windows;
            lock (MessageWindow.Live) windows = MessageWindow.Live.ToArray();
            foreach (MessageWindow window in windows) window.Post(848, 0);
        }

        internal static void StartTrigger()
        {
            if (reader != null) return;
            reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    if (line.Trim().Length > 0) Trigger(line.Trim());
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public static int btScanGetResultCount() { return result == null ? 0 : 1; }

        public static int btScanGetDataSize(uint index)
        {
            return index == 0 && result != null ? result.Length : -1;
        }

        public static int btScanGetData(uint index, byte[] data, ref BT_SCAN_REPORT report, ref BT_SCAN_QR_REPORT qr)
        {
            if (index != 0 || result == null || data.Length < result.Length) return -1;
            Array.Copy(result, data, result.Length);
            report.keta = result.Length;
            qr.count = 1;
            return 0;
        }

        /// <summary>No OCR reader here.</summary>
        public static int btScanGetOCRData(ref BT_SCAN_OCR_REPORT report, ref BT_SCAN_OCR_REPORT_IMAGE image) { return -1; }

        public static int btScanGetStringSize() { return result == null ? -1 : result.Length; }

        public static int btScanGetString(byte[] data, ref ushort symbol)
        {
            if (result == null || data.Length < result.Length) return -1;
            Array.Copy(result, data, result.Length);
            symbol = 0;
            return 0;
        }
    }

    public static class Utility
    {
        public static int btScanSetServiceEnable(int enable) { return 0; }
    }

    /// <summary>
    /// The reading configuration: property blocks and registered formats, saved to and loaded from
    /// a file.
    /// </summary>
    public static class Setting
    {
        private static readonly Dictionary<uint, int> sizes = new Dictionary<uint, int>
        {
            { 20848u, Marshal.SizeOf(typeof(BT_SCAN_OCR_DETAIL_FORMAT)) }
        };
        private static Dictionary<uint, byte[]> properties = new Dictionary<uint, byte[]>();
        private static Dictionary<ushort, string> formats = new Dictionary<ushort, string>();

        public static int btScanSetProperty(uint id, IntPtr value)
        {
            int size;
            if (!sizes.TryGetValue(id, out size)) return -1;
            byte[] block = new byte[size];
            Marshal.Copy(value, block, 0, size);
            properties[id] = block;
            return 0;
        }

        public static int btScanGetProperty(uint id, IntPtr value)
        {
            byte[] block;
            if (!properties.TryGetValue(id, out block)) return -1;
            Marshal.Copy(block, 0, value, block.Length);
            return 0;
        }

        public static int btScanRegisterFormat(ushort number, ushort valid, StringBuilder format, ushort leftMargin, ushort rightMargin)
        {
            formats[number] = valid + "," + format + "," + leftMargin + "," + rightMargin;
            return 0;
        }

        public static int btScanSaveOCRConfig(StringBuilder file, int readOnly)
        {
            try
            {
                string path = file.ToString().Replace('\\', '/');
                if (File.Exists(path)) File.SetAttributes(path, FileAttributes.Normal);
                List<string> lines = new List<string>();
                foreach (KeyValuePair<uint, byte[]> p in properties) lines.Add("property=" + p.Key + "=" + Convert.ToBase64String(p.Value));
                foreach (KeyValuePair<ushort, string> f in formats) lines.Add("format=" + f.Key + "=" + f.Value);
                File.WriteAllLines(path, lines.ToArray());
                if (readOnly != 0) File.SetAttributes(path, FileAttributes.ReadOnly);
                return 0;
            }
            catch (Exception) { return -1; }
        }

        public static int btScanLoadOCRConfig(StringBuilder file)
        {
            try
            {
                Dictionary<uint, byte[]> readProperties = new Dictionary<uint, byte[]>();
                Dictionary<ushort, string> readFormats = new Dictionary<ushort, string>();
                foreach (string line in File.ReadAllLines(file.ToString().Replace('\\', '/')))
                {
                    string[] part = line.Split(new[] { '=' }, 3);
                    if (part[0] == "property") readProperties[uint.Parse(part[1])] = Convert.FromBase64String(part[2]);
                    else if (part[0] == "format") readFormats[ushort.Parse(part[1])] = part[2];
                    else return -1;
                }
                properties = readProperties;
                formats = readFormats;
                return 0;
            }
            catch (Exception) { return -1; }
        }
    }
}
