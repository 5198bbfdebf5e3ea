/*
 * Each test runs the page-level control against a freshly built local service and drives it with
 * JSON strings. Service() registers the fixture certificate for a per-instance user and has an
 * external command create the table with an encrypted amount field and an index on it. The test
 * then authenticates the page by thumbprint and inserts, updates, deletes and queries rows through
 * the request shapes built by Row, RowIdentity and AmountIs. Calls that start a process return a
 * JSON description, which Finish drives portion by portion. Every test stops the page's async
 * thread in finally, and Dispose removes the per-test directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Tests.Client;
using Tests.Kernel;
using WEB.Client.API;
using Xunit;

namespace Tests.ActiveX
{
    /// <summary>
    /// Rows of an extra table as a page keeps them through the script API (the control NORROTO.ActiveX2), on a
    /// table the service holds (defined with the stand-in's `table` command): the amount is a field encrypted
    /// to the client, the index on it is built by the control's processes.
    /// </summary>
    public class ExtraTableTests : IDisposable, IClassFixture<ScriptApiTests.PageCertificate>
    {
        /// <summary>
        /// One serializer is shared by all helpers; it turns anonymous objects into the request
        /// strings the page takes and parses replies into dictionaries and object arrays.
        /// </summary>
        static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
        /// <summary>
        /// Every request embeds this object as its "Table" member, so its Name must match the Name
        /// written into the table description in Service().
        /// </summary>
        static readonly object Table = new { Name = "Договоры" };

        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own directory and
        /// storage, and nothing carries over between facts.
        /// </summary>
        readonly string dir = TestCertificates.TempDir();
        readonly X509Certificate2 cert;
        /// <summary>
        /// A fresh user id per instance is bound to the fixture certificate in Service(); the page
        /// signs in as this user.
        /// </summary>
        readonly string id_User = "u-" + Guid.NewGuid().ToString("N");

        public ExtraTableTests(ScriptApiTests.PageCertificate page)
        {
            // The certificate comes from the class fixture, so every test in the class shares it
            // while the directory and user differ per test.
            cert = page.Cert;
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the storage folder written by the
            // external table command.
            Directory.Delete(dir, true);
        }

        /// <summary>The stand-in's service with the page's user and the table "Договоры": a plain number, an amount encrypted to the client and indexed.</summary>
        ServiceStandIn Service()
        {
            // The user is registered with client "c-1" and type "a" before the table exists; the
            // caller owns the returned service and disposes it.
            var service = new ServiceStandIn(dir);
            service.Register("c-1", "a", id_User, "Иванов", cert);
            // The description is serialized as XML into the test directory, and only its path is
            // handed to the external command.
            var description = Path.Combine(dir, "table.xml");
            using (var f = File.Create(description))
                new XmlSerializer(typeof(TableDescr)).Serialize(f, new TableDescr
                {
                    Name = "Договоры",
                    Encrypted = true,
                    Fields = new[] { new FieldDescr { Name = "Номер", Type = "string" }, new FieldDescr { Name = "Сумма", Type = "string", EncryptedToClient = true } },
                    Indexes = new[] { new IndexDescr { Name = "Сумма", id_Index = "Сумма", Fields = new[] { new NORROTO.Extra.Identity("Сумма") } } }
                });
            // The executable is found by going four folders up from the test assembly's folder
            // into the stub's Debug build output.
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ServiceStandIn).Assembly.Location), "..", "..", "..", "..", "stubs", "Service", "bin", "Debug", "net48", "NORROTO.ServiceStandIn.exe");
            // The command runs under mono as "table" with the storage folder under dir and the
            // description path, each quoted so paths with spaces stay one argument.
            using (var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" table \"" + Path.Combine(dir, "storage") + "\" \"" + description + "\"") { UseShellExecute = false }))
            {
                // Waiting and requiring exit code 0 means no test starts before the table and its
                // index exist.
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            return service;
        }

        static string Row(string id_Row, string amount)
        {
            // Both fields are always sent; the number stays "Д-17" and only the amount varies
            // between calls.
            var fields = new[] { new { Name = "Номер", Value = "Д-17" }, new { Name = "Сумма", Value = amount } };
            // A null id leaves id_Row out, which is the insert shape; a given id adds it, which is
            // the update shape.
            return id_Row == null ? Json.Serialize(new { row = new { Table, Fields = fields } }) : Json.Serialize(new { row = new { Table, id_Row, Fields = fields } });
        }

        static string RowIdentity(string id_Row)
        {
            // Only table and id are sent, which is enough to read or delete a row.
            return Json.Serialize(new { row = new { Table, id_Row } });
        }

        static string[] Values(object row)
        {
            // The deserialized row's "Fields" list becomes its values in order, for example
            // ["Д-17", "1500"], which the tests compare as arrays.
            return ((IEnumerable)((IDictionary<string, object>)row)["Fields"]).Cast<IDictionary<string, object>>().Select(f => (string)f["Value"]).ToArray();
        }

        [Fact]
        public void PageInsertsReadsUpdatesCountsAndDeletesARow()
        {
            using (var service = Service())
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    // The returned string is the new row's id, used by every later call in this
                    // test.
                    string id = page.InsertExtraRow(Row(null, "1500"));

                    Assert.Equal(new[] { "Д-17", "1500" }, Values(Json.DeserializeObject(page.GetExtraRowDetails(RowIdentity(id)))));
                    // The amount went to the service encrypted.
                    Assert.DoesNotContain("Сумма", string.Concat(Directory.GetFiles(Path.Combine(service.Folder, "storage", "extrarows"), "*", SearchOption.AllDirectories).Select(File.ReadAllText)));

                    // The page answers with the strings "True" and "False" rather than booleans.
                    Assert.Equal("True", page.UpdateExtraRow(Row(id, "2000")));
                    var counted = (IDictionary<string, object>)Json.DeserializeObject(page.GetExtraRowsCount(Json.Serialize(new { Table })));
                    // A maxCount of 1 after the update shows the row was replaced in place, not
                    // added a second time.
                    Assert.Equal(1, counted["maxCount"]);
                    Assert.Equal(new[] { "Д-17", "2000" }, Values(((IEnumerable)counted["Rows"]).Cast<object>().Single()));

                    Assert.Equal("True", page.DeleteExtraRow(RowIdentity(id)));
                    // Deleting the same id again answers "False", so a missing row is reported,
                    // not thrown.
                    Assert.Equal("False", page.DeleteExtraRow(RowIdentity(id)));
                    Assert.Equal("[]", page.GetExtraRows(Json.Serialize(new { Table })));
                    // Revision 3 matches the three changes made: one insert, one update and one
                    // delete.
                    Assert.Equal(3, ((IDictionary<string, object>)Json.DeserializeObject(page.GetExtraTableState(Json.Serialize(new { table = Table }))))["Revision"]);
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        /// <summary>Runs a process the page started until it ends; tells whether it succeeded.</summary>
        static bool Finish(NORROTO.ActiveX2 page, string started)
        {
            // The reply carries IsFinished, IsSuccessful and id_Process; the id is sent back for
            // one more portion until IsFinished turns true.
            var info = (IDictionary<string, object>)Json.DeserializeObject(started);
            for (int i = 0; i < 100 && !(bool)info["IsFinished"]; i++)
                info = (IDictionary<string, object>)Json.DeserializeObject(page.PerformPortionOfTheProcess((string)info["id_Process"]));
            // After 100 unfinished portions the loop stops and this returns false, which fails the
            // caller's assertion instead of hanging.
            return (bool)info["IsFinished"] && (bool)info["IsSuccessful"];
        }

        [Fact]
        public void IndexBroughtUpForUseReachesItsTargetWhileRowsAreAdded()
        {
            using (var service = Service())
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    // With a zero portion duration limit each portion stays short, so the process
                    // is still running while the inserts below happen.
                    page.SetComfortPortionOfTheProcessMaxDuration(0);
                    page.InsertExtraRow(Row(null, "1500"));
                    // This call takes the table object itself, not wrapped in "row", plus the
                    // index id "Сумма", and returns the process description Finish drives.
                    string started = page.ExtraIndex_UpdateForUsing(Json.Serialize(Table), "Сумма");
                    // Another page adds rows before the next portion.
                    for (int i = 0; i < 3; i++)
                        page.InsertExtraRow(Row(null, "2000"));

                    // Passing shows the index process ends successfully even though three rows
                    // were added after it started.
                    Assert.True(Finish(page, started));
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        /// <summary>A re-encrypted row keeps matching the recoding query (its stored hash is cut to 10 characters), so the process pages past it.</summary>
        [Fact]
        public void RecryptingTheTableEndsAndKeepsItsRowsReadable()
        {
            using (var service = Service())
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    string id = page.InsertExtraRow(Row(null, "1500"));

                    // The recrypt reply goes straight to Finish; reading the row afterwards checks
                    // that its fields still decrypt to the inserted values.
                    Assert.True(Finish(page, page.RecryptExtraTable(Json.Serialize(Table))));
                    Assert.Equal(new[] { "Д-17", "1500" }, Values(Json.DeserializeObject(page.GetExtraRowDetails(RowIdentity(id)))));
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        static string AmountIs(string amount)
        {
            // The filter holds one custom condition, Equal on "Сумма" with a single value;
            // GetExtraRows returns matching rows as a JSON array, "[]" when none match.
            return Json.Serialize(new { Table, CustomConditions = new[] { new { Name = "Сумма", Comparisions = new[] { new { Method = "Equal", Values = new[] { amount } } } } } });
        }

        [Fact]
        public void IndexOnTheEncryptedAmountFollowsTheRowsRevisions()
        {
            using (var service = Service())
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    var inserted = (IDictionary<string, object>)Json.DeserializeObject(page.InsertExtraRowProcess(Row(null, "1500")));
                    // The insert process reports the new row id in InitialFunctionResult before it
                    // finishes; the whole reply is reserialized so Finish can drive it.
                    string id = (string)inserted["InitialFunctionResult"];
                    Assert.True(Finish(page, Json.Serialize(inserted)));
                    // Exactly one row matches 1500, and it is this one, so the index holds the
                    // encrypted amount.
                    Assert.Equal(id, ((IDictionary<string, object>)((object[])Json.DeserializeObject(page.GetExtraRows(AmountIs("1500")))).Single())["id_Row"]);

                    // The index drops the value the row had in its previous revision.
                    Assert.True(Finish(page, page.UpdateExtraRowProcess(Row(id, "2000"))));
                    Assert.Equal("[]", page.GetExtraRows(AmountIs("1500")));
                    Assert.Equal(new[] { "Д-17", "2000" }, Values(((object[])Json.DeserializeObject(page.GetExtraRows(AmountIs("2000")))).Single()));

                    Assert.True(Finish(page, page.DeleteExtraRowProcess(RowIdentity(id))));
                    // After the delete process no row matches 2000, so the index drops the last
                    // value too.
                    Assert.Equal("[]", page.GetExtraRows(AmountIs("2000")));
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }

        [Fact]
        public void IndexTakesTheAmountOfARowAddedWithoutIt()
        {
            using (var service = Service())
            {
                var page = new NORROTO.ActiveX2();
                page.SetServiceApiUrl(service.Url);
                try
                {
                    page.Authenticate(cert.Thumbprint);
                    // Only the number is sent, so the row starts with no amount and nothing to
                    // index.
                    var inserted = (IDictionary<string, object>)Json.DeserializeObject(page.InsertExtraRowProcess(Json.Serialize(new { row = new { Table, Fields = new[] { new { Name = "Номер", Value = "Д-17" } } } })));
                    string id = (string)inserted["InitialFunctionResult"];
                    Assert.True(Finish(page, Json.Serialize(inserted)));

                    Assert.True(Finish(page, page.UpdateExtraRowProcess(Row(id, "2000"))));
                    // The amount query finds the row after the update, so the index took a value
                    // the row did not have at insert.
                    Assert.Equal(id, ((IDictionary<string, object>)((object[])Json.DeserializeObject(page.GetExtraRows(AmountIs("2000")))).Single())["id_Row"]);
                }
                finally
                {
                    page.StopAsyncThread();
                }
            }
        }
    }
}
