/*
 * Checks Conflict merge rules on a two-field Person, and the ConflictForm path, where edits go
 * into a ConflictBuffer and reach the conflict's merged object only when the buffer saves.
 */
using System.Windows.Forms;
using GALRIRIX.Merger;
using Xunit;

namespace Tests.Galririx
{
    [Collection("WinForms")]
    public class MergerTests
    {
        public class Person
        {
            public string Name { get; set; }
            public string City { get; set; }
        }

        private static Conflict MakeConflict(string oldName, string newName)
        {
            IFieldSpecifier[] fields = {
                new KeyStringFieldSpecifier("Контрагент", "Название", "Name"),
                new SimpleStringFieldSpecifier("Адрес", "Город", "City") };
            // Old and new differ only in Name, City is equal in both, and the third Person is the
            // merged target, which starts empty.
            return new Conflict(new Person { Name = oldName, City = "Москва" }, new Person { Name = newName, City = "Москва" }, new Person(), fields);
        }

        /// <summary>
        /// Each row gives the old and new names, whether DefaultMerge resolves on its own, and the
        /// Name expected after merging on the old and on the new side. For example, "" against
        /// "Ромашка" resolves to "Ромашка" both ways, while "Ромашка" against "ООО Ромашка" stays
        /// unresolved and each side-based merge keeps its own side's name.
        /// </summary>
        [Theory]
        [InlineData("", "Ромашка", true, "Ромашка", "Ромашка")]
        [InlineData("Ромашка", "", true, "Ромашка", "Ромашка")]
        [InlineData("Ромашка", "Ромашка", true, "Ромашка", "Ромашка")]
        [InlineData("Ромашка", "ООО Ромашка", false, "Ромашка", "ООО Ромашка")]
        [InlineData("ООО Ромашка", "Ромашка", false, "ООО Ромашка", "Ромашка")]
        public void MergeRulesResolveEmptyAndEqualAndLeaveDifferencesToTheChosenSide(string oldName, string newName, bool resolved, string basedOnOld, string basedOnNew)
        {
            Conflict c = MakeConflict(oldName, newName);
            Assert.Equal(resolved, c.DefaultMerge());
            // The equal City is carried into the merged object whatever happens to Name.
            Assert.Equal("Москва", ((Person)c.Merged).City);

            Conflict.sMergeBasedOnOld(c);
            Assert.Equal(basedOnOld, ((Person)c.Merged).Name);
            Conflict.sMergeBasedOnNew(c);
            Assert.Equal(basedOnNew, ((Person)c.Merged).Name);
            // Either side-based merge leaves the decision set to Merge.
            Assert.Equal(ConflictDecision.Merge, c.Decision);
        }

        [Fact]
        public void ConflictFormEditsABufferThatReachesTheConflictOnSave()
        {
            Conflict c = MakeConflict("Ромашка", "ООО Ромашка");
            Conflict.sMergeBasedOnOld(c);
            ConflictBuffer buffer = new ConflictBuffer(c);
            using (ConflictForm form = new ConflictForm())
            {
                form.SetConflict(buffer);
                form.Show();
                ListView fields = (ListView)form.Controls.Find("lvFields", true)[0];
                Assert.Equal(2, fields.Items.Count);
                // The Name row shows "Ромашка", which is both the old name and the value the
                // old-based merge chose.
                Assert.Equal("Ромашка", fields.Items[0].SubItems[3].Text);

                FieldValues name = (FieldValues)buffer.Fields[0];
                using (ValueResolver resolver = new ValueResolver(name))
                {
                    resolver.Show();
                    // Only checks that a value resolver for one field can be opened and closed on
                    // the buffer's field.
                    resolver.Close();
                }
                name.Merged = "ООО Ромашка";
                // Setting the field's merged value changes only the buffer, so the conflict keeps
                // "Ромашка" until SaveData copies the value across.
                Assert.Equal("Ромашка", ((Person)c.Merged).Name);
                buffer.SaveData();
                Assert.Equal("ООО Ромашка", ((Person)c.Merged).Name);
                form.Close();
            }
        }
    }
}
