/*
 * Pairs a user filter type name with its FilterItemsSpecs, both fixed at construction, and hands
 * them out read-only through the IUserFilterState members.
 */
namespace Correspondence
{
    public class NORROTOUserFilterState : GALRIRIX.Filters.UserDefined.IUserFilterState
    {
        #region "Private Fields"
        string userFilterType;
        GALRIRIX.Filters.Interface.FilterItemsSpecs filterSpecifications;
        #endregion

        #region "IUserFiterState Members"

        public GALRIRIX.Filters.UserDefined.UserFilter UserFilterInstance
        {
            // Not stored per state: every instance returns the shared UserFilter.Instance.
            get { return GALRIRIX.Filters.UserDefined.UserFilter.Instance; }
        }

        public string UserFilterType
        {
            get { return userFilterType; }
        }

        public GALRIRIX.Filters.Interface.FilterItemsSpecs FilterSpecifications
        {
            get { return filterSpecifications; }
        }
        #endregion

        public NORROTOUserFilterState(string type, GALRIRIX.Filters.Interface.FilterItemsSpecs specs)
        {
            userFilterType = type;
            filterSpecifications = specs;
        }
    }
}
