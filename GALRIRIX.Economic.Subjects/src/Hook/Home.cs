/*
 * Wraps another home and passes every call through to it. It also records, in creation order, each
 * natural or legal person created through it in ChangedSubjects. Callers can read that list after
 * a run to see which subjects this wrapper added. Lookups, transactions and the time provider come
 * straight from the wrapped home.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using GALRIRIX.BLL;

namespace GALRIRIX.Economic.Subjects.Hook
{
    public class Home : GALRIRIX.Economic.Subjects.IHome, GALRIRIX.BLL.IHome
    {
        internal IHome original_home;

        /// <summary>
        /// Entries are added as soon as the wrapped home returns them, before any commit, so a
        /// subject whose transaction is later rolled back stays in the list.
        /// </summary>
        private IList<ISubject> _changedSubjects = new List<ISubject>();
        public IList<ISubject> ChangedSubjects { get { return _changedSubjects; } }

        public Home(IHome original_home)
        {
            this.original_home = original_home;
        }

        public INaturalPerson AddNaturalPerson(ITransaction t)
        {
            INaturalPerson ok = original_home.AddNaturalPerson(t);
            _changedSubjects.Add(ok);
            return ok;   
        }

        public ILegalPerson AddLegalPerson(ITransaction t)
        {
            ILegalPerson ok = original_home.AddLegalPerson(t);
            _changedSubjects.Add(ok);
            return ok;
        }

        public IList Subjects { get { return original_home.Subjects;} }
        public ISubject FindDuplicate(ISubject em)
        {
            return original_home.FindDuplicate(em);
        }

        public bool UseInitialForDuplicates
        {
            get { return original_home.UseInitialForDuplicates; }
            set { original_home.UseInitialForDuplicates = value; }
        }

        public ITransaction StartTransaction()
        {
            return original_home.StartTransaction();
        }

        public GALRIRIX.Common.ITimeProvider TimeProvider { get { return original_home.TimeProvider; } }
    }
}
