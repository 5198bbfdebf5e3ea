/*
 * An indexed, countable sequence of workflow plan items.
 */
using System.Collections.Generic;

namespace NORROTO.Kernel
{
	public interface IWorkflowPlan: IEnumerable<IWorkflowPlanItem>
	{
		int Count { get; }
		IWorkflowPlanItem this[int index] { get; }
	}
}
