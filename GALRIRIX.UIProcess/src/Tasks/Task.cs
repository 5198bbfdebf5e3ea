/*
 * One running task. A fresh Guid per instance keys its states in StateCache, while Name keys the
 * task itself. StartPage is the first page LayoutBase opens, and Arguments carries the input
 * arguments and receives the dialog result.
 */
using System;

namespace GALRIRIX.UIProcess.Tasks
{
	/// <summary>
	/// Задача. Объект задачи создается в момент ее запуска одним из элементов задачи.
    /// Обрабатывается обработчиком решения.
	/// </summary>
	public class Task
	{
        private Guid _taskId;
        private string _name;
        private string _startView;
        private TaskArgumentsHolder _args;

		public Task()
		{
            _taskId = Guid.NewGuid();
		}

        /// <summary>
        /// Chains to the parameterless constructor so this overload also gets a new TaskId.
        /// </summary>
        public Task(string name, string startView, TaskArgumentsHolder args) : this()
        {
            _name = name;
            _startView = startView;
            _args = args;
        }

        public Guid TaskId
        {
            get 
            {
                return _taskId;
            }
        }

        public string Name
        {
            get 
            {
                return _name;
            }
        }

        public string StartPage
        {
            get
            {
                return _startView;
            }
        }

        public TaskArgumentsHolder Arguments
        {
            get
            {
                return _args;
            }
        }
    }
}
