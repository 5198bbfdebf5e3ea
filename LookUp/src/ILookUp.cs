/*
 * Declares the contracts for lookup controls and the specifiers that feed them. ILookUp and
 * ILookUpNest are the control side: a caller sets a specifier, a root transaction and optionally a
 * search text, then reads back the selected object and any nested transaction. ILookUpSpecifier
 * supplies rows in portions, column setup, comparison and object creation, while
 * ILookUpNestSpecifier searches for a single result handed back through ref parameters.
 */
using System;
using System.Windows.Forms;
using GALRIRIX.BLL;
using GALRIRIX.Common;

namespace GALRIRIX.Common.UI
{
	public interface ILookUp
	{
		object SelectedObject{get; set; }
		string SearchText{set; }

		ITransaction NestedTransaction{get; set; }		
		ITransaction RootTransaction{set; }

		ILookUpSpecifier Specifier { set; }		
	}

	public interface ILookUpNest
	{
		object SelectedObject{get; set; }
		string SearchText{set; }

		bool Required{set;}
		bool OrdinaryNew{set;}

		ITransaction NestedTransaction{get; set; }		
		ITransaction RootTransaction{set; }
		ILookUpNestSpecifier Specifier { set; }
		bool MultiLine {set;}
	}

	public interface ILookUpAltSpecifier: ILookUpSpecifier
	{
		/// <summary>
		/// Because nested_transaction is passed by ref, an implementation can replace the caller's
		/// transaction with the one it used for the new object.
		/// </summary>
		object AddAltNewObject(IWin32Window owner, string SearchMask, ITransaction root_transaction, ref ITransaction nested_transaction);
		string NewObjectAltButtonText{get;}

		bool AllowAltCreate{get; set; }
	}

	public interface ILookUpNestSpecifier
	{
		/// <summary>
		/// Returns a success flag, hands the found object back through Result, and may replace
		/// nested_transaction for the caller.
		/// </summary>
		bool Search(IWin32Window owner, string SearchMask, ITransaction root_transaction, ref object Result, ref ITransaction nested_transaction);
		void GetStrings(object Result, ref string ActualSearchMask, ref string ActualLabelText);
		bool AllowCreate{get;set;}

		void Edit(IWin32Window owner, object Result, ITransaction transaction);		
	}

	public interface ILookUpSpecifier
	{
		System.Collections.IList Search(int PortionSize, int Position, ref int Count);
		object RowObjectToSelected(object SelectedRowObject);
		void GetColumnParameters(string name, ref string title, ref int width, ref int index);
		bool IsTheSame(object o1, object o2);

		bool AllowCreate{get; set; }
		object AddNewObject(IWin32Window owner, string SearchMask, ITransaction root_transaction, ref ITransaction nested_transaction);
		string TitleText{get;}
		string NewObjectButtonText{get;}

		bool AllowView{get;}
		string SearchMask{set; }
		string SearchColumn {set;}
		string DefaultSearchColumn {get;}
		string[][] AdditionalSearchColumn{get;}
		string[] ExcludeSearchColumn{get;}
		Type ResultType{get;}
		string SearchConditionDescription {get;}
		int AutoSearchPause {get; set;}
		System.Drawing.Icon Icon { get; set; }
		void ViewProperties(IWin32Window owner, object Result);
		ISearchControl SearchControl { get;}
	}
}
