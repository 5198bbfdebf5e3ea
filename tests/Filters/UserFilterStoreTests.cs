/*
 * Tests the user filter store through round trips. Named filters are built over filter
 * specifications, added under a list kind, saved to the user filter file and loaded back, and each
 * loaded filter must give the same SQL condition, values and offered specifications. The store is
 * one instance set up through static UserFilter settings, so the constructor sets IsUserDirectory,
 * ApplicationName and UserFilterTypeEnum before it reads the directory name and Instance. Dispose
 * gives the store a null buffer, deletes that directory and sets the statics back. Warnings counts
 * the modal warning boxes a load shows by closing them from a timer.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.UserDefined;
using NORROTO.FO;
using Xunit;

namespace Tests.Filters
{
    /// <summary>
    /// The tests pass these member names as the list-kind strings "Letters" and "Contacts", and the
    /// type itself goes to UserFilter.UserFilterTypeEnum in the constructor.
    /// </summary>
    public enum ListKinds { Letters, Contacts }

    [Collection("UserFilter")]
    public class UserFilterStoreTests : IDisposable
    {
        readonly UserFilter store;
        readonly string dir;

        public UserFilterStoreTests()
        {
            UserFilter.IsUserDirectory = true;
            // A GUID in "N" format (32 hex digits, no hyphens) makes the application name, and
            // with it the directory, new for every test instance.
            UserFilter.ApplicationName = "FiltersTest" + Guid.NewGuid().ToString("N");
            UserFilter.UserFilterTypeEnum = typeof(ListKinds);
            dir = UserFilter.ApplicationDirectoryName;
            store = UserFilter.Instance;
        }

        public void Dispose()
        {
            // The store instance outlives this test, so it is given a null buffer here before its
            // directory is deleted.
            store.FillStreamFromBytes(null);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            UserFilter.ApplicationName = "EvvoTo";
            UserFilter.IsUserDirectory = false;
        }

        [Fact]
        public void SavesAndLoadsNamedFiltersPerListKind()
        {
            store.FillStreamFromUserFilterFile();
            Assert.Equal(0, store.FilterCount("Letters"));

            // Specs as the program's lists declare them (NORROTO.NHiber FO): a sub-filter and a subclass list.
            FilterItemsNhSpecs person = new FilterItemsNhSpecs("Person");
            SFNhISpec name = new SFNhISpec(person, "Name", "Фамилия", SqlDbType.NVarChar, ":");
            NFNhISpec age = new NFNhISpec(person, "Age", "Возраст", SqlDbType.Int, NFISpec.NFISubFormat.Integer);
            DFNhISpec born = new DFNhISpec(person, "Born", "Дата рождения", SqlDbType.DateTime);
            FilterItemsNhSpecs address = new FilterItemsNhSpecs("Address");
            SFNhISpec city = new SFNhISpec(address, "City", "Город", SqlDbType.NVarChar);
            // Joins the person specs to the address specs under the caption "Адрес". A city
            // condition wrapped by it gets the id "Адрес/Город" and the clause
            // "(Address.City=@City0)".
            SubNhFilter atAddress = new SubNhFilter(person, address, "Адрес", "Address", typeof(Address));
            // The instance is not kept, because building the "Legal" list under person is enough
            // to add it and its INN spec to person's specifications, which is why "[Юр.лицо],ИНН"
            // appears in the list checked below.
            new SFNhISpec(new FilterItemsNhSpecs("Legal", person, "Юр.лицо"), "INN", "ИНН", SqlDbType.Char);

            NamedCustomDBFilter letters = new NamedCustomDBFilter(person, "Ив старше 30");
            letters.FieldFilters.Add(name.CreateField(CompareStringVariants.StartWith, "Ив", true));
            letters.FieldFilters.Add(age.CreateField(CompareNumberVariants.More, 30, false, ":"));
            letters.FieldFilters.Add(born.CreateField(CompareDateVariants.MoreEqual, new DateTime(1970, 1, 2), true));
            NamedCustomDBFilter contacts = new NamedCustomDBFilter(person, "Тверь");
            contacts.FieldFilters.Add(atAddress.Wrap(city.CreateField(CompareStringVariants.Equal, "Тверь", true)));
            // Names are unique within a list kind: the first add returns true, and a second filter
            // with the same name returns false.
            Assert.True(store.AddFilter("Letters", letters));
            Assert.False(store.AddFilter("Letters", new NamedCustomDBFilter(person, letters.Name)));
            Assert.True(store.AddFilter("Contacts", contacts));
            store.SaveUserFilterFile();
            // Taken after SaveUserFilterFile, so the loop's zipped branch loads the same filters
            // the file holds.
            byte[] zipped = store.ZippedBuffer;

            foreach (bool fromZip in new[] { false, true })
            {
                Assert.True(fromZip ? store.FillStreamFromZippedBytes(zipped) : DeserializeFile(store));
                ArrayList loaded = store.GetNamedCustomDBFilters("Letters");
                NamedCustomDBFilter l = (NamedCustomDBFilter)Assert.Single(loaded);
                Assert.Equal(letters.Name, l.Name);
                Assert.Equal(PersonModel.Where(letters), PersonModel.Where(l));
                Assert.Equal(1, l.CustomItemCount);
                // The three conditions come back in FieldFilters order and are joined with AND,
                // each with its own parameter name.
                Assert.Equal("(Person.Name LIKE @Name0) AND (Person.Age > @Age11) AND (Person.Born >= @Born21)", PersonModel.Where(l));
                // The age value was given as the int 30 and comes back as the decimal 30m.
                Assert.Equal(30m, ((NumberFieldFilter)l.FieldFilters[1]).ValueToCompareWith);
                Assert.Equal(new DateTime(1970, 1, 2), ((DateTimeFieldFilter)l.FieldFilters[2]).Date1);
                Assert.Equal(SqlDbType.NVarChar, ((SFNhISpec)((IFilterItem)l.FieldFilters[0]).Specification).DbType);
                NamedCustomDBFilter c = (NamedCustomDBFilter)Assert.Single(store.GetNamedCustomDBFilters("Contacts"));
                Assert.Equal("(Address.City=@City0)", PersonModel.Where(c));
                Assert.Equal("Адрес/Город", ((IFilterItem)c.FieldFilters[0]).id);
                SpecList offered = new SpecList();
                // FieldSpecificators fills SpecList in order. Group nodes arrive with a null tag
                // and show in brackets, and the sub-filter's field shows with its "Адрес/" prefix.
                c.FieldSpecificators.Fill(offered);
                Assert.Equal("Фамилия,Возраст,Дата рождения,[Юр.лицо],ИНН,[Адрес],Адрес/Город", string.Join(",", offered.Texts));
            }

            store.RemoveFilter("Letters", letters.Name);
            Assert.Equal(0, store.FilterCount("Letters"));
        }

        /// <summary>
        /// Filters over the program's own list specs: the contact list's name conditions (enums kept in
        /// ISerializable filters) and the address classifier's DataMap fields (a field and its table
        /// refer to each other).
        /// </summary>
        [Fact]
        public void FiltersOverTheProgramsListSpecsLoadBack()
        {
            store.FillStreamFromUserFilterFile();
            NamedCustomDBFilter contacts = new NamedCustomDBFilter(ContragentFO.F, "ООО");
            contacts.FieldFilters.Add(ContragentFO.ff_NameForList.CreateField(CompareStringVariants.EndWith, "ООО"));
            contacts.FieldFilters.Add(ContragentFO.ff_namelp.CreateField(CompareStringVariants.Equal, "Ромашка"));
            StringNumberSpec number = new StringNumberSpec(new FilterItemsNhSpecs("Letter"), "Номер", "id_Message");
            contacts.FieldFilters.Add(number.CreateField(CompareStringVariants.StartWith, "12"));
            NamedCustomDBFilter addresses = new NamedCustomDBFilter(KLADRFO.F, "Мос");
            addresses.FieldFilters.Add(KLADRFO.ff_name.CreateField(CompareStringVariants.StartWith, "Мос", true));
            store.AddFilter("Contacts", contacts);
            store.AddFilter("Letters", addresses);
            store.SaveUserFilterFile();

            Assert.Equal(0, Warnings(() => store.FillStreamFromUserFilterFile()));
            NamedCustomDBFilter c = (NamedCustomDBFilter)Assert.Single(store.GetNamedCustomDBFilters("Contacts"));
            // Each string condition keeps its compare variant, in the order the conditions were
            // added.
            Assert.Equal("EndWith,Equal,StartWith", string.Join(",", c.FieldFilters.Cast<IStringFilter>().Select(f => f.CompareStringVariant)));
            NamedCustomDBFilter a = (NamedCustomDBFilter)Assert.Single(store.GetNamedCustomDBFilters("Letters"));
            // The field reached through the loaded specification must still know its table: its
            // full name joins table and field, and the table lists its three fields.
            UFieldD field = ((SFISpec)((IFilterItem)a.FieldFilters[0]).Specification).map;
            Assert.Equal("KLADR.Name", field.FullName);
            Assert.Equal("Code,Name,Index", string.Join(",", ((TableDList)field.Table).Cast<UFieldD>().Select(f => f.Name)));
        }

        /// <summary>
        /// A filter with a ready-made condition switched on (a simple text filter) is saved and loads
        /// back with that condition.
        /// </summary>
        [Fact]
        public void FilterWithAReadyMadeConditionLoadsBack()
        {
            store.FillStreamFromUserFilterFile();
            FilterItemsNhSpecs letter = new FilterItemsNhSpecs("Letter");
            NamedCustomDBFilter urgent = new NamedCustomDBFilter(letter, "Срочные");
            // A ready-made condition spec with the SQL text "Letter.Urgent=1", whose CreateField
            // result is a SimpleTextFilter.
            SimpleTextFilter condition = (SimpleTextFilter)new SimpleTextFSpec(letter, null, "Срочные", "Letter.Urgent=1").CreateField();
            // True switches the condition on, and the loaded filter's clause then holds the text
            // in parentheses.
            condition.ValueToCompareWith = true;
            urgent.FieldFilters.Add(condition);
            store.AddFilter("Letters", urgent);
            store.SaveUserFilterFile();

            Assert.Equal(0, Warnings(() => store.FillStreamFromUserFilterFile()));
            NamedCustomDBFilter l = (NamedCustomDBFilter)Assert.Single(store.GetNamedCustomDBFilters("Letters"));
            Assert.Equal("(Letter.Urgent=1)", PersonModel.Where(l));
        }

        /// <summary>
        /// A saved list holding an object that is not a filter is not loaded: the load warns and the
        /// default (empty) filters are set.
        /// </summary>
        [Fact]
        public void ListHoldingAnObjectThatIsNoFilterIsNotLoaded()
        {
            // A SOAP-serialized Hashtable in the shape the store reads, whose Letters list holds a
            // Point instead of a filter.
            Hashtable saved = new Hashtable();
            saved.Add("Letters", new ArrayList { new System.Drawing.Point(1, 2) });
            MemoryStream ms = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(ms, saved);

            // Starts as true, so the false asserted below can only come from FillStreamFromBytes.
            bool loaded = true;
            Assert.Equal(1, Warnings(() => loaded = store.FillStreamFromBytes(ms.ToArray())));
            Assert.False(loaded);
            Assert.Equal(0, store.FilterCount("Letters"));
        }

        /// <summary>
        /// Runs load and closes each warning it shows (a failed load warns), counting them.
        /// </summary>
        static int Warnings(Action load)
        {
            int shown = 0;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped. A modal
            // warning box pumps them, so the tick can close the box and let load return.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    // ToList takes a copy first, because closing a form changes
                    // Application.OpenForms while it is being walked.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown++;
                        form.Close();
                    }
                };
                timer.Start();
                load();
            }
            return shown;
        }

        static bool DeserializeFile(UserFilter store)
        {
            store.FillStreamFromUserFilterFile();
            // A reload counts as loaded when a Letters list comes back, even an empty one.
            return store.GetNamedCustomDBFilters("Letters") != null;
        }

        /// <summary>
        /// Collects the texts the spec list offers, writing a node with a null tag, which marks a
        /// group, in brackets.
        /// </summary>
        class SpecList : IFilterSpecificatorList
        {
            public System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
            public void AddSpecNode(string text, NodeTag node_tag) { Texts.Add(node_tag == null ? "[" + text + "]" : text); }
        }
    }
}
