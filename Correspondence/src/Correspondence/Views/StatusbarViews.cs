/*
 * Shows one line of status for the active list page: section title, current folder, filter name
 * and the number of selected rows. The line is rebuilt on DataLoad and on every StateChanged of
 * the list state that was active when the view started. One subclass per page name binds this view
 * to that page.
 */
using System;
using System.Windows.Forms;

using GALRIRIX.UIProcess;
using GALRIRIX.UIProcess.Config;

namespace Correspondence.Views
{
	/// <summary>
	/// Строка состояния страницы: раздел, текущая папка, фильтр и число выделенных строк.
	/// </summary>
	public abstract class StatusbarView : NORROTOBaseView
	{
		private readonly Label label = new Label();
		/// <summary>
		/// The state subscribed in StartView. The active state may change before FinishView, so the
		/// handler is detached from this stored instance rather than the current one.
		/// </summary>
		private NORROTOListState startedState;

		protected StatusbarView()
		{
			label.Dock = DockStyle.Fill;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Controls.Add(label);
			Dock = DockStyle.Fill;
		}

		public string StatusText
		{
			get { return label.Text; }
		}

		private NORROTOListState MyState
		{
			get { return PageNavigator == null ? null : PageNavigator.ActiveState as NORROTOListState; }
		}

		public override void StartView()
		{
			base.StartView();
			// The state may be null when there is no navigator or the active state is not a list
			// state; no handler is attached then.
			startedState = MyState;
			if (startedState != null)
				startedState.StateChanged += new StateChangedEventHandler(OnStateChanged);
		}

		public override void FinishView()
		{
			if (startedState != null)
				startedState.StateChanged -= new StateChangedEventHandler(OnStateChanged);
			startedState = null;
			base.FinishView();
		}

		public override void DataLoad()
		{
			ShowStatus();
		}

		private void OnStateChanged(object sender, StateChangedEventArgs e)
		{
			ShowStatus();
		}

		/// <summary>
		/// For example, title "Входящие", folder "Папка", filter "F" and 3 selected rows give
		/// "Входящие / Папка    Фильтр: F    Выделено: 3". Empty parts and a zero count are
		/// omitted, and the label is left unchanged when there is no list state.
		/// </summary>
		private void ShowStatus()
		{
			NORROTOListState state = MyState;
			if (state == null)
				return;
			string text = state.Title;
			if (!String.IsNullOrEmpty(state.NameGroup))
				text += " / " + state.NameGroup;
			if (state.Filter != null && !String.IsNullOrEmpty(state.Filter.Name))
				text += "    Фильтр: " + state.Filter.Name;
			if (state.CurrentRowsCount > 0)
				text += "    Выделено: " + state.CurrentRowsCount;
			label.Text = text;
		}
	}

	[ViewAttribute("Contact")]
	public class ContactStatusbarView : StatusbarView
	{
	}

	[ViewAttribute("Letter")]
	public class LetterStatusbarView : StatusbarView
	{
	}

	[ViewAttribute("Incoming")]
	public class IncomingStatusbarView : StatusbarView
	{
	}

	[ViewAttribute("AllLetter")]
	public class AllLetterStatusbarView : StatusbarView
	{
	}

	[ViewAttribute("ArchiveLetter")]
	public class ArchiveLetterStatusbarView : StatusbarView
	{
	}

	[ViewAttribute("Report")]
	public class ReportStatusbarView : StatusbarView
	{
	}
}
