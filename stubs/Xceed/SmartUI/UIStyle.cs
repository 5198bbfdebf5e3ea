// Stand-in for Xceed SmartUI (commercial library, not served by any registry):
// the looks a control can take and the theme parts it draws.
namespace Xceed.SmartUI.UIStyle
{
	public enum UIStyle
	{
		Standard,
		Windows,
		WindowsClassic,
		WindowsXP,
		WinXPShopBar,
		Office2003,
		Office2007,
		Standard2013,
		Silver
	}

	public enum ThemePart
	{
		ToolBand,
		PanelListener,
		ChildBorder,
		MenuArrow
	}
}
