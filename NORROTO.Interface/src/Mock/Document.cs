/*
 * Holds a mock document in plain fields behind IDocument: its text, type code, signing flags, send
 * and edit times, letter and recipient. The only derived values are ReadableType, which passes the
 * raw type code to ServiceDocType.Readable, and the recipient name, which the To setter caches and
 * NameTo protects from overwriting. The edit and delete hooks do nothing, and identity is by
 * reference.
 */
using System;

using NORROTO.Kernel;
using GALRIRIX.BLL;
using GALRIRIX.Economic.Subjects;

namespace NORROTO.Mock
{
	public class Document : IDocument
	{
		private string _Type;
		private string _id_ServiceDoc;
		private string _Subject;
		private string _Body;
		private string _SignaturesXml;
		private bool _ToSign;
		private bool _Signed;
		private System.Nullable<System.DateTime> _DateSent;
		private System.DateTime _DateLastEdit;
		private ILetter _Letter;
		private IUser _To;
		private string _NameTo;
		private bool _IsNewOrUpdated;
		private string _id_Message;

		public Document()
		{
		}

		public string id_ServiceDoc { get { return _id_ServiceDoc; } set { _id_ServiceDoc = value; } }

		public string Subject
		{
			get
			{
				return _Subject;
			}
			set
			{
				_Subject = value;
			}
		}

		public string Body
		{
			get
			{
				return _Body;
			}
			set
			{
				_Body = value;
			}
		}

		public bool ToSign
		{
			get
			{
				return _ToSign;
			}
			set
			{
				_ToSign = value;
			}
		}

		public bool Signed
		{
			get
			{
				return _Signed;
			}
			set
			{
				_Signed = value;
			}
		}

		public Nullable<DateTime> DateSent
		{
			get
			{
				return _DateSent;
			}
			set
			{
				_DateSent = value;
			}
		}

		public ILetter Letter
		{
			get
			{
				return _Letter;
			}
			set
			{
				_Letter = value;
			}
		}

		public string id_Message { get { return _id_Message; } set { _id_Message = value; } }

		public virtual DateTime DateLastEdit
		{
			get
			{
				return _DateLastEdit;
			}
			set
			{
				_DateLastEdit = value;
			}
		}

		public IUser To
		{
			get
			{
				return _To;
			}
			set
			{
				_To = value;

				if (value != null)
				{
					// A non-null user must also be an IEconomicMember or the cast throws. An
					// em_type of 0 clears the cached name, and any other type caches
					// SubjectUtil.NameForList. Setting null keeps the previous name.
					_NameTo = ((IEconomicMember)value).em_type == 0 ? null : GALRIRIX.Economic.Subjects.SubjectUtil.NameForList(value);
				}
			}
		}

		public string NameTo
		{
			get
			{
				// A null cache reads as an empty string, so callers never get null here.
				if (_NameTo != null)
					return _NameTo;
				return string.Empty;
			}
			set
			{
				// Write-once: the value is trimmed and taken only while no name is cached, so "
				// ABC " stores "ABC" and a later set is ignored. The To setter can still replace
				// it.
				_NameTo = _NameTo == null ? value.Trim() : _NameTo;
			}
		}

		public string SignaturesXml
		{
			get
			{
				return _SignaturesXml;
			}
			set
			{
				_SignaturesXml = value;
			}
		}

		public string Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}

		public string ReadableType 
		{
			get
			{
				return NORROTO.Kernel.ServiceDocType.Readable(Type);
			}
		}

		public bool IsNewOrUpdated
		{
			get
			{
				return _IsNewOrUpdated;
			}
			set
			{
				_IsNewOrUpdated = value;
			}
		}

		public virtual void StartEdit(ITransaction t)
		{
		}

		public virtual void Delete(ITransaction t)
		{
		}

		#region IEntityComparable Members

		public bool IsTheSameAs(IEntityComparable o)
		{
			if (o == null) return false;
			if (this == null) return false;

			// No == overload is declared, so this compares references, and two documents with
			// equal fields are not the same.
			return this == o;
		}

		#endregion
	}
}
