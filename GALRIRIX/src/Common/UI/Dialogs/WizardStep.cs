/*
 * Describes one wizard page: its panel, header texts, Next caption, a start control for focus, and
 * a flag that ShowStep applies to the Cancel button's visibility.
 */
using System.Windows.Forms;

namespace GALRIRIX.Common.UI.Dialogs
{
	public class WizardStep
	{
		public Panel Panel;

		public string Title;
		
		public string SubTitle;
		public bool CanGoBack;
		public string NextCommand;
		public Control StartControl;

		public WizardStep()
		{;}

		public WizardStep(Panel panel) : this(panel, "", "", true)
		{}

		public WizardStep(Panel panel, string title, string subTitle) 
			: this(panel, title, subTitle, true)
		{}
		
		/// <summary>
		/// The shorter constructors chain here, defaulting CanGoBack to true, the Next caption to
		/// the wizard's default label and StartControl to null.
		/// </summary>
		public WizardStep(Panel panel, string title, string subTitle, bool canGoBack) 
			: this(panel, title, subTitle, canGoBack, "&Далее >", null)
		{}
		
		public WizardStep(Panel panel, string title, string subTitle, bool canGoBack, string nextCommand) 
			: this(panel, title, subTitle, canGoBack, nextCommand, null)
		{}
		
		public WizardStep(Panel panel, string title, string subTitle, Control startFocusCtrl) 
			: this(panel, title, subTitle, true, "&Далее >", startFocusCtrl)
		{}
		
		public WizardStep(Panel panel, string title, string subTitle, bool canGoBack, string nextCommand, Control startControl)
		{
			Panel = panel;
			Title = title;
			SubTitle = subTitle;
			CanGoBack = canGoBack;
			NextCommand = nextCommand;
			StartControl = startControl;
		}
		
		/// <summary>
		/// Focuses StartControl when it is set, otherwise the panel itself.
		/// </summary>
		public void Focus()
		{
			if(StartControl != null)
			{
				StartControl.Focus();
				return;
			}
			Panel.Focus();
		}
	}
}
