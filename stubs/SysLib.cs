// Stand-in for the handheld's system library (Bt.SysLib): buzzer and vibrator are lines on
// standard error; terminal parameters are kept by id.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bt.LibDef;

namespace Bt.SysLib
{
    public static class Device
    {
        public static int btBuzzer(int on, BT_BUZZER_PARAM param)
        {
            Console.Error.WriteLine("buzzer: " + param.dwCount + " x " + param.dwOn + " ms");
            return 0;
        }

        public static int btVibrator(int on, BT_VIBRATOR_PARAM param)
        {
            Console.Error.WriteLine("vibrator: " + param.dwCount + " x " + param.dwOn + " ms");
            return 0;
        }
    }

    public static class Terminal
    {
        private static readonly Dictionary<uint, string> parameters = new Dictionary<uint, string>();

        /// <summary>The value is a null-terminated Unicode string.</summary>
        public static int btSetHandyParameter(uint id, IntPtr value)
        {
            parameters[id] = Marshal.PtrToStringUni(value);
            return 0;
        }

        /// <summary>Writes the value back as a null-terminated Unicode string of 32 characters at most.</summary>
        public static int btGetHandyParameter(uint id, IntPtr value)
        {
            string text;
            if (!parameters.TryGetValue(id, out text)) return -1;
            if (text.Length > 32) text = text.Substring(0, 32);
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(text + '\0');
            Marshal.Copy(bytes, 0, value, bytes.Length);
            return 0;
        }
    }
}
