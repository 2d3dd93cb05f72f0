using System;
using System.Windows.Forms;

namespace SCAN
{
    static class Program
    {
        /// <summary>
        /// Main entry point
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The login form is the root form, so the application exits when it closes.
            Application.Run(new Form_Login());
        }
    }
} //end of namespace SCAN
