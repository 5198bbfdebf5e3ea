/*
 * Carries the data of one signature as a serializable record that SignatureList writes to and
 * reads from XML: its time, the signing user's id, the raw bytes, an attachment number and an
 * id_Diadoc string.
 */
using System;

namespace NORROTO.Mock
{
	[Serializable]
	public class Signature : ISignature
	{
		private Nullable<DateTime> _Time;
		private Guid _UserId;
		private byte[] _RawData;
		private int	_NumberAttachment;
		private string _id_Diadoc;

		public Signature()
		{
		}

		public Nullable<DateTime> Time 
		{ 
			get
			{
				return _Time;
			}
			set
			{
				_Time = value;
			}
		}

		public Guid UserId
		{
			get
			{
				return _UserId;
			}
			set
			{
				_UserId = value;
			}
		}

		public byte[] RawData
		{
			get
			{
				return _RawData;
			}
			set
			{
				// Stores the array reference itself, so later changes to the caller's array are
				// seen here.
				_RawData = value;
			}
		}

		public int NumberAttachment
		{
			get
			{
				return _NumberAttachment;
			}
			set
			{
				_NumberAttachment = value;
			}
		}

		public string id_Diadoc
		{
			get
			{
				return _id_Diadoc;
			}
			set
			{
				_id_Diadoc = value;
			}
		}
	}
}
