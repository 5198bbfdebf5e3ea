/*
 * Shows the name, kind (system or user) and condition text of whichever filter a linked
 * FilterListControl reports as selected, and hides or reshows itself as that list starts an edit
 * or reloads. Setting theFilterListControl subscribes DataLoad, CloseControl and OnLoadFilters to
 * the list's select, edit and load events, so it must be set before the list raises them. The
 * three event-argument classes carry an index, a filter with an index, or a filter name between
 * controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;                            
using GALRIRIX.Common;     
using GALRIRIX.Filters.Interface;

namespace GALRIRIX.Filters.Controls
{
	#region Custom Event Arguments
	// Аргументы события изменения условия фильтра
	public class ChangeConditionEventArgs : EventArgs																						
	{  public int ModifiedIndex;
	   public ChangeConditionEventArgs(int index)
	   {  ModifiedIndex = index; } }
			
	// Обработчик события отправки сохраняемых условий фильтра											
	public class EditFilterConditionLoadEventArgs : EventArgs
	{  public int ModifiedIndex;										
	   public NamedCustomDBFilter Filter;  													
	   /// <summary>
	   /// Stores the given filter reference and index as they are.
	   /// </summary>
	   public EditFilterConditionLoadEventArgs(NamedCustomDBFilter filter, int index)
	   {  ModifiedIndex = index;                                     														
	      Filter = filter; }  }

	// Обработчик события нажатия кнопки закрывания
	public class CloseFilterConditionEventArgs : EventArgs
	{  public string FilterName;   													
	   public CloseFilterConditionEventArgs(string name)
	   {  FilterName = name; }  }
	#endregion

    /// <summary>
    /// Summary description for FilterDescriptionControl.
    /// </summary>
    public class FilterDescriptionControl : System.Windows.Forms.UserControl
    {
		private System.Windows.Forms.TextBox textBoxFilterDescription;
		/// <summary>
		/// Dispose releases this only when it is non-null, and InitializeComponent never creates
		/// it.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        ///  Обозначение текущего фильтра.
        /// </summary>
        private NamedCustomDBFilter m_CurrentFilter;                                          
		private System.Windows.Forms.Label labelFilterType;
		private System.Windows.Forms.TextBox textFilterName;
		private System.Windows.Forms.Label labelFilterDescriptionHead;
		private FilterListControl m_FilterListControl;
		public FilterDescriptionControl()
        {
			InitializeComponent(); 
			// Both boxes are also disabled in InitializeComponent, so the user can read the text
			// but not edit it.
			textFilterName.ReadOnly = true;          
		    textBoxFilterDescription.ReadOnly = true;
		    textBoxFilterDescription.Text = String.Empty;
		}                 
		/// <summary>
		/// Each assignment adds another set of handlers, so assigning the same list twice makes
		/// each of its events call these methods twice.
		/// </summary>
		internal FilterListControl theFilterListControl
		{  set
		   {  m_FilterListControl = value;                                          
		      m_FilterListControl.FilterListSelectEvent +=
	     new FilterListControl.FilterListSelectEventHandler(DataLoad);                       
		      m_FilterListControl.FilterListEditEvent +=
			 new FilterListControl.FilterListEditEventHandler(CloseControl);                 
              m_FilterListControl.LoadFiltersEvent +=
               new EventHandler(OnLoadFilters);                                   
		   }
		}
		/// <summary>Clean up any resources being used</summary>
		protected override void Dispose( bool disposing )
        {
			if( disposing && components != null )
            {  components.Dispose();  }
			base.Dispose( disposing );
		}            
		/// <summary>
		/// Fills the view from the select event: a null filter gives an empty name and description,
		/// and a system filter whose text is T is shown as "*T (системный фильтр)". The control is
		/// re-enabled at the end whichever case ran.
		/// </summary>
		public void DataLoad(object sender, FilterListSelectEventArgs ea)
		{  // Получить выбранный фильтр
            m_CurrentFilter = ea.Filter;
		    // Фильтр задан
		    textFilterName.Text = (m_CurrentFilter != null) ?
		     m_CurrentFilter.ToString() : String.Empty;
		    // Вывести тип фильтра
		    if(ea.IsStandart)
		    {  labelFilterType.Text = "Системный фильтр";
                textFilterName.Text = "*" + textFilterName.Text;                                   
		       textFilterName.Text += " (системный фильтр)";  }
            else
            {  labelFilterType.Text = "Пользовательский фильтр";  }
		    // Вывести описание фильтра
            System.Text.StringBuilder descr = new System.Text.StringBuilder();
            // PrepareDescription appends the filter's conditions to the builder, which stays empty
            // when there is no filter.
            if(m_CurrentFilter != null)
               m_CurrentFilter.PrepareDescription(descr);
		    textBoxFilterDescription.Text = (m_CurrentFilter != null) ?
		     descr.ToString() : String.Empty;
		    this.Enabled = true;
		}            
		/// <summary>
		/// Hides the control for every edit action; OnLoadFilters shows it again once the list
		/// reloads.
		/// </summary>
		public void CloseControl(object sender, FilterListEditEventArgs ea)
		{  this.Visible = false;  }

		/// <summary>
		/// Widens the type label to its measured text plus 20 and fits the name box to the right of
		/// it up to x = 495; for text measuring 120 pixels the label is 140 wide and the box starts
		/// at 145 with width 350.
		/// </summary>
		private void SetLabelsSize()
		{  Graphics g = this.CreateGraphics();
			SizeF sz = g.MeasureString(labelFilterType.Text, labelFilterType.Font);
			g.Dispose();
			labelFilterType.Width = (Int32)(sz.Width) + 20;
			textFilterName.Location = new Point(5 + labelFilterType.Width, textFilterName.Location.Y);      
			textFilterName.Width = 495 - textFilterName.Location.X;
		}

        /// <summary>
        /// Raised by FilterListControl.LoadFilterList after each reload.
        /// </summary>
        public void OnLoadFilters(object sender, EventArgs ea)
        {  this.Visible = true;  }
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textBoxFilterDescription = new System.Windows.Forms.TextBox();
            this.labelFilterType = new System.Windows.Forms.Label();
            this.textFilterName = new System.Windows.Forms.TextBox();
            this.labelFilterDescriptionHead = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxFilterDescription
            // 
            this.textBoxFilterDescription.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxFilterDescription.Enabled = false;
            this.textBoxFilterDescription.Location = new System.Drawing.Point(10, 80);
            this.textBoxFilterDescription.Multiline = true;
            this.textBoxFilterDescription.Name = "textBoxFilterDescription";
            this.textBoxFilterDescription.Size = new System.Drawing.Size(280, 304);
            this.textBoxFilterDescription.TabIndex = 8;
            this.textBoxFilterDescription.Text = "";
            // 
            // labelFilterType
            // 
            this.labelFilterType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFilterType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.labelFilterType.Location = new System.Drawing.Point(10, 10);
            this.labelFilterType.Name = "labelFilterType";
            this.labelFilterType.Size = new System.Drawing.Size(203, 23);
            this.labelFilterType.TabIndex = 9;
            // 
            // textFilterName
            // 
            this.textFilterName.BackColor = System.Drawing.SystemColors.Control;
            this.textFilterName.Enabled = false;
            this.textFilterName.Location = new System.Drawing.Point(10, 33);
            this.textFilterName.Name = "textFilterName";
            this.textFilterName.Size = new System.Drawing.Size(280, 21);
            this.textFilterName.TabIndex = 10;
            this.textFilterName.Text = "";
            // 
            // labelFilterDescriptionHead
            // 
            this.labelFilterDescriptionHead.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFilterDescriptionHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.labelFilterDescriptionHead.Location = new System.Drawing.Point(10, 63);
            this.labelFilterDescriptionHead.Name = "labelFilterDescriptionHead";
            this.labelFilterDescriptionHead.Size = new System.Drawing.Size(104, 24);
            this.labelFilterDescriptionHead.TabIndex = 11;
            this.labelFilterDescriptionHead.Text = "Условия фильтра:";
            // 
            // FilterDescriptionControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.textFilterName,
                                                                          this.labelFilterType,
                                                                          this.textBoxFilterDescription,
                                                                          this.labelFilterDescriptionHead});
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "FilterDescriptionControl";
            this.Size = new System.Drawing.Size(300, 400);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
