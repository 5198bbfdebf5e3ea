/*
 * Contact lookup dialog built on the LookUp base form, with a ContactNavigateControl added as a
 * condition control and given the parents list of groups. Updator appends a group to that list and
 * Backer cuts it back to a chosen group. Both then re-initialize the navigator, point the
 * ContactSearchSpecifier at that group and call MarkConditionChanged. Static factories set up the
 * specifier for different contact searches, and ShowSearch runs the shared LookUp search with a
 * new instance. The file also holds an always-empty enumerator and list, and EconomicMemberRow,
 * which wraps a member as a numbered grid row.
 */
using NORROTO;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LookupTables;
using Correspondence.Controls;
using NORROTO.UIBase;
using NORROTO.UIBase.Icons;
using GALRIRIX.Common.UI;
using GALRIRIX.BLL;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.UIStyle;

namespace Correspondence
{
    public class FormCntrLookup : LookUp
	{
		private System.ComponentModel.Container components = null;

        private ContactNavigateControl m_Navigate;
        /// <summary>
        /// Bound to Backer in the constructor and passed to the navigator on every Initialize call,
        /// so any call the navigator makes through it lands in Backer.
        /// </summary>
        private ParentGroupHandler m_Updator;
        private IGroupBase parentGroup;

        public FormCntrLookup() : this (null) { }

        /// <summary>
        /// The field initializer runs before the constructor body, so this is already an empty list
        /// when the constructor hands it to m_Navigate.Initialize; entries run from the first group
        /// chosen to the latest one.
        /// </summary>
        private ArrayList parents = new ArrayList();
        public FormCntrLookup(IGroupBase parentGroup)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.parentGroup = parentGroup;
            this.m_Updator = new ParentGroupHandler(Backer);

            m_Navigate = new ContactNavigateControl();
            m_Navigate.UseOnParentChangedToFixBugWithParkingWindow = false;
			AddConditionControl(m_Navigate);

            // The navigator is re-initialized with the same list, width and delegate whenever the
            // trail or the form size changes.
            m_Navigate.Initialize(parents, MaxWidth, m_Updator);
		}

        /// <summary>
        /// Each factory creates a lookup with no parent group and sets a ContactSearchSpecifier
        /// built with different arguments; the cast back always holds because the instance is a
        /// FormCntrLookup.
        /// </summary>
        public static FormCntrLookup CreateAllowCreateAndShowClient()
        {
            GALRIRIX.Common.UI.LookUp lookUp = new FormCntrLookup(null);
            lookUp.Specifier = new ContactSearchSpecifier(false, false, true); 
            return (FormCntrLookup)lookUp;
        }
        public static FormCntrLookup CreateAllowCreateAndShowSender()
        {
            GALRIRIX.Common.UI.LookUp lookUp = new FormCntrLookup(null);
            lookUp.Specifier = new ContactSearchSpecifier(false, true);
            return (FormCntrLookup)lookUp;
        }
        public static FormCntrLookup CreateAllowCreateAndShowUser(IEconomicMember client)
        {
            GALRIRIX.Common.UI.LookUp lookUp = new FormCntrLookup(null);
            lookUp.Specifier = new ContactSearchSpecifier(false, client);
            return (FormCntrLookup)lookUp;
        }
        public static FormCntrLookup CreateShowAll()
        {
            GALRIRIX.Common.UI.LookUp lookUp = new FormCntrLookup(null);
            lookUp.Specifier = new ContactSearchSpecifier(false, false);
            return (FormCntrLookup)lookUp;
        }

        public IFolderable SelectedEm
		{
			get { return SelectedObject as IFolderable; }
		}

        public bool AddNewContragent
		{
            // The cast throws InvalidCastException if the current specifier is not a
            // ContactSearchSpecifier.
            get { return ((ContactSearchSpecifier)m_Specifier).isAddedNewObject; }
		}

        protected override void grid_DoubleClick(object sender, EventArgs e)
        {
	        IFolderable folderable = SelectedEm;
            base.grid_DoubleClick(sender, e);
        }

        protected override void btnOk_Click(object sender, EventArgs e)
        {
            IFolderable folderable = SelectedEm;
            base.btnOk_Click(sender, e);
        }

		/// <summary>
		/// Appends em as the newest group, rebuilds the navigator from the longer list, narrows the
		/// search to em and flags the condition as changed.
		/// </summary>
		void Updator(IGroupBase em)
		{
            parents.Add(em);
            m_Navigate.Initialize(parents, MaxWidth, m_Updator);
            ((ContactSearchSpecifier)m_Specifier).ParentObject = em;
            MarkConditionChanged();
		}

        protected override void LookUp_Resize(object sender, EventArgs e)
        {
            base.LookUp_Resize(sender, e);
            // m_Navigate is assigned only after InitializeComponent has set the form Size, so this
            // check covers a resize that arrives before the constructor finishes.
            if (m_Navigate != null)
                m_Navigate.Initialize(parents, MaxWidth, m_Updator);
        }

        protected override void OnAltNew()
        {
            base.OnAltNew();

            MarkConditionChanged();
        }

        /// <summary>
        /// Keeps the trail up to and including v and drops everything after it; e.g. parents [A, B,
        /// C] with v = B gives index 1, so [A, B] remains and B becomes the specifier's parent.
        /// </summary>
        void Backer(IGroupBase v)
        {
            int index = parents.IndexOf(v);
            // Entries are copied out first because the original list is cleared before being
            // refilled; if v is absent, index is -1, the loop adds nothing and the whole trail is
            // emptied.
            IList newParents = new ArrayList();
            for (int i = 0; i <= index; i++)
            {
                newParents.Add(parents[i]);
            }
            parents.Clear();
            parents.AddRange(newParents);

            m_Navigate.Initialize(parents, Width, m_Updator);
            ((ContactSearchSpecifier)m_Specifier).ParentObject = v;
            MarkConditionChanged();
        }

        /// <summary>
        /// Runs the base LookUp search flow with a new FormCntrLookup rooted at parentGroup,
        /// returning its result through the ref parameters.
        /// </summary>
        public static bool ShowSearch(IWin32Window parent, ILookUpSpecifier spec, string SearchMask, ITransaction rootTransaction, IGroupBase parentGroup, ref object Result, ref ITransaction nestedTransaction)
        {
            return LookUp.ShowSearch(new FormCntrLookup(parentGroup), parent, spec, SearchMask, rootTransaction, ref Result, ref nestedTransaction);
        }

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "frmContactLookUp";
		}
		#endregion

        /// <summary>
        /// Signature shared by Updator, Backer and ParentAction.updateHandler.
        /// </summary>
        internal delegate void ParentGroupHandler(IGroupBase em);
    }

    /// <summary>
    /// Enumerable that is its own enumerator; MoveNext always returns false, so a foreach over it
    /// runs zero times and Reset has no state to restore.
    /// </summary>
    internal class EmptyEnumerator : IEnumerator, IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            return this;
        }

        #region IEnumerator Members

        public object Current
        {
            get { return null; }
        }

        public void Reset()
        {
        }

        public bool MoveNext()
        {
            return false;
        }

        #endregion
    }

    /// <summary>
    /// List that always stays empty: writes are accepted and ignored, and reads report nothing.
    /// </summary>
    internal class EmptyList : IList
    {
        #region IList Members

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public IEnumerator GetEnumerator()
        {
            return new EmptyEnumerator();
        }

        public object this[int index]
        {
            get
            { 
                // Every index is out of range because Count is always 0.
                throw new ArgumentOutOfRangeException();
            }
            set
            {
            }
        }

        public int IndexOf(object v)
        {
            return -1;
        }

        public bool Contains(object v)
        {
            // Always false, since IndexOf always returns -1.
            return (this.IndexOf(v) == -1) ? (false) : (true);
        }

        public int Add(object v)
        {
            // Stores nothing and returns -1 instead of a position.
            return -1;
        }

        public void Clear()
        {
        }

        public void Insert(int index, object value)
        {
        }

        public void Remove(object v)
        {
        }

        public void RemoveAt(int index)
        {
        }

        #endregion

        #region ICollection Members

        public int Count
        {
            get { return 0; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
        }

        #endregion

    }

    /// <summary>
    /// Presents an economic member as a grid row with a 1-based sequence number; the getters cast
    /// the member to ISubject, IFolderable or INoteable and throw InvalidCastException if it lacks
    /// that interface.
    /// </summary>
    internal class EconomicMemberRow
    {
        private const string juridicalBoundsName = "Юридическое лицо";
        private const string fizicalBoundsName = "Физическое лицо";
        private IEconomicMember em;

        private int number;

        public EconomicMemberRow(IEconomicMember em, int number)
        {
            this.em = em;
            this.number = number;
        }

        #region properties

        public string Name
        {
            get
            {
                return ((IFolderable)em).GlobalName;
            }
        }

        public string Type
        {
            get
            {
                // Returns the fizicalBoundsName label when the subject's Type is INaturalPerson or
                // derives from it, and the juridicalBoundsName label for every other type.
                return (typeof(INaturalPerson).IsAssignableFrom(((GALRIRIX.Economic.Subjects.ISubject)em).Type) == true) ? fizicalBoundsName : juridicalBoundsName;
            }
        }

        public string Email
        {
            get
            {
                return ((GALRIRIX.Economic.Subjects.ISubject)em).Email;
            }
            // Setters write straight through to the wrapped member, so grid edits change the
            // member itself.
            set
            {
                ((GALRIRIX.Economic.Subjects.ISubject)em).Email = value;
            }
        }

        public string Note
        {
            get
            {
                return ((GALRIRIX.Economic.Subjects.INoteable)em).Note;
            }
            set
            {
                ((GALRIRIX.Economic.Subjects.INoteable)em).Note = value;
            }
        }

        public int stNumber
        {
            get { return number; }
        }

        #endregion

        /// <summary>
        /// Numbers rows from 1 in list order, e.g. three members give rows 1, 2 and 3; an empty
        /// list gives an empty ArrayList, and an element that is not an IEconomicMember throws
        /// InvalidCastException in the foreach.
        /// </summary>
        public static IList CreateRows(IList l)
        {
            IList newList = new ArrayList();
            int m = 1;

            foreach (IEconomicMember el in l)
            {
                newList.Add(new EconomicMemberRow(el, m));
                m++;
            }

            return newList;
        }
    }
}
