/*
 * Lists three actions on a filter: creating, changing or cloning it.
 */
namespace GALRIRIX.Filters.Controls
{
  public enum FilterAction {
    NewFilter,
    ChangeFilter,
    CloneFilter,
  }
}
