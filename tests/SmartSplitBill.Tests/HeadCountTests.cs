/*
 * Covers the head-count path of the family and group modes, where a page for each party asks for
 * its people before the results. OpenDetails sets two parties, picks head count and the chosen
 * options, and moves on. The test then fills each party page, and ShowResults gets past the trial
 * prompt. Tab builds the expected text of one result tab, whose control names carry a suffix:
 * empty for the first tab and 1 for the second. The 128.8 total is shared in proportion to heads,
 * so groups of 3 and 5 pay 3/8 = 48.3 and 5/8 = 80.5.
 */
using System;
using WindowsPhone;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class HeadCountTests
    {
        private const string Trial = "Only available for full version";

        // Tax 12 and tips 15 (the rates where nothing is saved), bill 112, two parties by head count.
        private static void Start(string button, bool trial, bool tipsBeforeTax = false, bool kidCountsHalf = false)
        {
            Phone.Start(trial);
            OpenDetails(button, tipsBeforeTax, kidCountsHalf);
        }

        /// <summary>
        /// Kept apart from Start so a test can run it again after Phone.Restart without clearing
        /// storage.
        /// </summary>
        private static void OpenDetails(string button, bool tipsBeforeTax, bool kidCountsHalf)
        {
            Device.Tap(button);
            Device.Type("txtNumberOfGroup", "2");
            Device.Tap("radShareByHeadCount");
            if (kidCountsHalf)
                Device.Tap("chkKidCountHalf");
            if (tipsBeforeTax)
                Device.Tap("radTipsOnBeforeTax");
            Device.Type("txtBillAmount", "112");
            Device.Tap("btnNext");
        }

        /// <summary>
        /// In trial the Buy page opens first, and Back reaches the results.
        /// </summary>
        private static void ShowResults(bool trial)
        {
            Device.Tap("btnNext");
            if (trial)
            {
                Assert.StartsWith("MESSAGE: Thanks for trying this trial version.", Phone.Printed());
                Device.Back();
            }
        }

        private static string Tab(string header, string n, string eachPay, string total, string members, string membersValue, string tax, string tips)
        {
            return "-- " + header + " --\nEach to pay\ntxtEachPayAmount" + n + " = " + eachPay + "\nSummary\nTotal to pay\ntxtTotalToPay" + n + " = " + total + "\n"
                + members + "\ntxtTotalBillAmount" + n + " = " + membersValue + "\nTax\ntxtEachPayTax" + n + " = " + tax + "\nTips\ntxtEachPayTips" + n + " = " + tips + "\n"
                + "[btnHome" + n + "] Home\n";
        }

        /// <summary>
        /// Trial hides both shares. With tips before tax the total is 127: 3/8 of it is 47.625,
        /// shown as 47.62, tips of 15 split 5.625 and 9.375, and tax of 12 splits 4.50 and 7.50.
        /// </summary>
        [Theory]
        [InlineData(true, false, Trial, Trial, "128.8", "6.30", "10.5")]
        [InlineData(false, false, "48.3", "80.5", "128.8", "6.30", "10.5")]
        [InlineData(false, true, "47.62", "79.38", "127", "5.62", "9.38")]
        public void ByGroupEachGroupPaysForItsPeople(bool trial, bool tipsBeforeTax, string first, string second, string total, string firstTips, string secondTips)
        {
            Start("btnByGroup", trial, tipsBeforeTax);
            Assert.Contains("my group\nNumber of people in the group\ntxtNumberOfPeople = 2\n", Device.Screen());
            Device.Type("txtNumberOfPeople", "3");
            Device.Tap("btnNext");
            // The last party page is titled with its number, and its button reads Each Pay instead
            // of Next.
            Assert.Contains("Set the number of group2\n", Device.Screen());
            Assert.Contains("[btnNext] Each Pay\n", Device.Screen());
            Device.Type("txtNumberOfPeople", "5");
            Device.Type("txtFamilyName", "B");
            ShowResults(trial);

            // The second tab's member label carries the name typed on its page.
            Assert.Equal("== EachToPay ==\n"
                + Tab("my group", "", first, total, "Number of people ", "3", "4.50", firstTips)
                + Tab("Set the number of group2", "1", second, total, "Number of people (B)", "5", "7.50", secondTips), Device.Screen());
        }

        [Theory]
        [InlineData(true, Trial, Trial)]
        [InlineData(false, "96.6", "32.2")]
        public void ByFamilyWithKidsCountingHalfEachFamilyPaysForItsMembers(bool trial, string first, string second)
        {
            // With kids counting half, my family's 2 adults and 2 kids weigh 3 against Lee's 1. So
            // 128.8 splits into 96.6 and 32.2, tax into 9 and 3, and tips into 12.6 and 4.2.
            Start("btnByFamily", trial, kidCountsHalf: true);
            Assert.Contains("my family\nNumber of adults\ntxtNumberOfPeople = 2\nNumber of kids\ntxtNumberOfKids = 2\n", Device.Screen());
            // Next keeps the first family's prefilled 2 adults and 2 kids.
            Device.Tap("btnNext");
            Device.Type("txtNumberOfPeople", "1");
            Device.Type("txtNumberOfKids", "0");
            Device.Type("txtFamilyName", "Lee");
            ShowResults(trial);

            // The family name leads the second tab's header and its member label.
            Assert.Equal("== EachToPay ==\n"
                + Tab("my family", "", first, "128.8", "Family members ", "Adults 2 Kids 2", "9.00", "12.6")
                + Tab("(Lee) Set the number of family2", "1", second, "128.8", "Family members (Lee)", "Adults 1 Kids 0", "3", "4.2"), Device.Screen());
        }

        [Fact]
        public void WithoutKidCountsHalfAFamilyHasOneBox()
        {
            Start("btnByFamily", trial: true);
            // Without the option, a single members box is shown and no kid box.
            Assert.Contains("Number of family members\ntxtNumberOfPeople = 2\nFamily name (Optional)\n", Device.Screen());
            Assert.DoesNotContain("Kids", Device.Screen());
        }

        [Fact]
        public void MyFamilyIsFilledInTheNextTime()
        {
            Start("btnByFamily", trial: true, kidCountsHalf: true);
            Device.Type("txtNumberOfPeople", "3");
            Device.Type("txtNumberOfKids", "1");
            Device.Type("txtFamilyName", "Kim");
            // Tapping Next leaves the first family page, and the test below expects these values
            // back after a restart.
            Device.Tap("btnNext");

            Phone.Restart();
            // OpenDetails is used here rather than Start, so storage is kept and the first family
            // page comes back filled in.
            OpenDetails("btnByFamily", tipsBeforeTax: false, kidCountsHalf: true);
            Assert.Contains("txtNumberOfPeople = 3\nNumber of kids\ntxtNumberOfKids = 1\nFamily name (Optional)\ntxtFamilyName = Kim\n", Device.Screen());
        }

        [Theory]
        [InlineData("", "Number of people in the group can't be empty")]
        [InlineData("abc", "The input must be numeric.")]
        public void ThePeopleBoxIsCheckedAndThePageStays(string people, string message)
        {
            // The check runs on the first party page and keeps the app there.
            Start("btnByGroup", trial: true);
            Device.Type("txtNumberOfPeople", people);
            Device.Tap("btnNext");
            Assert.Equal("MESSAGE: " + message + Environment.NewLine, Phone.Printed());
            Assert.Contains("my group\n", Device.Screen());
        }
    }
}
