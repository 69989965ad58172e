// Replacement: the zip utility; unpacks an .xlsx package to a temp folder and packs a folder back into a zip.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace SDLZipUtil
{
    public class ZipUtils
    {
        public string Extract(string fileName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "xlsx_" + Guid.NewGuid().ToString("N"));
            try
            {
                ZipFile.ExtractToDirectory(fileName, folder);
            }
            catch
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                throw;
            }
            return folder;
        }

        public void delete(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            string path = folder.Replace('/', Path.DirectorySeparatorChar);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public void Compress(string folder, string targetFile)
        {
            string root = Path.GetFullPath(folder.Replace('/', Path.DirectorySeparatorChar))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            List<string> files = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            string contentTypes = Path.Combine(root, "[Content_Types].xml");
            int index = files.FindIndex(f => string.Equals(f, contentTypes, StringComparison.OrdinalIgnoreCase));
            if (index > 0)
            {
                string first = files[index];
                files.RemoveAt(index);
                files.Insert(0, first);
            }

            if (File.Exists(targetFile))
            {
                File.Delete(targetFile);
            }
            using (ZipArchive archive = ZipFile.Open(targetFile, ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    string entryName = file.Substring(root.Length + 1).Replace('\\', '/');
                    archive.CreateEntryFromFile(file, entryName, CompressionLevel.Optimal);
                }
            }
        }
    }
}
