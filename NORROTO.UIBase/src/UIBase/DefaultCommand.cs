/*
 * Lists default command identifiers, with None first so it is the enum's zero default value.
 */
using Xceed.SmartUI.Controls.QuickSort;

namespace NORROTO.UIBase
{
    public enum DefaultCommand
	{
		None,
		Checked,
		Delete,
		EditFilter,
		FilterPredefined,
		FilterFieldTitle,
		Find,
		Goto,
		Insert,
		Properties,
		Sorting,
		SubMenu,
		Check,
		AttachmentSave,
		CreateSubLetter,
		Open,
		Edit,
		Update,
		Refresh,
		ControlShift7,
		ControlShift8,
		ControlF
	}
}
