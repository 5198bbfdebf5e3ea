/*
 * Acts as the grid's row selector template: CreateInstance makes one copy for each data row and
 * keeps that row in the copy. On a row's first paint the colour callback styles it. When a
 * controller exists, its cells also get double-click and right-click handlers then. Right-clicking
 * selects the row and opens a PopupMenuHelper menu of the controller's context actions at the
 * click point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.SmartUI.Controls.ListView;

namespace GALRIRIX.Common.UI
{
    /// <summary>
    /// Callback that styles a row; each row copy calls it once, on its first paint.
    /// </summary>
    public delegate void ColorTemplate(DataRow row);
    public class BaseRowTemplate : RowSelector
    {
        /// <summary>
        /// Set by the first Initialize so colours and cell handlers are applied once per row copy;
        /// without it handlers would be added again on every paint.
        /// </summary>
        private bool m_Init = false;
        protected ColorTemplate m_ColorTemplate;
        protected IController m_Controller = null;
        private DataRow m_Row;

        protected System.Type _type;

        public BaseRowTemplate(IController controller, System.Type type) : this(null, controller, type)
        {
        }

        public BaseRowTemplate(ColorTemplate colorTemplate, System.Type type) : this(colorTemplate, null, type)
        {
        }

        /// <summary>
        /// The public constructors build the template itself, which holds no row; row copies come
        /// from the protected constructor.
        /// </summary>
        public BaseRowTemplate(ColorTemplate colorTemplate, IController controller, System.Type type)
        {
            m_ColorTemplate = colorTemplate;
            m_Controller = controller;
            _type = type;
        }

        protected BaseRowTemplate(BaseRowTemplate template, Xceed.Grid.Row parentRow, ColorTemplate colorTemplate, IController controller) : base(template, parentRow)
        {
            m_ColorTemplate = colorTemplate;
            m_Controller = controller;
            _type = template._type;
            // The parent row is cast to DataRow, so a copy expects to be created for a data row.
            m_Row = (DataRow) parentRow;
        }

        /// <summary>
        /// Each copy passes on the colour callback, controller and icon type, so every row shares
        /// them.
        /// </summary>
        protected override Xceed.Grid.RowSelector CreateInstance(Xceed.Grid.Row parentRow)
        {
            return new BaseRowTemplate(this, parentRow, m_ColorTemplate, m_Controller);
        }

        protected override void PaintForeground(GridPaintEventArgs e)
        {
            Initialize();
            base.PaintForeground(e);

            // Runs on every paint of a selected row that has a controller.
            if (m_Row.IsSelected && m_Controller != null)
            {
                m_Controller.State.RaiseCurrentRowsChangedonPaint();
            }
        }

        private void Initialize()
        {
            if (!this.m_Init)
            {
                SetColors();
                SetEvents();
                m_Init = true;
            }
        }

        private void SetColors()
        {
            if (m_ColorTemplate != null)
            {
                m_ColorTemplate(m_Row);
            }
        }

        private void SetEvents()
        {
            // Without a controller no cell handlers are attached, so double-click and right-click
            // do nothing for that row.
            if (m_Controller == null)
                return;
            foreach (Cell c in m_Row.Cells)
            {
                c.DoubleClick += cell_DoubleClick;
                c.MouseUp += new MouseEventHandler(cell_MouseUp);
            }
        }

        private void cell_DoubleClick(object sender, EventArgs e)
        {
            OnCellDoubleClick();
        }

        /// <summary>
        /// Empty hook that subclasses override to react to a double-click on any cell of the row.
        /// </summary>
        protected virtual void OnCellDoubleClick()
        {
        }

        private void cell_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-clicking a row outside the selection replaces the selection with just that
                // row; a row already selected keeps a multi-row selection.
                if (!m_Row.GridControl.SelectedRows.Contains(m_Row))
                {
                    m_Row.GridControl.SelectedRows.Clear();
                    m_Row.GridControl.SelectedRows.Add(m_Row);
                }

                m_Row.GridControl.CurrentRow = m_Row;

                // The menu appears only when the controller supplies context actions, but the row
                // is made current either way.
                if (m_Controller.ContextActions != null)
                {
                    ShowPopupMenu((DataCell)sender, e.X, e.Y);
                }
            }
        }

        private void ShowPopupMenu(DataCell cell, int x, int y)
        {
            PopupMenuHelper pmh = new PopupMenuHelper(m_Controller.ContextActions, m_Controller, this._type);
            pmh.ShowPopupMenu(cell.PointToScreen(new Point(x, y)));
        }
    }
}
