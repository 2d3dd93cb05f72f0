/*
 * Replaces the grid column's own painting with a call to the OnPaint event, handing on each
 * argument the grid passes unchanged.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SCAN
{
    internal class DataGridTextBoxColumnStyle : DataGridTextBoxColumn
    {
        public event PaintEventHandler OnPaint;
        protected override void Paint(Graphics g, Rectangle Bounds, CurrencyManager Source, int RowNum, Brush BackBrush, Brush ForeBrush, bool AlignToRight)
        {
            OnPaint(g, Bounds, Source, RowNum, BackBrush, ForeBrush, AlignToRight);
        }
    }
}
