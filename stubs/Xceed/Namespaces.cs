// Stand-in for Xceed's commercial libraries (not served by any registry): the code imports
// these namespaces without using a type from them; each holds one internal marker so that
// the imports resolve.
namespace Xceed.Utils { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.Editors { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.Printing { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.Persistence { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.DataSource { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.UI { internal sealed class NamespaceMarker { } }
namespace Xceed.Grid.UI.Style { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Style { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Style.Tab { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Graphic { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Graphic.Management { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Calendar { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ColorCheckedListBox { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ColorComboBox { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ColorListBox { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ColorTaskPane { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ExplorerBar { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.HorizScrollbar { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.IconMenu { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ListView { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.PageItemControls { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Progress { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.QuickSort { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Ribbon { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.SpinEdit { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Splitter { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Tab { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Tree { internal sealed class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.VertScrollbar { internal sealed class NamespaceMarker { } }

namespace Xceed.SmartUI.Controls.PropertyGrid
{
	/// <summary>The code names this type in an alias only; a plain WinForms property grid.</summary>
	public class SmartPropertyGrid : System.Windows.Forms.PropertyGrid
	{
	}
}
