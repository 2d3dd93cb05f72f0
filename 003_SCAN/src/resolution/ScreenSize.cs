/*
 * Scales a control and its direct children by one half or by two; MainForm2 calls the halving
 * direction on 240-pixel-wide screens. Only top.Controls is visited, so controls nested inside
 * containers keep their size.
 */
using System; 
using System.Windows.Forms; 
using System.Resources; 
using Microsoft.WindowsCE.Forms; 
using System.Drawing; 

namespace SCAN.resolution
{
    ///////////////////////////////////////////////////////////////////////////////////
    //! VGA/QVGA解像度変換クラス
    ///////////////////////////////////////////////////////////////////////////////////
    class ScreenSize
    {
        /// <summary>
        /// Halves position, size and font, and the int cast truncates odd values: a button at Left
        /// 5, Width 91 ends at Left 2, Width 45. Calling QVGAtoVGA afterwards therefore does not
        /// restore odd values.
        /// </summary>
        public static void VGAtoQVGA(Control top)
        {
            foreach (Control ctrl in top.Controls)
            {
                //位置とサイズの調整 
                ctrl.Left = (int)(ctrl.Left * 0.5);
                ctrl.Top = (int)(ctrl.Top * 0.5);
                ctrl.Width = (int)(ctrl.Width * 0.5);
                ctrl.Height = (int)(ctrl.Height * 0.5);

                //フォントの調整   
                try
                {
                    // A font that cannot be created is skipped for that child only. The top-level
                    // font change below has no catch, so its exception reaches the caller.
                    ctrl.Font = new Font(ctrl.Font.Name, (float)(ctrl.Font.Size * 0.5), ctrl.Font.Style);
                }
                catch (NotSupportedException) { }
            }
            //topコントロールの位置とサイズの調整 
            top.Left = (int)(top.Left * 0.5);
            top.Top = (int)(top.Top * 0.5);
            top.Width = (int)(top.Width * 0.5);
            top.Height = (int)(top.Height * 0.5);
            top.Font = new Font(top.Font.Name, (float)(top.Font.Size * 0.5), top.Font.Style);
        }

        public static void QVGAtoVGA(Control top)
        {
            foreach (Control ctrl in top.Controls)
            {
                //位置とサイズの調整 
                ctrl.Left = ctrl.Left * 2;
                ctrl.Top = ctrl.Top * 2;
                ctrl.Width = ctrl.Width * 2;
                ctrl.Height = ctrl.Height * 2;

                //フォントの調整   
                try
                {
                    ctrl.Font = new Font(ctrl.Font.Name, ctrl.Font.Size * 2, ctrl.Font.Style);
                }
                catch (NotSupportedException) { }
            }
            //topコントロールの位置とサイズの調整 
            top.Left = top.Left * 2;
            top.Top = top.Top * 2;
            top.Width = top.Width * 2;
            top.Height = top.Height * 2;
            top.Font = new Font(top.Font.Name, top.Font.Size * 2, top.Font.Style);
        }
    }
}
