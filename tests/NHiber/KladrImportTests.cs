/*
 * Builds two small dBase III tables of code-page 866 character fields in the shared test database
 * folder. It then links them through ImportKLADR and checks that the regions and streets read back
 * from the home database carry the names, codes and postal indexes that were written. The helper
 * writes the header, one 32-byte descriptor per field and the padded records. The import needs
 * Initialize on the database file before LinkTable on the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using KLADR;
using NORROTO;
using Xunit;

namespace Tests.NHiber
{
    [Collection("Home")]
    public class KladrImportTests
    {
        private readonly HomeDatabase db;

        public KladrImportTests(HomeDatabase db)
        {
            this.db = db;
        }

        /// <summary>A dBase III file of character fields in the DOS Russian code page, as the classifier comes.</summary>
        private static void WriteDbf(string path, string[] fields, int[] lengths, params string[][] rows)
        {
            Encoding oem = Encoding.GetEncoding(866);
            // The header holds the 32-byte file header, 32 bytes per field descriptor and one
            // terminator byte; for the four fields below that is 32 + 128 + 1 = 161.
            int headerLength = 32 + 32 * fields.Length + 1;
            // Each record starts with a one-byte deletion flag, so four fields of 40, 10, 17 and 6
            // characters make 1 + 73 = 74 bytes.
            int recordLength = 1 + lengths.Sum();
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte)3); w.Write(new byte[] { 126, 1, 1 });
                // After the version and date bytes come the record count, then the header length
                // and the record length, in that order.
                w.Write(rows.Length); w.Write((short)headerLength); w.Write((short)recordLength);
                byte[] rest = new byte[20]; rest[17] = 0x26; w.Write(rest);
                for (int i = 0; i < fields.Length; i++)
                {
                    byte[] field = new byte[32];
                    // Field names are ASCII and zero-padded within the descriptor; byte 11 marks
                    // the field type and byte 16 its width.
                    Encoding.ASCII.GetBytes(fields[i]).CopyTo(field, 0);
                    field[11] = (byte)'C';
                    field[16] = (byte)lengths[i];
                    w.Write(field);
                }
                w.Write((byte)0x0D);
                foreach (string[] row in rows)
                {
                    // A space flag marks the record as not deleted, and each value is padded with
                    // spaces to its field width, so an empty index becomes six spaces.
                    w.Write((byte)' ');
                    for (int i = 0; i < fields.Length; i++)
                        w.Write(oem.GetBytes(row[i].PadRight(lengths[i])));
                }
                // End-of-file marker after the last record.
                w.Write((byte)0x1A);
            }
        }

        [Fact]
        public void ImportsTheClassifierFromDbaseFiles()
        {
            string dir = Path.Combine(db.Folder, "kladr");
            Directory.CreateDirectory(dir);
            string[] fields = { "NAME", "SOCR", "CODE", "INDEX" };
            int[] lengths = { 40, 10, 17, 6 };
            WriteDbf(Path.Combine(dir, "kladr.dbf"), fields, lengths,
                new[] { "Москва", "г", "7700000000000", "101000" },
                new[] { "Тверская", "обл", "6900000000000", "" });
            WriteDbf(Path.Combine(dir, "street.dbf"), fields, lengths,
                new[] { "Тверская", "ул", "77000000000028700", "125009" });

            ImportKLADR.Initialize(db.File);
            ImportKLADR.LinkTable(dir);

            // Ordered by code, Tver's 69… comes before Moscow's 77…, so Moscow is the second
            // entry; names come back upper-cased with the abbreviation appended.
            List<IKLADRBase> regions = db.Home.GetKLADRs(null).Cast<IKLADRBase>().OrderBy(k => k.Code).ToList();
            Assert.Equal(new[] { "ТВЕРСКАЯ ОБЛ", "МОСКВА Г" }, regions.Select(k => k.NameForList));
            Assert.Equal("101000", regions[1].Index);
            IKLADRBase street = db.Home.GetSTREETs(null).Cast<IKLADRBase>().Single();
            Assert.Equal("77000000000028700", street.Code);
            Assert.Equal("125009", street.Index);
        }
    }
}
