/*
 * Three merger field specifiers, each captioned "Адрес", pull an address object out of a subject
 * so that the wrapped inner specifier can work on it. The subject's post address, its legal
 * address or its real address is returned by each one's GetChild.
 */
namespace GALRIRIX.Economic.Subjects.Merger
{
    public class AddressFieldSpecifier : GALRIRIX.Merger.AChildFieldSpecifier
    {
        public AddressFieldSpecifier(GALRIRIX.Merger.IFieldSpecifier spec)
            : base("Адрес", spec)
        { }

        public override object GetChild(object o)
        {
            // Both casts must succeed. An object that is not an ISubject and also an
            // IPostAddressed throws InvalidCastException.
            ISubject em = (ISubject)o;

            return ((IPostAddressed)em).Address;
        }
    }

    public class AddressLegalFieldSpecifier : GALRIRIX.Merger.AChildFieldSpecifier
    {
        public AddressLegalFieldSpecifier(GALRIRIX.Merger.IFieldSpecifier spec)
            : base("Адрес", spec)
        { }

        public override object GetChild(object o)
        {
            IFullAddressed c = (IFullAddressed)o;

            return c.LegalAddress;
        }
    }

    public class AddressRealFieldSpecifier : GALRIRIX.Merger.AChildFieldSpecifier
    {
        public AddressRealFieldSpecifier(GALRIRIX.Merger.IFieldSpecifier spec)
            : base("Адрес", spec)
        { }

        public override object GetChild(object o)
        {
            IFullAddressed c = (IFullAddressed)o;

            return c.RealAddress;
        }
    }
}
