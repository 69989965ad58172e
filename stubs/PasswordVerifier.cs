// Replacement: the password verifier; tells whether an .xlsx can be opened (missing, locked, encrypted, corrupt or valid).
using System.IO;
using System.IO.Compression;

namespace SdlOffice12PasswordVerifier
{
    public class PasswordVerifier
    {
        public enum VerifierResult
        {
            Valid,
            FileNotFound,
            SharingViolation,
            PasswordProtected,
            CorruptFile
        }

        private static readonly byte[] OleSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
        private static readonly byte[] ZipSignature = { 0x50, 0x4B, 0x03, 0x04 };

        public VerifierResult ValidateFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return VerifierResult.FileNotFound;
            }

            byte[] header = new byte[8];
            int read = 0;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    int n;
                    while (read < header.Length && (n = stream.Read(header, read, header.Length - read)) > 0)
                    {
                        read += n;
                    }
                }
            }
            catch (FileNotFoundException)
            {
                return VerifierResult.FileNotFound;
            }
            catch (DirectoryNotFoundException)
            {
                return VerifierResult.FileNotFound;
            }
            catch (IOException)
            {
                return VerifierResult.SharingViolation;
            }

            if (StartsWith(header, read, OleSignature))
            {
                return VerifierResult.PasswordProtected;
            }
            if (!StartsWith(header, read, ZipSignature))
            {
                return VerifierResult.CorruptFile;
            }
            try
            {
                using (ZipFile.OpenRead(path))
                {
                }
            }
            catch (System.Exception)
            {
                return VerifierResult.CorruptFile;
            }
            return VerifierResult.Valid;
        }

        public string GetErrorMessage(VerifierResult result)
        {
            switch (result)
            {
                case VerifierResult.FileNotFound:
                    return "Specified file does not exist";
                case VerifierResult.SharingViolation:
                    return "Access denied on the file as it is opened and locked by another application.";
                case VerifierResult.PasswordProtected:
                    return "This file could not be opened because it is password protected.";
                default:
                    return "Unable to open the file, since it is not in Microsoft Office Excel file format.";
            }
        }

        private static bool StartsWith(byte[] data, int length, byte[] signature)
        {
            if (length < signature.Length)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
