/*
 * Gives each row of an Xceed grid a row selector that, on its first paint, colors the row through
 * an optional callback and wires the row's cells to a controller for opening on double-click and
 * for right-click context menus. CreateInstance makes one copy per row, carrying the template's
 * callback and controller along. Mouse-up logic decides whether a click should shrink the
 * selection to this row alone. Dragged items travel as a list of IEconomicMember objects under a
 * custom data format, and drag-over allows a drop only onto a user-group row that is not itself
 * being dragged.
 */
using NORROTO;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Xceed.Grid;
using Xceed.Grid.Printing;

using NORROTO.UIBase;
using Correspondence.Views;
using Correspondence.Controllers;

namespace Correspondence
{

	internal class DragSelectRowSelector : RowSelector
	{
		/// <summary>
		/// Set after the first setup so the callback and cell handlers run once; painting repeats,
		/// so without it handlers would pile up.
		/// </summary>
		private bool initialized;
		private RowAction colorTemplate;
		private NORROTOBaseController controller;
		private DataRow row;

		public DragSelectRowSelector(NORROTOBaseController controller)
            : this(null, controller)
        {
        }

        public DragSelectRowSelector(RowAction colorTemplate)
            : this(colorTemplate, null)
        {
        }

        private Point mouseDownPoint = Point.Empty;

        /// <summary>
        /// The same format name is the key for storing the dragged list and for reading it back.
        /// </summary>
        private DataFormats.Format dragFormat = DataFormats.GetFormat("DragNDrop");
        /// <summary>
        /// Minus one means there is no target row, and OnDragOver then refuses the drop.
        /// </summary>
        private int dropRowIndex = -1;

		public DragSelectRowSelector(RowAction colorTemplate, NORROTOBaseController controller)
		{
			this.colorTemplate = colorTemplate;
            this.controller = controller;
		}

		/// <summary>
		/// parentRow is cast to DataRow, so a row of any other kind throws InvalidCastException
		/// here.
		/// </summary>
		protected DragSelectRowSelector(DragSelectRowSelector template, Row parentRow, RowAction colorTemplate, NORROTOBaseController controller) : base(template, parentRow)
		{
			this.colorTemplate = colorTemplate;
            this.controller = controller;
            this.row = (DataRow)parentRow;
		}

        protected override RowSelector CreateInstance(Row parentRow)
        {
            return new DragSelectRowSelector(this, parentRow, colorTemplate, controller);
        }

		protected override void PaintForeground(GridPaintEventArgs e)
		{
			// Setup runs before the base painting, so the template colors already show on the
			// first drawn frame.
			this.EnsureInitialized();
			base.PaintForeground (e);
		}

		private void EnsureInitialized()
		{
			if (!initialized)
			{
				this.ApplyColorTemplate();
                this.AttachCellEvents();
                initialized = true;
			}
		}

		private void ApplyColorTemplate()
		{
			if (colorTemplate != null)
			{
				colorTemplate.Invoke(row);
			}
		}

        private void AttachCellEvents()
        {
            // A selector with no controller attaches no handlers, so double-click and right-click
            // do nothing on its rows.
            if (controller == null)
            {
                return;
            }
            foreach (Cell cell in row.Cells)
            {
                cell.DoubleClick += new EventHandler(this.OnCellDoubleClick);
                cell.MouseUp += new MouseEventHandler(this.OnCellMouseUp);
            }
        }

        private void OnCellDoubleClick(object sender, EventArgs e)
        {
            controller.DoDefaultCommand(DefaultCommand.Open);
        }

        private void ResetSelection(bool selectThis)
        {
            // The static flag is raised only while Clear runs and is lowered before this row is
            // added back.
            BaseContentView.isClearSelectedRows = true;
            base.GridControl.SelectedRows.Clear();
            BaseContentView.isClearSelectedRows = false;
            if (selectThis)
            {
                row.GridControl.SelectedRows.Add(row);
            }
        }

        private void OnCellMouseUp(object sender, MouseEventArgs e)
        {
            bool isSelected = row.GridControl.SelectedRows.Contains(row);
            bool rightOnSelected = e.Button == MouseButtons.Right && isSelected;
            // A right-click on an unselected row resets the selection when the grid takes no
            // drops. When it does, the reset needs all four of these: the click is not a
            // right-click on a selected row, a mouse-down point is recorded, Ctrl and Shift are
            // up, and the pointer moved since mouse-down.
            if ((!row.GridControl.AllowDrop && e.Button == MouseButtons.Right && !isSelected) || (row.GridControl.AllowDrop && !rightOnSelected && mouseDownPoint != Point.Empty && !BaseContentView.isCtrlShiftPressed && mouseDownPoint != new Point(e.X, e.Y)))
            {             
                ResetSelection(true);
            }
            // Cleared on each mouse-up, so the next comparison needs a new mouse-down point.
            mouseDownPoint = Point.Empty;
            if (e.Button == MouseButtons.Right)
            {
                row.GridControl.CurrentRow = row;
                if (controller.ContextActions != null)
                {
                    // sender must be a DataCell; the cell-relative click point is turned into
                    // screen coordinates for the menu.
                    controller.ShowContextMenu(((DataCell)sender).PointToScreen(new Point(e.X, e.Y)));
                }
            }
        }

        private IList GetDraggedItems(IDataObject data)
        {    
            // The second argument allows format conversion; data that is missing or not a list
            // gives an empty list, never null.
            IList items = data.GetData(dragFormat.Name, true) as IList;    	
            if (items == null)
		{
			items = new ArrayList();
		}      	     	        
            return items;
        }

        private DataObject CreateDragData(GridControl grid)
        {
            DataRow dataRow;
            IList source = (IList)grid.DataSource;
            IEconomicMember member;
            IList items = new ArrayList();

            // With nothing selected, the current row stands in: if the current row has index 3,
            // source[3] is added when it is an IEconomicMember.
            if (grid.SelectedRows.Count == 0 && grid.CurrentRow is DataRow)
            {
                member = source[((DataRow)grid.CurrentRow).Index] as IEconomicMember;
                if (member != null)
                {
                    items.Add(member);
                }                
            }
            foreach (Row selectedRow in grid.SelectedRows)
            {
                dataRow = selectedRow as DataRow;
                if (dataRow != null)
                {
                    member = source[dataRow.Index] as IEconomicMember;
                    if (member != null)
                    {
                        items.Add(member);
                    }
                }
            }

            DataObject dataObject = new DataObject();
            dataObject.SetData(dragFormat.Name, items);
            return dataObject;
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(dragFormat.Name))
            {
                IList source = (IList)row.GridControl.DataSource;
                if (dropRowIndex == -1)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                IEconomicMember target = source[dropRowIndex] as IEconomicMember;
                IList whichDrop = GetDraggedItems(e.Data);
                // The target is cast to IFolderable, which throws if it does not implement it; the
                // Contains check stops a group being dropped onto itself.
                if (target != null && ((IFolderable)target).isUserGroup && !whichDrop.Contains(target))
                {
                    // KeyState bit 8 is the Ctrl key, so Ctrl held gives Copy and any other drag
                    // gives Move.
                    e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
	}
}
