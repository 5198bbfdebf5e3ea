/*
 * Edits a folder, either a client group or a letter group. DataLoad copies the group's name, note,
 * filter and parent into the controls and decides read-only mode and whether the filter area is
 * shown. DataSave writes the edited values back into a group object. The owner must set both data
 * delegates before DataLoad and before InitNameValidator. Text changes and the Load event rerun
 * ValidateControls, which enables Save only while the name passes its checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GALRIRIX.Common;
using GALRIRIX.Filters.Interface;
using NORROTO;
using NORROTO.NHiber;


namespace GALRIRIX.Folder.UI
{
    public partial class Properties : Form
    {
        public delegate IList GetChildGroup( IGroupBase group );
		public delegate IGroupBase GetParentGroup( string idParentGroup );

        // Этими делегатами устанавливаются методы для извлечения данных из БД.
		internal GetChildGroup getChildGroup;
		internal GetParentGroup getParentGroup;

		private ValidationContext m_Validator;
		private INameValidator m_NameValidator;

		// Папка, в которую входит редактируемая.
		protected IGroupBase parentGroup;

		// Переменная-член класса, для реализации свойства filter, не трогать!
		private CustomDBFilter _filter;

        protected Button ButtonAddFilter { get { return btnAddFilter; } }

		/// <summary>
		/// Setting the filter relabels the add button and enables the filter buttons, so
		/// isNotSystemLocalFolder must already hold its final value; this is why DataLoad sets it
		/// before it assigns the filter.
		/// </summary>
		protected CustomDBFilter filter
		{
			get { return _filter; }
			set
			{
				_filter = value;
				btnAddFilter.Text = ( value != null ) ? "Изменить фильтр" : "Добавить фильтр";

				// Кнопки работают только для пользовательских папок
				btnAddFilter.Enabled = isNotSystemLocalFolder;
				btnClearFilter.Enabled = isNotSystemLocalFolder && ( value != null );
			}
		}
        

        protected bool isClientGroup = true;
		private bool isNotSystemLocalFolder = true;
		/// <summary>
		/// Stays Guid.Empty when a new folder is being created, so NameValid then treats every
		/// sibling with the same name as a clash.
		/// </summary>
		private Guid groupId = Guid.Empty;		


		public Properties()
		{
            InitializeComponent();
			InitializeValidation();
			Text = "Создание папки";
			// Save starts disabled; the Load handler runs validation and enables it if the fields
			// pass.
			btnOk.Enabled = false;
		}



		protected void InitNameValidator()
		{
			// Passes the delegate's current value, so assigning getChildGroup afterwards does not
			// reach the validator and SetDelegateGetChildGroup must come first. Until this runs,
			// validation only checks that a name is present.
			m_NameValidator = new NameValidator( this.getChildGroup );
		}


		protected void SetDelegateGetParentGroup( GetParentGroup d )
		{
			getParentGroup = d;
		}

		protected void SetDelegateGetChildGroup( GetChildGroup d )
		{
			getChildGroup = d;
		}

		protected void SetParentGroupClick( LinkLabelLinkClickedEventHandler handler )
		{
			lnkParentGroup.LinkClicked += handler;
		}

		protected void SetParentGroup( IGroupBase group )
		{
			parentGroup = group;
			lnkParentGroup.Text = lnkParentGroup.Text = ( group == null ) ? lnkParentGroup.Text = "ни в какую" : group.GroupName;
		}




		private void InitializeValidation()
		{
			m_Validator = new ValidationContext();
			m_Validator.Initialize();
			
			txtName.TextChanged += new EventHandler( Something_Changed );
			txtNote.TextChanged += new EventHandler( Something_Changed );
		}


		// Обновление текста фильтра
		protected void UpdateStringFilter()
		{
			if ( filter == null )
			{
				txtFilters.Text = string.Empty;
				return;
			}

            StringBuilder sb = new StringBuilder();
            filter.PrepareDescription( sb );
            txtFilters.Text = sb.ToString();
		}


		//==========================================================================================
		//  Методы класса Properties - свойства пользовательских папок
		//==========================================================================================

		//==========================================================================================
		public void DataLoad( IGroupBase group )
		{
			isClientGroup = group is IClientGroup;

			Text = "Свойства папки";
			// The group must also implement the matching proxy interface, otherwise this cast
			// throws InvalidCastException.
			groupId = isClientGroup ? ((IClientGroupProxy) group).ClientGroupId : ((ILetterGroupProxy) group).LetterGroupId;
			isNotSystemLocalFolder = group.isLocalGroup && string.IsNullOrEmpty( group.id_System );

			txtName.Text = group.GroupName;
			txtNote.Text = group.Note;

			if ( group.Filter != null )
			{
				// Rebuilds a filter for the form from the group's field specificators, clearing
				// whatever the constructor put in before the group's field filters are added.
				filter = new CustomDBFilter( group.Filter.FieldSpecificators );
				filter.FieldFilters.Clear();
				filter.FieldFilters.AddRange( group.Filter.FieldFilters );
				UpdateStringFilter();
			}

			// The filter area is hidden only for non-local folders without a filter; a local
			// folder keeps it even when it has no filter.
			if ( filter == null &&	!group.isLocalGroup )
				FilterInvisible();

			// Local folders carry their parent object, while others carry only its id, which is
			// resolved through getParentGroup; that delegate must be set, or invoking it throws
			// NullReferenceException.
			if ( group.isLocalGroup )
				parentGroup = isClientGroup ? ( group as IClientGroup ).ParentGroup : ( group as ILetterGroup ).ParentGroup;
			else
				if ( group.id_ParentGroup != string.Empty && group.id_ParentGroup != null )
					parentGroup = getParentGroup( group.id_ParentGroup );

			lnkParentGroup.Text = ( parentGroup == null ) ? lnkParentGroup.Text = "ни в какую" : parentGroup.GroupName;

			lnkParentGroup.Enabled = !( ( parentGroup == null ) );			

			// Non-local folders, and any folder whose system id is not null, open read-only.
			ReadOnly = ( ( ! group.isLocalGroup ) || ( group.id_System != null ) );

			// Filling the text boxes above fires TextChanged and validation, so Save is disabled
			// again here.
			btnOk.Enabled = false;
		}


		//==========================================================================================
		public void DataSave( IGroupBase group )
		{
			group.GroupName = txtName.Text;
			group.Note = txtNote.Text;
			// The saved folder is always marked local, whatever it was when it was loaded.
			group.isLocalGroup = true;
			group.FilterXml = NORROTO.NHiber.FO.CustomFieldFilters.ToXmlString( filter );

			// The parent is cast with as, so a parent of the other kind is stored as null.
			if ( group is IClientGroup )
				( group as IClientGroup ).ParentGroup = parentGroup as IClientGroup;
			else
			{
				( group as ILetterGroup ).ParentGroup = parentGroup as ILetterGroup;
				// A letter folder takes the type of the system folder it lies under (the pages list their folders by it).
				if ( parentGroup is ILetterGroup )
					( group as ILetterGroup ).TypeGroup = string.IsNullOrEmpty( parentGroup.id_System ) ? ( parentGroup as ILetterGroup ).TypeGroup : parentGroup.id_System;
			}
		}


		//==========================================================================================
		protected void FilterInvisible()
		{
			// The note box grows down to the bottom of the hidden filter box: with the designer
			// layout, 173 + 53 - 71 gives a height of 155 instead of 96.
			int sizeChange = ( txtFilters.Location.Y + txtFilters.Height ) - txtNote.Location.Y;
			txtNote.Size = new Size( txtNote.Width, sizeChange );
			txtFilters.Visible = lblFilters.Visible = false;
			btnAddFilter.Visible = btnClearFilter.Visible = false;
		}


		//==========================================================================================
		public bool ReadOnly
		{
			set
			{
				// Set-only: read-only mode hides Save and both filter buttons and relabels Cancel
				// as Close.
				txtName.ReadOnly = txtNote.ReadOnly = value;
				btnAddFilter.Visible = btnClearFilter.Visible = btnOk.Visible = !value;
				btnClose.Text = ( value ) ? "Закрыть" : "Отменить";

				// With the buttons hidden, the filter box widens to the note's width, 408 instead
				// of 286 in the designer layout.
				if ( value )
					txtFilters.Size = new Size( txtNote.Width, txtFilters.Height );
			}
		}


		//==========================================================================================
		//  Методы-обработчики событий
		//==========================================================================================

		//==========================================================================================
		private void ValidateControls()
		{
			m_Validator.StartValidation();

			// Проверяем, что пользователь ввел имя
			m_Validator.ValidateRequired( txtName );

			// Проверяем корректность имени
			if ( m_NameValidator != null )
			{
				string errMessage = "Папка с таким именем уже существует";
				// The condition is true when a sibling under the currently chosen parent already
				// has this name.
				m_Validator.ValidateIf( txtName, ! ( m_NameValidator.NameValid( txtName.Text, groupId, parentGroup ) ), errMessage );
			}

			btnOk.Enabled = m_Validator.Validated;
		}


		//==========================================================================================
		protected void Something_Changed( object sender, EventArgs e )
		{
			ValidateControls();
		}


		//==========================================================================================
		private void Properties_Load( object sender, EventArgs e )
		{
			ValidateControls();
		}


		//==========================================================================================
		private void btnClearFilter_Click( object sender, EventArgs e )
		{
			filter = null;
			txtFilters.Text = string.Empty;
		}


		//==========================================================================================
		//  Родственный класс NameValidator 
		//==========================================================================================
		private interface INameValidator
		{
			bool NameValid( string name, Guid groupId, IGroupBase parentGroup );
		}


		//==========================================================================================
		private class NameValidator : INameValidator
		{
			private GetChildGroup getChildGroup;


			public NameValidator( GetChildGroup _getChildGroup )
			{
				getChildGroup = _getChildGroup;
			}


			public bool NameValid( string name, Guid groupId, IGroupBase parentGroup )
			{
				// Siblings come from the parent's child list; a null list means there is no clash.
				IList groups = getChildGroup( parentGroup );

				if ( groups != null )
					foreach ( IGroupBase item in groups )
					{
						Guid _groupId = item is IClientGroup ? ( ( IClientGroupProxy ) item ).ClientGroupId : ( ( ILetterGroupProxy ) item ).LetterGroupId;
						// A match on the folder's own id is skipped, so keeping the current name
						// stays valid. The comparison is exact and case-sensitive, so "Docs" and
						// "docs" do not clash.
						if ( ( item.GroupName == name ) && ( _groupId != groupId ) )
							return false;
					}

				return true;
			}
		}
	}
}
