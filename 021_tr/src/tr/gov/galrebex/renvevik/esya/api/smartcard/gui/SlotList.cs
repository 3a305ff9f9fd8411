/*
 * Builds a fixed-size modal picker entirely in code: a list box holding the items with the first
 * one preselected, plus OK and Cancel buttons registered as accept and cancel buttons, so Enter
 * and Escape close it as well. The caller shows it with ShowDialog and then reads the index.
 */
using System.Drawing;
using System.Windows.Forms;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.gui
{
    /// <summary>
    /// Dialog that lists the given items (terminals, certificates) and lets the user pick one; ShowDialog gives OK
    /// when an item was chosen, and getSelectedIndex() is its position.
    /// </summary>
    public class SlotList : Form
    {
        private readonly ListBox mList = new ListBox();

        public SlotList(Control aParent, Icon aIcon, string[] aItems, string aTitle)
        {
            Text = aTitle;
            if (aIcon != null)
                Icon = aIcon;
            // aParent is used only to pick the start position; CenterParent takes effect when the
            // dialog is shown with an owner.
            StartPosition = aParent != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(360, 220);

            mList.SetBounds(10, 10, 340, 160);
            mList.Items.AddRange(aItems);
            // With no items nothing is selected, so getSelectedIndex gives -1 even after OK.
            if (aItems.Length > 0)
                mList.SelectedIndex = 0;
            // Setting DialogResult on a modal form closes it, so double-clicking an item acts like
            // OK.
            mList.DoubleClick += (sender, e) => { if (mList.SelectedIndex >= 0) DialogResult = DialogResult.OK; };

            // A button's DialogResult closes the modal form with that result, so no click handler
            // is needed.
            Button ok = new Button { Text = "Tamam", DialogResult = DialogResult.OK };
            ok.SetBounds(190, 180, 75, 28);
            Button cancel = new Button { Text = "İptal", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(275, 180, 75, 28);

            Controls.Add(mList);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int getSelectedIndex()
        {
            return mList.SelectedIndex;
        }
    }
}
