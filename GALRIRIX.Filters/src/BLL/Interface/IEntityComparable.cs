/*
 * Contract for deciding whether another IEntityComparable counts as the same object.
 */
namespace GALRIRIX.BLL.Interface
{
	public interface IEntityComparable
	{
		bool IsTheSame(IEntityComparable o);
	}
}
