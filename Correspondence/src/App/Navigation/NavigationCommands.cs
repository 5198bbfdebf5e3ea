/*
 * String command names, with one GotoXxxPrefix and one GotoUpperLevelXxx constant for each of six
 * sections: contact, letter, outcoming, incoming, archive letter and report.
 */
namespace App.Navigation
{
    internal sealed class NavigationCommands
    {
        /// <summary>
        /// As const members, these values are fixed at compile time and can be used directly as
        /// switch case labels.
        /// </summary>
        internal const string ContactPrefix = "GotoContactPrefix";
        internal const string LetterPrefix = "GotoLetterPrefix";
        internal const string OutcomingPrefix = "GotoOutcomingPrefix";
        internal const string IncomingPrefix = "GotoIncomingPrefix";
        internal const string ArchiveLetterPrefix = "GotoArchiveLetterPrefix";
        internal const string ReportPrefix = "GotoReportPrefix";
        internal const string UpperLevelContact = "GotoUpperLevelContact";
        internal const string UpperLevelLetter = "GotoUpperLevelLetter";
        internal const string UpperLevelOutcoming = "GotoUpperLevelOutcoming";
        internal const string UpperLevelIncoming = "GotoUpperLevelIncoming";
        internal const string UpperLevelArchiveLetter = "GotoUpperLevelArchiveLetter";
        internal const string UpperLevelReport = "GotoUpperLevelReport";
    }
}
