/*
 * Shows a dialog in which the user fills in only the still-empty conditions of a named filter. The
 * constructor calls DataLoad. DataLoad passes the dialog to the filter's field specificators as an
 * IFilterSpecificatorList, which fills m_FilterNodeTags through AddSpecNode. It then builds one
 * FilterConditionControl for each unfilled condition that has a matching tag, and stacks these
 * controls down the form. On apply, every control is validated. If all pass, each control's edited
 * item is written back into the same filter object. If one fails, DialogResult is reset so the
 * dialog stays open.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Common;

namespace GALRIRIX.Filters.Dialogs
{
  public class FilterTemplateDialog : System.Windows.Forms.Form, IFilterSpecificatorList
  {
    private System.Windows.Forms.Button buttonApplyFilter;
    private System.Windows.Forms.Button buttonCancel;

    /// <summary>
    /// Reads through Arguments, so it is usable only after the constructor has assigned it.
    /// </summary>
    private NamedCustomDBFilter CurrentFilter { get { return Arguments.Filter; } }

    private System.ComponentModel.Container components = null;
    private FilterTemplateDialogArguments Arguments;

    public FilterTemplateDialog(FilterTemplateDialogArguments args)
    {
      InitializeComponent();

      buttonApplyFilter.DialogResult = DialogResult.OK;
      buttonCancel.DialogResult = DialogResult.Cancel;

      Arguments = args;

      // Must follow the assignment of Arguments, because DataLoad reads CurrentFilter.
      DataLoad();
    }

    public void DataLoad()
    {
      Text = CurrentFilter.Name;

      
      // Y position of the next control; each control advances it by its own height.
      int currentTop = 10;

      CurrentFilter.FieldSpecificators.Fill(this);

      // tabIndex counts the controls created, while itemIndex counts every condition, filled or
      // not. For conditions [filled, empty, empty], m_UnfilledItems becomes [1, 2] for TabIndex 0
      // and 1.
      int tabIndex = 0;
      int itemIndex = 0;

      foreach (CustomFilterItem item in CurrentFilter.FieldFilters)
      {
        if (!item.IsFilled)
        {
          int nodeTagIndex = NodeTagIndex(item);
          if (nodeTagIndex != -1)
          {
            FilterConditionControl filterConditionControl = new FilterConditionControl(item, (NodeTag)m_FilterNodeTags[nodeTagIndex], Arguments.Home);
            filterConditionControl.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_FilterConditionControls.Add(filterConditionControl);
            filterConditionControl.Location = new Point(0, currentTop);
            // ResizeControl returns the height the control takes at width 508, which moves the
            // next control down.
            currentTop += filterConditionControl.ResizeControl(508);
            filterConditionControl.TabIndex = tabIndex;
            if (tabIndex == 0 && filterConditionControl.CanFocus)
              filterConditionControl.Focus();
            ++tabIndex;
            m_UnfilledItems.Add(itemIndex);
          }
          else
          {
            // Stops at the first unfilled condition with no matching tag; controls built so far
            // are never added to the form, since that happens only at the end.
            Alert.Warning((IWin32Window)null, "Пользовательский фильтр содержит неверные значения");
            DialogResult = DialogResult.None;
            return;
          }
        }
        ++itemIndex;
      }

      buttonApplyFilter.Location = new Point(buttonApplyFilter.Location.X, currentTop);
      buttonApplyFilter.TabStop = false;
      buttonCancel.Location = new Point(buttonCancel.Location.X, currentTop);
      buttonCancel.TabStop = false;

      // With no unfilled conditions, the buttons stay at 10 and the form height becomes 10 + 28 +
      // 40 = 78.
      currentTop += 28;
      Size = new Size(515, currentTop + 40);

      foreach (UserControl ctrl in m_FilterConditionControls)
      {
        Controls.Add(ctrl);
      }
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
    }
    
    /// <summary>
    /// Получить индекс (место) дескриптора(тэга) с указанным ID. -1 в случае отсутствия там такого
    /// </summary>
    /// <param name="item">Условие</param>
    /// <returns></returns>
    private int NodeTagIndex(IFilterItem item)
    {
      // Linear search that returns the first tag whose id equals the condition's id and skips null
      // entries.
      int result = -1;
      for (int i = 0; i < m_FilterNodeTags.Count; ++i)
        {
          NodeTag nodeTag = (NodeTag)m_FilterNodeTags[i];
          if (nodeTag != null && nodeTag.id == item.id) { result = i; break; }
        }
      return result;
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.buttonApplyFilter = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // buttonApplyFilter
      // 
      this.buttonApplyFilter.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonApplyFilter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonApplyFilter.Location = new System.Drawing.Point(10, 10);
      this.buttonApplyFilter.Name = "buttonApplyFilter";
      this.buttonApplyFilter.Size = new System.Drawing.Size(235, 23);
      this.buttonApplyFilter.TabIndex = 0;
      this.buttonApplyFilter.Text = "Применить фильтр";
      this.buttonApplyFilter.Click += new System.EventHandler(this.buttonApplyFilter_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.buttonCancel.Location = new System.Drawing.Point(257, 10);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(235, 23);
      this.buttonCancel.TabIndex = 1;
      this.buttonCancel.Text = "Отменить";
      // 
      // FilterTemplateDialog
      // 
      this.AcceptButton = this.buttonApplyFilter;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(502, 43);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonApplyFilter);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FilterTemplateDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.ResumeLayout(false);

    }
    #endregion

    private void buttonApplyFilter_Click(object sender, System.EventArgs e)
    {
      if (ValidateConditions()) {
        ApplyFilter();        
      } else {
        // The OK button has already set DialogResult before this handler runs; resetting it to
        // None keeps the form open.
        DialogResult = DialogResult.None;
      }
    }

    #region IFilterSpecificatorList implementation
    /// <summary>
    /// The text is ignored; only the tag is kept, in arrival order.
    /// </summary>
    public void AddSpecNode(string text, NodeTag node_tag) { m_FilterNodeTags.Add(node_tag); }
    #endregion

    #region Применить филтр

    private ArrayList m_FilterConditionControls = new ArrayList();
    private ArrayList m_FilterNodeTags = new ArrayList();
    private ArrayList m_UnfilledItems = new ArrayList();

    /// <summary>
    /// Применить значения из контролов в условиях фильтра
    /// </summary>
    private void ApplyFilter()
    {
      int conditionIndex = 0;
      // TabIndex looks up the condition's position in m_UnfilledItems, so filled conditions keep
      // their slots and are not overwritten.
      foreach (FilterConditionControl control in m_FilterConditionControls)
      {
        // [m_UnfilledItems[control.TabIndex]] - т.к. в фильтре могли быть уже заполненные условия
        CurrentFilter.FieldFilters[(int)m_UnfilledItems[control.TabIndex]] = control.GetModifiedFilterItem();
        ++conditionIndex;
      }
    }

    /// <summary>
    /// Проверка корректности заполнения условий
    /// </summary>
    private bool ValidateConditions()
    {
        // Stops at the first invalid control and focuses it.
        foreach (FilterConditionControl control in m_FilterConditionControls)
        {
          if (!control.ValidateControl())
          {
            Alert.Warning(this, "Некоторые условия фильтра неверно заполнены");
            control.Focus();
            return false;
          }
        }
        return true;
    }

    #endregion
  }

  /// <summary>
  /// Carries the filter that is edited in place, and the Home object that is passed to every
  /// condition control.
  /// </summary>
  public class FilterTemplateDialogArguments
  {
    public NamedCustomDBFilter Filter;
    public object Home;

    public FilterTemplateDialogArguments(NamedCustomDBFilter filter, object home)
    {
      Filter = filter;
      Home = home;
    }
  }


}
