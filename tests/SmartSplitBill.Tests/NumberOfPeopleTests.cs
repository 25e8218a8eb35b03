/*
 * Exercises the by-number-of-people page, where every person pays an equal share. Split opens the
 * page from the main page, fills people, tax, tips and bill, optionally picks tips before tax, and
 * taps Each Pay. The bill counts as including tax, so 112 at 12% holds 12 tax on 100. Tips of 15%
 * after tax are 16.8, for 128.8 or 32.2 each. Tips before tax are 15, for 127 or 31.75 each. Saved
 * rates are checked across Home and Phone.Restart.
 */
using System;
using WindowsPhone;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class NumberOfPeopleTests
    {
        private const string TrialMessage = "MESSAGE: Thanks for trying this trial version. You need buy the full version to use this feature.";

        private static void Split(string people, string tax, string tips, string bill, bool tipsBeforeTax = false)
        {
            Device.Tap("btnByNumberOfPeople");
            Device.Type("txtNumberOfPeople", people);
            Device.Type("txtTaxPercentage", tax);
            Device.Type("txtTipsPercentage", tips);
            Device.Type("txtBillAmount", bill);
            if (tipsBeforeTax)
                Device.Tap("radTipsOnBeforeTax");
            Device.Tap("btnEachPay");
        }

        [Fact]
        public void SplitsTheBillShowsTheTrialPromptAndTheBuyPage()
        {
            Phone.Start();
            Split("4", "12", "15", "112");
            // In trial the split prints the prompt and opens Buy before the results.
            Assert.StartsWith(TrialMessage, Phone.Printed());
            Assert.StartsWith("== Buy ==", Device.Screen());

            // Buy prints a MARKETPLACE line and stays in the app.
            Device.Tap("btnBuy");
            Assert.StartsWith("MARKETPLACE: ", Phone.Printed());

            // Unlike the family and group modes, the per-person amount stays visible in trial.
            Device.Tap("btnBack");
            Assert.Equal("== EachToPay ==\n-- Each Pay --\nEach to pay\ntxtEachPayAmount = 32.2\nSummary\nTotal to pay\ntxtTotalToPay = 128.8\n"
                + "Bill amount\ntxtTotalBillAmount = 112\nTax\ntxtEachPayTax = 3\nTips\ntxtEachPayTips = 4.2\n[btnHome] Home\n", Device.Screen());

            Device.Tap("btnHome");
            Assert.StartsWith("== MainPage ==", Device.Screen());
        }

        [Fact]
        public void TipsBeforeTaxAreTakenOnTheAmountBeforeTax()
        {
            Phone.Start();
            Split("4", "12", "15", "112", tipsBeforeTax: true);
            Device.Tap("btnBack");
            string screen = Device.Screen();
            // 127 / 4 = 31.75. Tips are 15% of the 100 before tax, 3.75 each, and tax stays at 3
            // each.
            Assert.Contains("txtEachPayAmount = 31.75\n", screen);
            Assert.Contains("txtTotalToPay = 127\n", screen);
            Assert.Contains("txtEachPayTax = 3\n", screen);
            Assert.Contains("txtEachPayTips = 3.75\n", screen);
        }

        [Theory]
        [InlineData("")]
        [InlineData("0")]
        public void NoTaxHidesTheTipsOnChoiceAndTheTaxRow(string tax)
        {
            Phone.Start();
            Device.Tap("btnByNumberOfPeople");
            // An empty or zero tax removes the tips-on choice at once, before any split.
            Device.Type("txtTaxPercentage", tax);
            Assert.DoesNotContain("radTipsOn", Device.Screen());

            Device.Type("txtNumberOfPeople", "4");
            Device.Type("txtBillAmount", "112");
            Device.Tap("btnEachPay");
            Device.Tap("btnBack");
            // With no tax, the default 15% tips on 112 are still 16.8, so each share is again
            // 32.2, and the results show no tax row.
            Assert.Contains("txtEachPayAmount = 32.2\n", Device.Screen());
            Assert.DoesNotContain("Tax", Device.Screen());
        }

        /// <summary>
        /// 2.5 people is rejected as non-numeric, so only whole counts pass, and zero has its own
        /// message.
        /// </summary>
        [Theory]
        [InlineData("", "12", "15", "112", "Number of people can't be empty")]
        [InlineData("2.5", "12", "15", "112", "The input must be numeric.")]
        [InlineData("0", "12", "15", "112", "Number of people can't be 0")]
        [InlineData("4", "12", "", "112", "Tips percentage can't be empty")]
        [InlineData("4", "abc", "15", "112", "The input must be numeric.")]
        [InlineData("4", "12", "15", "", "Total bill amount can't be empty")]
        public void EachCheckShowsItsMessageAndStaysOnThePage(string people, string tax, string tips, string bill, string message)
        {
            Phone.Start();
            Split(people, tax, tips, bill);
            Assert.Equal("MESSAGE: " + message + Environment.NewLine, Phone.Printed());
            // A failed check keeps the app open on the same page.
            Assert.False(Device.IsClosed);
            Assert.StartsWith("== NumberOfPeople ==", Device.Screen());
        }

        [Fact]
        public void SplittingAgainAfterGoingBackSavesTheRatesAgain()
        {
            Phone.Start();
            Split("4", "12", "15", "112");
            Device.Back();
            Device.Back();
            Device.Type("txtTaxPercentage", "10");
            // Tax of 10 with tips after tax leaves the total at 128.8, because tips are taken on
            // the whole 112.
            Device.Tap("btnEachPay");
            Assert.False(Device.IsClosed);
            Device.Back();
            Assert.Contains("txtTotalToPay = 128.8\n", Device.Screen());

            // Restart reloads the tax saved by the second split.
            Phone.Restart();
            Device.Tap("btnByNumberOfPeople");
            Assert.Contains("txtTaxPercentage = 10\n", Device.Screen());
        }

        [Fact]
        public void TaxAndTipsAreRememberedAlsoAfterARestart()
        {
            Phone.Start();
            Split("4", "10", "20", "112");
            // Home returns to the main page in the same run, and the page reopens with the last
            // rates.
            Device.Tap("btnBack");
            Device.Tap("btnHome");
            Device.Tap("btnByNumberOfPeople");
            Assert.Contains("txtTaxPercentage = 10\n", Device.Screen());
            Assert.Contains("txtTipsPercentage = 20\n", Device.Screen());

            Phone.Restart();
            Device.Tap("btnByNumberOfPeople");
            Assert.Contains("txtTaxPercentage = 10\n", Device.Screen());
            Assert.Contains("txtTipsPercentage = 20\n", Device.Screen());
        }
    }
}
