using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI;

namespace GALRIRIX.Common.UI
{
	/// <summary>
	/// Пустая панель-просветка в статусбаре
	/// </summary>
	public class SpringPanelEmpty : SpringPanel
	{
		/// <summary>
		/// Отменяет PaintForeground, т.к. нарисовать следует только просвет
		/// </summary>
		/// <param name="e"></param>
		protected override void PaintForeground( SmartItemPaintEventArgs e )
		{

		}

	}
}
