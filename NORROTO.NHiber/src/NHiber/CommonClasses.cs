/*
 * Declares the entity proxy contracts and a sort-direction enum, with no implementation. Most
 * proxies join a GALRIRIX domain interface with shared capability interfaces and add one settable
 * Guid key named after the entity. Inheritance between proxies stacks keys. A legal or natural
 * person gets AddressId through IEconomicMemberProxy. Incoming and outgoing letters get LetterId
 * through ILetterProxy. A Russian address gets AddressId through IAddressProxy. Because every key
 * has both get and set, an implementing class must let the key be assigned as well as read.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.BLL;
using GALRIRIX.Common.DataMap;
using NHibernate;
using NHibernate.Criterion;
using GALRIRIX.Common;
using GALRIRIX.Common.USettings;
using NORROTO.FO;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.NHiber
{
    #region IXX
    public interface IAddressProxy : IAddress, IAddressWithCustomProvince, IAddressWithoutProvince, IAddressType
    {
        Guid AddressId { get; set; }
    }

    public interface IAttachmentProxy : IAttachment, IDeleteable, IEditable, IEntityComparable
    {
        Guid AttachmentId { get; set; }
    }

    public interface ICertificateProxy : ICertificate, IDeleteable, IEditable
    {
        Guid CertificateId { get; set; }
    }

    /// <summary>
    /// Unlike the other proxies, the key here is named plain Id rather than after the entity.
    /// </summary>
    public interface ICountryProxy : ICountry
    {
        Guid Id { get; set; }
    }

    /// <summary>
    /// IKLADR and ISTREET add no members. They exist only as two distinct types over the same
    /// IKLADRBase contract.
    /// </summary>
    public interface IKLADR : IKLADRBase
    {
    }

    public interface ISTREET : IKLADRBase
    {
    }

    public interface IClientGroupProxy : IClientGroup, IGroupBase, IDeleteable, IEditable, IEntityComparable, IClientGroupable, ILastEdited, IFolderable, IBlocked
    {
        Guid ClientGroupId { get; set; }
    }

    public interface IDocumentProxy : IDocument, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated
    {
        Guid DocumentId { get; set; }
    }

    /// <summary>
    /// This AddressId is inherited by ILegalPersonProxy and INaturalPersonProxy, so each of them
    /// exposes two Guid keys.
    /// </summary>
    public interface IEconomicMemberProxy : IEconomicMember, ISubject, INoteable, IPostAddressed, IDeleteable, IEditable, IPhoned, IClientGroupable, ILastEdited, IBlocked, IFolderable, IUserList, IGroupList, IFullAddress, IEntityComparable, ILastSynchronization, ILastEditedNote
    {
        Guid AddressId { get; set; }
    }

    public interface IGroupProxy : IGroup, ISubject, IPostAddressed, IClientList, IFolderable, INoteable, IUserList, ILastEdited, IEditable, IDeleteable, IEntityComparable
    {
        Guid GroupId { get; set; }
    }

    /// <summary>
    /// Extends ILetterProxy, so an implementer exposes both LetterId and IncomingId. The base
    /// interfaces listed again after it add no members, because C# merges repeated interface
    /// inheritance.
    /// </summary>
    public interface IIncomingProxy : IIncoming, ILetterProxy, ILetter, ILetterGroupable, ILetterGrid, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated, IReport, ILastEditedNote, ISynchronization
    {
        Guid IncomingId { get; set; }
    }

    /// <summary>
    /// GALRIRIX.Economic.Subjects.ILegalPerson is written out in full because the bare ILegalPerson
    /// resolves to a different imported contract.
    /// </summary>
    public interface ILegalPersonProxy : ILegalPerson, GALRIRIX.Economic.Subjects.ILegalPerson, ILegalPersonName, IEconomicMemberProxy, IEconomicMember, ISubject, INoteable, IPostAddressed, IDeleteable, IEditable, IPhoned, IClientGroupable, ILastEdited, IBlocked, IFolderable, IUserList, IGroupList, IFullAddress, IEntityComparable, ILastSynchronization, ILastEditedNote
    {
        Guid LegalPersonId { get; set; }
    }
    
    public interface ILetterGroupProxy : ILetterGroup, IGroupBase, IDeleteable, IEditable, ILetterGroupable , ILetterGrid, IEntityComparable, ILastEdited
    {
        Guid LetterGroupId { get; set; }
    }
   
    public interface ILetterProxy : ILetter, ILetterGroupable, ILetterGrid, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated, IReport, ILastEditedNote, ISynchronization
    {
        Guid LetterId { get; set; }
    }
   
    /// <summary>
    /// As with legal persons, both the bare and the fully qualified INaturalPerson are listed.
    /// IEconomicMemberProxy adds AddressId next to NaturalPersonId.
    /// </summary>
    public interface INaturalPersonProxy : INaturalPerson, GALRIRIX.Economic.Subjects.INaturalPerson, INaturalPersonName, IEconomicMemberProxy, IEconomicMember, ISubject, INoteable, IPostAddressed, IDeleteable, IEditable, IPhoned, IClientGroupable, ILastEdited, IBlocked, IFolderable, IUserList, IGroupList, IFullAddress, IEntityComparable, ILastSynchronization, ILastEditedNote
    {
        Guid NaturalPersonId { get; set; }
    }
  
    /// <summary>
    /// Same layout as IIncomingProxy: LetterId comes through ILetterProxy, and OutcomingId is added
    /// on top.
    /// </summary>
    public interface IOutcomingProxy : IOutcoming, ILetterProxy, ILetter, ILetterGroupable, ILetterGrid, IDeleteable, IEditable, IEntityComparable, ILastEdited, INewOrUpdated, IReport, ILastEditedNote, ISynchronization
    {
        Guid OutcomingId { get; set; }
    }
   
    /// <summary>
    /// Through IAddressProxy this type carries AddressId as well as RussianAddressId.
    /// </summary>
    public interface IRussianAddressProxy : IRussianAddress, IDeleteable, IEditable, IAddressProxy, IAddress, IAddressWithCustomProvince, IAddressWithoutProvince, IAddressType
    {
        Guid RussianAddressId { get; set; }
    }
	
	public interface IServiceBoxProxy : IServiceBox, IDeleteable, IEditable, IEntityComparable, IBlocked
	{
	    Guid ServiceBoxId { get; set; }
	}
	
	public interface IServiceContractProxy : IServiceContract, IDeleteable, IEditable, IEntityComparable, IBlocked
	{
	    Guid ServiceContractId { get; set; }
	}
	
	/// <summary>
	/// A user reuses the natural-person contract from GALRIRIX.Economic.Subjects but has no
	/// IEconomicMemberProxy, so it has no AddressId.
	/// </summary>
	public interface IUserProxy : IUser, GALRIRIX.Economic.Subjects.INaturalPerson, ISubject, INoteable, IPostAddressed, INaturalPersonName, IClientList, IFolderable, IGroupList, IBlocked, IEntityComparable, ILastEdited, IEditable, IDeleteable, ILastSynchronization
    {
        Guid UserId { get; set; }
    }
    #endregion

    /// <summary>
    /// Each member's attribute pairs a one-letter code with the matching SQL sort keyword.
    /// </summary>
    public enum OrderType
    {
        [CodeAndDescription("A", "ASC")]
        Asc,
        [CodeAndDescription("D", "DESC")]
        Desc,
    }
}
