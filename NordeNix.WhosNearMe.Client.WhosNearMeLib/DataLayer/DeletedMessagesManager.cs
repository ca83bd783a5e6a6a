/*
 * Keeps a small text file of key=value lines that maps a profile id to the tick count of the last
 * message seen when that conversation was deleted. Both public methods take the same lock and
 * reread the whole file through Load. DeleteMessage then rewrites the file in full, so reads and
 * writes from different threads never interleave.
 */
using System;
using System.Collections;
using System.IO;

namespace NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer
{
    /// <summary>
    /// Remembers, per conversation partner, the time of the last message when the conversation was
    /// deleted, in DeletedMessages.dat beside the settings, so it stays hidden after a restart.
    /// </summary>
    public static class DeletedMessagesManager
    {
        private static readonly object mSync = new object();

        public static void DeleteMessage(int profileId, DateTime lastMessageTimestamp)
        {
            lock (mSync)
            {
                Hashtable deleted = Load();
                // Assigning by key replaces any earlier entry, so deleting the same conversation
                // twice keeps only the newer time, e.g. 5=100 then 5=200 leaves just 5=200.
                deleted[profileId] = lastMessageTimestamp.Ticks;

                using (StreamWriter sw = new StreamWriter(FilePathBuilder.GetPathForFilename("DeletedMessages.dat"), false))
                {
                    foreach (DictionaryEntry entry in deleted)
                        sw.WriteLine(entry.Key + "=" + entry.Value);
                    sw.Close();
                }
            }
        }

        public static DateTime GetLastDeletedMessageTime(int profileId)
        {
            lock (mSync)
            {
                Hashtable deleted = Load();
                // Returns DateTime.MinValue for a partner never deleted, so any real message time
                // compares later than it.
                return deleted.Contains(profileId) ? new DateTime((long)deleted[profileId]) : DateTime.MinValue;
            }
        }

        private static Hashtable Load()
        {
            Hashtable deleted = new Hashtable();
            string filePath = FilePathBuilder.GetPathForFilename("DeletedMessages.dat");

            if (File.Exists(filePath))
            {
                foreach (string line in File.ReadAllLines(filePath))
                {
                    string[] parts = line.Split('=');
                    // Lines that do not split into exactly two parts are skipped rather than read.
                    if (parts.Length == 2)
                        deleted[int.Parse(parts[0])] = long.Parse(parts[1]);
                }
            }

            return deleted;
        }
    }
}
