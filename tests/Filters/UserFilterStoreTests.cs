using System;
using System.Collections;
using System.Data;
using System.IO;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.UserDefined;
using Xunit;

namespace Tests.Filters
{
    public enum ListKinds { Letters, Contacts }

    [Collection("UserFilter")]
    public class UserFilterStoreTests
    {
        [Fact]
        public void SavesAndLoadsNamedFiltersPerListKind()
        {
            UserFilter.IsUserDirectory = true;
            UserFilter.ApplicationName = "FiltersTest" + Guid.NewGuid().ToString("N");
            UserFilter.UserFilterTypeEnum = typeof(ListKinds);
            string dir = UserFilter.ApplicationDirectoryName;
            UserFilter store = UserFilter.Instance;
            try
            {
                store.FillStreamFromUserFilterFile();
                Assert.Equal(0, store.FilterCount("Letters"));

                // Specs as the program's lists declare them (016 FO): a sub-filter and a subclass list.
                FilterItemsNhSpecs person = new FilterItemsNhSpecs("Person");
                SFNhISpec name = new SFNhISpec(person, "Name", "Фамилия", SqlDbType.NVarChar, ":");
                NFNhISpec age = new NFNhISpec(person, "Age", "Возраст", SqlDbType.Int, NFISpec.NFISubFormat.Integer);
                DFNhISpec born = new DFNhISpec(person, "Born", "Дата рождения", SqlDbType.DateTime);
                FilterItemsNhSpecs address = new FilterItemsNhSpecs("Address");
                SFNhISpec city = new SFNhISpec(address, "City", "Город", SqlDbType.NVarChar);
                SubNhFilter atAddress = new SubNhFilter(person, address, "Адрес", "Address", typeof(Address));
                new SFNhISpec(new FilterItemsNhSpecs("Legal", person, "Юр.лицо"), "INN", "ИНН", SqlDbType.Char);

                NamedCustomDBFilter letters = new NamedCustomDBFilter(person, "Ив старше 30");
                letters.FieldFilters.Add(name.CreateField(CompareStringVariants.StartWith, "Ив", true));
                letters.FieldFilters.Add(age.CreateField(CompareNumberVariants.More, 30, false, ":"));
                letters.FieldFilters.Add(born.CreateField(CompareDateVariants.MoreEqual, new DateTime(1970, 1, 2), true));
                NamedCustomDBFilter contacts = new NamedCustomDBFilter(person, "Тверь");
                contacts.FieldFilters.Add(atAddress.Wrap(city.CreateField(CompareStringVariants.Equal, "Тверь", true)));
                Assert.True(store.AddFilter("Letters", letters));
                Assert.False(store.AddFilter("Letters", new NamedCustomDBFilter(person, letters.Name)));
                Assert.True(store.AddFilter("Contacts", contacts));
                store.SaveUserFilterFile();
                byte[] zipped = store.ZippedBuffer;

                foreach (bool fromZip in new[] { false, true })
                {
                    Assert.True(fromZip ? store.FillStreamFromZippedBytes(zipped) : DeserializeFile(store));
                    ArrayList loaded = store.GetNamedCustomDBFilters("Letters");
                    NamedCustomDBFilter l = (NamedCustomDBFilter)Assert.Single(loaded);
                    Assert.Equal(letters.Name, l.Name);
                    Assert.Equal(PersonModel.Where(letters), PersonModel.Where(l));
                    Assert.Equal(1, l.CustomItemCount);
                    Assert.Equal("(Person.Name LIKE @Name0) AND (Person.Age > @Age11) AND (Person.Born >= @Born21)", PersonModel.Where(l));
                    Assert.Equal(30m, ((NumberFieldFilter)l.FieldFilters[1]).ValueToCompareWith);
                    Assert.Equal(new DateTime(1970, 1, 2), ((DateTimeFieldFilter)l.FieldFilters[2]).Date1);
                    Assert.Equal(SqlDbType.NVarChar, ((SFNhISpec)((IFilterItem)l.FieldFilters[0]).Specification).DbType);
                    NamedCustomDBFilter c = (NamedCustomDBFilter)Assert.Single(store.GetNamedCustomDBFilters("Contacts"));
                    Assert.Equal("(Address.City=@City0)", PersonModel.Where(c));
                    Assert.Equal("Адрес/Город", ((IFilterItem)c.FieldFilters[0]).id);
                    SpecList offered = new SpecList();
                    c.FieldSpecificators.Fill(offered);
                    Assert.Equal("Фамилия,Возраст,Дата рождения,[Юр.лицо],ИНН,[Адрес],Адрес/Город", string.Join(",", offered.Texts));
                }

                store.RemoveFilter("Letters", letters.Name);
                Assert.Equal(0, store.FilterCount("Letters"));
            }
            finally
            {
                store.FillStreamFromBytes(null);
                Directory.Delete(dir, true);
                UserFilter.ApplicationName = "EvvoTo";
                UserFilter.IsUserDirectory = false;
            }
        }

        static bool DeserializeFile(UserFilter store)
        {
            store.FillStreamFromUserFilterFile();
            return store.GetNamedCustomDBFilters("Letters") != null;
        }

        class SpecList : IFilterSpecificatorList
        {
            public System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
            public void AddSpecNode(string text, NodeTag node_tag) { Texts.Add(node_tag == null ? "[" + text + "]" : text); }
        }
    }
}
