/*
 * Persistent KLADR record holding a numeric id, name, short name, code and index, which
 * Home.GetKLADRs loads; NameForList gives its display text.
 */
using System;


namespace NORROTO.NHiber
{
	/// <summary>
	/// Summary description for KLADR.
	/// </summary>
	[Serializable]
	public class KLADR : DeleteableEditable, NORROTO.NHiber.IKLADR
    {
        #region Fields
		long _Id;
		string _Name;
		string _ShortName;        
		string _Code;
		string _Index;              
		#endregion Fields

        #region Implementation of IKLADRProxy
		public long Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string ShortName
        {
			get { return _ShortName; }
			set { _ShortName = value; }
		}
		public string Code
		{
			get { return _Code; }
			set { _Code = value; }
		}

		public string Index
        {
			get { return _Index; }
			set { _Index = value; }
		}        
        #endregion Implementation of IKLADRProxy

        /// <summary>
        /// Name and short name joined by one space and upper-cased, e.g. Name "Lesnaya" and
        /// ShortName "ul" give "LESNAYA UL"; a null part becomes empty text.
        /// </summary>
        public string NameForList
        {
            get { return string.Format("{0} {1}", Name, ShortName).ToUpper(); }
        }
    }//class
}//namespace
