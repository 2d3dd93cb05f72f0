using System;
using System.Drawing;
using System.Windows.Forms;
namespace SCAN
{
    /// <summary>
    /// Asks whether to edit a confirmed row of Form_InboundSimple; OK opens the quantity edit for
    /// that row.
    /// </summary>
    public partial class Form_InboundMsgOKCancel : Form
    {
        public Form_InboundMsgOKCancel(string message, Color color, System.Collections.Generic.List<SCAN.lib.db.HT_IB> inboundItems, int selectedIndex)
        {
            InitializeComponent();
            this.lblMessage.Text = message;
            this.lblMessage.ForeColor = color;
            this.inboundItems = inboundItems;
            this.currentItem = selectedIndex;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The edit runs modally, so the list is updated before this dialog closes and the
            // inbound screen rebuilds its grid.
            Form form_edit = new Form_EditQtyInboundSimple(inboundItems, currentItem);
            form_edit.ShowDialog();
            form_edit.Dispose();
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
