/*
 * User and client query options: exact matches for INN, KPP and name, prefix matches that also
 * include OGRN, sort flags for each field, and a boolean OrderType.
 */
namespace NORROTO.Kernel
{
	public interface IUserClientConditions : IFilteredListQueryConditions, IListQueryConditions, ICorrespondentConditions
	{
		string INNEquality { get; set; }
		string KPPEquality { get; set; }
		string NameEquality { get; set; }

		string INNPrefix { get; set; }
		string KPPPrefix { get; set; }
		string OGRNPrefix { get; set; }
		string NamePrefix { get; set; }

		bool OrderByName { get; set; }
		bool OrderByInn { get; set; }
		bool OrderByKpp { get; set; }
		bool OrderByOgrn { get; set; }
		bool OrderType { get; set; }
	}
}
