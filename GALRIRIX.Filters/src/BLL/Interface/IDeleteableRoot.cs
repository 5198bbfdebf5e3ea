/*
 * Contract for root objects whose deletion runs within a supplied ITransaction.
 */
namespace GALRIRIX.BLL.Interface
{
	public interface IDeleteableRoot 
	{
		void Delete(ITransaction transaction);
	}
}
