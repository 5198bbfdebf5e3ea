/*
 * Turns a user filter over PersonModel's specs into SQL and into NHibernate criteria, and runs
 * both against real rows. Person and Address are mapped from an inline hbm string. Each test gets
 * a new SQLite file, whose tables SchemaExport creates and which is seeded with four people:
 * Иванов 45, Иванова 25 and Петров 50 in Москва, and Ивашов 60 in Тверь. One path builds the WHERE
 * text and SqlParameter list and runs them on the session's own connection; the other hands the
 * filter to QueryBuilder for a DetachedCriteria. Results are read in Id order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using GALRIRIX.BLL;
using GALRIRIX.Common.DataMap;
using GALRIRIX.Filters.Common;
using GALRIRIX.Filters.Interface;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Criterion;
using Xunit;

namespace Tests.Filters
{
    /// <summary>
    /// Properties are virtual, as NHibernate expects of mapped members.
    /// </summary>
    public class Address
    {
        public virtual int Id { get; set; }
        public virtual string City { get; set; }
    }

    public class Person
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
        public virtual int Age { get; set; }
        public virtual Address Address { get; set; }
    }

    /// <summary>
    /// Filter specs over the DataMap description of the Person table.
    /// </summary>
    public class PersonModel
    {
        /// <summary>
        /// Public fields, so FilterQueryTests can put its own specs into a new model.
        /// </summary>
        public FilterItemsSpecs Specs;
        public SFISpec Name, City;
        public NFISpec Age;

        public PersonModel()
        {
            // One table description named Person, the root of every field below.
            TableDList person = new TableDList(new DatabaseDescription(), null, "Person", "Person", "Person");
            Specs = new FilterItemsSpecs(person);
            Name = new SFISpec(Specs, new UFieldD(person, "Name", SqlDbType.NVarChar, 100), "Фамилия");
            Age = new NFISpec(Specs, new UFieldD(person, "Age", SqlDbType.Int, 4), "Возраст", NFISpec.NFISubFormat.Integer);
            // The dotted name reaches into the Address table, which the criteria path joins.
            City = new SFISpec(Specs, new UFieldD(person, "Address.City", SqlDbType.NVarChar, 100), "Город");
        }

        /// <summary>
        /// Name starts with "Ив" and Age is greater than 30; over the seeded rows this keeps Иванов
        /// (45) and Ивашов (60) and drops Иванова (25) and Петров.
        /// </summary>
        public NamedCustomDBFilter NameAndAge()
        {
            NamedCustomDBFilter f = new NamedCustomDBFilter(Specs, "Ив старше 30");
            f.FieldFilters.Add(Name.CreateField(CompareStringVariants.StartWith, "Ив", true));
            NumberFieldFilter older = (NumberFieldFilter)Age.CreateField();
            older.CompareNumberVariant = CompareNumberVariants.More;
            older.ValueToCompareWith = 30;
            f.FieldFilters.Add(older);
            return f;
        }

        public static string Where(CustomDBFilter f)
        {
            StringBuilder where = new StringBuilder();
            f.PrepareWhereCondition(null, where);
            return where.ToString();
        }
    }

    /// <summary>
    /// A user filter of several conditions over the DataMap model of a small SQLite database (through the program's Jet driver):
    /// the SQL text with its parameters (GALRIRIX.Filters) and the NHibernate criteria (GALRIRIX.Paging QueryBuilder).
    /// </summary>
    public class FilterQueryTests : IDisposable
    {
        /// <summary>
        /// Ids are assigned by the code, and Person refers to Address through the AddressId column.
        /// </summary>
        const string Mapping = @"<hibernate-mapping xmlns='urn:nhibernate-mapping-2.2' assembly='Tests' namespace='Tests.Filters' default-lazy='false'>
  <class name='Address' table='Address'><id name='Id'><generator class='assigned'/></id><property name='City'/></class>
  <class name='Person' table='Person'><id name='Id'><generator class='assigned'/></id>
    <property name='Name'/><property name='Age'/><many-to-one name='Address' column='AddressId'/></class>
</hibernate-mapping>";

        /// <summary>
        /// A new database file per test instance; Dispose deletes it.
        /// </summary>
        readonly string dbFile = Path.Combine(Path.GetTempPath(), "filters-" + Guid.NewGuid().ToString("N") + ".db");
        readonly ISessionFactory factory;
        readonly FilterItemsSpecs specs;
        readonly SFISpec name;
        readonly NFISpec age;
        readonly SFISpec city;

        public FilterQueryTests()
        {
            Configuration cfg = new Configuration();
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, typeof(NHibernate.JetDriver.JetDriver).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.Dialect, typeof(NHibernate.Dialect.SQLiteDialect).AssemblyQualifiedName);
            cfg.SetProperty(NHibernate.Cfg.Environment.ConnectionString, "Data Source=" + dbFile + ";Version=3");
            cfg.AddXmlString(Mapping);
            // Create(false, true) runs the table creation against the database without printing
            // the script.
            new NHibernate.Tool.hbm2ddl.SchemaExport(cfg).Create(false, true);
            factory = cfg.BuildSessionFactory();
            using (ISession s = factory.OpenSession())
            using (var t = s.BeginTransaction())
            {
                Address moscow = new Address { Id = 1, City = "Москва" }, tver = new Address { Id = 2, City = "Тверь" };
                s.Save(moscow); s.Save(tver);
                s.Save(new Person { Id = 1, Name = "Иванов", Age = 45, Address = moscow });
                s.Save(new Person { Id = 2, Name = "Иванова", Age = 25, Address = moscow });
                s.Save(new Person { Id = 3, Name = "Петров", Age = 50, Address = moscow });
                s.Save(new Person { Id = 4, Name = "Ивашов", Age = 60, Address = tver });
                t.Commit();
            }

            PersonModel m = new PersonModel();
            // Kept so that every filter a test builds uses the same specs.
            specs = m.Specs; name = m.Name; age = m.Age; city = m.City;
        }

        public void Dispose()
        {
            factory.Dispose();
            File.Delete(dbFile);
        }

        NamedCustomDBFilter NameAndAge()
        {
            // The initializer replaces the new model's own specs with the test's.
            return new PersonModel { Specs = specs, Name = name, Age = age, City = city }.NameAndAge();
        }

        [Fact]
        public void UserFilterGivesWhereTextAndParametersThatSelectTheRows()
        {
            NamedCustomDBFilter f = NameAndAge();
            StringBuilder where = new StringBuilder();
            f.PrepareWhereCondition(null, where);
            ArrayList parameters = new ArrayList();
            int i = 0;
            // Each condition uses its position in the filter to build its parameter names.
            foreach (IFilterItem item in f.FieldFilters) item.PrepareParameters(i++, parameters);

            Assert.Equal("(Person.Name LIKE @Name0) AND (Person.Age > @Age11)", where.ToString());
            // StartWith "Ив" becomes a LIKE pattern with a trailing %, and 30 comes out as a
            // decimal.
            Assert.Equal(new object[] { "@Name0", "Ив%", "@Age11", 30m },
                new object[] { ((SqlParameter)parameters[0]).ParameterName, ((SqlParameter)parameters[0]).Value,
                    ((SqlParameter)parameters[1]).ParameterName, ((SqlParameter)parameters[1]).Value });

            StringBuilder description = new StringBuilder();
            f.PrepareDescription(description);
            // The description puts each condition on its own line.
            Assert.Equal("Фамилия: начинается с 'Ив'" + System.Environment.NewLine + "Возраст: больше 30", description.ToString());

            List<string> names = new List<string>();
            using (ISession s = factory.OpenSession())
            using (DbCommand cmd = s.Connection.CreateCommand())
            {
                // The WHERE text runs as written on the session's connection.
                cmd.CommandText = "SELECT Name FROM Person WHERE " + where + " ORDER BY Id";
                // Each SqlParameter is copied by name and value into a parameter of that
                // connection's own provider.
                foreach (SqlParameter p in parameters)
                {
                    DbParameter dp = cmd.CreateParameter();
                    dp.ParameterName = p.ParameterName;
                    dp.Value = p.Value;
                    cmd.Parameters.Add(dp);
                }
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read()) names.Add(r.GetString(0));
            }
            Assert.Equal(new[] { "Иванов", "Ивашов" }, names);
        }

        IList<string> Select(CustomDBFilter f)
        {
            // Resolves the table Address to the path Address and any other table to an empty
            // string.
            QueryBuilder.Init(null, (table, root) => table == "Address" ? "Address" : string.Empty);
            QuerySpecificator spec = QuerySpecificator.GetAll;
            spec.Filter = f;
            // No required joins are passed; the filter's fields alone bring in Address.
            DetachedCriteria criteria = QueryBuilder.BuildDetachedCriteria(spec, typeof(Person), "Person", new List<RequiredJoin>());
            List<string> names = new List<string>();
            // Ordered by Id, so the expected names follow the seeded order.
            using (ISession s = factory.OpenSession())
                foreach (Person p in criteria.GetExecutableCriteria(s).AddOrder(NHibernate.Criterion.Order.Asc("Id")).List())
                    names.Add(p.Name);
            return names;
        }

        [Fact]
        public void UserFilterGivesCriteriaThatSelectTheRows()
        {
            Assert.Equal(new[] { "Иванов", "Ивашов" }, Select(NameAndAge()));
        }

        /// <summary>
        /// A "table.field" name joins the table (the component form is "table..field").
        /// </summary>
        [Fact]
        public void FieldOfAnotherTableIsJoined()
        {
            NamedCustomDBFilter f = NameAndAge();
            // Adding City equal to Тверь leaves only Ивашов.
            f.FieldFilters.Add(city.CreateField(CompareStringVariants.Equal, "Тверь", true));
            Assert.Equal(new[] { "Ивашов" }, Select(f));
        }

        /// <summary>
        /// A "contains" text with an underscore or a bracket finds the names that hold it as written.
        /// </summary>
        [Theory]
        [InlineData("Ив_анов", "_а")]
        [InlineData("Ив[а]нов", "в[а]н")]
        public void ContainsTextWithALikeCharacterSelectsTheNamesHoldingIt(string stored, string text)
        {
            using (ISession s = factory.OpenSession())
            using (var t = s.BeginTransaction())
            {
                // Person 5 exists only in this test's own file, linked to address 1.
                s.Save(new Person { Id = 5, Name = stored, Age = 30, Address = s.Load<Address>(1) });
                t.Commit();
            }
            CustomDBFilter f = new CustomDBFilter(specs);
            f.FieldFilters.Add(name.CreateField(CompareStringVariants.Like, text, true));
            // Only the new name must match, so the pattern's underscore or brackets are matched as
            // written, not as LIKE wildcards.
            Assert.Equal(new[] { stored }, Select(f));
        }

        /// <summary>
        /// With ages 45, 25, 50 and 60 in Id order, LessOrEqual 45 keeps Иванов and Иванова,
        /// Interval 40 to 55 keeps the 45 and the 50, and NotEqual 45 keeps the other three.
        /// </summary>
        [Theory]
        [InlineData(CompareNumberVariants.Equal, 45, 0, "Иванов")]
        [InlineData(CompareNumberVariants.Less, 45, 0, "Иванова")]
        [InlineData(CompareNumberVariants.LessOrEqual, 45, 0, "Иванов,Иванова")]
        [InlineData(CompareNumberVariants.MoreOrEqual, 50, 0, "Петров,Ивашов")]
        [InlineData(CompareNumberVariants.Interval, 40, 55, "Иванов,Петров")]
        [InlineData(CompareNumberVariants.NotEqual, 45, 0, "Иванова,Петров,Ивашов")]
        public void NumberComparisonsSelectTheRows(CompareNumberVariants compare, int value, int value2, string expected)
        {
            CustomDBFilter f = new CustomDBFilter(specs);
            NumberFieldFilter n = (NumberFieldFilter)age.CreateField();
            n.CompareNumberVariant = compare;
            n.ValueToCompareWith = value;
            // Interval takes its upper bound from Value2ToCompareWith; the other cases pass 0.
            n.Value2ToCompareWith = value2;
            f.FieldFilters.Add(n);
            Assert.Equal(expected, string.Join(",", Select(f)));
        }
    }
}
