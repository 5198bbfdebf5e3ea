/*
 * An ITimeProvider whose Now always returns the time given to its constructor, never the clock.
 */
using System;
using GALRIRIX.Common;

namespace NORROTO
{
	public class FixedTimeProvider : ITimeProvider
	{
		public FixedTimeProvider(DateTime t)
		{
			this.time = t;
		}

		#region ITimeProvider Members

		private DateTime time;

		public DateTime Now
		{
			get { return time; }
		}

		#endregion

	}
}
