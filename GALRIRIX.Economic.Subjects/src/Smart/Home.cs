/*
 * A staging home that wraps a real IHome. New subjects are created in a Mock.Home buffer. On
 * Commit, the optional checker first collects warnings, then each buffered subject is either
 * rejected as a duplicate of an existing subject or copied into a new subject created in the
 * original home inside one lazily started transaction. Objects created that way are collected in
 * AddedContragents. Time and duplicate settings come from the original home.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GALRIRIX.Economic.Subjects.Mock;
using GALRIRIX.BLL;

namespace GALRIRIX.Economic.Subjects.Smart
{
    public class Home : IHome
    {
        internal IHome original_home;

        /// <summary>
        /// May be null, in which case Commit skips checking.
        /// </summary>
        internal IChecker checker;

        #region IHome Members

        public GALRIRIX.Common.ITimeProvider TimeProvider
        {
	        get
	        {
		        return original_home.TimeProvider;
	        }
        }

        #endregion

        /// <summary>
        /// Staging area. Nothing added here reaches original_home until Commit.
        /// </summary>
        internal GALRIRIX.Economic.Subjects.Mock.Home buffer_home = new GALRIRIX.Economic.Subjects.Mock.Home();

        /// <summary>
        /// Receives the objects created in original_home on every commit. No shown code clears it.
        /// </summary>
        public IList AddedContragents = new ArrayList();

        /// <summary>
        /// When false, AddSubject copies subjects without searching for duplicates.
        /// </summary>
        public bool CheckForDuplicates = true;

        public Home(IHome original_home)
        {
            this.original_home = original_home;
        }

        public Home(IHome original_home, IChecker checker)
        {
            this.original_home = original_home;
            this.checker = checker;
        }

        #region Реализация IHome

        /// <summary>
        /// Lists only the staged subjects, not the original home's.
        /// </summary>
        public IList Subjects
        { get { return buffer_home.Subjects; } }

        public ITransaction StartTransaction()
        { return new Transaction(this); }

        /// <summary>
        /// The transaction argument goes to the buffer, which ignores it.
        /// </summary>
        public INaturalPerson AddNaturalPerson(ITransaction t)
        { return buffer_home.AddNaturalPerson(t); }

        public ILegalPerson AddLegalPerson(ITransaction t)
        { return buffer_home.AddLegalPerson(t); }
        #endregion

        #region реализация IDuplicateChecker

        /// <summary>
        /// The search runs against the original home's subjects, so two staged subjects with the
        /// same name are not compared with each other.
        /// </summary>
        public ISubject FindDuplicate(ISubject em)
        {
            return original_home.FindDuplicate(em);
        }

        #endregion

        #region IHome Members


        public bool UseInitialForDuplicates
        {
            get
            {
                return original_home.UseInitialForDuplicates;
            }
            set
            {
                original_home.UseInitialForDuplicates = value;
            }
        }
        #endregion
    }

    internal class Transaction : ITransaction
    {
        Home home;

        IEnumerable warnings;

        /// <summary>
        /// One exception instance per transaction, refilled before each throw.
        /// </summary>
        DuplicatedSubjectException already_exist_exception = new DuplicatedSubjectException();

        public Transaction(Home home)
        {
            this.home = home;
        }

        #region ITransaction Members

        public ITransaction StartTransaction()
        {
            return null;
        }

        public void Commit()
        {
            IList list = home.buffer_home.Subjects;

            ArrayList warn = null;

            // Every staged subject is checked before any is copied, so warnings cover all of them.
            if (home.checker != null)
            {
                foreach (ISubject em in list)
                {
                    home.checker.Check(em, ref warn);
                }
            }

            // Started only when the first non-duplicate subject is copied, so an empty buffer
            // never opens a transaction on the original home.
            ITransaction galririx_t = null;

            // Subjects stay in the buffer while they are copied; if a duplicate throws, only it
            // leaves the buffer and the others stay staged.
            for (int i = 0; i < list.Count; i++)
            {
                ISubject s = (ISubject)list[i];

                AddSubject(s, ref galririx_t);
            }
            // Reached only when no duplicate was thrown. The buffer is emptied after all copies
            // succeed.
            home.buffer_home.Clear();

            if (galririx_t != null)
            {
                galririx_t.Commit();

                IEnumerable wrn = galririx_t.Warnings;

                // If the checker produced nothing, the original transaction's warnings are used as
                // they are. Otherwise they are appended to the checker's list.
                if (warn == null)
                {
                    warnings = wrn;
                    return;
                }

                if (wrn != null)
                {
                    foreach (object w in wrn)
                    { warn.Add(w); }
                }

                warnings = warn;
            }
        }

        public IEnumerable Warnings
        {
            get { return warnings; }
        }
        #endregion

        private void AddSubject(ISubject em, ref ITransaction t)
        {
            //проверка на дубликат
            ISubject dup = (home.CheckForDuplicates) ? home.FindDuplicate(em) : null;

            // For a duplicate, the pair is recorded, the subject is dropped from the buffer, and
            // the original transaction is rolled back if one was started. The exception then
            // escapes Commit.
            if (dup != null)
            {
                already_exist_exception.m_NewSubject = em;
                already_exist_exception.m_OldSubject = dup;
                home.buffer_home.Subjects.Remove(em);
                if (t != null)
                {
                    t.Rollback();
                }
                throw already_exist_exception;
            }
            else 
            {
                // The first copied subject starts the transaction, and later subjects reuse it
                // through the ref parameter.
                if (t == null)
                {
                    t = home.original_home.StartTransaction();
                }

                // Type decides the branch. LegalPerson and Bank report LegalPerson here, and
                // anything else is copied as a natural person.
                if (typeof(ILegalPerson).IsAssignableFrom(em.Type))
                {
                    ILegalPerson original_legal = home.original_home.AddLegalPerson(t);

                    LegalPersonUtil.CopyFromTo((ILegalPerson)em, original_legal);

                    home.AddedContragents.Add(original_legal);
                }
                else
                {
                    INaturalPerson original_nat = home.original_home.AddNaturalPerson(t);
                    NaturalPersonUtil.CopyFromTo((INaturalPerson)em, original_nat);
                    home.AddedContragents.Add(original_nat);
               }

            }
        }

        /// <summary>
        /// Only the buffer is cleared. The original home is not touched.
        /// </summary>
        public void Rollback()
        {
            home.buffer_home.Clear();
        }
    }
}
