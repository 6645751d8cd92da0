/*
 * Wraps file access under a root Path, which subclasses set, and locates a "MaskFit" data
 * directory with a "Restore" subdirectory inside it. Read, Write and Delete each have a
 * DirectoryInfo overload, a Path-relative overload and a directory-string overload that does the
 * work. A null directory or path gives null or false instead of an exception. StorageCard is the
 * subclass shown here, and it is created only through AllStorageCards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MaskFit.Models.Json;
using String = System.String;

namespace MaskFit.Models
{
    public abstract class StorageInfo
    {
        public const string MaskFitDirectory = "MaskFit";
        /// <summary>
        /// Combined with Path, so a Path of "\Storage_Card" gives "\Storage_Card\MaskFit\Restore".
        /// </summary>
        public const string MaskFitRestoreDirectory = MaskFitDirectory + "\\Restore";
        public string Path { get; protected set; }

        public string Read(DirectoryInfo dir, string fileName)
        {
            if (dir == null)
            {
                return null;
            }
            return Read(dir.FullName, fileName);
        }

        public string Read(string fileName)
        {
            return Read(this.Path, fileName);
        }

        /// <summary>
        /// Returns null both when dirPath is null and when the file does not exist, so callers
        /// cannot tell these apart; otherwise it returns the whole file as text.
        /// </summary>
        protected string Read(string dirPath, string fileName)
        {
            if (dirPath == null)
            {
                return null;
            }
            String fullName = System.IO.Path.Combine(dirPath, fileName);
            FileInfo fileInfo = new FileInfo(fullName);
            if (!fileInfo.Exists)
            {
                return null;
            }
            using (StreamReader reader = File.OpenText(fullName))
            {
                return reader.ReadToEnd();
            }
        }

        public DirectoryInfo GetMaskFitDirectory()
        {
            String fullName = System.IO.Path.Combine(this.Path, MaskFitDirectory);
            DirectoryInfo di = new DirectoryInfo(fullName);
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                    // Exists was already read above and is cached, so Refresh is needed for the
                    // returned object to report Exists as true, which IsDatabaseWritable checks.
                    di.Refresh();
                }
                catch (IOException)
                {
                    // Only IOException becomes a null result; other exceptions from Create reach
                    // the caller.
                    di = null;
                }
            }
            GetMaskFitRestoreDirectory(); // will create Restore directory as well if not exist
            return di;
        }

        public DirectoryInfo GetMaskFitRestoreDirectory()
        {
            // Creates the subdirectory when it is missing and returns null if creation throws
            // IOException.
            String fullName = System.IO.Path.Combine(this.Path, MaskFitRestoreDirectory);
            DirectoryInfo di = new DirectoryInfo(fullName);
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                }
                catch (IOException)
                {
                    di = null;
                }
            }
            return di;
        }

        public FileInfo[] GetMaskFitFiles(string pattern)
        {
            DirectoryInfo dir = GetMaskFitDirectory();
            if (dir == null)
            {
                // An empty array rather than null lets callers loop without a null check when the
                // directory is unavailable.
                return new FileInfo[0];
            }
            // Ordered by lowercased name, so "b.txt" and "A.txt" come back as "A.txt", "b.txt".
            return dir.GetFiles(pattern).OrderBy(str => str.Name.ToLower()).ToArray();
        }

        public bool IsDatabaseWritable
        {
            get
            {
                DirectoryInfo maskFitDir = this.GetMaskFitDirectory(); // this may CREATE the directory
                // True only if the directory exists and lacks the ReadOnly attribute.
                return (maskFitDir != null) && maskFitDir.Exists && ((maskFitDir.Attributes & FileAttributes.ReadOnly) == 0);
            }
        }

        public bool Write(DirectoryInfo dir, string fileName, Value jVal)
        {
            if (dir == null)
            {
                return false;
            }
            return Write(dir.FullName, fileName, jVal);
        }

        public bool Write(string fileName, Value jVal)
        {
            return Write(this.Path, fileName, jVal);
        }

        /// <summary>
        /// FileMode.Create replaces any existing content. The text of jVal is written as UTF-8, and
        /// any exception, including one from a null jVal, gives false.
        /// </summary>
        protected bool Write(string dirPath, string fileName, Value jVal)
        {
            if (dirPath == null)
            {
                return false;
            }
            String fullName = System.IO.Path.Combine(dirPath, fileName);
            try
            {
                using (FileStream fileStream = File.Open(fullName, FileMode.Create, FileAccess.Write))
                {
                    Byte[] buffer = Encoding.UTF8.GetBytes(jVal.ToString());
                    fileStream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This public overload appends with FileMode.Append and creates the file when it is
        /// missing, so repeated calls add text at the end.
        /// </summary>
        public bool Write(string dirPath, string fileName, string Val)
        {
            if (dirPath == null)
            {
                return false;
            }
            String fullName = System.IO.Path.Combine(dirPath, fileName);
            try
            {
                using (FileStream fileStream = File.Open(fullName, FileMode.Append, FileAccess.Write))
                {
                    Byte[] buffer = Encoding.UTF8.GetBytes(Val);
                    fileStream.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool Delete(DirectoryInfo dir, string fileName)
        {
            if (dir == null)
            {
                return false;
            }
            return Delete(dir.FullName, fileName);
        }

        public bool Delete(string fileName)
        {
            return Delete(this.Path, fileName);
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so true means the file is gone or was
        /// never there.
        /// </summary>
        protected bool Delete(string dirPath, string fileName)
        {
            if (dirPath == null)
            {
                return false;
            }
            String fullName = System.IO.Path.Combine(dirPath, fileName);
            try
            {
                File.Delete(fullName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public class StorageCard : StorageInfo
    {
        private const string StorageCard1 = "Storage_Card";

        /// <summary>
        /// Only one fixed root-level path is probed, so the array holds zero or one card.
        /// </summary>
        public static StorageCard[] AllStorageCards()
        {
            List<StorageCard> cards = new List<StorageCard>();
            {
                string path = "\\" + StorageCard1;
                DirectoryInfo fileInfo = new DirectoryInfo(path);
                if (fileInfo.Exists)
                {
                    cards.Add(new StorageCard(path));
                }
            }
            return cards.ToArray();
        }

        public static StorageCard First
        {
            get
            {
                // Null when no card directory exists, so callers must check the result.
                StorageCard[] cards = AllStorageCards();
                if (cards.Length == 0)
                {
                    return null;
                }
                return cards[0];
            }
        }

        /// <summary>
        /// Private, so instances come only from AllStorageCards after the directory has been found.
        /// </summary>
        private StorageCard(String path)
        {
            this.Path = path;
        }
    }
}
