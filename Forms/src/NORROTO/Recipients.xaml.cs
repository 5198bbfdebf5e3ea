/*
 * A WPF control that holds a list of recipient objects. DataLoad replaces the items and selects
 * the first one. The delete link removes the selected items and then reports through
 * UpdateListObject. The add link calls whatever handler Init supplies. ValidateControls marks an
 * empty list with the validation bad-value color. MultiLine switches the add link's caption and
 * shows or hides the delete link.
 */
using System;
using System.Windows.Controls;
using System.Collections;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using GALRIRIX.Common;
using System.Windows.Input;

namespace NORROTO
{
	/// <summary>
	/// Interaction logic for Recipients.xaml
	/// </summary>
	public partial class Recipients : UserControl
	{
		public Recipients()
		{
			InitializeComponent();
			// The color is converted once here because ValidationContext returns a System.Drawing
			// color, and the brush in ValidateControls needs a System.Windows.Media color.
			badColor = GetBadColor();
		}

		private System.Windows.Media.Color badColor;

		private EventHandler UpdateListObject;
		
		public int RecipientsCount
		{
			get
			{
				return this.lvObject.Items.Count;
			}
		}

		public void Init(System.EventHandler HyperlinkAdd_Click, EventHandler _UpdateListObject, EventHandler _HyperLinkItemClick)
		{
			this.UpdateListObject = _UpdateListObject;
			// The handler is attached with +=, so calling Init twice attaches the add handler
			// twice.
			this.hlnkAdd.Click += new RoutedEventHandler(HyperlinkAdd_Click);
			this.HyperLinkItem_Click = _HyperLinkItemClick;
		}
		private EventHandler HyperLinkItem_Click;

		private Color GetBadColor()
		{
			System.Drawing.Color color = ValidationContext.GetBadValueColor();
			// The A, R, G and B channels are copied one to one, so transparency is kept.
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}

		public void DataLoad(IList objects)
		{
			lvObject.Items.Clear();
			foreach (var recipent in objects)
				lvObject.Items.Add(recipent);
			// The first item is selected only when there is one, so an empty list leaves nothing
			// selected.
			if (objects.Count != 0)
				lvObject.SelectedIndex = 0;
		}

		public bool ReadOnly
		{
			set
			{
				hlnkAdd.IsEnabled = hlnkDelete.IsEnabled = !value;
			}
		}

		public bool MultiLine
		{
			set
			{
				if (value)
				{
					((Run)this.hlnkAdd.Inlines.FirstInline).Text = "Добавить";
					this.tbDelete.Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					((Run)this.hlnkAdd.Inlines.FirstInline).Text = "Выбрать";
					this.tbDelete.Visibility = System.Windows.Visibility.Hidden;
				}
			}
		}

		private void HyperlinkDelete_Click(object sender, RoutedEventArgs e)
		{
			// The selection is copied to an array first, because removing items from lvObject
			// shrinks SelectedItems while it would still be enumerated.
			System.Collections.IList list = new object[this.lvObject.SelectedItems.Count];
			this.lvObject.SelectedItems.CopyTo((System.Array)list, 0);
			System.Collections.IEnumerator ienum = list.GetEnumerator();
			while (ienum.MoveNext())
			{
				object obj = ienum.Current;
				this.lvObject.Items.Remove(obj);
			}
			// After the delete, the selection moves to the first remaining item. If no items
			// remain, nothing is selected.
			if (this.lvObject.Items.Count > 0)
				this.lvObject.SelectedIndex = 0;
			// This null check lets Init be given a null UpdateListObject.
			if(this.UpdateListObject != null)
				this.UpdateListObject(sender, e);
		}

		private void hlnkItem_Click(object sender, RoutedEventArgs e)
		{
			HyperLinkItem_Click(sender, e);
		}

		private void element_MouseEnter(object sender, MouseEventArgs e)
		{
			// Only enabled links change color, so a read-only link keeps its disabled look.
			if (((Hyperlink)sender).IsEnabled)
				((Hyperlink)sender).Foreground = System.Windows.Media.Brushes.Blue;
		}

		private void element_MouseLeavel(object sender, MouseEventArgs e)
		{
			if (((Hyperlink)sender).IsEnabled)
				((Hyperlink)sender).Foreground = System.Windows.Media.Brushes.Blue;
		}

		/// <summary>
		/// An empty list is the only failing case: it paints the bad color and returns false, while
		/// any item restores a white background.
		/// </summary>
		public bool ValidateControls()
		{
			if (this.lvObject.Items.Count == 0)
			{
				this.lvObject.Background = new SolidColorBrush(badColor);
				return false;
			}
			else
			{
				this.lvObject.Background = System.Windows.Media.Brushes.White;
				return true;
			}
		}
	}
}
