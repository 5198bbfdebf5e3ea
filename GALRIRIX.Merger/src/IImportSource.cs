/*
 * Exposes an import's file name, type and option flags, and accepts the possible file types.
 */
namespace GALRIRIX.Merger
{
	public interface IImportSource
	{
		string FileName { get;}
		bool VerboseOutput { get;}
		bool DoNotCheckDuplicates { get;}
		bool DoNotNoteImportSource { get;}
		int FileType { get;}
		ImportFileTypeSpecification[] PossibleFileTypes { set;}
	}
}
