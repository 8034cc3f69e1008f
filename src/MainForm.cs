using System;
using System.Windows.Forms;

namespace BarcodeDuplicator
{
    /// <summary>
    /// The main window: a label and a read-only text box for each FileContentName, the box named
    /// after it.
    /// </summary>
    internal class MainForm : Form
    {
        public MainForm()
        {
            Text = "BarcodeDuplicator";
            ClientSize = new System.Drawing.Size(320, 144);
            foreach (FileContentName name in Enum.GetValues(typeof(FileContentName)))
            {
                int top = 12 + (int)name * 32;
                Controls.Add(new Label { Text = name.ToString(), Left = 12, Top = top + 3, Width = 80 });
                Controls.Add(new TextBox { Name = name.ToString(), ReadOnly = true, Left = 100, Top = top, Width = 200 });
            }
        }
    }
}
