/*
 * Single-letter string codes for a report type filter: all, primary or corrected.
 */
namespace NORROTO.Kernel
{
  public static class ReportTypeFilter
  {
    public const string All = "a";
    public const string Primary = "p";
    public const string Corrected = "c";
  }
}
