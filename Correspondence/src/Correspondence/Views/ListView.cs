/*
 * Declares the contract for an object that exposes a grid, the string names of the commands a list
 * view can be asked to carry out, and the handler signature that delivers those commands.
 */
using NORROTO;
using Xceed.Grid;


namespace Correspondence.Views
{
	internal interface IGridHost {
		GridControl Grid {get; }
	}
	
	public static class ViewCommand {

		public const string SelectAll = "SelectAll";
		public const string Refresh = "Refresh";
		public const string CancelSelection = "CancelSelection";
		/// <summary>
		/// The constant's name differs from its value: receivers compare against "CurrentGroup",
		/// the same string that NORROTOListState raises when NameGroup or NameContragent changes.
		/// </summary>
		public const string NameCurrentGroup = "CurrentGroup";
		public const string Synchronization = "Synchronization";
		public const string SynchronizationAll = "SynchronizationAll";
		public const string AddOutcoming = "AddOutcoming";
		public const string AddOutcomingSReport = "AddOutcomingSReport";
		public const string UpdateFolders = "UpdateFolders";
		public const string UpdateFoldersTitles = "UpdateFoldersTitles";
		public const string GotoFolder = "GotoFolder";
		public const string SetVisibleGroup = "SetVisibleGroup";
		public const string ExportCurrentDataToCSV = "ExportCurrentDataToCSV";
	}
	
	public delegate void ViewCommandEventHandler( object sender, ViewCommandEventArgs e );
}
