/*
 * Static helpers that pack a directory tree into a zip and unpack one, using SharpZipLib's
 * FastZip. The public static string fields name files and folders of the archive layout. DoExport
 * first writes a version marker file into the source directory and then zips that whole tree, so
 * the marker ends up inside the archive. DoImport extracts an archive into a target folder.
 */
using System.IO;

using NORROTO.Kernel;
using ICSharpCode.SharpZipLib.Zip;

namespace ZipArchive
{
    public class ZipArchive
    {
        public static string ZipFormatVersion = "0";
        public static string VersionFile = "ZipFormatVersion";
        public static string ClientFolder = "Client_";
        public static string UserFolder = "User_";
        public static string MessagesFolder = "Messages";
        public static string Id_Client = "id_Client";
        public static string Id_User = "id_User";
        public static string MessageFile = "$$message.xml";
        public static string SenderUserFile = "SenderUser.xml";
        public static string SenderClientFile = "SenderClient.xml";
        public static string UserFile = "User_";
        public static string GroupFile = "Group_";
        public static string ClientFile = "Client_";
        public static string AttachmentsFolder = "Attachments";
        public static string NotesFolder = "NotesFolder";
        public static string LetterNotes = "LetterNotes";
        public static string ClientNotes = "ClientNotes";

        public static void DoExport(string pathFileZip, string pathFileDirectory)
        {
            // Passing false replaces any existing marker rather than appending to it, and the file
            // stays in the source directory after export.
            using (StreamWriter SW = new StreamWriter(Path.Combine(pathFileDirectory, VersionFile), false))
            {
                SW.WriteLine(ZipFormatVersion);
                SW.Flush();
                SW.Close();
            }

            FastZip FastZip = new FastZip();
            FastZip.CreateEmptyDirectories = true;
            // Recursion is on, so subfolders are included, and empty folders are kept because of
            // the flag set above.
            FastZip.CreateZip(pathFileZip, pathFileDirectory, true, "");
        }

        public static void DoImport(string pathFileZip, string pathForExtractFile)
        {
            FastZip fastZip = new FastZip();
            fastZip.ExtractZip(pathFileZip, pathForExtractFile, "");
        }
    }
}
