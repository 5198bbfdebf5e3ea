/*
 * Rebinds a ComboBox to a list, using the given value and display members.
 */
using System.Windows.Forms;
using System.Collections;

namespace NORROTO
{
    public class ComboBoxHelper
    {
        public static void DataLoadCombo(ComboBox cmb, IList lst, string valueMember, string displayMember)
        {
            cmb.SuspendLayout();

            // Unbind first, because Items.Clear throws while a data source is set.
            cmb.DataSource = null;
            cmb.Items.Clear();
            cmb.ValueMember = valueMember;
            cmb.DisplayMember = displayMember;
            cmb.DataSource = lst;

            cmb.ResumeLayout(false);
        }
    }
}
