/*
 * Builds the small input dialogs on a fixed grid whose rows are 45 pixels apart. Add places a
 * caption and a text box on a row, AddButton places a button with its click handler, and Dialog
 * sizes and styles the form for a given number of rows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Check_Solrirex
{
    /// <summary>
    /// Lays out one captioned text box a row, for the small input forms.
    /// </summary>
    static class FormFields
    {
        public static TextBox Add(Form form, string name, string caption, int row)
        {
            Label label = new Label();
            label.Text = caption;
            // Row r sits at y = 20 + 45r, so row 2 is at 110. The caption is at x 260, to the
            // right of the 230-wide box at x 20.
            label.Location = new Point(260, 20 + row * 45);
            label.Size = new Size(140, 30);
            TextBox box = new TextBox();
            box.Name = name;
            box.Location = new Point(20, 20 + row * 45);
            box.Size = new Size(230, 30);
            form.Controls.Add(label);
            form.Controls.Add(box);
            return box;
        }

        public static Button AddButton(Form form, string name, string text, int x, int row, System.EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Location = new Point(x, 20 + row * 45);
            button.Size = new Size(150, 45);
            button.Click += click;
            form.Controls.Add(button);
            return button;
        }

        public static void Dialog(Form form, string text, int rows)
        {
            // The height is 40 + 45 × rows, so a form passing 4 for controls on rows 0 to 3 gets
            // 220. Controls already added that have no font of their own inherit the font set
            // here.
            form.ClientSize = new Size(420, 40 + rows * 45);
            form.Font = new Font("Benyamin", 12F);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Text = text;
        }
    }
}
