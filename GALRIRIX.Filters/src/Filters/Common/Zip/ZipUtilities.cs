/*
 * Packs a byte array into a one-entry ZIP archive in memory, and unpacks a named entry back into
 * bytes, using SharpZipLib streams over MemoryStream. Both methods set the library's static
 * entry-name code page before they start, so that setting is shared by every ZIP operation in the
 * process. Neither method throws to its caller: on an exception it shows the exception text
 * through Alert.Warning on UserFilter.FormForAlert and returns null, so a null result means either
 * a null input or a failure.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using GALRIRIX.Common;
using GALRIRIX.Filters.UserDefined;

namespace GALRIRIX.Filters.Common.Zip
{
	///<summary>
	///Упаковка и распаковка эл. документов.
	///</summary>
	public class ZipUtilities
	{
		// Compresses the bytes.
		public static byte[] CompressBytes(string entryname, byte[] buffer) 
		{
            if (buffer == null)
			{
				return null;
			}
			try
			{
			    // CodePage is static, so this changes the encoding of entry names for every later
			    // ZipStrings use, not only for this archive.
			    ZipStrings.CodePage = 866; //Windows 2000 RUSSIAN
				MemoryStream ms = new MemoryStream();
				ZipOutputStream zs = new ZipOutputStream(ms);
				zs.SetLevel(9); // 9 - maximum compression
			    ZipEntry entry   = new ZipEntry(entryname);
				// The entry carries the current time, so compressing the same bytes twice gives
				// different archives.
				entry.DateTime = DateTime.Now;

			    zs.PutNextEntry(entry);

				MemoryStream docStream = new MemoryStream(buffer);
				int size = 1024;
				byte[] chunk = new byte[size];
				//ZIP резервирует байты под метаданные входного потока, т.е. даже пустой поток имеет размер, отличный от нуля.
				while (true) 
				{
					int read = docStream.Read(chunk, 0, chunk.Length);
					if (read <= 0)
						break;
					zs.Write(chunk, 0, read);
				}
				
				// Finish completes the archive. ToArray still works after Close because a closed
				// MemoryStream keeps its contents.
				zs.Finish();
				zs.Close();
				ms.Close();
                return ms.ToArray();
			}
			catch(Exception e)
			{
                Alert.Warning(UserFilter.FormForAlert, e.ToString());
                return null;
			}
		}

		// Extracts the bytes.
		public static byte[] ExtractBytes(string entryname, byte[] buffer) 
		{
            if (buffer == null)
			{
				return null;
			}
		    try
		    {
                ZipStrings.CodePage = 866; //Windows 2000 RUSSIAN
                MemoryStream ms = new MemoryStream(buffer);

                ZipInputStream zInputStream = new ZipInputStream(ms);
                ZipEntry entry;

                while ((entry = zInputStream.GetNextEntry()) != null)
                {
                    if (entry.Name == entryname)
                    {
                        // The result array is sized from the entry's recorded Size, and each read
                        // fills it from readindex onward. For a 2500-byte entry, reads of 1024,
                        // 1024 and 452 bytes move readindex from 0 to 1024, then 2048, then 2500.
                        byte[] docBytes = new byte[entry.Size];
                        int size = 1024;
                        byte[] chunk = new byte[size];
                        long readindex = 0;
                        //ZIP резервирует байты под метаданные входного потока, т.е. даже пустой поток имеет размер, отличный от нуля.
                        while (true)
                        {
                            int read = zInputStream.Read(chunk, 0, chunk.Length);
                            if (read <= 0)
                                break;
                            else if (read == size)
                                chunk.CopyTo(docBytes, readindex);
                            else
                                for (int i = 0; i < read; i++)
                                    docBytes[readindex + i] = chunk[i];
                            readindex += read;
                        }
                        // Only the first entry whose name matches exactly is returned, and later
                        // entries are not read.
                        return docBytes;
                    }
                }
                ms.Close();
                return ms.GetBuffer();
		    }
		    catch (Exception e)
		    {
                Alert.Warning(UserFilter.FormForAlert, e.ToString());
                return null;
			}
		}
	}
}
