/*
 * Turns the database error raised when deleting a record that other rows still reference into a
 * DeleteException with a readable message. SafeProcess matches an NHibernate ADOException's inner
 * message against known patterns. DeleteDescription looks up readable names in the application's
 * database description. DefaultProcess rolls the transaction back and shows that message.
 */
using GALRIRIX.BLL;
using GALRIRIX.Common.DataMap;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NORROTO.NHiber {
  public class DeleteException:Exception {
    /// <summary>
    /// Russian and English forms of the same driver message; group 1 captures the referencing table
    /// name.
    /// </summary>
    static string[] regexp_texts={
                      "Удаление или изменение записи невозможно.  В таблице '(.*)' имеются связанные записи.",
                      "The record cannot be deleted or changed because table '(.*)' includes related records."
                                };
    public DeleteDescription description;
    public DeleteException(Exception e,DeleteDescription description)
      : base(description.ReadableMessage,e) {
      this.description = description;
    }
    /// <summary>
    /// Never returns normally: it throws either a DeleteException or the original exception. For an
    /// ADOException it reads InnerException.Message, so an inner exception must be present.
    /// </summary>
    public static void SafeProcess(Exception ex) {
      if (ex is NHibernate.ADOException) {
        foreach(string reText in regexp_texts) {

          Regex re = new Regex(reText);
          Match m = re.Match(ex.InnerException.Message);
          if (m != null && m != Match.Empty) {
            throw new DeleteException(ex,new DeleteDescription(m.Groups[1].ToString()));
          }
        }
      }
      throw ex;
    }
    public static void DefaultProcess(IWin32Window owner,DeleteException e,ITransaction t) {
      // Rolls back first, then warns the user with the message built by DeleteDescription.
      t.Rollback();
      GALRIRIX.Common.Alert.Warning(owner,e.description.ReadableMessage);
    }
  }
  public class DeleteDescription {
    public string TableToDeleteFrom;
    public string LinkedTable;
    public string NameLinkField;

    public string ObjectToDelete;
    public string LinkedObject;
    public string NameLinkAttribute;

    public string ReadableMessage;
    /// <summary>
    /// Each lookup is guarded; any name not found stays null and shows as empty text in
    /// ReadableMessage, which is always built.
    /// </summary>
    public DeleteDescription(string tname,string fname) {
      this.LinkedTable = tname;
      this.NameLinkField = fname;
      TableDList tableModel = Home.theDatabaseDescription.FindTableByName(LinkedTable);
      if (tableModel != null) {
        this.LinkedObject = tableModel.Description;
        UFieldD fieldModel = tableModel.FindFieldByName(NameLinkField);
        ForeignKey fkModel = fieldModel as ForeignKey;
        if (fkModel != null) {
          this.NameLinkAttribute = fieldModel.Description;
          ITableD relatedTable = fkModel.LinkTo;
          if (relatedTable != null)
            this.ObjectToDelete = relatedTable.Description;
        }
      }
      this.ReadableMessage = "Невозможно удалить объект \"" + ObjectToDelete + "\" так как имеется " + LinkedObject + " где этот объект фигурирует как " + NameLinkAttribute + ".";
    }

    /// <summary>
    /// Used by SafeProcess; if the table is unknown ReadableMessage stays null, so the
    /// DeleteException gets no custom message.
    /// </summary>
    public DeleteDescription(string tname) {
      this.LinkedTable = tname;
      TableDList tableModel = Home.theDatabaseDescription.FindTableByName(LinkedTable);
      if (tableModel != null) {
        this.LinkedObject = tableModel.Description;
        this.ReadableMessage = "Удаление или изменение записи невозможно.  В таблице '" + LinkedObject + "' имеются связанные записи";
      }
    }
  }
}
