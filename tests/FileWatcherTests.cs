/*
 * Drives FileWatcher through the real window. Files dropped into the temp import folder must
 * appear in the four text boxes and then be deleted, and fields missing from a later file must
 * show empty. Nothing may be imported after the window closes. A file held open without sharing
 * must survive. WaitFor pumps window messages, because SetFormContent invokes onto the UI thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BarcodeDuplicator.Tests
{
    public class FileWatcherTests
    {
        [Fact]
        public void ImportShowsEachFileInTheWindowAndDeletesItUntilTheWindowCloses()
        {
            string folder = TestConfig.Load();
            MainForm form = Program.CreateForm();
            try
            {
                form.Show();
                // Each line carries a four-digit code after three leading digits: 3000 holds
                // PatID, and 3101 to 3103 hold surname, first name and birth date.
                string first = Write(folder, "01380006301\r\n006300\r\n014300012345\r\n0193101M\u00fcller\r\n0143102Anna\r\n017310324121980\r\n");
                // Checking PatID waits for the window update as well as the deletion.
                WaitFor(() => !File.Exists(first) && form.Controls["PatID"].Text != "");
                Assert.Equal(new[] { "12345", "M\u00fcller", "Anna", new DateTime(1980, 12, 24).ToShortDateString() }, Fields(form));

                string second = Write(folder, "014300067890\r\n0143102Bernd\r\n");
                WaitFor(() => !File.Exists(second) && form.Controls["PatID"].Text != "12345");
                // SetFormContent cleared surname and birthday after the first file, so they are
                // empty here.
                Assert.Equal(new[] { "67890", "", "Bernd", "" }, Fields(form));
            }
            finally
            {
                form.Close();
            }

            string afterClose = Write(folder, "014300011111\r\n");
            // The condition is never met, so this just pumps messages for one second.
            WaitFor(() => false, 1);
            Assert.True(File.Exists(afterClose));
        }

        [Fact]
        public void LockedFileIsLeftInPlace()
        {
            string folder = TestConfig.Load();
            FileWatcher.Run();
            string path = Path.Combine(folder, "locked.gdt");
            try
            {
                using (var stream = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    byte[] line = Encoding.ASCII.GetBytes("014300012345\r\n");
                    stream.Write(line, 0, line.Length);
                    stream.Flush();
                    // The handle is held for five seconds with FileShare.None, so reads fail
                    // meanwhile.
                    Thread.Sleep(5000);
                }
                Thread.Sleep(1000);
            }
            finally
            {
                FileWatcher.Stop();
            }
            // The file must still be there a second after the lock is released.
            Assert.True(File.Exists(path));
        }

        private static string Write(string folder, string content)
        {
            string path = Path.Combine(folder, Guid.NewGuid() + ".gdt");
            // ISO-8859-1 stores ü as a single byte.
            File.WriteAllText(path, content, Encoding.GetEncoding("ISO-8859-1"));
            return path;
        }

        /// <summary>
        /// Keeps the window's messages flowing until done() or the seconds have passed.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime start = DateTime.Now;
            while (!done() && (DateTime.Now - start).TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static string[] Fields(Form form)
        {
            // Reads the boxes in FileContentName order, using the names MainForm gave them.
            return Enum.GetNames(typeof(FileContentName)).Select(name => form.Controls[name].Text).ToArray();
        }
    }
}
