/*
 * Checks that ConvertSQLWhereToOdbc turns named parameters into ODBC placeholders.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Linq;
using GALRIRIX.Common;
using Xunit;

namespace Tests.Data
{
    public class DBConvertersTests
    {
        [Fact]
        public void AWhereClauseGetsOnePlaceholderPerNameAndTheParametersInItsOrder()
        {
            ArrayList parameters = new ArrayList { new SqlParameter("@Id", 1), new SqlParameter("@IdParent", 2) };

            // Each @name becomes ?, and the list is reordered in place to the order of appearance:
            // @Id, @IdParent becomes @IdParent, @Id.
            string where = DBConverters.ConvertSQLWhereToOdbc("ParentId = @IdParent AND Id = @Id", parameters);

            Assert.Equal("ParentId = ? AND Id = ?", where);
            Assert.Equal(new[] { "@IdParent", "@Id" }, parameters.Cast<SqlParameter>().Select(p => p.ParameterName));
        }
    }
}
