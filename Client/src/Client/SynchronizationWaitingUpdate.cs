/*
 * Repeatedly refreshes the state of the letters held in ObjectsWaitingUpdates until a stop is
 * requested or that list is empty. ChangeListObjects replaces the list's contents, and
 * StartProcess clears the stop flags before a run. StopProcess requests a stop through
 * DoStopProcess, and Do checks _DoStopProcess between passes and between items. IsStoped becomes
 * true only when Do returns.
 */
using System.Collections;

namespace Client
{
    public class SynchronizationWaitingUpdate : SynchronizationBase
    {
        #region Fields _

        protected bool _ShowDateInLogSynch = true;
        private bool _IsStoped;

        #endregion

        #region Properties

        public bool ShowDateInLogSynch
        {
            set { _ShowDateInLogSynch = value; }
        }

        public bool IsStoped
        {
            get { return _IsStoped; }
        }

        #endregion Properties

        #region Constructors

        public SynchronizationWaitingUpdate(NORROTO.IHomeBase home)
            : base(home)
        {
        }

        #endregion Constructors

        #region Methods

        public override void Do()
        {
            while(!_DoStopProcess && ObjectsWaitingUpdates.Count > 0)
            {
                ProcessProgressDoStop(CreateStringMessage("-------- Ожидаем обновления --------"));
                // The pass iterates a copy so it keeps working if ChangeListObjects replaces the
                // list meanwhile; an ArrayList enumerator fails once its list changes.
                ArrayList temp = new ArrayList(ObjectsWaitingUpdates);
                foreach (object each in temp)
                {
                    if (_DoStopProcess)
                    {
                        break;
                    }
                    // Only ILetter entries are refreshed; other objects stay in the list
                    // untouched.
                    if (each is NORROTO.ILetter)
                    {
                        UpdateStateLetter((NORROTO.ILetter)each);
                    }
                }
            }
            // _DoStopProcess stays true after exit, so calling Do again ends at once until that
            // flag is cleared.
            _IsStoped = _DoStopProcess = true;
        }

        #endregion

        #region override methods

        #region ObjectsWaitingUpdatesChanged

        public void ChangeListObjects(IList objects)
        {
            // The cast below requires ObjectsWaitingUpdates to be an ArrayList at run time. A null
            // argument just leaves the list empty.
            ObjectsWaitingUpdates.Clear();
            if (objects != null)
            {
                ((ArrayList)ObjectsWaitingUpdates).AddRange(objects);
            }
        }

        #endregion

        #region StartProcess/StopProcess

        /// <summary>
        /// Starts the process.
        /// </summary>
        public void StartProcess()
        {
            DoStopProcess = _IsStoped = false;
        }

        /// <summary>
        /// Stops the process.
        /// </summary>
        public void StopProcess()
        {
            DoStopProcess = true;
        }

        #endregion

        #endregion
    }
}
