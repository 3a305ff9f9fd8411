/*
 * Styled WinForms buttons: the base sets a flat look with a matching border and bold white Calibri
 * text, and KeypadButton adds a 30 by 30 key labelled from its name.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenleNo.UIExtensions
{
    public class MivaDorButton : Button
    {
        public MivaDorButton()
        {
            this.BackColor = ColorTranslator.FromHtml("#d9712e");
            this.Font = new Font("Calibri", 12, FontStyle.Bold);
            this.ForeColor = Color.White;
            this.FlatAppearance.BorderColor = ColorTranslator.FromHtml("#d9712e");
            this.FlatAppearance.BorderSize = 1;
            this.FlatStyle = FlatStyle.Flat;
        }
    }

    public class KeypadButton:MivaDorButton
    {
        public KeypadButton(string name)
        {
            
            Height = 30;
            Width = 30;
            this.Name = name;
            // The label is the name's last character, e.g. key7 shows 7.
            this.Text = Name[Name.Length-1].ToString();
        }
    }
}
