/*
 * Rewrites the field names in a custom filter's conditions into the names the stored filter uses,
 * then serializes the list to XML and saves it on a client group or letter group. Both public
 * methods return at once for a null list. Otherwise they rename every condition through
 * ConvertNameCondition before wrapping the list in a ConditionList and assigning its ToXmlString()
 * to FilterXml.
 */
using NORROTO;
using NORROTO.Kernel.CustomFilter;

namespace Client
{
    public class ConvertCustomFilter
    {
        /// <summary>
        /// Address fields become a two-part path split by a slash, with domestic and foreign parts
        /// under different prefixes. For example, "Address.City" yields "Российский адрес/City" and
        /// "Address.Country" yields "Иностранный адрес/Country". Any unlisted name returns
        /// unchanged.
        /// </summary>
        private static string GetRealNameFilter(string name)
        {
            switch (name)
            {
                case "Address.ZipIndex":
                    return "Российский адрес/ZipCode";
                case "Address.Province":
                    return "Российский адрес/Province";
                case "Address.Area":
                    return "Российский адрес/Area";
                case "Address.City":
                    return "Российский адрес/City";
                case "Address.Locality":
                    return "Российский адрес/Locality";
                case "Address.Street":
                    return "Российский адрес/Street";
                case "Address.HouseNumber":
                    return "Российский адрес/HouseNumber";
                case "Address.HousingNumber":
                    return "Российский адрес/HousingNumber";
                case "Address.FlatNumber":
                    return "Российский адрес/FlatNumber";
                case "Address.Country":
                    return "Иностранный адрес/Country";
                case "Address.AddressText":
                    return "Иностранный адрес/AddressLine";
                case "Name":
                    return "FullName";
                case "DateOfRegistration":
                    return "DateOutcoming";
                case "Subject":
                    return "subject";
            }
            return name;
        }

        private static void ConvertNameCondition(IConditionList conditions)
        {
            foreach (ICondition condition in conditions)
            {
                // Sets the name on each condition object itself rather than building a new list.
                condition.Name = GetRealNameFilter(condition.Name);
            }
        }

        /// <summary>
        /// The group is not checked for null, so a null group throws at the FilterXml assignment
        /// after the names have already been rewritten.
        /// </summary>
        public static void ConvertClientCustomFilter(IConditionList conditions, NORROTO.IClientGroup group)
        {
            if (conditions == null)
                return;
            ConvertNameCondition(conditions);

            NORROTO.IClientGroup clientGroup = group;
            // Runs after renaming so the XML carries the mapped names.
            ConditionList condition = new ConditionList(conditions);
           
            clientGroup.FilterXml = condition.ToXmlString();
        }

        public static void ConvertLetterCustomFilter(IConditionList conditions, NORROTO.ILetterGroup group)
        {
            if (conditions == null)
                return;
            ConvertNameCondition(conditions);

            NORROTO.ILetterGroup letterGroup = group;
            ConditionList condition = new ConditionList(conditions);
            letterGroup.FilterXml = condition.ToXmlString();
        }
    }
}
