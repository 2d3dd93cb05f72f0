// Stand-in for Microsoft.WindowsCE.Forms on the device: a message window and its message.
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsCE.Forms
{
    public struct Message
    {
        public int Msg;
        public IntPtr WParam;
        public IntPtr LParam;
    }

    /// <summary>
    /// A window that receives the device's messages. Each live one is kept, with a hidden control
    /// made on the thread that created it, so messages reach it on that (UI) thread.
    /// </summary>
    public class MessageWindow : IDisposable
    {
        internal static readonly List<MessageWindow> Live = new List<MessageWindow>();
        private readonly System.Windows.Forms.Control uiThread = new System.Windows.Forms.Control();

        public MessageWindow()
        {
            uiThread.CreateControl();
            lock (Live) Live.Add(this);
            Bt.ScanLib.Control.StartTrigger();
        }

        protected virtual void WndProc(ref Message m) { }

        internal void Post(int msg, int wParam)
        {
            Action deliver = () =>
            {
                Message m = new Message { Msg = msg, WParam = new IntPtr(wParam) };
                WndProc(ref m);
            };
            if (uiThread.InvokeRequired) uiThread.Invoke(deliver);
            else deliver();
        }

        public void Dispose()
        {
            lock (Live) Live.Remove(this);
            uiThread.Dispose();
        }
    }
}
