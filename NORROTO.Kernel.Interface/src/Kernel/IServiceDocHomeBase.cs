/*
 * Query side for service documents: build conditions, list them with or without a total through
 * out maxCount, and fetch details.
 */
namespace NORROTO.Kernel
{
	public interface IServiceDocHomeBase
	{
		IServiceDocConditions CreateServiceDocConditions();
		IServiceDocList GetServiceDocs(IServiceDocConditions conditions);
		IServiceDocList GetServiceDocsCount(IServiceDocConditions conditions, out int maxCount);
		IServiceDocDetails GetServiceDocDetails(string id_ServiceDoc, string id_User);
	}
}
