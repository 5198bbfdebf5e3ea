/*
 * Extends IClient with contact strings, registration codes and Diadoc fields. diadocEnabled is a
 * separate flag, so an id_Diadoc value and the enabled state can be set independently.
 */
namespace NORROTO.Kernel
{
  public interface IClientFields : IClient
  {
    string phone { get; set; }
    string fax { get; set; }
    string mail { get; set; }
    string site { get; set; }
    string id_FnsParticipant { get; set; }
    string formIncorporation { get; set; }
    string OKVED { get; set; }
    string id_Diadoc { get; set; }
    bool diadocEnabled { get; set; }
  }
}
