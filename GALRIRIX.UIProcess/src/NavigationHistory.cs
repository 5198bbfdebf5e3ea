/*
 * Linear back/forward history of visited pages and their arguments. _page_idx marks the current
 * node and is -1 before the first page; pushing always makes the new node current.
 */
using System;
using System.Collections;
using log4net;

namespace GALRIRIX.UIProcess
{
    public class NavigationNode
    {
        public string page;
        public object args;

        public NavigationNode(string page, object args)
        {
            this.page = page;
            this.args = args;
        }
    }

    public class NavigationHistory
    {
        public static ILog _log = LogManager.GetLogger(typeof(NavigationHistory));

        protected ArrayList _history;
        protected int _page_idx;
        
        public NavigationHistory()
        {
            Reinit();
        }
        
        public void Reinit()
        {
            _history = new ArrayList();
            _page_idx = -1;  // всебе находимся в мнимом пространстве перед первой станицей
        }

        public void PushNode(string pageName, object args)
        {
            _history.Add(new NavigationNode(pageName, args));
            _page_idx = _history.Count - 1;
        }

        public void ClearFwdHistory()
        {
            int cur_idx = _page_idx;
            // Example: four nodes with the index at 1 removes nodes 2 and 3. Nothing is removed
            // before the first page.
            if (cur_idx != -1 && cur_idx + 1 < _history.Count )
                _history.RemoveRange(cur_idx + 1, _history.Count-cur_idx-1);
        }

        /// <summary>
        /// Does no bounds check; callers test IsBackEnabled or IsForwardEnabled first.
        /// </summary>
        public NavigationNode PrepareTrans(int delta)
        {
            _page_idx += delta;
            NavigationNode node = (NavigationNode)_history[_page_idx];

            return node;
        }

        public void Trace()
        {
            string l = "";
            foreach (NavigationNode node in _history)
            {
                l += String.Format("{0} ({1}),", node.page, node.args);
            }
            _log.DebugFormat("Navigation history: {0}", l);
        }
        
        public bool IsBackEnabled()
        {
            // Back needs a page before the current one, so a single-page history cannot go back.
            return (_history.Count > 0 && _page_idx > 0);
        }

        public bool IsForwardEnabled()
        {
            return (_history.Count > 0 && _page_idx < _history.Count - 1);
        }
    }
}
