/*
 * Abstract base for filter-object classes, holding predefined filters, an "all" filter exposed
 * read-only through All, and a statically shared current user.
 */
using System.Collections;
using GALRIRIX.Filters.Interface;

namespace NORROTO.FO {
  public abstract class BaseFO {
    public virtual ArrayList PredefinedFilters {
      get {
        return m_PredefinedFilters;
      }
    }
    public NamedCustomDBFilter AllFilter;
    protected NamedCustomDBFilter _all;
    /// <summary>
    /// Static, so one value is shared by every BaseFO subclass and instance.
    /// </summary>
    protected static IUser _currentSender;

    protected ArrayList m_PredefinedFilters = new ArrayList();
    public NamedCustomDBFilter All {
      get {
        return _all;
      }
    }
    public static IUser CurrentSender {
      get { return _currentSender; }
      set { _currentSender = value; }
    }
  }
}
