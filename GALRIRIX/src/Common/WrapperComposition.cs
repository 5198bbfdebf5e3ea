/*
 * Chains two wrappers: w1 runs first and w2 wraps its result. SafeCreate drops a null wrapper and
 * returns the other one, or returns null when both are null.
 */
namespace GALRIRIX.Common
{
    public class WrapperComposition : IWrapper
    {
        public IWrapper w1;
        public IWrapper w2;
        public WrapperComposition(IWrapper w1, IWrapper w2)
        {
            this.w1 = w1;
            this.w2 = w2;
        }

        public object Wrap(object o)
        {
            return w2.Wrap(w1.Wrap(o));
        }
        public static IWrapper SafeCreate(IWrapper w1, IWrapper w2)
        {
            if(w1 != null)
            {
                if (w2 != null)
                    return new WrapperComposition(w1, w2);
                else
                    return w1;
            }
            else
            {
                return w2;
            }
        }
    }
}
