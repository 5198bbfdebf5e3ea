/*
 * Re-encrypts a table's rows and its linked ExtraIndexChunk records to the table's current client
 * certificates, one portion per PerformPortion call. Each call recomputes the target
 * certificate-hash string, then fetches up to 100 rows whose hash differs from it, starting at the
 * saved position, and updates them through the connection. Only when a fetch yields no rows does
 * it move on to indexes, decrypting and re-encrypting the chunks of up to ten indexes not yet
 * handled. The position, counters, cached table state and set of handled index names persist
 * across calls. Progress milestones are refreshed at the end of every call.
 */
namespace NORROTO.API
{
    using NORROTO.Extra;
    using NORROTO.Extra.Description;
    using NORROTO.Kernel;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;

    public class RecodingEncryptedToClientProcess : Process
    {
        private ITableIdentity tidentity;
        /// <summary>
        /// Optional cutoff passed to both the row query and the chunk query; it stays null when the
        /// one-argument constructor is used.
        /// </summary>
        private DateTime? TimeLastEncryption;
        private ITable table;
        /// <summary>
        /// Recomputed at the start of every portion; the joined hash string is what row and chunk
        /// hashes are compared against.
        /// </summary>
        private X509Certificate2Collection certsToClient;
        private String[] newHashCertificates;
        private String s_newHashCertificates;
        /// <summary>
        /// readRow and readIndex count every attempted row and every handled index, and the recoded
        /// and error counters split those attempts by outcome.
        /// </summary>
        private Int32 readRow;
        private Int32 recodedRow;
        private Int32 recodedRowError;
        private Int32 readIndex;
        private Int32 recodedIndex;
        private Int32 recodedIndexError;
        /// <summary>
        /// Total reported by the latest row query, used only for the progress estimate.
        /// </summary>
        private Int32 countRowsForRecorded;
        /// <summary>
        /// True when the latest row fetch returned at least one row; while it is true, the index
        /// phase is skipped for that portion.
        /// </summary>
        private bool IsProcessRecodedRows;
        private Int32 position;

        private Int32 portionSize = 100;
        /// <summary>
        /// Used as a set of index names already handled; both key and value are the name.
        /// </summary>
        private Dictionary<String, String> updatedIndexes = new Dictionary<String, String>();

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RecodingEncryptedToClientProcess));

        public RecodingEncryptedToClientProcess(ITableIdentity t)
        {
            Info.WriteToLog(String.Format("Уяснили задачу перешифровать данные таблицы {0} и связанные записи из таблицы ExtraIndexChunk", t.Name));
            this.tidentity = t;
        }

        public RecodingEncryptedToClientProcess(ITableIdentity t, DateTime? timeLastEncryption)
        {
            string s_timeLastEncryption = !timeLastEncryption.HasValue ? "" : String.Format(" зашифрованные до {0}", timeLastEncryption.ToString());
            Info.WriteToLog(String.Format("Уяснили задачу перешифровать данные таблицы {0} и связанные записи из таблицы ExtraIndexChunk{1}", t.Name, s_timeLastEncryption));
            this.tidentity = t;
            TimeLastEncryption = timeLastEncryption;
        }

        /// <summary>
        /// Resets the finished and successful flags so each portion reports its own outcome, then
        /// handles rows, indexes and progress in that order.
        /// </summary>
        public override void PerformPortion(Connection connection)
        {
            Info.IsFinished = false;
            Info.IsSuccessful = false;

            IInitiator initiator = connection.CreateInitiator();

            s_newHashCertificates = GetNewHashCertificate(connection, initiator);

            // Taken once, so every chunk re-encrypted in this portion gets the same
            // TimeLastEncryption stamp.
            DateTime curDate = DateTime.Now;

            PerformPortionRecodeRows(connection, initiator);

            PerformPortionRecodeIndexes(connection, initiator, curDate);

            UpdateProgressInfo(connection, initiator);
        }

        private string GetNewHashCertificate(Connection connection, IInitiator initiator)
        {
            ICertificatesToEncryptTo certsequencetoencrypt = connection.GetCertificatesForExtraTable(initiator, tidentity, true, false);
            // Only the client-side certificate set is kept; it is both the encryption target for
            // chunks and the source of the hash string. Example: certificate hashes A and B join
            // to "A;B".
            certsToClient = CertificatesToEncrypt.ToX509Certificate2Collection(certsequencetoencrypt.ToClient);
            newHashCertificates = Row.GetCertificatesHashArray(certsToClient);
            return string.Join(";", newHashCertificates);
        }

        private void UpdateProgressInfo(Connection connection, IInitiator initiator)
        {
            if (table == null) {
                // Loaded lazily and reused for the life of the instance, so index changes made
                // after the first load are not seen.
                table = GetExtraTableState(connection, initiator, tidentity);
            }
            // Max keeps the final milestone at or above the current one even if the reported count
            // shrinks. Example: 250 reported rows, 3 indexes and 100 rows read give a final of
            // max(100, 253) = 253 and a current of 100.
            Info.FinalMilestounNumber = Math.Max(readRow + readIndex, countRowsForRecorded + table.Indexes.Count);
            Info.CurrentMilestounNumber = readRow + readIndex;
        }

        private void PerformPortionRecodeRows(Connection connection, IInitiator initiator)
        {
            if (table == null) {
                table = GetExtraTableState(connection, initiator, tidentity);
            }

            IRowSet outRows = GetRows_WhereCertificateHashNotEqualCurrent(connection, position);
            // The position advances by the rows fetched, so the next portion skips them whether or
            // not their update succeeded; a failed fetch ends the run unsuccessful.
            position += (outRows?.Count).GetValueOrDefault();
            if (outRows == null) {
                FinishUnSuccessful("Ошибка при получении записей, которые требуется перешифровать");
                return;
            }
            // After a portion that processed rows, the next portion fetches again; indexes start
            // only once a fetch returns none.
            IsProcessRecodedRows = outRows != null && outRows.Count > 0;
            if(IsProcessRecodedRows) {
                Info.WriteToLog("Перешифровываем найденные записи");
                RecodeExtraRows(connection, initiator, outRows);
            }
        }

        private IRowSet GetRows_WhereCertificateHashNotEqualCurrent(Connection connection, Int32 position)
        {
            try {
                Info.WriteToLog("Получаем порцию из {0} записей, которые нужно перешифровать...", portionSize);
                IRowConditions conditions = connection.CreateExtraRowConditions();
                conditions.Table = tidentity;
                conditions.TimeLastEncryption = TimeLastEncryption;
                conditions.CertificatesHashNotEqual = s_newHashCertificates;
                // Sent to the query exactly as written.
                conditions.isEncryptedTo = "c";
                ((IListQueryConditions)conditions).maxSize = portionSize;
                ((IListQueryConditions)conditions).position = position;
                // countRowsForRecorded is filled through the out parameter along with the portion
                // itself.
                IRowSet outRows = connection.GetExtraRowsCount(conditions, out countRowsForRecorded);
                Info.WriteToLog("Получили записей {0}", outRows.Count);
                return outRows;
            }
            catch (Exception e) {
                Info.WriteToLog("Ошибка при получении записей, которые требуется перешифровать: {0}", e.Message);
                log.Error("", e);
                // Returning null makes the caller end the run unsuccessful.
                return null;
            }
        }

        private void RecodeExtraRows(Connection connection, IInitiator initiator, IRowSet rows)
        {
            foreach (Row row_loop in rows)  {
                RecodeExtraRow(connection, initiator, row_loop);
                // Counted after the attempt, so a failed update still advances readRow and the
                // progress.
                readRow++;
            }
        }

        private void RecodeExtraRow(Connection connection, IInitiator initiator, Row row)
        {
            Info.WriteToLog("  Перешифровываем id_Row=\"{0}\" c Revision=\"{1}\"", row.id_Row, row.Revision);
            // The connection performs the update and reports success; a false result is tallied,
            // not retried.
            bool isSuccessful = connection.UpdateExtraRowEncryptedData(initiator, row);
            Info.WriteToLog(isSuccessful ? "  Перешифровали успешно" : "  Не удалось перешифровать", row.id_Row, row.Revision);
            if (isSuccessful) {
                recodedRow++;
            } else {
                recodedRowError++;
            }
        }

        private void PerformPortionRecodeIndexes(Connection connection, IInitiator initiator, DateTime curDate)
        {
            // Runs only when no rows were processed this portion, handles at most ten indexes per
            // call, and stops early once the process is marked finished.
            for (Int32 i = 0; !IsProcessRecodedRows && !Info.IsFinished && i < 10; i++) {
                if (table == null) {
                    table = GetExtraTableState(connection, initiator, tidentity);
                }
                Info.WriteToLog("Ищем индекс, который ещё не перешифровали...");
                // Picks the first index whose name is not yet recorded, so indexes that share a
                // name are handled only once.
                IIndex index = table.Indexes.FirstOrDefault((ind) => { return !updatedIndexes.ContainsKey(ind.Name); });
                if (index != null) {
                    Info.WriteToLog("Нашли индекс \"{0}\" с Revision=\"{1}\"", index.Name, index.Revision);
                    RecodeIndex(connection, initiator, index, curDate);
                }
                else {
                    OnRecodeAllTheIndexes();
                }
            }
        }

        private void OnRecodeAllTheIndexes()
        {
            // Compares the handled count with the table's index count. Example: three indexes
            // where two share a name leave readIndex at 2, which is less than 3, so the run ends
            // unsuccessful.
            if (readIndex < table.Indexes.Count) {
                FinishUnSuccessful("Не смогли найти необновлённый индекс!");
            } else {
                FinishSuccessful("Не смогли найти необновлённый индекс!");
            }
        }

        private void RecodeIndex(Connection connection, IInitiator initiator, IIndex index, DateTime curDate)
        {
            // Starts true so RecodeIndexChunk can AND each chunk result into it; a single failed
            // chunk update makes the whole index count as an error.
            Info.IsSuccessful = true;
            IIndexChunks chunks = GetIndexChunksByIndex(connection, initiator, index);
            // On a failed fetch the index is not marked as handled, so it remains a candidate.
            if (chunks == null) {
                recodedIndexError++;
                FinishUnSuccessful("Ошибка при получении записей из ExtraIndexChunk");
                return;
            }
            // An empty chunk set skips counting, but the index is still marked as done.
            if (chunks != null && chunks.Count > 0) {
                Info.WriteToLog("Перешифровываем записи таблицы ExtraIndexChunk, связанные с индексом {0} c id_IndexContract\"{1}\"", index.id_Index, index.id_IndexContract);
                RecodeIndexChunk(connection, initiator, chunks, certsToClient, curDate);
                if (Info.IsSuccessful) {
                    recodedIndex++;
                } else {
                    recodedIndexError++;
                }
            }
            SafeAddToUpdated(index);
        }

        private void RecodeIndexChunk(Connection connection, IInitiator initiator, IIndexChunks chunks, X509Certificate2Collection certsToClient, DateTime curDate)
        {
            foreach (IIndexChunk chunk in chunks) {
                // A chunk is skipped only when its hash string equals the current joined string
                // exactly; a null, empty or different hash triggers re-encryption.
                if(string.IsNullOrEmpty(chunk.id_CertificatesHash) || !chunk.id_CertificatesHash.Equals(s_newHashCertificates)) {
                    Info.WriteToLog("Перешифровываем id_Chunk=\"{0}\" c Revision=\"{1}\"", chunk.id_Chunk, chunk.Revision);
                    // Decrypts with the shared Cryptography instance, then encrypts the plaintext
                    // to the client certificates fetched this portion.
                    Byte[] decrypted = Cryptography.Instance.Decrypt(chunk.RawData);
                    chunk.RawData = Cryptography.Instance.Encrypt(decrypted, certsToClient);
                    chunk.id_CertificatesHash = s_newHashCertificates;
                    chunk.TimeLastEncryption = curDate;
                    bool isSuccessful = connection.UpdateExtraIndexChunk(initiator, chunk);
                    Info.WriteToLog("{0} id_Chunk=\"{1}\" c Revision=\"{2}\"", isSuccessful? "Перешифровали": "Не удалось перешифровать", chunk.id_Chunk, chunk.Revision);
                    Info.IsSuccessful &= isSuccessful;
                } else {
                    Info.WriteToLog("Перешифровка не требуется для id_Chunk=\"{0}\" c Revision=\"{1}\"", chunk.id_Chunk, chunk.Revision);
                }
            }
        }

        private void SafeAddToUpdated(IIndex index)
        {
            readIndex++;
            // Add cannot hit a duplicate key, because the index was picked precisely because its
            // name was absent.
            updatedIndexes.Add(index.Name, index.Name);
        }

        private IIndexChunks GetIndexChunksByIndex(Connection connection, IInitiator initiator, IIndex index)
        {
            try {
                Info.WriteToLog("Получаем записи из ExtraIndexChunk, связанных с индексом id_Index=\"{0}\" c id_IndexContract=\"{1}\"", index.id_Index, index.id_IndexContract);
                IIndexChunkConditions conditions = connection.CreateIndexChunkConditions();
                conditions.id_IndexContract = index.id_IndexContract;
                conditions.TimeLastEncryption = TimeLastEncryption;
                IIndexChunks outChunks = connection.GetExtraIndexChunks(initiator, conditions);
                Info.WriteToLog("Получили записей {0}", outChunks.Count);
                return outChunks;
            }
            catch (Exception e) {
                Info.WriteToLog("Ошибка при получении записей из ExtraIndexChunk, связанных с индексом id_Index=\"{0}\" c id_IndexContract=\"{1}\"", index.id_Index, index.id_IndexContract);
                log.Error("", e);
                // Null tells RecodeIndex to count an error and finish unsuccessfully.
                return null;
            }
        }

    }
}
