/*
 * Contract for root objects that begin editing within a supplied ITransaction.
 */
namespace GALRIRIX.BLL.Interface
{
	public interface IEditeableRoot 
	{
		void StartEdit(ITransaction transaction);
	}
}
