using System.Windows.Forms;


namespace NORROTO
{
    /// <summary>
    /// Расширяем Node для работы с группами и счетчиками
    /// </summary>
    public class TreeGroupNode : TreeNode
    {
        /// <summary>
        /// Null when the node is built from a name only.
        /// </summary>
        public IGroupBase Group;
        public bool IsShowCountObjects;

        /// <summary>
        /// The node text is taken from group.GroupName, so group must not be null.
        /// </summary>
        public TreeGroupNode(IGroupBase group)
            :base(group.GroupName)
        {
            Group = group;
        }

        public TreeGroupNode(string groupName):base(groupName)
        {
            Group = null;
        }
    }
}
