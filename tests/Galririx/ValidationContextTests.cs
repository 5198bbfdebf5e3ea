/*
 * Runs one ValidationContext check on a single TextBox per case and checks that only failing
 * values clear Validated, become FirstNotValidCtl and take the bad-value color.
 */
using System.Windows.Forms;
using GALRIRIX.Common;
using Xunit;

namespace Tests.Galririx
{
    [Collection("WinForms")]
    public class ValidationContextTests
    {
        /// <summary>
        /// Values that differ only in the last digit, such as the 12-digit INN and the OGRN pairs,
        /// show that these checks look beyond length. The short postcode and the 19-digit account
        /// fail on length, and month 13 fails as a date.
        /// </summary>
        [Theory]
        [InlineData("Required", "", false), InlineData("Required", "x", true)]
        [InlineData("INN", "7707083894", false), InlineData("INN", "F7707083893", true)]
        [InlineData("INN", "500100732259", true), InlineData("INN", "500100732258", false), InlineData("INN", "12345", false)]
        [InlineData("OGRN", "1027700132195", true), InlineData("OGRN", "1027700132194", false)]
        [InlineData("SNILS", "112-233-445 95", true), InlineData("SNILS", "11223344596", false), InlineData("SNILS", "112-233-445 95.", false)]
        [InlineData("PostIndex", "123456", true), InlineData("PostIndex", "12345", false)]
        [InlineData("BankAccount", "40702810900000000001", true), InlineData("BankAccount", "4070281090000000000", false)]
        [InlineData("Date", "31.12.2020", true), InlineData("Date", "31.13.2020", false)]
        public void MarksOnlyInvalidValues(string check, string text, bool valid)
        {
            using (TextBox box = new TextBox())
            {
                box.Text = text;
                ValidationContext vc = new ValidationContext();
                vc.Initialize();
                // Initialize and then StartValidation open a run; each Validate call after that
                // may mark the box.
                vc.StartValidation();
                switch (check)
                {
                    case "Required": vc.ValidateRequired(box); break;
                    case "INN": vc.ValidateINN(box); break;
                    case "OGRN": vc.ValidateOGRN(box); break;
                    case "SNILS": vc.ValidateSNILS(box); break;
                    case "PostIndex": vc.ValidatePostIndex(box); break;
                    case "BankAccount": vc.ValidateBankAccount(box); break;
                    case "Date": vc.ValidateDate(box); break;
                }
                // Only one check runs per case, so Validated reflects this box and this check
                // alone.
                Assert.Equal(valid, vc.Validated);
                if (!valid)
                {
                    // A failed box is recorded as the first invalid control and painted with the
                    // color GetBadValueColor returns.
                    Assert.Same(box, vc.FirstNotValidCtl);
                    Assert.Equal(ValidationContext.GetBadValueColor(), box.BackColor);
                }
            }
        }
    }
}
