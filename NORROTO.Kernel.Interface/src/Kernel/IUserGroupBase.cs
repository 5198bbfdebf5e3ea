/*
 * A group with inbound, outbound and copy service box ids, a public flag and additional data.
 */
namespace NORROTO.Kernel
{
	public interface IUserGroupBase: IGroupBase, IGroupWithId
	{
		string id_ServiceBoxIn	{ get; set; }
		string id_ServiceBoxOut	{ get; set; }
		string id_ServiceBoxCC	{ get; set; }
		bool isPublic	{ get; set; }
		ICorrespondentAdditionally Additionally { get; set; }
	}
}
