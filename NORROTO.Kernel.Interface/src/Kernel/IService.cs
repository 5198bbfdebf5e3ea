/*
 * Describes a blockable service through its own, client and reaction ids, names and a form name.
 * It also carries report and multi-post flags, and period and scan options typed as strings.
 */
namespace NORROTO.Kernel
{
	public interface IService : IBlockable
	{
		string id_Service { get; set; }

		string id_Client { get; set; }

		string Name { get; set; }

		string id_Reaction { get; set; }

		string NameSA { get; set; }

		string FormName { get; set; }

		bool isExistReport { get; set; }

		bool isMultiPost { get; set; }

		string InternalName { get; set; }

		string PeriodType { get; set; }

		string AppendScans { get; set; }
	}
}
