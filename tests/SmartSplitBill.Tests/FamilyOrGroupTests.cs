/*
 * Drives the by-family and by-group pages on the simulated phone. Each test starts a fresh app
 * with Phone.Start, taps a mode on the main page, fills the shared count, tax, tips and bill boxes
 * through SplitEqually, and checks the printed messages and the screen text. The bill of 112
 * counts as already including 12% tax, so 15% tips come to 16.8. Four parties therefore share
 * 128.8, which is 32.2, 3 tax and 4.2 tips each. A trial run prints a prompt and opens the Buy
 * page, and Back from there reaches the results.
 */
using System;
using WindowsPhone;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class FamilyOrGroupTests
    {
        /// <summary>
        /// Fills the four boxes in screen order and taps Next without choosing a sharing mode. The
        /// page's default applies, which these tests expect to be equal sharing.
        /// </summary>
        private static void SplitEqually(string count, string tax, string tips, string bill)
        {
            Device.Type("txtNumberOfGroup", count);
            Device.Type("txtTaxPercentage", tax);
            Device.Type("txtTipsPercentage", tips);
            Device.Type("txtBillAmount", bill);
            Device.Tap("btnNext");
        }

        [Fact]
        public void ByFamilySharedEquallyHidesEachFamilysAmountInTrial()
        {
            Phone.Start();
            Device.Tap("btnByFamily");
            SplitEqually("4", "12", "15", "112");
            // Phone.Printed returns and clears what was printed, so this sees only the lines from
            // this split.
            Assert.StartsWith("MESSAGE: Thanks for trying this trial version.", Phone.Printed());
            Assert.StartsWith("== Buy ==", Device.Screen());

            // Back from Buy lands on the results. In trial only the per-family amount is replaced
            // by a notice, while the totals and the per-family tax and tips stay visible.
            Device.Back();
            Assert.Equal("== EachToPay ==\n-- Each Family Pay: --\nEach to pay\ntxtEachPayAmount = Only available for full version\nSummary\n"
                + "Total to pay\ntxtTotalToPay = 128.8\nBill amount\ntxtTotalBillAmount = 112\nTax\ntxtEachPayTax = 3\nTips\ntxtEachPayTips = 4.2\n"
                + "[btnHome] Home\n", Device.Screen());
        }

        [Fact]
        public void ByGroupSharedEquallyIsHeadedEachGroupPay()
        {
            Phone.Start();
            Device.Tap("btnByGroup");
            Assert.Contains("Split By Group\nNumber of group\n", Device.Screen());

            SplitEqually("4", "12", "15", "112");
            Device.Back();
            Assert.Contains("-- Each Group Pay: --\nEach to pay\ntxtEachPayAmount = Only available for full version\n", Device.Screen());
            Assert.Contains("txtTotalToPay = 128.8\n", Device.Screen());
        }

        [Fact]
        public void WithAFullLicenceEachFamilysAmountShows()
        {
            Phone.Start(trial: false);
            Device.Tap("btnByFamily");
            SplitEqually("4", "12", "15", "112");
            // An empty string means a full licence prints no prompt at all.
            Assert.Equal("", Phone.Printed());
            Assert.Contains("txtEachPayAmount = 32.2\n", Device.Screen());
        }

        [Fact]
        public void ShareByHeadCountAsksNextAndOffersKidCountsHalfForFamiliesOnly()
        {
            Phone.Start();
            Device.Tap("btnByFamily");
            // Picking head count adds the kid checkbox and turns the button into Next, because a
            // page of counts follows. Equal sharing goes straight to the results.
            Device.Tap("radShareByHeadCount");
            Assert.Contains("[ ] chkKidCountHalf Kid counts half\n", Device.Screen());
            Assert.Contains("[btnNext] Next ->\n", Device.Screen());

            Device.Tap("radShareEqually");
            Assert.DoesNotContain("chkKidCountHalf", Device.Screen());
            Assert.Contains("[btnNext] Each Pay\n", Device.Screen());

            // Back returns to the main page so the same switch can be checked on the group page,
            // which offers no kid option.
            Device.Back();
            Device.Tap("btnByGroup");
            Device.Tap("radShareByHeadCount");
            Assert.DoesNotContain("chkKidCountHalf", Device.Screen());
            Assert.Contains("[btnNext] Next ->\n", Device.Screen());
        }

        [Fact]
        public void SplittingAgainAfterGoingBackSavesTheRatesAgain()
        {
            Phone.Start();
            Device.Tap("btnByGroup");
            SplitEqually("4", "12", "15", "112");
            Device.Back();
            Device.Back();
            Device.Type("txtTipsPercentage", "20");
            Device.Tap("btnNext");
            // The second Next, after going back, must not close the app.
            Assert.False(Device.IsClosed);

            // Restart keeps the saved storage. The family page shows the tips typed on the group
            // page, so both modes share the saved rates.
            Phone.Restart();
            Device.Tap("btnByFamily");
            Assert.Contains("txtTipsPercentage = 20\n", Device.Screen());
        }

        [Theory]
        [InlineData("btnByFamily", "", "12", "15", "112", "Number of family can't be empty")]
        [InlineData("btnByGroup", "", "12", "15", "112", "Number of people in the group can't be empty")]
        [InlineData("btnByFamily", "abc", "12", "15", "112", "The input must be numeric.")]
        [InlineData("btnByFamily", "0", "12", "15", "112", "Must be between 1 to 10")]
        [InlineData("btnByGroup", "11", "12", "15", "112", "Must be between 1 to 10")]
        [InlineData("btnByFamily", "4", "abc", "15", "112", "The input must be numeric.")]
        [InlineData("btnByFamily", "4", "12", "abc", "112", "The input must be numeric.")]
        [InlineData("btnByFamily", "4", "12", "", "112", "Tips percentage can't be empty")]
        [InlineData("btnByFamily", "4", "12", "15", "", "Total bill amount can't be empty")]
        public void EachCheckShowsItsMessageAndStaysOnThePage(string button, string count, string tax, string tips, string bill, string message)
        {
            // The rows cover each box. Counts 0 and 11 fall outside 1 to 10, and the empty-count
            // message differs by mode. Each message is one printed line, hence the trailing
            // newline.
            Phone.Start();
            Device.Tap(button);
            SplitEqually(count, tax, tips, bill);
            Assert.Equal("MESSAGE: " + message + Environment.NewLine, Phone.Printed());
            // A failed check must not move on to Buy or the results.
            Assert.StartsWith("== FamilyOrGroup ==", Device.Screen());
        }
    }
}
