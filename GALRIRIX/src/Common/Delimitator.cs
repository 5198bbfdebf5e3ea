/*
 * Writes a delimiter before every item except the first: the first SafeAppendDelimiter call only
 * clears the flag, and later calls append the delimiter to one or both builders. Calling it before
 * each of three items with "," yields "a,b,c".
 */
using System.Text;

namespace GALRIRIX.Common
{
	public class Delimitator
	{
		protected string        _delimiter;
		protected StringBuilder _text1;
		protected StringBuilder _text2;

		protected bool          _is_first_field;

		public Delimitator(StringBuilder text,string delimiter)
		{
			_text1          = text;
			_is_first_field = true;
			_delimiter      = delimiter;
		}

		public Delimitator(StringBuilder text1, StringBuilder text2,string delimiter)
		{
			_text1          = text1;
			_text2          = text2;
			_is_first_field = true;
			_delimiter      = delimiter;
		}

		public void SafeAppendDelimiter()
		{
			if (_is_first_field)
			{
			    _is_first_field = false;
			} else {
				_text1.Append(_delimiter);
				if(_text2 != null) _text2.Append(_delimiter);
			}
		}

		public bool IsFirstField
		{
			get {return _is_first_field;}
		}
    }
}
