/*
 * Declares filter specs for the UserGroup_User link records. Its GroupId and UserId properties are
 * sub-filters into the GroupFO and UserFO spec sets. The class is a singleton whose default filter
 * is named for all of a user's groups.
 */
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Interface;

using NORROTO.NHiber;

namespace NORROTO.FO
{
    public class UserGroupUserFO : BaseFO
    {
        private static FilterItemsNhSpecs _F = null;

        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs("UserGroup_User");
                }
                return _F;
            }
        }

        public static SubNhFilter ff_Group;
        public static SubNhFilter ff_User;

        static UserGroupUserFO()
        {
            ff_Group = new SubNhFilter(F, GroupFO.F, "Группа", "GroupId", typeof(Group));
            // Reading GroupFO.F and UserFO.F runs those classes' static initialization first, if
            // it has not run yet.
            ff_User = new SubNhFilter(F, UserFO.F, "Пользователь", "UserId", typeof(User));
            Instance = new UserGroupUserFO();
        }

        public static UserGroupUserFO Instance;

        public UserGroupUserFO()
        {
            AllFilter = new NamedCustomDBFilter(F, "Все группы пользователя");
            _all = AllFilter;
        }
    }
}
