/*
 * Tests the folder properties form and the filter conditions control on a folder whose filter
 * holds two conditions: subject like "счет" and report type greater than 1. FolderWithFilter
 * serialises that filter into FilterXml, and the tests read it back through Filter. Each call
 * makes a new group with a fresh id.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Controls;
using GALRIRIX.Filters.Interface;
using NORROTO;
using NORROTO.FO;
using NORROTO.NHiber;
using NORROTO.NHiber.FO;
using Xunit;

namespace Tests.Forms
{
    [Collection("WinForms")]
    public class FolderFormTests
    {
        static ClientGroup FolderWithFilter()
        {
            NamedCustomDBFilter filter = new NamedCustomDBFilter(AllLetterFO.F, "");
            filter.FieldFilters.Add(AllLetterFO.ff_subject.CreateField(CompareStringVariants.Like, "счет", true));
            filter.FieldFilters.Add(AllLetterFO.ff_reporttype.CreateField(CompareNumberVariants.More, 1, true, ":"));
            ClientGroup group = new ClientGroup { GroupName = "Поставщики", isLocalGroup = true, ClientGroupId = Guid.NewGuid() };
            group.FilterXml = CustomFieldFilters.ToXmlString(filter);
            return group;
        }

        [Fact]
        public void TheFolderIsSavedWithItsNameAndFilterAndTheFilterCanBeCleared()
        {
            ClientGroup group = FolderWithFilter();
            using (GALRIRIX.Folder.UI.Properties form = new GALRIRIX.Folder.UI.Properties())
            {
                form.DataLoad(group);
                form.Show();
                Assert.Equal("Свойства папки", form.Text);
                // A loaded filter shows a non-empty description, which is also why clearing is
                // enabled.
                Assert.NotEqual("", form.Find<TextBox>("txtFilters").Text);
                Assert.True(form.Find<Button>("btnClearFilter").Enabled);
                form.Find<TextBox>("txtName").Text = "Поставщики 2026";
                Assert.True(form.Find<Button>("btnOk").Enabled);

                ClientGroup saved = new ClientGroup();
                form.DataSave(saved);
                Assert.Equal("Поставщики 2026", saved.GroupName);
                Assert.True(saved.isLocalGroup);
                // Both conditions survive the round trip through the form.
                Assert.Equal(2, saved.Filter.FieldFilters.Count);

                form.Find<Button>("btnClearFilter").PerformClick();
                form.DataSave(saved);
                // After clearing, DataSave leaves no filter at all rather than an empty one.
                Assert.Null(saved.Filter);
                form.Close();
            }
        }

        /// <summary>
        /// Deleting the selected condition leaves 1 of the 2, and clearing all leaves 0.
        /// </summary>
        [Theory]
        [InlineData("btnDeleteFilterCondition", 1), InlineData("btnClearAll", 0)]
        public void RemovingConditionsEnablesSavingTheFilter(string button, int left)
        {
            using (FilterConditions conditions = new FilterConditions())
            {
                conditions.DataLoad(FolderWithFilter().Filter, FilterAction.ChangeFilter, new Correspondence.NORROTOUserFilterState("AllLetter", AllLetterFO.F));
                conditions.Show();
                Button save = conditions.Find<Button>("btnSaveFilter");
                // Saving stays disabled until the conditions change.
                Assert.False(save.Enabled);

                // The second condition is selected because the delete button acts on the
                // selection.
                conditions.Find<ListView>("lvConditions").Items[1].Selected = true;
                conditions.Find<Button>(button).PerformClick();

                Assert.True(save.Enabled);
                Assert.Equal(left, conditions.CurrentFilter.FieldFilters.Count);
                conditions.Close();
            }
        }
    }
}
