/*
 * Converts SqlClient parameters and named-parameter where clauses into ODBC and OLE DB form. Each
 * single-parameter converter builds a new parameter carrying name, DbType, Size and Value. The
 * list converters apply it to an ArrayList whose every element must be a SqlParameter, or the
 * foreach cast throws. ConvertSQLWhereToOdbc rewrites the clause and reorders the caller's list in
 * place.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Data.OleDb;
namespace GALRIRIX.Common
{
  public class DBConverters
  {
    public static OdbcParameter ConvertSQLParameterToOdbc(SqlParameter sqlprm)
    {
      OdbcParameter odbcprm = new OdbcParameter();
      odbcprm.ParameterName = sqlprm.ParameterName;
      odbcprm.DbType = sqlprm.DbType;
      odbcprm.Size = sqlprm.Size;
      odbcprm.Value = sqlprm.Value;
      return odbcprm;
    }
    public static ArrayList ConvertSQLParametersToOdbc(ArrayList sqlparams)
    {
      ArrayList ret = new ArrayList();
      foreach (SqlParameter sqlprm in sqlparams)
      {
        ret.Add(ConvertSQLParameterToOdbc(sqlprm));
      }
      return ret;
    }
    /// <summary>
    /// The "?" placeholders are positional: each whole parameter name in the clause becomes "?", and sqlparams is put
    /// in the order of the placeholders (a name used twice is listed twice), as ConvertSQLParametersToOdbc binds them.
    /// </summary>
    public static string ConvertSQLWhereToOdbc(string where, ArrayList sqlparams)
    {
      ArrayList ordered = new ArrayList();
      // A name matches when it is equal, case-sensitively, once the leading @ is dropped. The
      // first list entry with that name wins, and a name with no entry stays in the text. Example:
      // "a=@id or b=@id" with [@id, @x] gives "a=? or b=?" and the list [@id, @id].
      string ret = System.Text.RegularExpressions.Regex.Replace(where, @"@[\w@$#]+", delegate(System.Text.RegularExpressions.Match m)
      {
        foreach (SqlParameter sqlprm in sqlparams)
        {
          if (sqlprm.ParameterName.TrimStart('@') == m.Value.Substring(1))
          {
            ordered.Add(sqlprm);
            return "?";
          }
        }
        return m.Value;
      });
      // Parameters that no placeholder uses are dropped from sqlparams here.
      sqlparams.Clear();
      sqlparams.AddRange(ordered);
      return ret;
    }
    public static OleDbParameter ConvertSQLParameterToOleDb(SqlParameter sqlprm)
    {
      OleDbParameter prm = new OleDbParameter();
      prm.ParameterName = sqlprm.ParameterName;
      prm.DbType = sqlprm.DbType;
      prm.Size = sqlprm.Size;
      prm.Value = sqlprm.Value;
      return prm;
    }
    public static ArrayList ConvertSQLParametersToOleDb(ArrayList sqlparams)
    {
      ArrayList ret = new ArrayList();
      foreach (SqlParameter sqlprm in sqlparams)
      {
        ret.Add(ConvertSQLParameterToOleDb(sqlprm));
      }
      return ret;
    }
  }
}
