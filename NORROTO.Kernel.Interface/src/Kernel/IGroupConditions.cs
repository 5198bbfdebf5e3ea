/*
 * Adds filters to the list and correspondent conditions: a client, a parent group or a single
 * group, and a name prefix. id_ServiceBoxIn, id_ServiceBoxOut and id_ServiceBoxCC are separate, so
 * each service-box role can be filtered on its own.
 */
namespace NORROTO.Kernel
{
  /// <summary>
  /// Условия выборки групп-копий адресных книг
  /// </summary>
  public interface IGroupConditions : IListQueryConditions, ICorrespondentConditions
  {
    string id_Client { get; set; }

    string id_ParentGroup { get; set; }
    string id_Group { get; set; }
    string NamePrefix { get; set; }

    string id_ServiceBoxIn { get; set; }
    string id_ServiceBoxOut { get; set; }
    string id_ServiceBoxCC { get; set; }
  }
}
