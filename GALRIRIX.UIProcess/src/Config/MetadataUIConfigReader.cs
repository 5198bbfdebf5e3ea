/*
 * Builds, once per process, the registries of controllers, states, layouts, views, tasks and pages
 * that the rest of the framework looks up by name. The static constructor creates the single
 * instance, whose constructor reads the uiprocess config section, loads each listed assembly and
 * scans its exported types for marker attributes. Each marked type, or each attributed static
 * field of a holder type, becomes a value object stored under a unique name, and default state,
 * default layout and start task are recorded on the way. Configuration errors are logged; a
 * duplicate name throws from inside the type initializer, so the first access to Instance fails.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Reflection;
using System.Xml;
using log4net;

using GALRIRIX.UIProcess;

namespace GALRIRIX.UIProcess.Config
{
    public sealed class MetadataUIConfigReader : IUIConfigReader
    {
        private const string assemblyAttribute = "assembly";
        private const string nameAttribute = "name";

        #region Private Static Fields
        /// <summary>
        /// Assigned before the instance is built because Configure logs through it during
        /// construction.
        /// </summary>
        private static ILog log;
        private static IUIConfigReader _instance;
        #endregion

        #region Private Fields

        private Hashtable _controllers;
        private Hashtable _layouts;
        private Hashtable _states;
        private Hashtable _views;
        // конфигурация "загрузочного" экрана
        private Hashtable _tasks;
        private Hashtable _pages;

        /// <summary>
        /// Registry keys of the types flagged default; when several are flagged, the last one
        /// scanned wins.
        /// </summary>
        private string _defaultState;
        private string _defaultLayout;
        private string _startTask;

        #endregion

        #region Singleton Implementation

        static MetadataUIConfigReader()
        {
            log = LogManager.GetLogger(typeof(MetadataUIConfigReader));
            _instance = new MetadataUIConfigReader();
        }

        public static IUIConfigReader Instance
        {
            get
            {
                return _instance;
            }
        }

        private MetadataUIConfigReader()
        {
            _controllers = new Hashtable();
            _layouts = new Hashtable();
            _states = new Hashtable();
            _views = new Hashtable();
            _tasks = new Hashtable();
            _pages = new Hashtable();

            // Runs during the static constructor, so all registries are filled before Instance can
            // be read.
            Configure();
        }

        private void Configure()
        {
            try
            {
                // The section handler returns the raw XmlNode, so this cast yields the uiprocess
                // element itself; a missing section gives null and is only logged, leaving every
                // registry empty.
                XmlElement config = ConfigurationSettings.GetConfig("uiprocess") as XmlElement;
                if (config == null)
                {
                    log.Error("UIProcess: Failed to find configuration section 'uiprocess' in the application's .config file. Check your .config file for the <uiprocess> and <configSections> elements. The configuration section should look like: <section name=\"uiprocess\" type=\"GALRIRIX.UIProcess.Config.UIProcessConfigurationSectionHandler,GALRIRIX.UIProcess\" />");
                }
                else
                {
                    ConfigureFromXml(config);
                }
            }
            catch (ConfigurationException ex)
            {
                // Only ConfigurationException is caught here; failures such as an assembly that
                // cannot be loaded or a duplicate name propagate out.
                if (ex.BareMessage.IndexOf("Unrecognized element") >= 0)
                {
                    log.Error("UIProcess: Failed to parse config file. Check your .config file is well formed XML.", ex);
                }
                else
                {
                    string path = "<section name=\"uiprocess\" type=\"GALRIRIX.UIProcess.Config.UIProcessConfigurationSectionHandler," + Assembly.GetExecutingAssembly().FullName + "\" />";
                    log.Error("UIProcess: Failed to parse config file. Is the <configSections> specified as: " + path, ex);
                }
            }
        }

        private void ConfigureFromXml(XmlElement element)
        {
            if (element == null)
            {
                log.Error("UIProcess: ConfigureFromXml called with null 'element' parameter");
            }
            else
            {
                // Child elements are processed in document order and only those named assembly are
                // used; other elements, text and comments are ignored.
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        XmlElement el = (XmlElement)node;

                        if (el.LocalName == assemblyAttribute)
                        {
                            ParseAssembly(el);
                        }
                    }
                }
            }
        }

        private void ParseAssembly(XmlElement element)
        {
            // The name attribute is passed to Assembly.Load, so it must be a loadable assembly
            // name.
            string assemblyName = element.GetAttribute(nameAttribute);
            ParseAssembly(Assembly.Load(assemblyName));
        }
        #endregion

        #region Assembly Parsing

        private void ParseAssembly(System.Reflection.Assembly assembly)
        {
            assembly.GetExportedTypes();
            object[] typeAttributes;
            foreach (Type exportedType in assembly.GetExportedTypes())
            {
                // Passing true includes inherited attributes, so a subclass of a marked class is
                // registered too, under its own name.
                typeAttributes = exportedType.GetCustomAttributes(true);
                // проверяем наличие атрибутов, и анализируем тошлько те классы, у которых атрибуты присутствуют
                if (typeAttributes.Length > 0)
                {
                    // Each matching attribute triggers its own parse, so a type carrying two
                    // marker attributes lands in two registries.
                    foreach (Attribute attr in typeAttributes)
                    {
                        if (attr is ControllerAttribute)
                        {
                            ParseController(exportedType);
                        }
                        else if (attr is StateAttribute)
                        {
                            ParseState(exportedType);
                        }
                        else if (attr is LayoutAttribute)
                        {
                            ParseLayout(exportedType);
                        }
                        else if (attr is ViewAttribute)
                        {
                            ParseView(exportedType);
                        }
                        else if (attr is TaskHolderAttribute)
                        {
                            ParseTasks(exportedType);
                        }
                        else if (attr is PageHolderAttribute)
                        {
                            ParsePages(exportedType);
                        }
                    }
                }
            }
        }
        private void ParseController(Type type)
        {
            string name = ControllerAttribute.GetName(type);

            ObjectTypeVO vo = new ObjectTypeVO(type.FullName, type.Assembly.FullName);
            // The value holds the full type name and assembly display name that are later given to
            // Activator.CreateInstance.
            Register(_controllers, name, vo, "Controller");
        }

        private void ParseState(Type type)
        {
            string name = StateAttribute.GetName(type);

            ObjectTypeVO vo = new ObjectTypeVO(type.FullName, type.Assembly.FullName);
            Register(_states, name, vo, "State");

            if (StateAttribute.IsDefault(type))
            {
                _defaultState = name;
            }
        }

        private void ParseLayout(Type type)
        {
            string name = LayoutAttribute.GetName(type);

            ObjectTypeVO vo = new ObjectTypeVO(type.FullName, type.Assembly.FullName);
            Register(_layouts, name, vo, "Layout");
            if (LayoutAttribute.IsDefault(type))
            {
                _defaultLayout = name;
            }
        }

        private void ParseView(Type type)
        {
            string name = ViewAttribute.GetName(type);
            ViewVO vo = new ViewVO(type.FullName, type.Assembly.FullName);
            // Stores the name of the controller to attach; LayoutBase looks it up in the
            // controller registry when it creates the view.
            vo.Controller = ViewAttribute.GetController(type);
            Register(_views, name, vo, "View");
        }

        private void ParseTasks(Type type)
        {
            FieldInfo[] fields;
            // Scans static fields, public and non-public; only their attributes are read, never
            // their values.
            fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            if (fields.Length > 0)
            {
                object[] TaskAttr;
                foreach (FieldInfo field in fields)
                {
                    TaskAttr = field.GetCustomAttributes(typeof(TaskAttribute), true);
                    if (TaskAttr.Length > 0)
                    {
                        // Only the first TaskAttribute on a field is used.
                        ParseTask(field, TaskAttr[0] as TaskAttribute);
                    }
                }
            }
        }

        private void ParseTask(FieldInfo field, TaskAttribute attr)
        {
            string Name = attr.Name;
            TaskVO vo = new TaskVO();

            if (attr.StartPage != null)
            {
                vo.StartPage = attr.StartPage;
            }
            if (attr.Layout != null)
            {
                vo.Layout = attr.Layout;
            }

            Register(_tasks, Name, vo, "Task");

            // A later field flagged default replaces an earlier start task.
            if (TaskAttribute.IsDefault(field))
            {
                _startTask = Name;
            }
        }

        private void ParsePages(Type type)
        {
            FieldInfo[] fields;
            fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            if (fields.Length > 0)
            {
                object[] PageAttr;
                foreach (FieldInfo field in fields)
                {
                    PageAttr = field.GetCustomAttributes(typeof(PageAttribute), true);
                    if (PageAttr.Length > 0)
                    {
                        // Each page comes from one attributed static field; the page's registry
                        // key is the attribute's Name, not the field name.
                        ParsePage(field, PageAttr[0] as PageAttribute);
                    }
                }
            }
        }

        private void ParsePage(FieldInfo field, PageAttribute attr)
        {
            string Name = attr.Name;
            PageVO vo = new PageVO();
            if (attr.State != null)
            {
                vo.State = attr.State;
            }
            if (attr.Content != null)
            {
                vo.Content = attr.Content;
            }
            if (attr.Toolbox != null)
            {
                vo.Toolbox = attr.Toolbox;
            }
            if (attr.Toolbar != null)
            {
                vo.ToolBar = attr.Toolbar;
            }
            if (attr.Statusbar != null)
            {
                vo.StatusBar = attr.Statusbar;
            }
            if (attr.Detail != null)
            {
                vo.Detail = attr.Detail;
            }
            Register(_pages, Name, vo, "Page");
        }

        /// <summary>
        /// Shared by every Parse method; name1 is only the kind label used in the error message. A
        /// repeated name in the same registry throws UIException, even across different assemblies.
        /// </summary>
        private void Register(Hashtable table, string name, object value, string name1)
        {
            if (table.ContainsKey(name))
            {
                throw new UIException(name1 + " with name '" + name + "' already registered.");
            }
            table.Add(name, value);
        }
        #endregion

        #region IUIConfigReader Members

        /// <summary>
        /// The Hashtable indexer returns null for an unknown key and the as-cast keeps it null, so
        /// every lookup here yields null rather than throwing when a name is missing.
        /// </summary>
        public ObjectTypeVO GetControllerVO(string key)
        {
            return _controllers[key] as ObjectTypeVO;
        }

        public ObjectTypeVO GetStateVO(string key)
        {
            return _states[key] as ObjectTypeVO;
        }

        public ViewVO GetViewVO(string key)
        {
            return _views[key] as ViewVO;
        }

        public ObjectTypeVO GetLayoutVO(string key)
        {
            return _layouts[key] as ObjectTypeVO;
        }

        public PageVO GetPageVO(string key)
        {
            return _pages[key] as PageVO;
        }

        public TaskVO GetTaskVO(string key)
        {
            return _tasks[key] as TaskVO;
        }

        public ObjectTypeVO GetDefaultLayout()
        {
            // Returns null when no layout was flagged Default=true.
            return _defaultLayout == null ? null : GetLayoutVO(_defaultLayout);
        }

        public ObjectTypeVO GetDefaultState()
        {
            return _defaultState == null ? null : GetStateVO(_defaultState);
        }

        public string GetStartTaskName()
        {
            return _startTask;
        }
        #endregion
    }
}
