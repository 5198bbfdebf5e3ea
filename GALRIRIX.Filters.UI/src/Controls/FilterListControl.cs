/*
 * Lists the system filters, each shown with a "*" prefix, together with the user filters read
 * through IUserFilterState, and reports the chosen one through FilterListSelectEvent. DataLoad,
 * driven by the edit dialog, stores the system filters and the state, then RefreshData rebuilds
 * m_Filters (system filters first, then user filters) and the sorted list box. Add, Change and
 * Clone build a filter, disable this control and raise FilterListEditEvent. When the conditions
 * control closes, OnFilterConditionsControlClose re-enables the list and reloads it through
 * LoadFilterList, selecting the saved name. Because the list box is sorted, its indices differ
 * from m_Filters indices, so every lookup goes by name through FindFilterIndex.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.UserDefined;
using GALRIRIX.Filters.Dialogs;

namespace GALRIRIX.Filters.Controls
{
	#region Custom Event Arguments
	// обработчик события изменения Filters.....ListBox.SelectedItem 
	public class FilterListSelectEventArgs : EventArgs																					    
	{	public NamedCustomDBFilter Filter;
		/// <summary>
		/// True when the filter came from the system list, which cannot be changed or deleted.
		/// </summary>
		public bool IsStandart;
		public FilterListSelectEventArgs(NamedCustomDBFilter filter, bool isstandart)
		{	Filter = filter;
			IsStandart = isstandart;														
		}
	}
	
	//Флаг событий изменения фильтров
	public class FilterListEditEventArgs : EventArgs
	{	public NamedCustomDBFilter Filter;
		public FilterAction Action;
		/// <summary>
		/// Passed on so the receiver can save into the same user filter store.
		/// </summary>
		public IUserFilterState UserFilterState;										
		public FilterListEditEventArgs(
			NamedCustomDBFilter filter, FilterAction action, IUserFilterState state)
		{	Filter = filter;
			Action = action;
			UserFilterState = state;
		}
	}
	#endregion
	/// <summary>
	/// Summary description for FilterListControl.
	/// </summary>
	public class FilterListControl : System.Windows.Forms.UserControl {
		#region Event Handler Types
		// Обработка событий редактирования списка фильтров (добавление, удаление, переименование и т.д.)
		public delegate void FilterListEditEventHandler(
			object sender, FilterListEditEventArgs ea);										
		/// <summary>
		/// Raised by Add, Change and Clone after the control disables itself, carrying a newly
		/// built filter rather than an entry of m_Filters.
		/// </summary>
		public event FilterListEditEventHandler FilterListEditEvent;						
		// Обработка событий выбора фильтра в списке (событие change)
		public delegate void FilterListSelectEventHandler(
			object sender, FilterListSelectEventArgs ea);
		/// <summary>
		/// Raised on every RefreshData and on every change of the list selection.
		/// </summary>
		public event FilterListSelectEventHandler FilterListSelectEvent;
        // Обработка события загрузки фильтров
        public event EventHandler LoadFiltersEvent;                                            
        // Обработка события окончательной прорисовки данных
        public event EventHandler FinalizeViewEvent;          
		#endregion
		#region private field
		System.Windows.Forms.Button AddFilterButton;
		System.Windows.Forms.Button ChangeFilterButton;
		System.Windows.Forms.Button CloneFilterButton;
		System.Windows.Forms.Button DeleteFilterButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Windows.Forms.ListBox listBoxFilters;
		private System.ComponentModel.Container components = null;
		// Массив всех фильтров (стандартных и пользовательских)
		private NamedCustomDBFilter[] m_Filters;
		// Интерфейс пользовательского состояния фильтра                                    
		private IUserFilterState UserFilterState;
		// Property IUserFilterState.UserFilterInstance
		private UserFilter UserFilter
		{  get  {  return UserFilterState.UserFilterInstance;  }  }
		// Property IUserFilterState.UserFilterType
		private string UserFilterType
		{   get {  return UserFilterState.UserFilterType;   }   }
		// Property IUserFilterState.FilterSpecifications
		private FilterItemsSpecs FilterSpecifications
		{   get {  return UserFilterState.FilterSpecifications;   }   }
		// StandartFilters:
		ArrayList m_StandartFilters = new ArrayList();            
		/// <summary>
		/// Base for generated names such as "Новый фильтр 1".
		/// </summary>
		private static string m_NewFilterDefaultName = "Новый фильтр";       
		/// <summary>
		/// AddFilterButton_Click refuses to add a filter when the user filter count equals this
		/// value.
		/// </summary>
		public static int MaxUserFilterCount = 20;//наибольшее количество пользовательских фильтров
		// Выбранный пользователем пункт список фильтров
		private int m_CurrentItem = -1;  
		#endregion

		public FilterListControl()
		{  InitializeComponent();  }

		// Передать событие в обработчик окончательной прорисовки данных                    
		protected void OnFinalizeView(object sender, EventArgs ea)
		{  FinalizeViewEvent(this, new EventArgs());  }
		#region Component Designer generated code
		/// <summary>Clean up any resources being used</summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listBoxFilters = new System.Windows.Forms.ListBox();
            this.AddFilterButton = new System.Windows.Forms.Button();
            this.ChangeFilterButton = new System.Windows.Forms.Button();
            this.DeleteFilterButton = new System.Windows.Forms.Button();
            this.CloneFilterButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxFilters
            // 
            this.listBoxFilters.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxFilters.HorizontalScrollbar = true;
            this.listBoxFilters.Location = new System.Drawing.Point(10, 10);
            this.listBoxFilters.Name = "listBoxFilters";
            this.listBoxFilters.Size = new System.Drawing.Size(175, 264);
            this.listBoxFilters.TabIndex = 0;
            this.listBoxFilters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxFilters_KeyDown);
            this.listBoxFilters.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBoxFilters.DoubleClick += new System.EventHandler(this.listBoxFilters_DoubleClick);
            // 
            // AddFilterButton
            // 
            this.AddFilterButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AddFilterButton.Location = new System.Drawing.Point(10, 280);
            this.AddFilterButton.Name = "AddFilterButton";
            this.AddFilterButton.Size = new System.Drawing.Size(175, 23);
            this.AddFilterButton.TabIndex = 1;
            this.AddFilterButton.Text = "Добавить";
            this.AddFilterButton.Click += new System.EventHandler(this.AddFilterButton_Click);
            // 
            // ChangeFilterButton
            // 
            this.ChangeFilterButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ChangeFilterButton.Location = new System.Drawing.Point(10, 335);
            this.ChangeFilterButton.Name = "ChangeFilterButton";
            this.ChangeFilterButton.Size = new System.Drawing.Size(175, 24);
            this.ChangeFilterButton.TabIndex = 3;
            this.ChangeFilterButton.Text = "Изменить";
            this.ChangeFilterButton.Click += new System.EventHandler(this.ChangeFilterButton_Click);
            // 
            // DeleteFilterButton
            // 
            this.DeleteFilterButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DeleteFilterButton.Location = new System.Drawing.Point(10, 363);
            this.DeleteFilterButton.Name = "DeleteFilterButton";
            this.DeleteFilterButton.Size = new System.Drawing.Size(175, 23);
            this.DeleteFilterButton.TabIndex = 4;
            this.DeleteFilterButton.Text = "Удалить";
            this.DeleteFilterButton.Click += new System.EventHandler(this.DeleteFilterButton_Click);
            // 
            // CloneFilterButton
            // 
            this.CloneFilterButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CloneFilterButton.Location = new System.Drawing.Point(10, 307);
            this.CloneFilterButton.Name = "CloneFilterButton";
            this.CloneFilterButton.Size = new System.Drawing.Size(175, 23);
            this.CloneFilterButton.TabIndex = 2;
            this.CloneFilterButton.Text = "Клонировать";
            this.CloneFilterButton.Click += new System.EventHandler(this.CloneFilterButton_Click);
            // 
            // FilterListControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.CloneFilterButton,
                                                                          this.DeleteFilterButton,
                                                                          this.ChangeFilterButton,
                                                                          this.AddFilterButton,
                                                                          this.listBoxFilters});
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "FilterListControl";
            this.Size = new System.Drawing.Size(190, 400);
            this.ResumeLayout(false);

        }
		#endregion
		#region Access methods           
		// Property Filter  
        public NamedCustomDBFilter CurrentFilter
        {   get
            {  return (m_Filters != null  &&  m_Filters.Length != 0) ?
                m_Filters[
		 FindFilterIndex((string)listBoxFilters.Items[listBoxFilters.SelectedIndex])] : null;  }  }
        // Property для доступа к указанному в текущий момент времени размещению в списке фильтров
        internal int CurrentItem
        {  get  {  return m_CurrentItem;  }
           // Holds the list box index of the selection; IsStandartFilter reads the list item at
           // this index, and DataLoad and RemoveFilter reset it to 0.
           set  {  m_CurrentItem = value;  }  }              
        // Property определяет выбран ли стандартный фильтр
        internal bool IsStandartFilter
        {   get {  return FindInStandartFilters(
                (string)listBoxFilters.Items[CurrentItem]);   }   }
        // Метод FindInStandartFilters
        internal bool FindInStandartFilters(string name)
        {  if(name != String.Empty)
		   {  if(name[0] == '*')
			  {  name = name.Replace("*", "");  }
			  // Поиск фильтра по имени
              foreach(NamedCustomDBFilter f in m_StandartFilters)
              {  if(f.Name == name)  {  return true;  }  } }
           // Strips every "*" from a name that starts with one and compares the result to the
           // system filter names; "*Все" is checked as "Все", and an empty name gives false.
           return false;}
        #endregion
        #region Event handlers ONLY
        // Обработка события завершения работы с условиями фильтра
		internal FilterConditionsControl theFilterConditionsControl
		{  set
		   {  value.CloseEvent
	  += new FilterConditionsControl.CloseEventHandler(OnFilterConditionsControlClose);  }  }
		// Обработка события завершения диалога вывода информации о конкретном фильтре
		internal EditFiltersDialog theEditFilterDialog
		{ set
		  {  value.LoadDialogEvent +=
			 new EditFiltersDialog.EditFiltersDialogLoadEventHandler(DataLoad);
	      // OnFinalizeView passes the dialog's FinalizeViewEvent on as this control's own event,
	      // with this control as the sender.
	      value.FinalizeViewEvent +=
		     new EventHandler(OnFinalizeView);  }  }	
		#endregion
		/// <summary>
		/// Null until RefreshData has built m_Filters; otherwise the names are in m_Filters order
		/// and carry no "*".
		/// </summary>
		private string[] FilterNames  
		{	get
			{	string[] names = null;
				if(m_Filters != null)
				{	names = new string[m_Filters.Length];
					for(int i = 0; i < m_Filters.Length; ++i)
					{	names[i] = m_Filters[i].Name;  }  }
				return names;  }  }
		// Обработка события загрузки диалога редактирования фильтров										
		public void DataLoad(object sender, EditFiltersDialogLoadEventArgs ea)
		{  // Загрузка стандартных фильтров
		   // A null list keeps the earlier system filters and CurrentItem.
		   if(ea.Filters != null)
		   {  m_StandartFilters = new ArrayList();
		      foreach(NamedCustomDBFilter f in ea.Filters)
		      {  m_StandartFilters.Add(f);  }
		      CurrentItem = 0;  }
		   // Загрузка пользовательских фильтров
		   UserFilterState = ea.UserFilterState;
		   // An empty name makes RefreshData select the first item in the list.
		   RefreshData(string.Empty);
		}
		
		// обработка события окончательной загрузки фильтра
		internal void LoadFilterList(string filtername)
		{  RefreshData(filtername);	 
		   // FilterDescriptionControl makes itself visible again on this event.
		   LoadFiltersEvent(this, new EventArgs());
		}
		// Метод RefreshData обновления данных, хранимых в списке фильтров
		private void RefreshData(string filtername)
		{   listBoxFilters.Items.Clear();
		    // User filters are read again from the store on every refresh, so edits saved
		    // elsewhere appear here.
		    ArrayList UserFilters = UserFilter.GetNamedCustomDBFilters(UserFilterType);
		    // Фильтры не загружены
		    if((UserFilters == null || UserFilters.Count == 0)  &&  (m_StandartFilters == null || m_StandartFilters.Count == 0))
		    {  ChangeFilterButton.Enabled = false;
		       DeleteFilterButton.Enabled = false;
		       FilterListSelectEvent(this,
				new FilterListSelectEventArgs(null, false));
		       return;  }
		    // Общее количество фильтров
            Int32 FilterCount = ((UserFilters != null) ? UserFilters.Count : 0) +
		     ((m_StandartFilters != null) ? m_StandartFilters.Count : 0);
		    // The array holds both kinds: system filters take the first slots and i carries on
		    // from there for the user filters.
		    m_Filters = new NamedCustomDBFilter[FilterCount];
		    Int32 i = 0;
		    // Добавить описание в список стандартных фильтров
		    if(m_StandartFilters != null)
		    {  for(i = 0; i < m_StandartFilters.Count; ++i)
		       { m_Filters[i] = (NamedCustomDBFilter)m_StandartFilters[i];
		         // The "*" prefix marks system filters in the list; FindFilterIndex and
		         // FindInStandartFilters remove it before comparing.
		         listBoxFilters.Items.Add("*" + m_Filters[i].Name);  }  }
		    // Добавить описание в список пользовательских фильтров
		    if(UserFilters != null)
		    {  foreach(NamedCustomDBFilter udf in UserFilters)
		       {  m_Filters[i++] = udf;
		          listBoxFilters.Items.Add(udf.Name);  }  }
		    // Sorting reorders the items alphabetically, so item positions no longer match
		    // m_Filters positions.
		    listBoxFilters.Sorted = true;
		    // Выбор одного из фильтров в списке фильтров
		    int index = listBoxFilters.Items.IndexOf(filtername);
		    // An empty or unlisted name selects the first item. Setting SelectedIndex to a new
		    // value raises SelectedIndexChanged, which sends its own select event before the one
		    // below.
		    listBoxFilters.SelectedIndex = (index == -1) ? 0 : index;
		    // Вывод описания выбранного фильтра
            int ci = FindFilterIndex(filtername);
            if(index == -1  &&  ci == -1)
            {  ci = FindFilterIndex((string)listBoxFilters.Items[0]);  }
		    // The listener receives a new NamedCustomDBFilter built from the array entry, not the
		    // entry itself.
		    FilterListSelectEvent(this,
		     new FilterListSelectEventArgs(
		     new NamedCustomDBFilter(m_Filters[ci]), IsStandartFilter));  }
		
		// Сгенерировать уникальное имя нового фильтра
        internal string GenerateNewFilterName()
        {  string[] names = FilterNames;
           // Starts at 1 and counts up until no existing name matches; with "Новый фильтр 1" and
           // "Новый фильтр 2" present the result is "Новый фильтр 3".
           int i = 1; string cn = m_NewFilterDefaultName + " " + i.ToString();
           if(names != null)
           {  bool removed;
              do{  removed = false;
                 for(int j = 0; j < names.Length; ++j)
                 {  if(cn.CompareTo(names[j]) == 0)
                    {  i++;
                       cn = m_NewFilterDefaultName + " " + i.ToString();
                       // A match restarts the scan from the start, because the names are in no
                       // order and a later one may equal the new candidate.
                       removed = true;
                       break;  }  }  }
              while(removed);  }
           return cn;  }
		// Обработка события нажатия кнопки ChangeFilterButton                              
		private void ChangeFilterButton_Click(object sender, System.EventArgs e)
		{  NamedCustomDBFilter filter = null;
			#region Create NamedCustomDBFilter
			// The edit works on a new filter built from the selection; the control stays disabled
			// until OnFilterConditionsControlClose re-enables it.
			filter = new NamedCustomDBFilter(CurrentFilter);
			#endregion
			this.Enabled = false;
			FilterListEditEvent(this,
			 new FilterListEditEventArgs(filter, FilterAction.ChangeFilter,
             UserFilterState));  }	// FilterAction.ChangeFilter
		
        // Обработка двойного щелчка по списку фильтров                                
        private void listBoxFilters_DoubleClick(object sender, System.EventArgs e)
        {  if(IsStandartFilter)
           {  CloneFilterButton_Click(sender, e);  return;  }
           // System filters cannot be changed, so double-clicking one clones it, while a user
           // filter opens for change.
           ChangeFilterButton_Click(sender, e);  }

		// Обработка события нажатия кнопки AddFilterButton                
		private void AddFilterButton_Click(object sender, System.EventArgs e)
		{  if(UserFilter.FilterCount(UserFilterType) == MaxUserFilterCount)
		   {  Alert.Warning(this, "Пользовательских фильтров может быть не больше " +
			  MaxUserFilterCount + '.' +	System.Environment.NewLine +
			  "Удалите несколько из них.");
		      // At the limit no edit event is raised; instead the list reloads, which also raises
		      // LoadFiltersEvent.
		      LoadFilterList(string.Empty);  return;  }
		   NamedCustomDBFilter filter = null;
		   #region Create NamedCustomDBFilter          
	       // The new filter takes the field specifications from the current state and a unique
	       // generated name.
	       filter = new NamedCustomDBFilter(FilterSpecifications,
	                                        GenerateNewFilterName());
	       #endregion
		   this.Enabled = false;
		   FilterListEditEvent(this, new FilterListEditEventArgs(filter,
            FilterAction.NewFilter, UserFilterState));  }   // FilterAction.NewFilter
		   
		// Обработка события нажатия кнопки DeleteFilterButton               
		private void DeleteFilterButton_Click(object sender, System.EventArgs e)
		{  RemoveFilter();  }

		// Обработка изменения Filters listBox        
		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{   // Сделать текущим элементом выделенный в списке фильтров
			// Must be set before IsStandartFilter is read, since that property looks up the item
			// at CurrentItem.
			CurrentItem = listBoxFilters.SelectedIndex;           
		    // Стандартный фильтр нельзя изменять или удалять
		    if(IsStandartFilter)
            {  DeleteFilterButton.Enabled = false;
               // System filters can only be viewed or cloned.
               ChangeFilterButton.Enabled = false;  }
            else
            {  DeleteFilterButton.Enabled = true;
               ChangeFilterButton.Enabled = true;  }
		    // CurrentFilter finds the selected filter by the name of the selected item.
		    FilterListSelectEvent(this,
		     new FilterListSelectEventArgs(CurrentFilter, IsStandartFilter));  }

		// Поиск фильтра по имени                                
		private Int32 FindFilterIndex(string name)
        {  Int32 i = 0;
           // Returns the position in m_Filters, or -1 for an empty or unknown name, after the same
           // "*" stripping as FindInStandartFilters.
           if(name != String.Empty)
		   {  if(name[0] == '*')
              {  name = name.Replace("*", "");  }
              // Поиск фильтра по имени
              foreach(NamedCustomDBFilter f in m_Filters)
              {  if(f.Name == name)  {  return i;  }  i++;  }  }
           return -1;  }
        
        #region Filter manipulation
		// Обработка события нажатия клавиши клавиатуры   
		private void listBoxFilters_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{  // Клавиша Delete 
		   // Delete is ignored on system filters, matching the disabled Delete button.
		   if(e.KeyCode == Keys.Delete  &&  !IsStandartFilter)
		   {  RemoveFilter();  }  }
		/// <summary>Процедура  RemoveFilter удаления выделенных элементов из списка фильтров</summary>
        private void RemoveFilter()
        {  bool resultYes = true;
	    	// Предупреждение пользователя об удалении фильтра
		   bool userAnsw = Alert.YesNo(this,
			"Вы действительно хотите удалить " + CurrentFilter.Name);
		   // Если пользователь отменил удаление, то...
		   if(userAnsw != resultYes)
		   {	return;	}
		   // Удалить выбранный в списке фильтр
		   UserFilter.RemoveFilter(UserFilterType, CurrentFilter.Name);	
		   // Текущим объектом стал первый элемент в списке
		   CurrentItem = 0;
		   // Обновить информацию в списке фильтров
		   RefreshData(string.Empty);  }
		#endregion
        // Обработчик закрытия FilterConditionsControl                                      
		public void OnFilterConditionsControlClose(object sender, CloseFilterConditionEventArgs ea)
		{  this.Enabled = true;
		   // Reloads the list, selects the filter named by the conditions control and raises
		   // LoadFiltersEvent.
		   LoadFilterList(ea.FilterName);  }
        
        // Обработка события CloneFilterButton_Click()                                      
        private void CloneFilterButton_Click(object sender, System.EventArgs e)
        {  NamedCustomDBFilter filter = null;
           // The clone gets a fresh generated name. ArrayList.Clone copies the list of field
           // filters shallowly, so both filters hold the same condition objects.
           filter = new NamedCustomDBFilter(FilterSpecifications, GenerateNewFilterName());
		   // Скопировать условия в клонируемый фильтр
   		   filter.FieldFilters = (ArrayList)CurrentFilter.FieldFilters.Clone();		   		   
	       this.Enabled = false;
		   FilterListEditEvent(this,
			new FilterListEditEventArgs(filter, FilterAction.CloneFilter,
			UserFilterState));  }   														// FilterAction.CloneFilter
	}
}
