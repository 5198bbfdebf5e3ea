/*
 * Serializable grid column kinds: string, short date, currency and boolean.
 */
using System;

namespace GALRIRIX.Common.UI.Grids
{
	#region перечисления
	[Serializable]
	public enum GridColumnTypes
	{
		String,
		ShortDate,
		Currency,
		Boolean
	}
	#endregion
}
