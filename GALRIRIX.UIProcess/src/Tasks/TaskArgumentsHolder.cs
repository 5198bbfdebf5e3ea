/*
 * Carries data into and out of a task: the arguments are fixed at construction, while the result
 * and the dialog outcome are settable so the task can report back.
 */
namespace GALRIRIX.UIProcess.Tasks
{
    /// <summary>
    /// Summary description for TaskArgumentsHolder.
    /// </summary>
    public class TaskArgumentsHolder
    {
        private object _arguments;
        private object _result;
        /// <summary>
        /// Stays false unless the task sets it.
        /// </summary>
        private bool _dlgResult;

        public TaskArgumentsHolder(object taskArguments)
        {
            _arguments = taskArguments;
        }

        public object TaskArguments
        {
            get
            {
                return _arguments;
            }
        }

        public object Result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
            }
        }
        public bool DialogResult
        {
            get
            {
                return _dlgResult;
            }
            set
            {
                _dlgResult = value;
            }
        }
    }
}
