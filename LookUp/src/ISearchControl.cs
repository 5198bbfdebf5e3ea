/*
 * Declares a search control contract and a parameterless callback type it uses for item selection,
 * menu selection, enter and leave.
 */
namespace GALRIRIX.Common.UI
{
	public delegate void ActionSimpleDelegate();
	public interface ISearchControl
	{
		string SearchedText { get; set;}
		string SearchedFieldName { get;}
		ActionSimpleDelegate SelectItemEvent { get; set;}

		void AddMenuItem ( string text, string tag , bool isChecked );
		void DataLoad(ActionSimpleDelegate handleSelectMenuItem, ActionSimpleDelegate handleOnEnter, ActionSimpleDelegate handleOnLeave);
	}
}
