/*
 * Runs the subject importers (XML file, XML string, CSV) and exporters against in-memory Mock
 * homes wrapped in Smart.Home. The tests check how duplicates of an existing legal person become
 * conflicts or in-place merges, and how addresses and persons survive a round trip. Each test has
 * its own temporary folder for the files it writes. HomeWithRomashka and Xml are internal so other
 * tests can reuse the same duplicate case: the XML repeats the short name Ромашка already present,
 * and adds a second legal person and a natural person.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using GALRIRIX.Common;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Merger;
using Mock = GALRIRIX.Economic.Subjects.Mock;
using Smart = GALRIRIX.Economic.Subjects.Smart;
using Xunit;

namespace Tests.Subjects
{
    public class ImportExportTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "subjects-" + Guid.NewGuid().ToString("N"));

        public ImportExportTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Builds a home with one legal person, short name Ромашка, in Тула; the XML below gives
        /// the same short name a different email and city.
        /// </summary>
        internal static Mock.Home HomeWithRomashka()
        {
            var home = new Mock.Home();
            var lp = home.AddLegalPerson(home.StartTransaction());
            lp.Name = "ООО Ромашка";
            lp.ShortName = "Ромашка";
            ((IFullAddressed)lp).LegalAddress.City = "Тула";
            return home;
        }

        internal const string Xml =
            "<EconomicMembers>" +
            "<LegalPerson><Name>ООО Ромашка</Name><ShortName>Ромашка</ShortName><Email>info@romashka.ru</Email>" +
            "<Address><ZipCode>101000</ZipCode><City>Москва</City><AddressLine>ул. Лесная, 1</AddressLine></Address></LegalPerson>" +
            "<LegalPerson><Name>ЗАО Лютик</Name><ShortName>Лютик</ShortName></LegalPerson>" +
            "<NaturalPerson><LastName>Иванов</LastName><FirstName>Иван</FirstName><MiddleName>Иванович</MiddleName></NaturalPerson>" +
            "</EconomicMembers>";

        /// <summary>
        /// Scans the home's subjects in order and returns the first legal person with that short
        /// name, or null.
        /// </summary>
        static ILegalPerson Find(IHome home, string shortName)
        {
            foreach (ISubject s in home.Subjects)
                if (s is ILegalPerson && ((ILegalPerson)s).ShortName == shortName)
                    return (ILegalPerson)s;
            return null;
        }

        [Fact]
        public void XmlFileImportRecordsTheDuplicateAndAppliesTheMergeOnNew()
        {
            var home = HomeWithRomashka();
            var file = Path.Combine(dir, "in.xml");
            File.WriteAllText(file, Xml, Encoding.Default);

            var importer = new ImporterFromXMLFile(new Smart.Home(home), file, false);
            importer.Do();

            // The count is three: the existing Ромашка plus Лютик and Иванов. The duplicate
            // Ромашка is not added; it is kept as the single conflict, marked Conflicted.
            Assert.Equal(3, home.Subjects.Count);
            var conflict = Assert.IsType<Conflict>(Assert.Single(importer.m_Conflicts));
            Assert.Equal(GALRIRIX.Merger.ConflictDecision.Conflicted, conflict.Decision);

            // Choosing the new record's data and applying the conflicts updates the existing
            // Ромашка instead of adding a subject. The count stays 3, the email and city come from
            // the XML, and the note contains Обновлено.
            conflict.MergeBasedOnNew();
            Conflict.Apply(home, importer.m_Conflicts);

            Assert.Equal(3, home.Subjects.Count);
            var old = Find(home, "Ромашка");
            Assert.Equal("info@romashka.ru", old.Email);
            Assert.Equal("Москва", ((IFullAddressed)old).LegalAddress.City);
            Assert.Contains("Обновлено", old.Note);
        }

        [Fact]
        public void XmlStringImportMergesDuplicatesOnNewInPlaceAndReportsBrokenXml()
        {
            var home = HomeWithRomashka();
            var importer = new ImporterFromXMLString(new Smart.Home(home), Xml);
            // With this handler set, the duplicate is merged on the new data during Do itself, so
            // no conflict is left to resolve.
            importer.m_ProcessDuplicatedSubjectException_DoStop =
                ImportFromXMLBase.CreateProcessDuplicatedSubjectException_MergeBasedOnNew_DoStop(Conflict.DefaultResover.Instance);
            importer.Do();

            Assert.Equal(3, home.Subjects.Count);
            Assert.Empty(importer.m_Conflicts);
            Assert.Equal("info@romashka.ru", Find(home, "Ромашка").Email);

            var errors = new ArrayList();
            // The unclosed document produces exactly one error progress event rather than an
            // exception from Do.
            var broken = new ImporterFromXMLString(new Smart.Home(home), "<EconomicMembers><LegalPerson>");
            broken.ProgressEvent += e => { if (e is ErrorProgressEventArgs) errors.Add(e); };
            broken.Do();
            Assert.Single(errors);
        }

        [Fact]
        public void XmlStringImportReadsThePersonAfterEmptyElements()
        {
            // Empty elements such as MiddleName, Email, ShortName, Note and ZipCode must not make
            // the reader skip the elements that follow them.
            var home = new Mock.Home();
            new ImporterFromXMLString(new Smart.Home(home),
                "<EconomicMembers>" +
                "<NaturalPerson><LastName>Петров</LastName><MiddleName/><FirstName>Пётр</FirstName><Email/></NaturalPerson>" +
                "<LegalPerson><Name>ООО Лютик</Name><ShortName/><Note/><Email>l@l.ru</Email>" +
                "<Address><ZipCode/><City>Тула</City></Address></LegalPerson>" +
                "</EconomicMembers>").Do();

            // Subjects are kept in document order: the natural person first, the legal person
            // second.
            Assert.Equal(2, home.Subjects.Count);
            Assert.Equal("Пётр", ((INaturalPerson)home.Subjects[0]).FirstName);
            var lp = (Mock.LegalPerson)home.Subjects[1];
            Assert.Equal("l@l.ru", lp.Email);
            Assert.Equal("Тула", lp.LegalAddress.City);
        }

        [Fact]
        public void CsvImportReadsLegalAddressesAndRegistersDuplicates()
        {
            var home = HomeWithRomashka();
            var file = Path.Combine(dir, "in.csv");
            // A header plus three lines: the quoted Ромашка duplicates the existing subject, Лютик
            // is new, and the last line has no separators.
            File.WriteAllText(file, "K_NAME;INDEX;ADRESS;Email\r\n\"Ромашка\";300000;Тула, ул. Мира, 2\r\nЛютик;101000;Москва;l@l.ru\r\nплохая строка\r\n", Encoding.Default);

            var warnings = new ArrayList();
            var importer = new ImporterFromCSV(new Smart.Home(home), file);
            importer.ProgressEvent += e => { if (e is WarningProgressEventArgs) warnings.Add(e); };
            importer.Do();

            // Only Лютик is added, giving 2 together with the existing Ромашка; the duplicate
            // becomes the one conflict.
            Assert.Equal(2, home.Subjects.Count);
            Assert.Single(importer.m_Conflicts);
            Assert.Equal(2, warnings.Count); // the duplicate and the malformed line
            var lutik = (IFullAddressed)Find(home, "Лютик");
            // INDEX fills the legal address's zip code, and Email fills the subject's email.
            Assert.Equal("101000", lutik.LegalAddress.ZipCode);
            Assert.Equal("l@l.ru", ((ISubject)lutik).Email);
        }

        [Fact]
        public void ExportToXmlAndCsvReadsBack()
        {
            var home = new Mock.Home();
            var t = home.StartTransaction();
            var lp = (Mock.LegalPerson)home.AddLegalPerson(t);
            lp.Name = "ООО Ромашка"; lp.ShortName = "Ромашка"; lp.INN = "7701234567"; lp.Email = "r@r.ru";
            lp.LegalAddress.ZipCode = "101000"; lp.LegalAddress.City = "Москва"; lp.LegalAddress.AddressLine = "ул. Лесная, 1";
            lp.Address.ZipCode = "300000"; lp.Address.City = "Тула";
            lp.RealAddress.City = "Химки";
            // A bank account and the INNs are set on the exported data, but the checks below cover
            // only names, emails and addresses.
            lp.AddBankAccount(new Mock.Bank()).RS = "40702810000000000001";
            var np = (Mock.NaturalPerson)home.AddNaturalPerson(t);
            np.LastName = "Иванов"; np.FirstName = "Иван"; np.MiddleName = "Иванович"; np.INN = "500100732259";
            np.Address.City = "Тверь";

            var xml = Path.Combine(dir, "out.xml");
            new ExporterToXMLFile(home, xml).Do();
            var back = new Mock.Home();
            new ImporterFromXMLFile(new Smart.Home(back), xml).Do();

            Assert.Equal(2, back.Subjects.Count);
            var lp2 = (Mock.LegalPerson)Find(back, "Ромашка");
            Assert.Equal("ООО Ромашка", lp2.Name);
            Assert.Equal("r@r.ru", lp2.Email);
            // The XML keeps the legal and postal addresses whole, along with the real address's
            // city.
            Assert.True(AddressUtil.AreEqual(lp.LegalAddress, lp2.LegalAddress));
            Assert.True(AddressUtil.AreEqual(lp.Address, lp2.Address));
            Assert.Equal("Химки", lp2.RealAddress.City);
            var np2 = (INaturalPerson)back.Subjects[1];
            // The natural person is read back second, with its full name and city intact.
            Assert.Equal("Иванов Иван Иванович", NaturalPersonUtil.FIO(np2));
            Assert.Equal("Тверь", np2.Address.City);

            var csv = Path.Combine(dir, "out.csv");
            new ExporterToCSV(home, csv).Do();
            var fromCsv = new Mock.Home();
            new ImporterFromCSV(new Smart.Home(fromCsv), csv).Do();

            Assert.Equal(2, fromCsv.Subjects.Count);
            var lp3 = (Mock.LegalPerson)Find(fromCsv, "Ромашка");
            Assert.Equal("101000", lp3.LegalAddress.ZipCode);
            // In the CSV round trip, the legal address's city and address line come back joined in
            // the address line, and the zip code is kept separately.
            Assert.Equal("Москва, ул. Лесная, 1", lp3.LegalAddress.AddressLine);
            Assert.Equal("r@r.ru", lp3.Email);
        }
    }
}
