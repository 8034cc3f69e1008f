/*
 * Watches the configured import folder for matching files that are changed or renamed. Each such
 * file is waited on until it opens exclusively, then its lines are fed to the shared
 * Program.fileContent, the file is deleted and Program.SetFormContent is called. Run must come
 * before Stop.
 */
using System;
using System.IO;
using System.Text;

namespace BarcodeDuplicator
{
    public static class FileWatcher
    {
        private static FileSystemWatcher fileWatcher;

        public static void Run()
        {
            try
            {
                fileWatcher = new FileSystemWatcher();
                // With no import path, the watcher is created but has no handlers and is never
                // enabled.
                if (ConfigXML.ImportPath != null)
                {
                    fileWatcher.Path = ConfigXML.ImportPath;
                    fileWatcher.NotifyFilter = NotifyFilters.LastAccess | NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName;
                    fileWatcher.Filter = ConfigXML.SearchFilter;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("FileWatcher -> ImportPath is null");
                    return;
                }
                fileWatcher.Changed += new FileSystemEventHandler(FileHandler);
                fileWatcher.Renamed += new RenamedEventHandler(FileHandler);
                fileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception e)
            {
                Stop();
                throw e;
            }
        }

        /// <summary>
        /// Throws if Run was never called, since fileWatcher is assigned only there.
        /// </summary>
        public static void Stop()
        {
            fileWatcher.EnableRaisingEvents = false;
            fileWatcher.Dispose();
        }

        /// <summary>
        /// Opening with FileShare.None fails while any other handle is open; a missing file also
        /// raises an IOException and so counts as locked.
        /// </summary>
        private static bool IsLocked(FileInfo file)
        {
            try
            {
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }

            //file is not locked
            return false;
        }

        private static void FileHandler(object source, FileSystemEventArgs file)
        {
            if (file.ChangeType == WatcherChangeTypes.Changed || file.ChangeType == WatcherChangeTypes.Renamed)
            {
                try
                {
                    // Suspends further events while this file is read and deleted; the finally
                    // block turns them back on even if processing throws.
                    fileWatcher.EnableRaisingEvents = false;

                    var fileInfo = new FileInfo(file.FullPath);
                    var tstart = DateTime.Now;
                    bool isUnlocked = true;

                    // Polls without pausing until the file opens or the Seconds component of the
                    // elapsed time exceeds three, so a missing file always runs to the timeout.
                    while (IsLocked(fileInfo))
                    {
                        if ((DateTime.Now - tstart).Seconds > 3)
                        {
                            // On timeout the file is left in place.
                            isUnlocked = false;
                            break;
                        }
                    }

                    // Empty files are neither read nor deleted.
                    if (isUnlocked && fileInfo.Length > 0)
                    {
                        // A byte order mark in the file overrides the configured encoding.
                        using (StreamReader sr = new StreamReader(fileInfo.FullName, Encoding.GetEncoding(ConfigXML.Zeichensatz), true))
                        {
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                // Each line holds a three-character prefix, a four-character key
                                // and the value; e.g. "0143101Smith" gives key "3101" and value
                                // "Smith". At least one value character is required.
                                if (!string.IsNullOrWhiteSpace(line) && line.Length > 7)
                                {
                                    Program.fileContent.SetValue(line.Substring(3, 4), line.Substring(7));
                                }
                            }
                        }
                        // The file is deleted only after every line has been read, so a read error
                        // leaves it in place.
                        fileInfo.Delete();
                        Program.SetFormContent();
                    }
                }
                finally
                {
                    fileWatcher.EnableRaisingEvents = true;
                }
            }
        }
    }
}
