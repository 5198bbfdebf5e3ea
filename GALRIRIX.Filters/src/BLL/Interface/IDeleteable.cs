/*
 * Contract for objects that delete themselves without taking any arguments.
 */
namespace GALRIRIX.BLL.Interface
{
	public interface IDeleteable
	{
		void Delete();
	}
}
