/*
 * Contract for registering a BLLList with a collection-level transaction.
 */
namespace GALRIRIX.BLL
{
	public interface ITransactionForCollectionLists
	{
		void RegisterList(BLLList list);
	}
}
