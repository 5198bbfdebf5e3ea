using System;

namespace NORROTO.Kernel
{
  public interface IClientDetails : IBlockableDetails, IClientFields
  {
    DateTime DateLastEdit { get; set; }

    /// <summary>
    /// Users, groups and addresses are loaded with the details.
    /// </summary>
    IUserClientList Users { get; set; }
    IGroupBaseList Groups { get; set; }
    IAddressList Addresses { get; set; }

    string Note { get; set; }
    /// <summary>
    /// Extra correspondent data beyond the client fields.
    /// </summary>
    ICorrespondentAdditionally Additionally { get; set; }

    /// <summary>
    /// Обязательный и уникальный (для каждого клиента) контракт (TypeSD=1)
    /// </summary>
    IContract ContractToPostSimpleMessage { get; set; }

    /// <summary>
    /// Дополнительный контракт и предоставляется только определённым клиентам (генерируется только оператором)
    /// </summary>
    IContract ContractToToPostDiasocMessage { get; set; }
  }
}
