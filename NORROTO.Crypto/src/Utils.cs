/*
 * Thin wrappers that read a whole file into a byte array and write a byte array to a file,
 * replacing any existing content.
 */
using System.IO;

namespace NORROTO.Crypto
{
    public static class Utils
    {
        public static byte[] ReadByteFileContent(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        public static void WriteByteFileContent(string fileName, byte[] content)
        {
            File.WriteAllBytes(fileName, content);
        }
    }
}
