using System;
using System.IO;
using System.Windows.Forms;

namespace BarcodeDuplicator
{
    internal static class Program
    {
        /// <summary>
        /// The values that FileWatcher reads from the current file.
        /// </summary>
        public static FileContent fileContent = new FileContent();

        private static MainForm mainForm;

        [STAThread]
        private static void Main()
        {
            ConfigXML.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.xml"));
            Application.EnableVisualStyles();
            Application.Run(CreateForm());
        }

        /// <summary>
        /// Creates the main window, which starts FileWatcher when it opens and stops it when it
        /// closes.
        /// </summary>
        public static MainForm CreateForm()
        {
            mainForm = new MainForm();
            mainForm.Load += (sender, e) => FileWatcher.Run();
            mainForm.FormClosed += (sender, e) => FileWatcher.Stop();
            return mainForm;
        }

        /// <summary>
        /// Shows fileContent's values in the window, on its UI thread, then clears them so the
        /// next file starts empty.
        /// </summary>
        public static void SetFormContent()
        {
            mainForm.Invoke((MethodInvoker)delegate
            {
                for (var name = default(FileContentName); name <= (FileContentName)fileContent.GetLastValue(); name++)
                {
                    object value = fileContent.GetValue(name.ToString());
                    mainForm.Controls[name.ToString()].Text = value is DateTime ? ((DateTime)value).ToShortDateString() : (string)value;
                }
            });
            fileContent.SetAllToNull();
        }
    }
}
