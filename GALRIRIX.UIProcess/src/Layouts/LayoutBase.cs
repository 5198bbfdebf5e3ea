/*
 * Base for layouts: a UserControl hosted on a form that carries out page navigation for one task.
 * A navigation gets or creates the page's state through StateCache, lets the subclass tear down
 * the old views (UnsetControls), records the new page and state, then builds the new views
 * (SetControls) and loads their data (BindControls). Views are created by reflection from the
 * config reader's metadata; each gets a controller from a per-layout cache whose navigator is this
 * layout. NavigationHistory keeps visited pages with their arguments, so back and forward replay a
 * page with the arguments it was first opened with. Init must supply a task before any navigation.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using log4net;

using GALRIRIX.UIProcess.Config;
using GALRIRIX.UIProcess.Tasks;

namespace GALRIRIX.UIProcess.Layouts
{
	public abstract class LayoutBase : UserControl, IPageNavigator
	{
        public static ILog _log = LogManager.GetLogger(typeof(LayoutBase));

        protected IUIConfigReader _configReader;
        protected internal Control ParentControl;
        protected Task _task;

        private IState _currentState;
        private string _currentPage;
        
        /// <summary>
        /// Controller instances keyed by controller name, shared by every view of this layout that
        /// names the same controller.
        /// </summary>
        private Hashtable _controllerCache;

        protected NavigationHistory _history = new NavigationHistory();

        /// <summary>
        /// When true, FinalizePanelView leaves the finalized view in its panel instead of clearing
        /// the panel's controls.
        /// </summary>
        private bool _suppressClearControlsOnFinalize = false;

        /// <summary>
        /// Win32 WM_SETREDRAW: wParam 0 stops a window repainting, and 1 turns repainting back on.
        /// </summary>
        protected const uint WM_SETREDRAW = 0x000B;

        [DllImport("USER32.DLL")]
        protected static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        protected abstract void SetControls(PageVO vo);

        protected abstract void UnsetControls(PageVO vo);

        protected abstract void BindControls();

        protected LayoutBase()
            : base()
        {
            _configReader = MetadataUIConfigReader.Instance;
            _controllerCache = new Hashtable();
            _history.Reinit();
        }


        #region IPageNavigator Members
		/// <summary>
		/// Resets the current page and state but not the navigation history.
		/// </summary>
		public virtual void Init(Task task)
		{
			_task=task;
            _currentState = null;
            _currentPage = null;
		}

        public virtual void ConfigureForm(Form form)
        {
        }

        public Task ActiveTask
        {
            get
            {
                return _task;
            }
        }

        public IState ActiveState
        {
            get
            {
                return _currentState;
            }
        }

        public string ActivePage
        {
            get
            {
                return _currentPage;
            }
        }

        protected bool SuppressClearControlsOnFinalize
        {
            get
            {
                return _suppressClearControlsOnFinalize;
            }
            set
            {
                _suppressClearControlsOnFinalize = value;
            }
        }

        public virtual void StartNavigation()
        {
            // Opens the task's start page, passing TaskArguments only when the task has an
            // arguments holder.
            Navigate(_task.StartPage, (ActiveTask.Arguments != null) ? ActiveTask.Arguments.TaskArguments : null);
        }

        public void Navigate(string pageName)
        {
            Navigate(pageName, null);
        }

        /// <summary>
        /// The order matters. Forward entries are dropped first, then the page is shown, then it is
        /// pushed. For example, with history A,B,C at B, navigating to D gives A,B,D. If showing
        /// the page throws, nothing is pushed.
        /// </summary>
        public void Navigate(string pageName, object args)
        {
            _log.DebugFormat("*** goto page '{0}'", pageName);

            _history.ClearFwdHistory();
            NavigateInternal(pageName, GetStateForPage(pageName, args));
           
            _history.PushNode(pageName, args);
        }

        public void NavigateBack()
        {
            NavigateTemporal(-1, IsNavigationBackEnabled());
        }

        public void NavigateForward()
        {
            NavigateTemporal(+1, IsNavigationForwardEnabled());
        }

        public bool IsNavigationBackEnabled()
        {
            return _history.IsBackEnabled();
        }

        public bool IsNavigationForwardEnabled()
        {
            return _history.IsForwardEnabled();
        }

        /// <summary>
        /// The history index moves before the page loads; the cached state is reused and Configure
        /// runs again with the stored arguments.
        /// </summary>
        private void NavigateTemporal(int delta, bool enabled)
        {
            if (enabled)
            {
                NavigationNode node = _history.PrepareTrans(delta);

                NavigateInternal(node.page, GetStateForPage(node.page, node.args));
            }
        }
        
        #endregion

        /// <summary>
        /// The caller has already built or loaded the new state before this runs, so old views are
        /// unset while ActiveState still refers to the previous page.
        /// </summary>
        protected void NavigateInternal(string pageName, IState state)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                PageVO vo = _configReader.GetPageVO(pageName);
                UnsetControls(vo);
                SetState(pageName, state);

                SetControls(vo);
                BindControls();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        protected void SetPanelView(Panel panel, string viewClassName, bool setButtons)
        {
            SetPanelView(panel, viewClassName, setButtons, true);
        }

        /// <summary>
        /// FinishView runs on the current view on every call. The view is finalized only when the
        /// new page has no view or a different one, compared against the key InitView stored in the
        /// control's Tag. For a different view, repainting is switched off before finalizing;
        /// SetPanelView switches it back on when it adds the next view.
        /// </summary>
        protected void UnsetPanelView(Panel panel, string viewClassName)
        {
            try
            {
                FinishPanelView(panel);
                if (viewClassName == String.Empty ||
                    (panel.Controls.Count > 0 && (string)panel.Controls[0].Tag != viewClassName))
                {
                    IntPtr handle = panel.Handle;
                    if (!handle.Equals(IntPtr.Zero))
                    {
                        SendMessage(handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
                    }
                    FinalizePanelView(panel);
                }
            }
            catch (Exception e)
            {
                throw new UIException(String.Format("Невозможно удалить класс по ключу '{0}'.", viewClassName), e);
            }
        }

        /// <summary>
        /// A view is created only when a key is given and the panel is empty; otherwise the view
        /// already in the panel is kept. StartView then runs on every call, and the panel is shown
        /// only if it holds a control.
        /// </summary>
        protected void SetPanelView(Panel panel, string viewClassName, bool setButtons, bool fill)
        {
            try
            {
                if (viewClassName != String.Empty && panel.Controls.Count == 0)
                {
                    IView view = InitView(viewClassName);
                    Form parentForm;

                    parentForm = Parent as Form;

                    // The view's Accept and Cancel buttons go to the form only when this layout's
                    // direct parent is a Form.
                    if (setButtons && (parentForm != null))
                    {
                        parentForm.CancelButton = view.CancelButton;
                        parentForm.AcceptButton = view.AcceptButton;
                    }

                    Control control = view as Control;
                    if (control != null)
                    {
                        if (fill)
                        {
                            control.Dock = DockStyle.Fill;    
                        }
                        panel.Controls.Add(control);
                    }
                    IntPtr handle = panel.Handle;
                    if (!handle.Equals(IntPtr.Zero))
                    {
                        SendMessage(handle, WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
                        panel.Invalidate(false);
                    }
                }
                StartPanelView(panel);
                panel.Visible = panel.Controls.Count > 0;
            }
            catch (Exception e)
            {
                throw new UIException(String.Format("Невозможно установить класс по ключу '{0}'.", viewClassName), e);
            }
        }

		protected void DataLoadPanel(Panel panel)
		{
            ExecOnPanelView(panel, "DataLoad");
		}

        protected bool DataSavePanel(Panel panel)
        {
            // Needs a view in the panel: with an empty panel the null result cannot be unboxed,
            // and the bool cast throws NullReferenceException.
            return (bool)ExecOnPanelView(panel, "DataSave");
        }

        private void StartPanelView(Panel panel)
        {
            ExecOnPanelView(panel, "StartView");
        }

        protected void FinishPanelView(Panel panel)
        {
            ExecOnPanelView(panel, "FinishView");
        }

        protected void FinalizePanelView(Panel panel)
        {
            ExecOnPanelView(panel, "FinalizeView");
            if (!this._suppressClearControlsOnFinalize)
                panel.Controls.Clear();
        }

        protected void SetState(string pageName, IState state)
        {
            _currentPage = pageName;
            _currentState = state;
        }

        /// <summary>
        /// States are cached per task and page name, so returning to a page reuses its state
        /// object. Configure runs with the new arguments on every visit, whether the state was
        /// cached or newly created.
        /// </summary>
        protected virtual IState GetStateForPage(string pageName, object args)
        {
            IState state = StateCache.LoadFromCache(_task, pageName);
            if (state == null)
            {
                _log.DebugFormat("creating new state for page '{0}'...", pageName);

                PageVO page = _configReader.GetPageVO(pageName);
                // A page without a state name gets the registry's default state.
                ObjectTypeVO stateObjectVO = (page.State == null) ? _configReader.GetDefaultState() : _configReader.GetStateVO(page.State);

                // создаем состояние
                state = (IState)Activator.CreateInstance(stateObjectVO.Assembly, stateObjectVO.Class).Unwrap();

                StateCache.PutStateInCache(_task, pageName, state);
            }
            else
                _log.DebugFormat("loading state for page '{0}' from cache",  pageName );

            _log.DebugFormat("\t\\_state '{0}' created", state.GetType());
            // если надо - конфигурируем состояние и его связанные элементы
            state.Configure(args);

            return state;
        }

        private IView InitView(string viewClassName)
        {
            // get class, controller and assembly for class
            ViewVO viewVO = _configReader.GetViewVO(viewClassName);
            try
            {
                _log.DebugFormat("creating view '{0}'", viewClassName);

                // The controller is attached before InitView so InitView can use it. The Tag keeps
                // the registry key for the comparison in UnsetPanelView. An unknown key is also
                // reported as UIException, because viewVO is first dereferenced inside the try.
                IView view = (IView)Activator.CreateInstance(viewVO.Assembly, viewVO.Class).Unwrap();
                view.Controller = GetControllerForView(viewVO.Controller);

                view.InitView();
                ((Control)view).Tag = viewClassName;
                return view;
            }
            catch (Exception e)
            {
                throw new UIException(String.Format("Невозможно создать класс по ключу '{0}'.", viewClassName), e);
            }
        }

        protected IController GetControllerForView(string controllerName)
        {
            IController controller = null;
            // Hashtable rejects a null key, so a view whose controller name is null fails here
            // with ArgumentNullException.
            controller = _controllerCache[controllerName] as IController;
            if (controller == null)
            {
                ObjectTypeVO objectType = _configReader.GetControllerVO(controllerName);
                if (objectType != null)
                {
                    controller = (Activator.CreateInstance(objectType.Assembly, objectType.Class).Unwrap() as IController);
                    controller.PageNavigator = this;
                }

                // An unregistered name caches null, which the null test above treats as a miss, so
                // its lookup is repeated on every call.
                _controllerCache[controllerName] = controller;
                _log.DebugFormat("creating new controller '{0}'", controllerName);
            }
            else
                _log.DebugFormat("getting controller '{0}' from cache", controllerName);
            
            return controller;
        }

        private object ExecOnPanelView(Panel panel, String methodName)
        {
            return ExecOnPanelView(panel, methodName, typeof(IView));
        }

        /// <summary>
        /// Calls the named parameterless IView method by reflection on the panel's first control
        /// only. Returns null when the panel is empty or that control is not an IView.
        /// </summary>
        private object ExecOnPanelView(Panel panel, String methodName, Type type)
        {
            if (panel.Controls.Count > 0)
            {
                IView view = panel.Controls[0] as IView;
                if (view != null)
                {
                    return type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public |
                        BindingFlags.Instance, null, view, null);
                }
            }
            return null;
        }
    }
}
