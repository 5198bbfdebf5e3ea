/*
 * One plan step: a name, a signer id, a service document type and an optional MaxDate.
 */
using System;

namespace NORROTO.Kernel
{
	public interface IWorkflowPlanItem
	{
		string Name { get; set; }
		string id_Signer { get; set; }
		string ServiceDocumentType { get; set; }
		DateTime? MaxDate { get; set; }
	}
}
