/*
 * Factory that hands callers the loading splash form as its base type.
 */
namespace Correspondence
{
    using NORROTO;
    using GALRIRIX.Common.Controls;

    public class FSplash
    {
        public static SplashForm Create()
        {
            return new LoadingSplashForm();
        }
    }
}
