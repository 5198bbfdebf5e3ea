/*
 * Describes a tree of association paths that QueryBuilder joins before applying any filter; each
 * node's SubJoins are joined under the criteria created for that node's own path.
 */
using System.Collections.Generic;

namespace GALRIRIX.BLL
{
    public class RequiredJoin
    {
        public string AssociationPath
        {
            get
            {
                return _associationPath;
            }
        }

        private string _associationPath = string.Empty;

        public IList<RequiredJoin> SubJoins
        {
            get
            {
                return _subJoins;
            }
        }

        private IList<RequiredJoin> _subJoins = new List<RequiredJoin>();

        public RequiredJoin(string associationPath)
        {
            _associationPath = associationPath;
        }

        /// <summary>
        /// Starts the node with exactly one sub-join; more can be added through SubJoins.
        /// </summary>
        public RequiredJoin(string associationPath, RequiredJoin subJoin) : this(associationPath)
        {
            this._subJoins.Add(subJoin);
        }
    }
}
