/*
 * Chains several enumerables into one sequence. EnumerableComposition takes a fresh enumerator
 * from each source, and EnumeratorComposition walks them in order, moving to the next source when
 * the current one is exhausted.
 */
using System.Collections;

namespace NORROTO.NHiber
{
    internal class EnumeratorComposition : IEnumerator
  {
    protected IEnumerator[] _e;
    protected IEnumerator _cur_e;
    protected int _cur_i;
    protected object _Current;
    public EnumeratorComposition(IEnumerator[] e) {
      this._e = e;
      init();
    }
    public EnumeratorComposition(IEnumerator e1, IEnumerator e2) {
      this._e = new IEnumerator[] {e1,e2};
      init();
    }
    private void init(){
      // An empty array leaves _cur_e null, so MoveNext returns false from the start.
      if (_e.Length == 0) {
        _cur_e = null;
        return;
      }
      _cur_i = 0;
      _cur_e = _e[0];
    }
    #region IEnumerator Members

    /// <summary>
    /// Holds the last yielded item; it is null before the first successful MoveNext.
    /// </summary>
    public object Current {
      get {

        return _Current;
      }
    }

    public void Reset() {
      foreach(IEnumerator ie in _e) {
        ie.Reset();
      }
      init();
    }

    /// <summary>
    /// Loops past exhausted sources: for the sources {1,2}, {} and {3} it yields 1, 2, 3. Once the
    /// last source ends, _cur_e stays null, so further calls keep returning false.
    /// </summary>
    public bool MoveNext() {
      if (_cur_e == null) {
        return false;
      }
      while(true) {
        if (_cur_e.MoveNext()) {
          _Current = _cur_e.Current;
          return true;
        }
        _cur_e = null;
        if (_cur_i == _e.Length-1) {
          return false;
        }
        _cur_i++;
        _cur_e = _e[_cur_i];
      }

    }

    #endregion
  }
  internal class EnumerableComposition : IEnumerable
  {
    protected IEnumerable[] _e;
    public EnumerableComposition(IEnumerable[] e) {
      _e = e;
    }
    public EnumerableComposition(IEnumerable e1,IEnumerable e2) {
      _e = new IEnumerable[] {e1,e2};
    }
    public EnumerableComposition(IEnumerable e1,IEnumerable e2,IEnumerable e3) {
      _e = new IEnumerable[] {e1,e2,e3};
    }



    #region IEnumerable Members

    public IEnumerator GetEnumerator() {
      IEnumerator[] ie = new IEnumerator[_e.Length];
      int i = 0;
      foreach(IEnumerable iee in _e) {
        ie[i++] = iee.GetEnumerator();
      }
      return new EnumeratorComposition(ie);
    }

    #endregion
  }
}
