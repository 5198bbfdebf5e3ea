/*
 * Path helpers for Windows-style paths. GetRoot finds the top-level folder under a drive, and
 * NormalizeDir compares folders ignoring case, slash direction and one trailing backslash. The
 * ValidateOn*Path methods use both to reject the top-level folder holding a system, program or
 * profile special folder. The rest check or strip file-name characters using the static arrays.
 */
using System;
using System.IO;

namespace GALRIRIX.Common.Sys
{
	public class FileUtils
	{
		/// <summary>
		/// Same set as INVALIDFILENAMECHARS but without ':', so a drive prefix is not among the
		/// characters passed for removal.
		/// </summary>
		public static char[] INVALIDFULLFILENAMECHARS = { '*', '?', '"', '<', '>', '|'};
		public static char[] INVALIDFILENAMECHARS = { '*', '?', '"', '<', '>', '|', ':'};
		public static char[] INVALIDFILENAMEENDCHARS = { ' ', '.'};
		public static char[] SEPARATORS = { '\\', '/'};

		private FileUtils()
		{}

		/// <summary>
		/// Returns the folder directly below the drive root that contains path. For example,
		/// C:\Windows\System32 has parent C:\Windows, whose parent C:\ is the root, so the result
		/// is C:\Windows. A drive root is returned unchanged.
		/// </summary>
		public static string GetRoot(string path)
		{
			if(!IsDiskRoot(path))
			while( Directory.GetParent(path).FullName != Directory.GetDirectoryRoot(path))
				path = Directory.GetParent(path).FullName;
			return path;
		}

		public static bool IsDiskRoot(string path)
		{
			return Directory.GetDirectoryRoot(path)==path;
		}

		public static bool ValidateOnSystemPath(string path)
		{
			if(path == string.Empty)
				return false;
			// False for empty input or for the top-level folder holding the system folder, e.g.
			// c:/windows/ when that folder is C:\Windows\System32.
			return !FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System)));
		}
		public static bool ValidateOnProgramFilesPath(string path)
		{
			if(path == string.Empty)
				return false;
			return !(	
				FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)))
				|| FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles)))
				|| FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)))
				);
		}
		public static bool ValidateOnProfilePath(string path)
		{
			if(path == string.Empty)
				return false;
			return !(FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)))
				|| FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)))
				|| FileUtils.CompareDir(path, FileUtils.GetRoot(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop)))
				);
		}

		public static bool CompareDir(string dir1, string dir2){
			return FileUtils.NormalizeDir(dir1) == FileUtils.NormalizeDir(dir2);
		}

		public static  string NormalizeDir(string path){
			string ret;
			ret = path.Replace("/", "\\");
			// The empty check guards Substring, since for "" both sides are -1. Only one trailing
			// backslash is removed, e.g. C:/Temp/ becomes c:\temp.
			if(path != string.Empty && ret.LastIndexOf("\\") == ret.Length-1)
				ret = ret.Substring(0, ret.Length-1);
			return ret.ToLower();
		}

		public static string GetFileDirectory(string path)
		{
			if(!FileUtils.IsDiskRoot(path))
				return Directory.GetParent(path).FullName;
			return path;
		}

		public static char[] InvalidLastFileNameChars
		{
			get
			{
				char[] ret = { ' ', '.' };
				return ret;
			}
		}

		public static bool IsValidFileNameEnd(string filename)
		{
			char[] separators = { '\\', '/', ':' };
			// True only when the last character is \, / or :, and also for an empty string, where
			// both sides are -1.
			return filename.LastIndexOfAny(separators) == (filename.Length-1);
		}

		public static bool IsValidFileName(string path)
		{
			// An empty name gives false, because the end check compares -1 with -1.
			return ((path.IndexOfAny(FileUtils.INVALIDFILENAMECHARS)<0)&&(path.LastIndexOfAny(FileUtils.INVALIDFILENAMEENDCHARS)!=(path.Length-1)));
		}

		public static string DeleteInvalidCharsFromFullDirectoryName(string path)
		{
			return StringUtil.DeleteCharsFromString(path, FileUtils.INVALIDFULLFILENAMECHARS);
		}
		
		public static string DeleteInvalidCharsFromDirectoryName(string path)
		{
			return StringUtil.DeleteCharsFromString(path, FileUtils.INVALIDFILENAMECHARS);
		}

		public static string DeleteDoubleSeparatorsFromDirectoryName(string path)
		{
			// Slashes become backslashes first, so a mixed pair such as /\ is collapsed too.
			return StringUtil.DeleteDoubleCharFromString(path.Replace('/','\\'), '\\');
		}
	}
}
