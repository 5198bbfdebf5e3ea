/*
 * Process-wide static cache of page states grouped by task. _taskIds maps a task name to its Task,
 * and _taskStates maps the task's Guid to a table of page name to IState. LayoutBase stores each
 * new state here and reloads it on later visits, so a page keeps its state until RemoveFromCache
 * or RemoveTaskFromCache drops it.
 */
using System.Collections;

using GALRIRIX.UIProcess.Tasks;

namespace GALRIRIX.UIProcess
{
	/// <summary>
    /// Кэш состояний.
	/// </summary>
	public sealed class StateCache
	{
		#region Private Fields

		private static Hashtable _taskStates;
        private static Hashtable _taskIds;

		#endregion

		#region Public Properties

        public static ICollection TaskKeys
        {
            get 
            {
                return _taskIds.Keys;
            }
        }

		#endregion

		#region Pubic Methods

        public static Task GetTask(string TaskName)
        {
            return _taskIds[TaskName] as Task;
        }

        public static ICollection GetStateKeys(string TaskName)
        {
            if (_taskIds.ContainsKey(TaskName))
            {
                Task t = _taskIds[TaskName] as Task;
                if(_taskStates.ContainsKey(t.TaskId))
                    return (_taskStates[t.TaskId] as Hashtable).Keys; 
                return null;
            }
            return null;
        }

        public static void PutTaskInCache(Task task)
        {
            // Hashtable.Add throws ArgumentException if a task with the same name or id is already
            // cached.
            _taskIds.Add(task.Name, task);
            _taskStates.Add(task.TaskId, new Hashtable());
        }

        public static void RemoveTaskFromCache(Task task)
        {
            _taskIds.Remove(task.Name);
            _taskStates.Remove(task.TaskId);
        }

		public static IState LoadFromCache(Task task, string key) 
		{	
            // Returns null for an unknown task or page, which makes LayoutBase create a new state.
            Hashtable taskStates = _taskStates[task.TaskId] as Hashtable;
            if (taskStates == null)
                return null;
            else
                return taskStates[key] as IState;
		}

		public static void PutStateInCache(Task task, string key, IState state) 
		{
            Hashtable taskStates = _taskStates[task.TaskId] as Hashtable;
            if (taskStates == null)
            {
                // A task is registered lazily the first time one of its states is stored.
                PutTaskInCache(task);
                taskStates = _taskStates[task.TaskId] as Hashtable;
            }
            taskStates[key] = state;
		}

		public static void RemoveFromCache(Task task, string key)
		{
            Hashtable taskStates = _taskStates[task.TaskId] as Hashtable;
            if (taskStates != null)
            {
                taskStates.Remove(key);
            }
		}



		#endregion

		#region Singleton Implementation

		static StateCache()
		{
			_taskStates=new Hashtable();
            _taskIds = new Hashtable();
		}

		private StateCache()
		{
		}

		#endregion
    }
}
