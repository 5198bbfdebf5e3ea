/*
 * Starts UI tasks and keeps the application's single message loop alive across them. A task name
 * is resolved through the config reader into a task description, and a Task object is created and
 * cached. A layout is then instantiated for that task, and a FormView hosts it. Top-level tasks
 * replace the main form of one shared ApplicationContext, while sub-tasks open modally over a
 * parent or the main form. Closing a form removes its task from the cache through OnClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Layouts;

using log4net;

namespace GALRIRIX.UIProcess.Tasks
{
    public sealed class TaskNavigator
    {
        public static ILog log = LogManager.GetLogger(typeof(TaskNavigator));

        /// <summary>
        /// Shared by every task; whichever form is currently its MainForm decides when the message
        /// loop ends.
        /// </summary>
        private static ApplicationContext _ApplicationContext = new ApplicationContext();

        /// <summary>
        /// Resolved once, when the class is first used; all task and layout lookups go through it.
        /// </summary>
        private static IUIConfigReader _ConfigReader = MetadataUIConfigReader.Instance;

        /// <summary>
        /// When set, it replaces the icon of each form created afterwards; forms already open keep
        /// theirs.
        /// </summary>
        private static Icon _appIcon = null;

        public static ApplicationContext AppContext
        {
            get { return _ApplicationContext; }
        }

        public static void SetAppIcon(Icon icon)
        {
            _appIcon = icon;
        }

        // Начальная задача
        public static void StartTask()
        { 
            StartTask(_ConfigReader.GetStartTaskName(), null, false, null);
        }
        // Новая задача
        public static void StartTask(string taskName)
        {
            StartTask(taskName, null, false, null);
        }
        // Новая задача с аргументами
        public static void StartTask(string taskName, TaskArgumentsHolder arguments)
        {
            StartTask(taskName, arguments, false, null);
        }
        // Новый таск в этом окне
        public static void StartSubTask(string taskName)
        {
            StartTask(taskName, null, true, null);
        }
        // Новый таск с родительским окном
        public static void StartSubTask(string taskName, Control parent)
        {
            StartTask(taskName, null, true, parent);
        }
        // Новый таск с аргументами
        public static void StartSubTask(string taskName, TaskArgumentsHolder arguments)
        {
            StartTask(taskName, arguments, true, null);
        }
        // Новый таск с аргументами и родительским окном
        public static void StartSubTask(string taskName, TaskArgumentsHolder arguments, Control parent)
        {
            StartTask(taskName, arguments, true, parent);
        }

        private static void StartTask(string taskName, TaskArgumentsHolder arguments, bool subtask, Control parent)
        {
            // An unknown name fails here, before any cursor change, cache entry or form exists.
            TaskVO taskVO = _ConfigReader.GetTaskVO(taskName);
            if (taskVO == null)
            {
                throw new UIException("Task not found: " + taskName);
            }
            StartTask(taskName, taskVO, arguments, subtask, parent);
        }

        private static void StartTask(string taskName, TaskVO taskVO, TaskArgumentsHolder arguments, bool subtask, Control parent)
        {
            log.Debug("");
            log.DebugFormat("=== starting task '{0}', modal mode is '{1}'", taskName, subtask);
            log.Debug("");

            // The wait cursor is restored in finally; for the first task that happens only after
            // Application.Run returns.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The task goes into the cache before its form is built, because the layout is
                // initialised against it; closing the form removes it again through OnClosed.
                // A task of the same name still open gives up its name entry (the new task has no
                // states yet, so only the name is removed); its states stay until its form closes.
                Task task = new Task(taskName, taskVO.StartPage, arguments);
                StateCache.RemoveTaskFromCache(task);
                StateCache.PutTaskInCache(task);

                FormView view = CreateForm(task, taskVO.Layout, parent);
                if (!subtask)
                {
                    // The first top-level task becomes the main form, and Application.Run blocks
                    // here until the message loop ends.
                    if (null == _ApplicationContext.MainForm)
                    {
                        _ApplicationContext.MainForm = view;
                        Application.Run(_ApplicationContext);
                    }
                    else
                    {
                        // MainForm is reassigned before the old form closes, because
                        // ApplicationContext ends the thread when its current main form closes;
                        // this order keeps the loop running.
                        Form oldMainForm = _ApplicationContext.MainForm;
                        _ApplicationContext.MainForm = view;
                        Application.DoEvents();
                        oldMainForm.Close();
                        view.Show();
                    }
                }
                else
                {
                    // Modal: blocks until the dialog closes, owned by the given parent or, when
                    // there is none, by the current main form.
                    view.ShowDialog(parent == null ? _ApplicationContext.MainForm : parent);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                // Any failure is logged and rethrown as a UIException naming the task's start
                // page, with the original as inner exception.
                throw new UIException(string.Format("Невозможно начать задачу. Шаг: '{0}'.", taskVO.StartPage), e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        static private void OnClosed(object sender, EventArgs e)
        {
            // Attached to every form that CreateForm builds, so each closed task window clears its
            // task from the cache.
            FormView view = sender as FormView;
            if (view != null)
            {
                log.DebugFormat("FormClosed called, sender: '{0}'", view.ActiveLayout.GetType());
                log.DebugFormat("Remove task '{0}' from cache", view.ActiveLayout.ActiveTask.Name);
                StateCache.RemoveTaskFromCache(view.ActiveLayout.ActiveTask);
            }
        }

        static private FormView CreateForm(Task task, string layoutName, Control parent)
        {
            ObjectTypeVO layoutVO;
            // A task with no layout name falls back to the configured default layout; if neither
            // resolves, the form is built with no layout.
            if (layoutName != null)
                layoutVO = _ConfigReader.GetLayoutVO(layoutName);
            else
                layoutVO = _ConfigReader.GetDefaultLayout();

            LayoutBase layout = null;
            if (layoutVO != null)
            {
                // Created by assembly and class name from the config. Init binds it to the task
                // before the form is built, so the form's configure and load steps already see the
                // task.
                layout = Activator.CreateInstance(layoutVO.Assembly, layoutVO.Class).Unwrap() as LayoutBase;
                layout.Init(task);
                layout.ParentControl = parent;
            }
            FormView view = new FormView(layout);
            if (null != _appIcon)
            {
                view.Icon = _appIcon;
            }
            view.Closed += new EventHandler(OnClosed);

            return view;
        }

        /// <summary>
        /// Runs the loop on the shared context; it pairs with RunMainTask, which sets up and shows
        /// the main form without starting the loop.
        /// </summary>
        public static void StartApplication()
        {
            Application.Run(_ApplicationContext);
        }

        // Начальная задача
        public static void RunMainTask()
        {
            string taskName = _ConfigReader.GetStartTaskName();
            TaskVO taskVO = _ConfigReader.GetTaskVO(taskName);
            if (taskVO == null)
            {
                throw new UIException("Task not found: " + taskName);
            }

            log.Debug("");
            log.DebugFormat("=== runing task '{0}'", taskName);
            log.Debug("");

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Task task = new Task(taskName, taskVO.StartPage, null);
                // Unlike StartTask, no same-name entry is removed first.
                StateCache.PutTaskInCache(task);

                FormView view = CreateForm(task, taskVO.Layout, null);
                _ApplicationContext.MainForm = view;

                _ApplicationContext.MainForm.Visible = true;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw new UIException(string.Format("Невозможно начать задачу. Шаг: '{0}'.", taskVO.StartPage), e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static void StopMainTask()
        {
            // Clearing MainForm detaches the context from the form, so closing that form no longer
            // ends the loop; the next top-level StartTask then takes the Application.Run branch.
            _ApplicationContext.MainForm = null;
        }
    }
}
