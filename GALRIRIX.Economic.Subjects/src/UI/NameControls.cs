using System;
using System.Windows.Forms;

namespace GALRIRIX.Economic.Subjects.UI
{
	/// <summary>
	/// Абстрактный класс для мангаджера контролами имени субъекта.
	/// </summary>
	public abstract class ANameControls
	{
		/// <summary>
		/// Управляющий указатель на элемент управления
		/// для выбора физических лиц.
		/// </summary>
		protected INaturalNameControls ctlsNaturalName = null;

		/// <summary>
		/// Управляющий указатель на элемент управления
		/// для выбора юридических лиц.
		/// </summary>
		protected ILegalNameControls ctlsLegalName = null;


		/// <summary>Абстрактный метод для установки режима юридического лица.</summary>
		public abstract void SetLegalPersonMode();


		/// <summary>Абстрактный метод для установки режима физического лица.</summary>
		public abstract void SetNaturalPersonMode();


		/// <summary>
		/// Инициализирует указатели заданными элементами управления.
		/// </summary>
		/// <param name="ctlsNaturalName">
		/// Элемент управления физических лиц.
		/// </param>
		/// <param name="ctlsLegalName">
		/// Элемент управления юридических лиц.
		/// </param>
		public void Init( INaturalNameControls ctlsNaturalName, ILegalNameControls ctlsLegalName )
		{
			// Init must be called before DataLoad, DataSave or ReadOnly. Until then both
			// references are null and those members throw NullReferenceException.
			this.ctlsNaturalName = ctlsNaturalName;
			this.ctlsLegalName = ctlsLegalName;
		}


		/// <summary>
		/// Загружает имя субъекта.
		/// </summary>
		/// <param name="em">
		/// Загружаемый субъект.
		/// </param>
		public void DataLoad( ISubject em )
		{
			// em must not be null. Both sets are loaded so that either mode shows the subject's
			// values after a later switch. The mode then follows em.Type.
			System.Type type = em.Type;
			ctlsNaturalName.DataLoad( em );
			// In LabeledNameControl both sets share the same text boxes, so what the legal set
			// writes here replaces what the natural set wrote.
			ctlsLegalName.DataLoad( em );

			SetModeForType( type );
		}

		
		/// <summary>
		///  Устанавливает режим элемента управления согласно
		///  заданному типу.
		/// </summary>
		/// <param name="type">
		/// Задаваемый тип.
		/// </param>
		public void SetModeForType( System.Type type )
		{
			// A type implementing neither interface leaves the current mode unchanged. A type
			// implementing both gets natural mode, because it is checked first.
			if( typeof( INaturalPerson ).IsAssignableFrom( type ) )
			{
				this.SetNaturalPersonMode();
			}
			else if( typeof( ILegalPerson ).IsAssignableFrom( type ) )
			{
				this.SetLegalPersonMode();
			}
		}


		/// <summary>
		/// Сохраняет данные имени.
		/// </summary>
		/// <param name="em">
		/// Субъект, имя которого сохраняется.
		/// </param>
		public void DataSave( ISubject em )
		{
			// Only the set matching em.Type is written, and for any other type nothing is saved.
			// The cast throws InvalidCastException if em itself does not implement the interface
			// its Type names.
			if( typeof( INaturalPerson ).IsAssignableFrom( em.Type ) )
			{
				ctlsNaturalName.DataSave( (INaturalPerson) em );
			}
			else if( typeof( ILegalPerson ).IsAssignableFrom( em.Type ) )
			{
				ctlsLegalName.DataSave( (ILegalPerson) em );
			}
		}

		/// <summary>
		/// Write-only. It sets both sets so the state survives a mode switch.
		/// </summary>
		public bool ReadOnly
		{
			set
			{
				ctlsNaturalName.ReadOnly = value;
				ctlsLegalName.ReadOnly = value;
			}
		}
	}


	/// <summary>
	/// Управляет элементами управления имени
	/// для различных типов субъектов.
	/// </summary>
	public class NameControls : ANameControls
	{
		private LegalNamePicker legalNamePicker = null;
		private NaturalNamePicker naturalNamePicker = null;

		
		/// <summary>
		/// Инициализирует указатели заданными элементами управления.
		/// </summary>
		/// <param name="legalNamePicker">
		/// Элемент управления юридических лиц.
		/// </param>
		/// <param name="naturalNamePicker">
		/// Элемент управления физических лиц.
		/// </param>
		public void Init( LegalNamePicker legalNamePicker, NaturalNamePicker naturalNamePicker )
		{
			// The base gets the inner simple controls that load and save. This class keeps the
			// outer pickers only to switch their visibility. The base takes the natural control
			// first, the reverse of this method's order.
			base.Init( naturalNamePicker.naturalNamePickerSimple, legalNamePicker.legalNamePickerSimple );
			this.legalNamePicker = legalNamePicker;
			this.naturalNamePicker = naturalNamePicker;
		}


		/// <summary>
		/// Устанавливает режим юридических лиц.
		/// </summary>
		public override void SetLegalPersonMode()
		{
			// After either mode setter exactly one picker is visible.
			naturalNamePicker.Visible = false;
			legalNamePicker.Visible = true;
		}

		/// <summary>
		/// Устанавливает режим физических лиц.
		/// </summary>
		public override void SetNaturalPersonMode()
		{
			naturalNamePicker.Visible = true;
			legalNamePicker.Visible = false;
		}
	}


	/// <summary>
	/// Управляет ФИО субъектв.
	/// </summary>
	public class LabeledNameControl : ANameControls
	{
		/// <summary>
		/// The labels and the text boxes are shared by both modes. The mode setters rewrite the
		/// label text and swap which set has its Enter handlers attached.
		/// </summary>
		protected System.Windows.Forms.Label	label1;
		protected System.Windows.Forms.Label	label2;
		protected System.Windows.Forms.Label	label3;
		protected string	LegalLabelText1;
		protected string	LegalLabelText2;
		protected string	LegalLabelText3;
		protected string	NaturalLabelText1;
		protected string	NaturalLabelText2;
		protected string	NaturalLabelText3;
	
		/// <summary>
		/// Null until InitMaxLengthForControlsByChecker is called. While null, mode switches leave
		/// MaxLength unchanged.
		/// </summary>
		protected LengthFieldsChecker m_Checker;

		public LabeledNameControl()
		{
		}

		/// <summary>
		/// Инициализирует элемент управления.
		/// </summary>
		/// <param name="l1">
		/// Описатель 1-го поля для юридического лица.
		/// </param>
		/// <param name="ll1">
		/// Текст 1-метки для юридического лица.
		/// </param>
		/// <param name="ln1">
		/// Текст 1-метки для физического лица.
		/// </param>
		/// <param name="t1">
		/// Указатель на 1-е поле.
		/// </param>
		/// <param name="l2">
		/// Описатель 2-го поля для юридического лица.
		/// </param>
		/// <param name="ll2">
		/// Текст 2-метки для юридического лица.
		/// </param>
		/// <param name="ln2">
		/// Текст 2-метки для физического лица.
		/// </param>
		/// <param name="t2">
		/// Указатель на 2-е поле.
		/// </param>
		/// <param name="l3">
		/// Описатель 3-го поля для юридического лица.
		/// </param>
		/// <param name="ll3">
		/// Текст 3-метки для юридического лица.
		/// </param>
		/// <param name="ln3">
		/// Текст 3-метки для физического лица.
		/// </param>
		/// <param name="t3">
		/// Указатель на 3-е поле.
		/// </param>
		public LabeledNameControl( System.Windows.Forms.Label l1, string ll1, string ln1, System.Windows.Forms.TextBox t1,
								   System.Windows.Forms.Label l2, string ll2, string ln2, System.Windows.Forms.TextBox t2,
								   System.Windows.Forms.Label l3, string ll3, string ln3, System.Windows.Forms.TextBox t3 )
		{
			this.Init( l1, ll1, ln1, t1, l2, ll2, ln2, t2, l3, ll3, ln3, t3 );
		}


		/// <summary>
		/// Инициализирует элемент управления.
		/// </summary>
		/// <param name="l1">
		/// Описатель 1-го поля.
		/// </param>
		/// <param name="t1">
		/// Указатель на 1-е поле.
		/// </param>
		/// <param name="l2">
		/// Описатель 2-го поля.
		/// </param>
		/// <param name="t2">
		/// Указатель на 2-е поле.
		/// </param>
		/// <param name="l3">
		/// Описатель 3-го поля.
		/// </param>
		/// <param name="t3">
		/// Указатель на 3-е поле.
		/// </param>
		public LabeledNameControl( System.Windows.Forms.Label l1, System.Windows.Forms.TextBox t1,
								   System.Windows.Forms.Label l2, System.Windows.Forms.TextBox t2,
								   System.Windows.Forms.Label l3, System.Windows.Forms.TextBox t3 )
		{
			this.Init( l1, t1, l2, t2, l3, t3 );
		}


		/// <summary>
		/// Инициализирует элемент управления.
		/// </summary>
		/// <param name="l1">
		/// Описатель 1-го поля.
		/// </param>
		/// <param name="t1">
		/// Указатель на 1-е поле.
		/// </param>
		/// <param name="l2">
		/// Описатель 2-го поля.
		/// </param>
		/// <param name="t2">
		/// Указатель на 2-е поле.
		/// </param>
		/// <param name="l3">
		/// Описатель 3-го поля.
		/// </param>
		/// <param name="t3">
		/// Указатель на 3-е поле.
		/// </param>
		public void Init( System.Windows.Forms.Label l1, System.Windows.Forms.TextBox t1,
						  System.Windows.Forms.Label l2, System.Windows.Forms.TextBox t2,
						  System.Windows.Forms.Label l3, System.Windows.Forms.TextBox t3 )
		{
			// Default label texts are full name, short name and addressee in legal mode, and
			// surname, first name and patronymic in natural mode.
			this.Init( l1, "Название:", "Фамилия:", t1,
					   l2, "Сокр. название:", "Имя:", t2,
					   l3, "Кому:", "Отчество:", t3 );
		}


		/// <summary>
		/// Инициализирует элемент управления.
		/// </summary>
		/// <param name="l1">
		/// Описатель 1-го поля для юридического лица.
		/// </param>
		/// <param name="ll1">
		/// Текст 1-метки для юридического лица.
		/// </param>
		/// <param name="ln1">
		/// Текст 1-метки для физического лица.
		/// </param>
		/// <param name="t1">
		/// Указатель на 1-е поле.
		/// </param>
		/// <param name="l2">
		/// Описатель 2-го поля для юридического лица.
		/// </param>
		/// <param name="ll2">
		/// Текст 2-метки для юридического лица.
		/// </param>
		/// <param name="ln2">
		/// Текст 2-метки для физического лица.
		/// </param>
		/// <param name="t2">
		/// Указатель на 2-е поле.
		/// </param>
		/// <param name="l3">
		/// Описатель 3-го поля для юридического лица.
		/// </param>
		/// <param name="ll3">
		/// Текст 3-метки для юридического лица.
		/// </param>
		/// <param name="ln3">
		/// Текст 3-метки для физического лица.
		/// </param>
		/// <param name="t3">
		/// Указатель на 3-е поле.
		/// </param>
		public void Init( System.Windows.Forms.Label l1, string ll1, string ln1, System.Windows.Forms.TextBox t1,
						  System.Windows.Forms.Label l2, string ll2, string ln2, System.Windows.Forms.TextBox t2,
						  System.Windows.Forms.Label l3, string ll3, string ln3, System.Windows.Forms.TextBox t3 )
		{
			// The arguments are reordered so t1 is the surname, t2 the first name and t3 the
			// patronymic, matching the natural labels. The legal set gets the boxes in their own
			// order.
			NaturalNameControls naturalControls = new NaturalNameControls( t2, t3, t1 );

			// The constructor attaches the Enter handlers. They are detached at once so neither
			// set is active until a mode setter attaches one.
			naturalControls.FreeEvents();

			LegalNameControls	legalControls = new LegalNameControls( t1, t2, t3 );

			legalControls.FreeEvents();

			this.ctlsNaturalName = naturalControls;
			this.ctlsLegalName = legalControls;

			this.LegalLabelText1 = ll1;
			this.LegalLabelText2 = ll2;
			this.LegalLabelText3 = ll3;

			this.label1 = l1;
			this.label2 = l2;
			this.label3 = l3;

			this.NaturalLabelText1 = ln1;
			this.NaturalLabelText2 = ln2;
			this.NaturalLabelText3 = ln3;
		}


		/// <summary>
		/// Устанавливает режим юридических лиц.
		/// </summary>
		public override void SetLegalPersonMode()
		{
			// These casts hold only when the label-taking Init created the sets. A base Init with
			// other implementations makes them throw InvalidCastException.
			NaturalNameControls naturalControls = (NaturalNameControls) ctlsNaturalName;
			LegalNameControls	legalControls = (LegalNameControls) ctlsLegalName;

			// The other set is detached before this one is attached, since both sets handle Enter
			// on the same three boxes.
			naturalControls.FreeEvents();
			legalControls.InitEvents();

			label1.Text = this.LegalLabelText1;
			label2.Text = this.LegalLabelText2;
			label3.Text = this.LegalLabelText3;

			// Limits are reapplied on every switch because each mode has its own lengths for the
			// shared boxes.
			if( m_Checker != null )
				legalControls.InitMaxLengthForControlsByChecker( m_Checker.legal_person_checker );
		}


		/// <summary>
		/// Устанавливает режим физических лиц.
		/// </summary>
		public override void SetNaturalPersonMode()
		{
			NaturalNameControls naturalControls = (NaturalNameControls) ctlsNaturalName;
			LegalNameControls	legalControls = (LegalNameControls) ctlsLegalName;

			naturalControls.InitEvents();
			legalControls.FreeEvents();

			label1.Text = this.NaturalLabelText1;
			label2.Text = this.NaturalLabelText2;
			label3.Text = this.NaturalLabelText3;

			if( m_Checker != null )
				naturalControls.InitMaxLengthForControlsByChecker( m_Checker.natural_person_checker );
		}

		public void InitMaxLengthForControlsByChecker( LengthFieldsChecker checker )
		{
			// Stored so later mode switches apply the matching limits. The natural-person limits
			// are applied here; the legal ones take effect when legal mode is set.
			m_Checker = checker;
			NaturalNameControls naturalControls = (NaturalNameControls) ctlsNaturalName;
			LegalNameControls	legalControls = (LegalNameControls) ctlsLegalName;
			naturalControls.InitMaxLengthForControlsByChecker( m_Checker.natural_person_checker );
		}
	}
}
