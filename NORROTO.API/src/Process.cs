/*
 * Defines step-wise jobs whose state lives in ProcessInfo. Each PerformPortion call does a bounded
 * amount of work, appends timestamped log entries, sets IsFinished and IsSuccessful, and updates
 * the milestone counters that express progress. UpdateAfterChangeProcess walks a table's indexes
 * and moves each one toward the table revision by at most maxChangePortion revisions per attempt.
 * BatchInsertUpdateProcess first sends rows in batches and then runs the same index pass.
 * UpdateBeforeUsingIndexProcess moves one named index forward one revision per call until it
 * reaches the table revision seen when it started. MockProcess only writes canned log lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORROTO.Extra;
using NORROTO.Extra.Description;

namespace NORROTO.API
{
    public class LogItem
    {
        public DateTime When;
        public string Description;
    }

    /// <summary>
    /// With the defaults, a bare instance reports finished and successful, with 10 as the final
    /// milestone. CurrentMilestounNumber divided by FinalMilestounNumber is the progress fraction.
    /// </summary>
    public class ProcessInfo
    {
        public string id_Process;
        public bool IsFinished = true;
        public bool IsSuccessful = true;
        public List<LogItem> Log = new List<LogItem>();
        public int FinalMilestounNumber = 10;
        public int CurrentMilestounNumber;
        public bool InitialFunctionSucceseffull = true;
        public string InitialFunctionResult;


        static private log4net.ILog log = log4net.LogManager.GetLogger(typeof(ProcessInfo));
        /// <summary>
        /// Keeps the entry in Log and also sends it to log4net at Debug level; nothing in this
        /// class trims Log.
        /// </summary>
        public void WriteToLog(string txt)
        {
            LogItem li = new LogItem();
            li.When = DateTime.Now;
            li.Description = txt;
            Log.Add(li);

            log.Debug(txt);
        }
        /// <summary>
        /// Returns this so calls can be chained. String.Format errors propagate to the caller.
        /// </summary>
        public ProcessInfo WriteToLog(string template, params object[] template_params)
        {
            WriteToLog(String.Format(template, template_params));
            return this;
        }

        public static ProcessInfo CreateFinished(string log_msg)
        {
            ProcessInfo res = new ProcessInfo();
            res.WriteToLog(log_msg);
            res.IsFinished = true;
            return res;
        }
    }

    public class Process: IDisposable
    {
        public ProcessInfo Info = new ProcessInfo();

        /// <summary>
        /// The base job finishes successfully on its first call.
        /// </summary>
        public virtual void PerformPortion(Connection connection)
        {
            FinishSuccessful();
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion


         /// <summary>
         /// Setting the current milestone to the final one makes progress read complete.
         /// </summary>
         protected void FinishSuccessful()
        {
            Info.IsFinished = true;
            Info.IsSuccessful = true;
            Info.CurrentMilestounNumber = Info.FinalMilestounNumber;
        }

        /// <summary>
        /// Leaves the milestone counters as they are.
        /// </summary>
        protected void FinishUnSuccessful()
        {
            Info.IsFinished = true;
            Info.IsSuccessful = false;
        }



        /// <summary>
        /// Marks the step as succeeded but not finished, so another portion is needed.
        /// </summary>
        protected void ProcessSuccessful(string txtToLog)
        {
            Info.WriteToLog(txtToLog);

            Info.IsFinished = false;
            Info.IsSuccessful = true;
        }

        protected void FinishSuccessful(string txtToLog)
        {
            Info.WriteToLog(txtToLog);
            FinishSuccessful();
            Info.WriteToLog("Успехом заканчиваем.");
        }
        /// <summary>
        /// Formats the message and hands it to the string overload, which logs it and sets the
        /// final flags.
        /// </summary>
        protected void FinishUnSuccessful(string templateToLog, params object[] par)
        {
            FinishUnSuccessful(String.Format(templateToLog, par));
            FinishUnSuccessful();
        }
        protected void FinishUnSuccessful(string txtToLog)
        {
            Info.WriteToLog(txtToLog);
            FinishUnSuccessful();
            Info.WriteToLog("Заканчиваем не достигнув успеха!");
        }


        /// <summary>
        /// Запрашиваем информацию о состоянии таблицы с сервера(с выдачей сообщений в лог)
        /// </summary>
        protected NORROTO.Extra.Description.ITable GetExtraTableState(Connection connection, IInitiator initiator, ITableIdentity tidentity)
        {
            Info.WriteToLog("Запрашиваем информацию о состоянии таблицы \"{0}\" ..", tidentity.Name);
            ITable table_state = connection.GetExtraTableState(initiator, tidentity);
            Info.WriteToLog(".... получили состояние с Revision=\"{0}\"", table_state.Revision);

            return table_state;
        }

        /// <summary>
        /// Supplies the word form matching a revision count in the log messages.
        /// </summary>
        private static Russian_numeral changes = new Russian_numeral("обновление", "обновления", "обновлений");

        /// <summary>
        /// Applies one revision without certificates.
        /// </summary>
        protected bool ProcessSingleExtraTableRevisionForIndexTable(Connection connection, IInitiator initiator, ITable table, IIndex index)
        {
            return ProcessExtraTableRevisionsForIndexTableCerts(connection, initiator, table, index, null, 1);
        }

        /// <summary>
        /// Returns the connection's result unchanged. Exceptions from the call propagate without
        /// the closing log entry.
        /// </summary>
        protected bool ProcessExtraTableRevisionsForIndexTableCerts(Connection connection, IInitiator initiator, ITable table, IIndex index, ICertificatesToEncryptTo certs, int count_revisions)
        {
            string revs = changes.numeral(count_revisions);

            Info.WriteToLog("Выполняем {0} {1} индекса..", count_revisions, revs);
            bool res = connection.ProcessExtraTableRevisionsForIndexTableCerts(initiator, table, index, certs, count_revisions);
            if (!res)
            {
                Info.WriteToLog("...{0} {1} индекса закончились неудачей", count_revisions, revs);
            }
            else
            {
                Info.WriteToLog("...закончили {0} {1}..", count_revisions, revs);
            }
            
            return res;
        }

        public class Hash :Dictionary<string, Process>
        {
        }
    }

    /// <summary>
    /// Выполняет таблицы после указанного количества началами добавления строк
    /// </summary>
    public class UpdateAfterChangeProcess : Process
    {
        private ITableIdentity tidentity;
        private ITable table;
        /// <summary>
        /// Counts the table changes still to index. Each exhausted pass over the indexes subtracts
        /// maxChangePortion, and the job finishes at zero or below; for example 25 with a portion
        /// of 10 goes 15, 5, -5 and finishes on the third pass.
        /// </summary>
        protected int countChanges = 1;

        /// <summary>
        /// Lets subclasses call Init with their own count and first log message.
        /// </summary>
        protected UpdateAfterChangeProcess() : base()
        {
        }

        public UpdateAfterChangeProcess(ITableIdentity t)
        {
            Init(t, 1, String.Format("Уяснили задачу обновить индексы таблицы {0} после её изменения", t.Name));
        }

        public UpdateAfterChangeProcess(ITableIdentity t, int acountChanges)
        {
            Init(t, acountChanges, String.Format("Уяснили задачу обновить индексы таблицы {0} после её изменения", t.Name));
        }

        protected void Init(ITableIdentity t, int acountChanges, string firstLogItem)
        {
            this.countChanges = acountChanges;

            Info.WriteToLog(firstLogItem);
            tidentity = t;
        }

        /// <summary>
        /// Names of indexes handled in the current pass, used as a set. The search in
        /// PerformPortionForTable skips names already present, so each name is added at most once
        /// per pass.
        /// </summary>
        private Dictionary<string, string> updatedIndexes = new Dictionary<string, string>();

        /// <summary>
        /// Runs when every index in the cached table state has been handled. Both outcomes set
        /// IsSuccessful, which ends the loop in PerformPortionForTable for this call. Clearing
        /// table and the set makes the next call refetch the state and revisit every index.
        /// </summary>
        private void OnUpdateAllTheIndexes()
        {
            countChanges -= maxChangePortion;
            if(0>=countChanges)
            {
                FinishSuccessful("Не смогли найти необновлённый индекс!");
                return;
            }


            ProcessSuccessful("Не смогли найти необновлённый индекс, переходим к следующему изменению..");
            table = null; //Наступил момент зательным образом получить инфу по таблице с сервера
            updatedIndexes.Clear();


        }

        public int maxChangePortion = 10;

        /// <summary>
        /// Needs table to be loaded. The revision step is capped; for example table 57, index 40
        /// and portion 10 gives 10. If the conflict exception occurs, IsSuccessful stays false, so
        /// the index is not recorded, the table state is dropped and the index is retried.
        /// </summary>
        public void PerformPortionForIndex(Connection connection, IInitiator initiator, IIndex index)
        {

            Info.WriteToLog("Нашли индекс \"{0}\" с Revision=\"{1}\"", index.Name, index.Revision);

            if (CheckIndexToUpdate(index))
            {
                int count_revisions = (int)Math.Min(maxChangePortion, table.Revision - index.Revision);
                try
                {
                    Info.IsSuccessful = ProcessExtraTableRevisionsForIndexTableCerts(connection, initiator, table, index, certs_to, count_revisions); 
                }
                catch(System.Web.Services.Protocols.SoapException Ex)
                {
                    ProcessUpdateIndexException(Ex);
                }
                
                if(!Info.IsSuccessful)
                {
                    Info.WriteToLog("Информация о состоянии таблицы потеряла актуальность..");
                    table = null; 
                }
                
            }

            // An index is recorded only when IsSuccessful is true, and that includes indexes
            // skipped because they were already current.
            SafeAddToUpdated(index);
        }

        /// <summary>
        /// Null unless BatchInsertUpdateProcess fetched certificates; it is passed to index updates
        /// as it is.
        /// </summary>
        protected ICertificatesToEncryptTo certs_to;

        /// <summary>
        /// Runs at most 10 attempts and stops as soon as IsSuccessful is set, which usually means
        /// one index per call. IsFinished stays false unless the counter in OnUpdateAllTheIndexes
        /// runs out, so further calls are needed.
        /// </summary>
        public void PerformPortionForTable(Connection connection, IInitiator initiator)
        {
            Info.IsFinished = false;
            Info.IsSuccessful = false;

            for (int n = 0; !Info.IsSuccessful && n < 10; n++)
            {
                if (null == table)
                {
                    table = GetExtraTableState(connection, initiator, tidentity);
                }

                Info.WriteToLog("Ищем индекс, который ещё не пытались обновить ..");
                // Takes the first unhandled index in the order table.Indexes lists them.
                IIndex index = table.Indexes.FirstOrDefault(ind => !updatedIndexes.ContainsKey(ind.Name));
                if (null == index)
                {
                    OnUpdateAllTheIndexes();
                    continue; 
                }

                PerformPortionForIndex(connection, initiator, index);
            }

            UpdateProgressInfo(connection, initiator);
        }

        /// <summary>
        /// Progress is the count of indexes done in this pass out of the larger of that count and
        /// the index total; for example 3 of 5. A null table costs a server call here.
        /// </summary>
        private void UpdateProgressInfo(Connection connection, IInitiator initiator)
        {
            if (null == table)
            {
                table = GetExtraTableState(connection, initiator, tidentity);
            }

            Info.FinalMilestounNumber = Math.Max(updatedIndexes.Count, table.Indexes.Count);
            Info.CurrentMilestounNumber = updatedIndexes.Count;
        }

        /// <summary>
        /// Only a message containing ExtraIndexChunksIsTooOld is absorbed as a conflict; any other
        /// SoapException goes back to the caller.
        /// </summary>
        private void ProcessUpdateIndexException(System.Web.Services.Protocols.SoapException Ex)
        {
            if (Ex.Message.Contains("ExtraIndexChunksIsTooOld"))
            {
                Info.WriteToLog("Конфликт с другими изменениями индекса..");
            }
            else
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns true only when the index revision is below the table revision; an equal or
        /// higher index revision counts as success and is skipped.
        /// </summary>
        private bool CheckIndexToUpdate(IIndex index)
        {
            if (table.Revision == index.Revision)
            {
                Info.IsSuccessful = true;
                Info.WriteToLog("Поскольку Revision для индекса и таблицы совпадают, не выполняем никаких действий для него.");
                return false;
            }

            if (table.Revision < index.Revision)
            {
                Info.IsSuccessful = true;
                Info.WriteToLog("Revision индекса больше чем для таблицы таблицы это как то неправильно.");
                return false;
            }

            return true;
        }

        private void SafeAddToUpdated(IIndex index)
        {
            if (Info.IsSuccessful)
            {
                updatedIndexes.Add(index.Name, index.Name);
                Info.WriteToLog("Занесли индекс {0} в список обработанных.", index.Name);
            }
        }

        /// <summary>
        /// More than 100 recorded indexes ends the job as failed before any server call. Each call
        /// creates a new initiator.
        /// </summary>
        public override void PerformPortion(Connection connection)
        {
            if (updatedIndexes.Count > 100)
            {
                FinishUnSuccessful("Слишком много ({0}) индексов для обработки!", updatedIndexes.Count);
                return;
            }

            IInitiator initiator = connection.CreateInitiator();

            PerformPortionForTable(connection, initiator);
        }
    }

    /// <summary>
    /// Добавляет порцию сток в таблицу с обновлением указанных индексов после каждого добавления каждой строки
    /// </summary>
    public class BatchInsertUpdateProcess : UpdateAfterChangeProcess
    {
        private IRowSet rowsToInsert;
        /// <summary>
        /// Holds the position of the last row sent, and -1 before any. It moves past the end once
        /// every row has been sent, which switches the job to index updating.
        /// </summary>
        private int insertedRowIndex = -1;

        /// <summary>
        /// Progress weights: each row counts 1 milestone for inserting and 8 for index updating, so
        /// 5 rows give a final value of 45.
        /// </summary>
        int partPortionInsert = 1;
        int partPortionUpdateIndexes = 8;


        public BatchInsertUpdateProcess(ITableIdentity t, IRowSet rows)
        {
            rowsToInsert = rows;
            // countChanges starts at the row count, so the index pass expects one table change per
            // row.
            Init(t, rows.Count, String.Format("Уяснили задачу добавить в таблицу {0} порциию из {1} строк", t.Name, rows.Count));
        }

        /// <summary>
        /// Must run before PerformPortion overwrites FinalMilestounNumber, because the unfinished
        /// branch still reads the pass totals from UpdateProgressInfo. For example 30 rows,
        /// countChanges 20 and pass progress 3 of 6 give 30 + 9*8 + 24/6 = 106 out of 270.
        /// </summary>
        void CalculateFinalProgress()
        {
            if (this.Info.IsFinished)
            {
                this.Info.CurrentMilestounNumber = rowsToInsert.Count * partPortionInsert + rowsToInsert.Count * partPortionUpdateIndexes;
            }
            else
            {
                this.Info.CurrentMilestounNumber = rowsToInsert.Count * partPortionInsert + 
                    (rowsToInsert.Count - countChanges - 1) * partPortionUpdateIndexes + (0 == Info.FinalMilestounNumber ? 0 : Info.CurrentMilestounNumber * partPortionUpdateIndexes / Info.FinalMilestounNumber);
            }

        }

        public int maxPortionSizeToExecute = 10;

        /// <summary>
        /// With 25 rows and a batch size of 10, calls send rows 0-9, 10-19 and 20-24. The next call
        /// finds first equal to 25 and only moves insertedRowIndex to 25, and every call after that
        /// runs the base index pass.
        /// </summary>
        public override void PerformPortion(Connection connection)
        {        
            if (insertedRowIndex >= this.rowsToInsert.Count)
            {
                base.PerformPortion(connection);
                CalculateFinalProgress();
            }
            else
            {
                int first = insertedRowIndex + 1;
                int first_row_number_to_human = first;

                if (first >= this.rowsToInsert.Count)
                {
                    insertedRowIndex = first;
                    ProcessSuccessful(String.Format("Добавили всю порцию из {0} строк!", this.rowsToInsert.Count));
                }
                else
                {
                    rowsToExecute.Clear();

                    do
                    {
                        rowsToExecute.Add((Row)rowsToInsert[first]);
                        first++;
                    }
                    while(rowsToExecute.Count< maxPortionSizeToExecute && first < this.rowsToInsert.Count);


                    int main_row_number_to_human = first - 1;


                    // A true result from ExecuteExtraRows is reported as a failed batch and
                    // insertedRowIndex stays put. Otherwise insertedRowIndex moves to the last row
                    // of the batch.
                    if (ExecuteExtraRows(connection))
                    {
                        FinishUnSuccessful("Попытка обновления {0}-{1} строк порции закончилась неудачей", first_row_number_to_human + 1, main_row_number_to_human + 1);
                    }
                    else
                    {
                        ProcessSuccessful(String.Format("Обновили {0}-{1} строки порции!", first_row_number_to_human+1, main_row_number_to_human+1));
                        insertedRowIndex = main_row_number_to_human;
                    }
                }
                this.Info.CurrentMilestounNumber = this.insertedRowIndex * partPortionInsert;
            }



            // Recomputed on every call, overwriting the value set by the base pass, so progress
            // stays on the row-weighted scale.
            Info.FinalMilestounNumber = rowsToInsert.Count * partPortionInsert + rowsToInsert.Count * partPortionUpdateIndexes;
        }

        /// <summary>
        /// Reused for each batch; it is cleared before filling.
        /// </summary>
        RowSet rowsToExecute = new RowSet();

        /// <summary>
        /// An empty batch returns true without a server call. The table state comes from the cache
        /// and belongs to the first row's table, and it is used for every row in the batch.
        /// Certificates are fetched once, sized by the first row that needs encryption, and stay in
        /// certs_to, which index updates in the base class reuse.
        /// </summary>
        private bool ExecuteExtraRows(Connection connection)
        {
            IRow row = rowsToExecute.FirstOrDefault<IRow>();
            if(null == row) return true;

            IInitiator initiator = connection.CreateInitiator();

            ITableIdentity tid = connection.CreateTableIdentity(row.Table);
            ITable table = connection.GetExtraTableStateUsingCache(initiator, tid);

            foreach(Row r in rowsToExecute)
            {
                if (table.Encrypted)
                {
                    FieldSet fields_2crypt = r.PackFieldsToEncrypt(table.Fields, fd => fd.EncryptedToClient);
                    FieldSet fields_2crypt_for_containers = r.PackFieldsToEncrypt(table.Fields, fd => fd.EncryptedToSupplier);
                    if (null != fields_2crypt_for_containers || null != fields_2crypt)
                    {
                        if (null == certs_to) //Запрашиваем параметры шифрования только однажды(серверная база при этом не меняется)
                        {
                            certs_to = connection.GetCertificatesForExtraTable(initiator, tid, fields_2crypt != null, fields_2crypt_for_containers != null);
                        }

                        r.EncryptFieldsAndClearEncrypted(table.Fields, certs_to, fields_2crypt, fields_2crypt_for_containers);
                    }
                }
            }

            return connection.ExecuteExtraRows(rowsToExecute);
        }
    }

    /// <summary>
    /// Обновление таблицы впоследствии использования индекса
    /// </summary>
    public class UpdateBeforeUsingIndexProcess : Process
    {

        ITableIdentity tidentity;
        string iName;
        /// <summary>
        /// Fixed on the first call that finds the index stale. Table changes made after that do not
        /// move the target.
        /// </summary>
        long? StartTableRevision;
        long? StartIndexRevision;

        /// <summary>
        /// Attempts are capped at 2*(target - start). With start 40 and target 45, tries 1 to 10
        /// continue and the 11th ends the job as failed.
        /// </summary>
        int countUpdateTries;

        public UpdateBeforeUsingIndexProcess(ITableIdentity t, string IndexName)
        {
            Info.WriteToLog(String.Format("Уяснили задачу обновить индекс {0} таблицы {1} для использования", IndexName, t.Name));
            tidentity = t;
            iName = IndexName;
        }


        /// <summary>
        /// Fetches the table state fresh on every call, without the cache.
        /// </summary>
        public override void PerformPortion(Connection connection)
        {
            IInitiator initiator = connection.CreateInitiator();

            ITable table_state = GetExtraTableState(connection, initiator, tidentity);

            IIndex index = table_state.Indexes.FirstOrDefault(i => i.Name == iName);
            if (null == index)
            {
                FinishUnSuccessful("Не смогли найти требуемый индекс!");
                return;
            }
            else
            {
                Info.WriteToLog("Нашли индекс {0} с Revision=\"{1}\"", index.Name, index.Revision);
                if (index.Revision == table_state.Revision)
                {
                    FinishSuccessful("Индекс актуальный..");
                    return;
                }
                else
                {
                    if (!StartTableRevision.HasValue)
                    {
                        Info.WriteToLog("Запоминаем Revision={0} как целевую.", table_state.Revision);
                        StartTableRevision = table_state.Revision;
                    }

                    if (!StartIndexRevision.HasValue)
                    {
                        Info.WriteToLog("Запоминаем Revision={0} как начальную.", index.Revision);
                        StartIndexRevision = index.Revision;
                    }

                    if (index.Revision >= StartTableRevision)
                    {
                        FinishSuccessful("Индекс обновлён до целевой Revision..");
                    }
                    else
                    {
                        Info.IsSuccessful = ProcessSingleExtraTableRevisionForIndexTable(connection, initiator, table_state, index);
                        countUpdateTries++;

                        if (2 * (StartTableRevision - StartIndexRevision) >= countUpdateTries)
                        {
                            Info.IsFinished = false;
                        }
                        else
                        {
                            FinishUnSuccessful("Поскольку попыток обновления индекса было уже слишком много, заканчиваем процесс.");
                        }
                    }
                }
            }

            // Only reached when both start values are set. index.Revision is the value read at the
            // start of this call, so start 40, target 45 and index 43 give progress 3 of 5.
            this.Info.FinalMilestounNumber = Math.Abs((int)(StartTableRevision.Value - StartIndexRevision.Value));
            this.Info.CurrentMilestounNumber = Math.Min(this.Info.FinalMilestounNumber, Math.Abs((int)(index.Revision - StartIndexRevision.Value)));
        }
    }

    public class MockProcess : Process
    {
        public MockProcess()
        {
            Info.FinalMilestounNumber = txtSteps.Length;
            Info.CurrentMilestounNumber = iStep;
        }

        public MockProcess(string TaskDescription, params object[] pars)
            :this()
        {
            Info.WriteToLog(String.Format(TaskDescription, pars));
        }

        /// <summary>
        /// Has 16 entries, so with two lines per call the job finishes on its eighth call.
        /// </summary>
        static private string[] txtSteps = new string[] { 
            "Почесали за ухом", "Поковыряли в носу", "Сосредоточились..", 
            "10", "9" ,"8" ,"7" ,"6" ,"5" ,"4" ,"3" ,"2" ,"1" ,"0",
            "поехали..","ааа! решили махнуть рукой и оставить всё как есть.."};

        private int iStep;
        public override void PerformPortion(Connection connection)
        {
            int start_index = iStep;
            iStep += 2;

            for (int i = start_index; i < iStep && i < txtSteps.Length; i++)
            {
                Info.WriteToLog(txtSteps[i]);
            }

            // iStep can step past the array length; the loop bound and the final milestone both
            // clamp to txtSteps.Length.
            Info.IsFinished = (iStep >= txtSteps.Length);
            Info.CurrentMilestounNumber = Info.IsFinished ? txtSteps.Length : iStep;
        }
    }
}
