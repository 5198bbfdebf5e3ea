/*
 * Tests the service contract form and the active contracts list on Entity proxies instead of
 * database objects. Whatever the forms write lands in the proxies' Values. One test checks how the
 * active flag follows the dates and how the form saves them. Another checks that the list records
 * only contracts whose activity really changed. A theory checks that boxes with the ids "l" and
 * "d" cannot be opened.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.Common;
using NORROTO;
using Xunit;

namespace Tests.Forms
{
    [Collection("WinForms")]
    public class ServiceContractFormTests
    {
        [Fact]
        public void TheContractFormEditsDatesAndActiveFlagAndSavesThem()
        {
            // Taking the date from today keeps the start in the past whenever the test runs.
            DateTime yesterday = DateTime.Today.AddDays(-1);
            IEconomicMember client = Entity.Of<IEconomicMember>("FullName", "ООО Ромашка");
            IServiceBox box = Entity.Of<IServiceBox>("id_ServiceBox", "s1", "Name", "Отчетность", "Client", client);
            // The contract is blocked even though its start has passed, so the check below shows
            // which of the two the form trusts.
            IServiceContract contract = Entity.Of<IServiceContract>("ServiceBox", box, "DateStart", (DateTime?)yesterday, "isBlocked", true);

            using (FormServiceContract form = new FormServiceContract())
            {
                form.DataLoad(contract);
                form.Show();
                // This lets pending messages run so the form finishes loading before it is read.
                Application.DoEvents();

                Assert.Equal("ООО Ромашка", form.Find<LinkLabel>("lnkClient").Text);
                Assert.True(form.Find<LinkLabel>("lnkServiceBox").Enabled);
                CheckBox active = form.Find<CheckBox>("cbIsActive");
                Assert.False(active.Checked); // the stored flag wins over the dates at load

                TextBox finish = form.Find<TextBox>("txtDateFinish");
                // A finish of yesterday ends the contract and clears the flag, while an empty
                // finish makes it active again.
                finish.Text = StringUtil.FormatDate(yesterday);
                Assert.False(active.Checked);
                finish.Text = "";
                Assert.True(active.Checked);
                Assert.True(form.Find<Button>("btnOk").Enabled);

                // a finish before the start is refused
                finish.Text = StringUtil.FormatDate(yesterday.AddDays(-1));
                Assert.False(form.Find<Button>("btnOk").Enabled);
                // The date is cleared again so that OK is enabled for the save.
                finish.Text = "";

                // An empty proxy starts with no values, so everything checked below was written by
                // DataSave.
                IServiceContract saved = Entity.Of<IServiceContract>();
                form.DataSave(saved);
                Assert.Same(box, saved.ServiceBox);
                Assert.Equal(yesterday, saved.DateStart);
                Assert.Null(saved.DateFinish);
                // The active box is checked at this point, so the saved contract is not blocked.
                Assert.False(saved.isBlocked);
                form.Close();
            }
        }

        [Fact]
        public void TheContractListCollectsTheContractsWhoseActivityChanged()
        {
            // Only this contract is blocked, so only its node carries "(не активен)".
            IServiceContract mail = Entity.Of<IServiceContract>("ServiceBox", Entity.Of<IServiceBox>("id_ServiceBox", "s1", "Name", "Отчетность", "Client", Entity.Of<IEconomicMember>()), "isBlocked", true, "DateStart", (DateTime?)DateTime.Today);
            IServiceContract post = Entity.Of<IServiceContract>("ServiceBox", Entity.Of<IServiceBox>("id_ServiceBox", "s2", "Name", "Почта", "Client", Entity.Of<IEconomicMember>()));
            using (FormActiveServiceContracts form = new FormActiveServiceContracts())
            {
                form.DataLoad(new System.Collections.ArrayList { mail, post });
                form.Show();
                TreeView tree = form.Find<TreeView>("tree");
                Assert.Equal("Отчетность (не активен)", tree.Nodes[0].Nodes[0].Text);
                tree.SelectedNode = tree.Nodes[0].Nodes[0];

                // "Изменить" opens the contract; switching it on marks it changed
                Ui.WhenShown<FormServiceContract>(f => { f.Find<CheckBox>("cbIsActive").Checked = true; f.Find<Button>("btnOk").PerformClick(); });
                form.Find<Button>("btnEdit").PerformClick();
                Assert.Equal(new object[] { mail }, form.listChangedContracts.ToArray());
                Assert.Equal("Отчетность", tree.Nodes[0].Nodes[0].Text);
                Assert.True(form.Find<Button>("btnOk").Enabled);

                // switched back, it is no longer a change
                Ui.WhenShown<FormServiceContract>(f => { f.Find<CheckBox>("cbIsActive").Checked = false; f.Find<Button>("btnOk").PerformClick(); });
                form.Find<Button>("btnEdit").PerformClick();
                // Switching the flag back removes the contract from the changes instead of keeping
                // a second entry.
                Assert.Empty(form.listChangedContracts);
                form.Close();
            }
        }

        [Theory]
        [InlineData("l"), InlineData("d")]
        public void TheLocalAndDiadocBoxesCannotBeOpened(string id)
        {
            // The proxy gives the box only an id and a client, which is enough for DataLoad.
            IServiceBox box = Entity.Of<IServiceBox>("id_ServiceBox", id, "Client", Entity.Of<IEconomicMember>());
            using (FormServiceContract form = new FormServiceContract())
            {
                form.DataLoad(Entity.Of<IServiceContract>("ServiceBox", box));
                Assert.False(form.Find<LinkLabel>("lnkServiceBox").Enabled);
            }
        }
    }
}
