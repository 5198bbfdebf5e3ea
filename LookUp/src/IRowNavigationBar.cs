/*
 * Defines portion settings (start position, size, fit to window) and a navigation bar that adds
 * totals and a navigate event.
 */
namespace GALRIRIX.Common.UI
{
	public interface IRowNavigationOption
	{
		bool FitPortionSizeToWindow{get; set;}
		int Position { get; set; }
		int PortionSize { get; set; }
	}

	public interface IRowNavigationBar: IRowNavigationOption
	{
		int TotalSize { set; }
		int CurrentSize {set;}
		event NavigateHandler NavigateEvent;
	}
}
