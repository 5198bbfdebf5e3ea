/*
 * Extends the folder properties form to handle either client groups or letter groups, chosen by
 * isClientGroup. The registered delegates resolve a parent group and list child groups from the
 * matching FO class. The filter button edits the folder's CustomDBFilter through a conditions
 * dialog. Both constructors register the same handlers; only the second also sets the parent group
 * and the group kind.
 */
namespace Correspondence
{
    using NORROTO;
    using Correspondence.Controllers;
    using NORROTO.Controllers;
    using NORROTO.FO;
    using NORROTO.NHiber;
    using GALRIRIX.BLL;
    using GALRIRIX.Filters.Controls;
    using GALRIRIX.Filters.Interface;
    using GALRIRIX.Filters.UserDefined;
    using GALRIRIX.Folder.UI;
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public class FormFolder : GALRIRIX.Folder.UI.Properties
    {
        public FormFolder()
        {
            FormHelper.FixFormIcon(this);
            base.SetDelegateGetParentGroup(new GetParentGroup(this.GetClientGroup));
            base.SetDelegateGetChildGroup(new GetChildGroup(this.CallbackGetChildGroups));
            base.SetParentGroupClick(new LinkLabelLinkClickedEventHandler(this.FormFolder_ParentGroupClick));
            base.InitNameValidator();
            base.ButtonAddFilter.Click += new EventHandler(this.ButtonAddFilter_Click);
        }

        public FormFolder(IGroupBase parentGroup, bool _isClientGroup)
        {
            FormHelper.FixFormIcon(this);
            base.SetDelegateGetParentGroup(new GetParentGroup(this.GetClientGroup));
            base.SetDelegateGetChildGroup(new GetChildGroup(this.CallbackGetChildGroups));
            base.SetParentGroupClick(new LinkLabelLinkClickedEventHandler(this.FormFolder_ParentGroupClick));
            base.InitNameValidator();
            base.ButtonAddFilter.Click += new EventHandler(this.ButtonAddFilter_Click);
            base.SetParentGroup(parentGroup);
            this.isClientGroup = _isClientGroup;
        }

        /// <summary>
        /// Opens the conditions dialog in NewFilter mode when there is no filter and in
        /// ChangeFilter mode otherwise. On OK, a missing filter is created from the state's
        /// specifications, its field filters are replaced entirely by the dialog's, and the filter
        /// text is refreshed. Cancel leaves everything unchanged.
        /// </summary>
        private void ButtonAddFilter_Click(object sender, EventArgs e)
        {
            NORROTOUserFilterState routerFilterState = new NORROTOUserFilterState(NORROTOListController.CurrentControllerTypeName, NORROTOListController.ControllerFilterItemSpecs);
            FilterConditions conditions = new FilterConditions();
            if (base.filter == null)
            {
                conditions.DataLoad(new CustomDBFilter(NORROTOListController.ControllerFilterItemSpecs), FilterAction.NewFilter, routerFilterState);
            }
            else
            {
                conditions.DataLoad(base.filter, FilterAction.ChangeFilter, routerFilterState);
            }
            if (conditions.ShowDialog(this) == DialogResult.OK)
            {
                if (base.filter == null)
                {
                    base.filter = new CustomDBFilter(routerFilterState.FilterSpecifications);
                }
                base.filter.FieldFilters.Clear();
                base.filter.FieldFilters.AddRange(((CustomDBFilter) conditions.CurrentFilter).FieldFilters);
                base.UpdateStringFilter();
            }
        }

        /// <summary>
        /// Returns the top-level groups when there is no parent, otherwise the parent's children.
        /// The parent itself is removed from the result so it never appears as its own child. A
        /// null list from the FO class is returned as null.
        /// </summary>
        private IList CallbackGetChildGroups(IGroupBase parentGroup)
        {
            IList groups;
            if (this.isClientGroup)
            {
                groups = (parentGroup != null) ? ClientGroupFO.GetChildGroups(parentGroup) : ClientGroupFO.GetUpperLevelGroups();
            }
            else
            {
                groups = (parentGroup != null) ? LetterGroupFO.GetChildGroups(parentGroup) : LetterGroupFO.GetUpperLevelGroups();
            }
            if (groups != null)
            {
                groups.Remove(parentGroup);
            }
            return groups;
        }

        /// <summary>
        /// Opens the parent group in a new folder form built with the parameterless constructor;
        /// does nothing when there is no parent.
        /// </summary>
        private void FormFolder_ParentGroupClick(object sender, EventArgs e)
        {
            if (base.parentGroup != null)
            {
                FormFolder form = new FormFolder();
                form.DataLoad(base.parentGroup);
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Looks up a client group or a letter group by the given string, depending on
        /// isClientGroup.
        /// </summary>
        private IGroupBase GetClientGroup(string refresh)
        {
            return this.isClientGroup ? (IGroupBase)NORROTO.NHiber.Home.Instance.GetClientGroup(refresh) : NORROTO.NHiber.Home.Instance.GetLetterGroup(refresh);
        }
    }
}
