/*
 * Contract for a unit of work that ends in Commit or Rollback.
 */
namespace GALRIRIX.BLL.Interface
{
	public interface ITransaction
	{
#region Methods

		void Commit();
		void Rollback();

#endregion

	}
}
