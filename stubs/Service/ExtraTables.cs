// Stand-in for the correspondence web service: the extra tables (the script API's rows, NORROTO.ToJavascript through NORROTO.API),
// with the proxy's signatures, over the folder storage. A table is defined by the stand-in's command
//   mono NORROTO.ServiceStandIn.exe table <storage folder> <description .xml>
// (a WEB.Client.API.TableDescr as XmlSerializer writes it). Each client keeps its own rows of a table; every
// insert, update and delete is a new revision of the row, kept until every index of the table has passed it;
// the indexes are the chunks the client builds, encrypts and saves.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WEB.Client.API;

namespace NORROTO.ServiceStandIn
{
    public partial class Operations
    {
        /// <summary>The `table` command: keeps the table's description in the storage.</summary>
        public static int DefineTable(string folder, string descriptionFile)
        {
            using (var s = File.OpenRead(descriptionFile))
            {
                var table = (TableDescr)new XmlSerializer(typeof(TableDescr)).Deserialize(s);
                new Storage(folder).Save("extratables", table.Name, table);
            }
            return 0;
        }

        /// <summary>A client's rows of a table: where they are kept, the last revision given, and each index's state.</summary>
        public class TableState
        {
            public string id_TableContract;
            public long Revision;
            public List<IndexDescr> Indexes = new List<IndexDescr>();
        }

        /// <summary>A call on a table: its description, the client it acts for and that client's state.</summary>
        class TableCall
        {
            public TableDescr Table;
            public string id_Client;
            public TableState State;
            public string Rows { get { return Path.Combine("extrarows", State.id_TableContract); } }
        }

        /// <summary>The service's clock (test or real), stamping the rows' encryption time.</summary>
        readonly TestTimeHome clock = new TestTimeHome();

        public void UseTestTimer() { clock.UseTestTimer(); }

        public void UseRealTimer() { clock.UseRealTimer(); }

        public void SetTestTime(DateTime dt) { clock.SetTestTime(dt); }

        /// <summary>The table, the client (the initiator's: the user's own, unless the user is the table's supplier) and its state.</summary>
        TableCall Open(string authToken, Initiator initiator, TableIdentity table)
        {
            var user = UserOf(authToken);
            var call = new TableCall { Table = table == null ? null : storage.Load<TableDescr>("extratables", table.Name) };
            if (call.Table == null)
                throw new NORROTOException("Нет общей таблицы \"" + (table == null ? null : table.Name) + "\"");
            string own = user.Client == null ? null : user.Client.id_Client;
            call.id_Client = initiator == null || string.IsNullOrEmpty(initiator.id_Client) ? own : initiator.id_Client;
            if (call.id_Client != own && own != call.Table.id_Supplier)
                throw new InsufficientRightsException();
            var saved = storage.Load<TableState>("extrastates", call.Table.Name + "." + call.id_Client) ?? new TableState { id_TableContract = Guid.NewGuid().ToString() };
            call.State = new TableState { id_TableContract = saved.id_TableContract, Revision = saved.Revision };
            foreach (var index in call.Table.Indexes ?? new IndexDescr[0])
                call.State.Indexes.Add(saved.Indexes.FirstOrDefault(i => i.Name == index.Name)
                    ?? new IndexDescr { Name = index.Name, id_Index = index.id_Index ?? index.Name, Fields = index.Fields, id_IndexContract = Guid.NewGuid().ToString() });
            SaveState(call);
            return call;
        }

        void SaveState(TableCall call)
        {
            storage.Save("extrastates", call.Table.Name + "." + call.id_Client, call.State);
        }

        /// <summary>The table's description with the client's revisions and index states.</summary>
        static TableDescr Describe(TableCall call)
        {
            call.Table.Revision = call.State.Revision;
            call.Table.id_TableContract = call.State.id_TableContract;
            call.Table.Indexes = call.State.Indexes.ToArray();
            return call.Table;
        }

        public TableDescr GetExtraTableDescription(string authToken, Initiator initiator, TableIdentity table)
        {
            return Describe(Open(authToken, initiator, table));
        }

        public TableDescr GetExtraTableState(string authToken, Initiator initiator, TableIdentity table)
        {
            return Describe(Open(authToken, initiator, table));
        }

        public TableDescr[] GetAllExtraTables(string authToken)
        {
            return storage.All<TableDescr>("extratables").Select(t => GetExtraTableState(authToken, null, t)).ToArray();
        }

        // Rows: one file per revision.

        /// <summary>All revisions of the client's rows, oldest first.</summary>
        List<Row> Revisions(TableCall call)
        {
            return storage.All<Row>(call.Rows).OrderBy(r => r.Revision).ToList();
        }

        /// <summary>The row as it is now; null when there is none or it is deleted.</summary>
        Row Current(TableCall call, string id_Row)
        {
            var last = Revisions(call).LastOrDefault(r => r.id_Row == id_Row);
            return last == null || last.isDeleted ? null : last;
        }

        /// <summary>A new revision of the row with the fields and encrypted data of <paramref name="from"/>.</summary>
        string Change(TableCall call, Row from, string id_Row, bool isNew, bool isDeleted)
        {
            var r = new Row
            {
                Table = new TableIdentity { Name = call.Table.Name, id_Supplier = call.Table.id_Supplier },
                id_Row = id_Row,
                Revision = ++call.State.Revision,
                Fields = from.Fields ?? new Field[0],
                EncryptedToClient = from.EncryptedToClient,
                isEncryptedToClient = from.EncryptedToClient != null,
                EncryptedToSupplier = from.EncryptedToSupplier,
                isEncryptedToSupplier = from.EncryptedToSupplier != null,
                id_CertificatesHash = from.id_CertificatesHash,
                TimeLastEncryption = from.EncryptedToClient == null ? (DateTime?)null : from.TimeLastEncryption ?? clock.TimeProvider.Now,
                isNew = isNew,
                isDeleted = isDeleted
            };
            storage.Save(call.Rows, id_Row + "." + r.Revision.ToString("D19"), r);
            SaveState(call);
            return id_Row;
        }

        public string InsertExtraRow(string authToken, Initiator initiator, Row row)
        {
            return Change(Open(authToken, initiator, row.Table), row, Guid.NewGuid().ToString(), true, false);
        }

        public bool UpdateExtraRow(string authToken, Initiator initiator, Row row)
        {
            var call = Open(authToken, initiator, row.Table);
            if (Current(call, row.id_Row) == null)
                return false;
            Change(call, row, row.id_Row, false, false);
            return true;
        }

        public bool DeleteExtraRow(string authToken, Initiator initiator, RowIdentity row)
        {
            var call = Open(authToken, initiator, row.Table);
            var current = Current(call, row.id_Row);
            if (current == null)
                return false;
            Change(call, current, row.id_Row, false, true);
            return true;
        }

        /// <summary>The rows, each inserted, deleted or updated as its flags say; none when one of them can't be.</summary>
        public bool ExecuteExtraRows(string authToken, Initiator initiator, Row[] rows)
        {
            var calls = new Dictionary<string, TableCall>();
            Func<Row, TableCall> callOf = r => calls.ContainsKey(r.Table.Name) ? calls[r.Table.Name] : calls[r.Table.Name] = Open(authToken, initiator, r.Table);
            if (rows.Any(r => !r.isNew && Current(callOf(r), r.id_Row) == null))
                return false;
            foreach (var r in rows)
                Change(callOf(r), r.isDeleted ? Current(callOf(r), r.id_Row) : r, r.isNew ? Guid.NewGuid().ToString() : r.id_Row, r.isNew, r.isDeleted);
            return true;
        }

        /// <summary>New encrypted data for the row's revision the caller read; false when the row has changed since.</summary>
        public bool UpdateExtraRowEncryptedData(string authToken, Initiator initiator, Row row)
        {
            var call = Open(authToken, initiator, row.Table);
            var current = Current(call, row.id_Row);
            if (current == null || current.Revision != row.Revision)
                return false;
            current.Fields = row.Fields ?? new Field[0];
            current.EncryptedToClient = row.EncryptedToClient;
            current.isEncryptedToClient = row.EncryptedToClient != null;
            current.EncryptedToSupplier = row.EncryptedToSupplier;
            current.isEncryptedToSupplier = row.EncryptedToSupplier != null;
            current.id_CertificatesHash = row.id_CertificatesHash;
            current.TimeLastEncryption = row.TimeLastEncryption ?? clock.TimeProvider.Now;
            storage.Save(call.Rows, current.id_Row + "." + current.Revision.ToString("D19"), current);
            return true;
        }

        public Row GetExtraRowDetails(string authToken, Initiator initiator, RowIdentity row)
        {
            return Current(Open(authToken, initiator, row.Table), row.id_Row);
        }

        /// <summary>The revision of the row before the given one (before the current one when none is given).</summary>
        public Row GetPrevExtraRowDetails(string authToken, Initiator initiator, RowIdentity row)
        {
            var revisions = Revisions(Open(authToken, initiator, row.Table)).Where(r => r.id_Row == row.id_Row).ToList();
            long before = row.Revision > 0 ? row.Revision : revisions.Select(r => r.Revision).LastOrDefault();
            return revisions.LastOrDefault(r => r.Revision < before);
        }

        /// <summary>
        /// The rows now (in the order inserted), or with a revision range every revision in it (deleted ones
        /// too), filtered by the conditions.
        /// </summary>
        public Row[] GetExtraRowsCount(string authToken, RowConditions conditions, out int maxCount)
        {
            var call = Open(authToken, conditions.Initiator, conditions.Table);
            var revisions = Revisions(call);
            IEnumerable<Row> found = conditions.MinRevision == null && conditions.MaxRevision == null
                ? revisions.GroupBy(r => r.id_Row).Select(g => g.Last()).Where(r => !r.isDeleted)
                : revisions.Where(r => r.Revision >= (conditions.MinRevision ?? 0) && r.Revision <= (conditions.MaxRevision ?? long.MaxValue));
            var list = found.Where(r => (conditions.Keys == null || conditions.Keys.Contains(r.id_Row))
                    && (conditions.CertificatesHash == null || r.id_CertificatesHash == conditions.CertificatesHash)
                    && (conditions.CertificatesHashNotEqual == null || r.id_CertificatesHash != conditions.CertificatesHashNotEqual)
                    && (conditions.TimeLastEncryption == null || r.TimeLastEncryption <= conditions.TimeLastEncryption)
                    && (conditions.isEncryptedTo == null || (!conditions.isEncryptedTo.Contains("c") || r.EncryptedToClient != null) && (!conditions.isEncryptedTo.Contains("s") || r.EncryptedToSupplier != null))
                    && (conditions.CustomConditions ?? new Condition[0]).All(c => Matches(r, c)))
                .ToList();
            maxCount = list.Count;
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        public Row[] GetExtraRows(string authToken, RowConditions conditions)
        {
            int maxCount;
            return GetExtraRowsCount(authToken, conditions, out maxCount);
        }

        /// <summary>A condition on a plain field: Equal to one of the values, or StartWith the value.</summary>
        static bool Matches(Row row, Condition condition)
        {
            var field = row.Fields.FirstOrDefault(f => f.Name == condition.Name);
            var value = field == null || field.Value == null ? null : field.Value.ToString();
            foreach (var c in condition.Comparisions ?? new NORROTO.Kernel.CustomFilter.ComparisionList())
                if (c.Method == NORROTO.Kernel.CustomFilter.Comparision.MethodEqual ? !c.Values.Contains(value)
                    : c.Method == NORROTO.Kernel.CustomFilter.Comparision.MethodStartWith ? value == null || !value.StartsWith(c.Values[0])
                    : Unsupported(c.Method))
                    return false;
            return true;
        }

        static bool Unsupported(string method)
        {
            throw new NotSupportedException("Сравнение не поддерживается: " + method);
        }

        /// <summary>
        /// Drops the revisions no index needs any more: those before a row's last revision that every index
        /// has passed, and all of a deleted row once every index has passed its deletion. Returns how many.
        /// </summary>
        public int ClearUnnecessaryExtraRowRevisions(string authToken, TableIdentity table)
        {
            var call = Open(authToken, null, table);
            long passed = call.State.Indexes.Count == 0 ? call.State.Revision : call.State.Indexes.Min(i => i.Revision);
            int cleared = 0;
            foreach (var row in Revisions(call).GroupBy(r => r.id_Row))
            {
                long lastPassed = row.Where(r => r.Revision <= passed).Select(r => r.Revision).DefaultIfEmpty(0).Max();
                foreach (var r in row.Where(r => r.Revision < lastPassed || r.Revision == lastPassed && r.isDeleted))
                {
                    storage.Delete(call.Rows, r.id_Row + "." + r.Revision.ToString("D19"));
                    cleared++;
                }
            }
            return cleared;
        }

        /// <summary>The active certificates of the client's and (for supplier fields) the table supplier's users.</summary>
        public CertificatesToEncryptTo GetCertificatesForExtraTable(string authToken, Initiator initiator, TableIdentity table, bool toClient, bool toSupplier)
        {
            var call = Open(authToken, initiator, table);
            Func<string, CertificateToEncrypt[]> of = id_Client => storage.All<UserDetails>("users")
                .Where(u => u.Client != null && u.Client.id_Client == id_Client && !u.isBlocked && u.ActiveCertificateRawData != null)
                .Select(u => new CertificateToEncrypt { id_User = u.id_User, id_Certificate = u.id_User, RawData = u.ActiveCertificateRawData }).ToArray();
            return new CertificatesToEncryptTo { ToClient = toClient ? of(call.id_Client) : null, ToSupplier = toSupplier ? of(call.Table.id_Supplier) : null };
        }

        // Index chunks: one file per chunk, in a folder per index contract.

        public IndexChunk GetExtraIndexChunk(string authToken, Initiator initiator, IndexChunkIdentity chunk)
        {
            UserOf(authToken);
            return storage.Load<IndexChunk>(Path.Combine("extrachunks", chunk.id_IndexContract), chunk.id_Chunk);
        }

        public IndexChunk[] GetExtraIndexChunks(string authToken, Initiator initiator, IndexChunkConditions conditions)
        {
            UserOf(authToken);
            var list = storage.All<IndexChunk>(Path.Combine("extrachunks", conditions.id_IndexContract))
                .Where(c => conditions.TimeLastEncryption == null || c.TimeLastEncryption <= conditions.TimeLastEncryption).ToList();
            return Page(list, conditions.position, conditions.maxSize).ToArray();
        }

        /// <summary>
        /// The chunks an index changed between two revisions of the table; refused (ExtraIndexChunksIsTooOld)
        /// when the index is no longer at the start revision, as another change set came first.
        /// </summary>
        public bool SaveExtraIndexChunks(string authToken, Initiator initiator, IndexChangeSet cset)
        {
            var call = Open(authToken, initiator, cset);
            var index = call.State.Indexes.FirstOrDefault(i => i.id_Index == cset.id_Index);
            if (index == null)
                throw new NORROTOException("Нет индекса \"" + cset.id_Index + "\" у таблицы \"" + call.Table.Name + "\"");
            if (index.Revision != cset.StartRevision)
                throw new ExtraIndexChunksIsTooOld();
            long next = index.id_NextChunk == null ? 0 : long.Parse(index.id_NextChunk);
            foreach (var chunk in cset.Chunks ?? new IndexChunk[0])
            {
                if (chunk.isDeleted)
                    storage.Delete(Path.Combine("extrachunks", index.id_IndexContract), chunk.id_Chunk);
                else
                    storage.Save(Path.Combine("extrachunks", index.id_IndexContract), chunk.id_Chunk, chunk);
                next = Math.Max(next, long.Parse(chunk.id_Chunk));
            }
            if (next > 0)
                index.id_NextChunk = next.ToString();
            index.Revision = cset.FinalRevision;
            SaveState(call);
            return true;
        }

        /// <summary>New data (re-encrypted) for a chunk of the revision the caller read; false when it has changed since.</summary>
        public bool UpdateExtraIndexChunk(string authToken, Initiator initiator, IndexChunk chunk)
        {
            UserOf(authToken);
            var kind = Path.Combine("extrachunks", chunk.id_IndexContract);
            var stored = storage.Load<IndexChunk>(kind, chunk.id_Chunk);
            if (stored == null || stored.Revision != chunk.Revision)
                return false;
            storage.Save(kind, chunk.id_Chunk, chunk);
            return true;
        }
    }
}
