/*
 * Declares a delegate for drawing one bound row into given bounds with brushes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SCAN
{
    public delegate void PaintEventHandler(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight);
}
