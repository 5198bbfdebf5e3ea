/*
 * A WPF control that shows one chosen group and lets the user pick another. DataLoad writes the
 * group's name into a text run and keeps the group object as the DataContext of hlnkGroup, which
 * is where DataSave reads it back from. The select link opens a group tree dialog over the list
 * passed to Init. Init should run before any DataLoad that changes the group, because the
 * DataContext change handler calls Something_Changed without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GALRIRIX.Economic.Subjects;
using GALRIRIX.Commons;

namespace NORROTO
{
	/// <summary>
	/// Interaction logic for LookUpGroup.xaml
	/// </summary>
	public partial class LookUpGroup : UserControl
	{
		public LookUpGroup()
		{
			InitializeComponent();
			// Because of this hook, every DataLoad that swaps the group, including clearing it to
			// null, notifies the Something_Changed handler.
			hlnkGroup.DataContextChanged += new DependencyPropertyChangedEventHandler(hlnkGroup_DataContextChanged);
		}

		private EventHandler Something_Changed;
		private EventHandler HyperLinkGroup_Click;
		private IList<IGroup> listGroup;

		public void Init(EventHandler _Something_Changed, EventHandler _HyperLinkGroupClick, IList<IGroup> _listGroup)
		{
			// The += combines this handler with any handler from an earlier Init call instead of
			// replacing it.
			this.Something_Changed += _Something_Changed;
			this.HyperLinkGroup_Click = _HyperLinkGroupClick;
			this.listGroup = _listGroup;
		}

		public bool ReadOnly
		{
			set
			{
				hlnkSelect.IsEnabled = !value;
			}
		}

		public void DataLoad(IGroup group)
		{
			if (group != null)
			{
				this.runNameGroup.Text = group.GroupName;
				this.hlnkGroup.DataContext = group;
			}
			else
			{
				this.runNameGroup.Text = String.Empty;
				this.hlnkGroup.DataContext = null;
			}
		}
		public void DataSave(ref IGroup group)
		{
			// The result is null when no group is loaded, because DataLoad(null) clears the
			// DataContext.
			group = this.hlnkGroup.DataContext as IGroup;
		}
		private void hlnkSelect_Click(object sender, RoutedEventArgs e)
		{
			FormUserGroupTree form = new FormUserGroupTree();
			FormHelper.FixFormIcon(form);
			form.DataLoad(this.listGroup);
			// On any result other than OK, the current group is left unchanged.
			if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				this.DataLoad(form.CurrentGroup);
		}

		private void hlnkGroup_Click(object sender, RoutedEventArgs e)
		{
			HyperLinkGroup_Click(sender, e);
		}
		private void hlnkGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			Something_Changed(sender, new EventArgs());
		}
	}
}
