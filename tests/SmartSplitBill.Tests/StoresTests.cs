using System.Collections.Generic;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class StoresTests
    {
        private static List<double> Rounded(List<double> values)
        {
            return values.ConvertAll(v => System.Math.Round(v, 9));
        }

        // My family: 2 adults and 2 kids; Lee: 1 adult.
        private static void UseTwoFamilies()
        {
            FamilyStores.AllFamilies = new List<Family>
            {
                new Family(1, "", 2, 2, 4),
                new Family(2, "Lee", 1, 0, 1)
            };
        }

        [Fact]
        public void FamiliesByHeadCountWithKidsCountingHalf()
        {
            UseTwoFamilies();
            FamilyStores.GetFamilyResults(112, 12, 15, true, true, true);

            Assert.Equal(128.8, FamilyStores.TotalToPay, 9);
            Assert.Equal(new[] { 96.6, 32.2 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));
            Assert.Equal(new[] { 9.0, 3.0 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.TaxToBePaid)));
            Assert.Equal(new[] { 12.6, 4.2 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.TipsToBePaid)));
        }

        [Fact]
        public void FamiliesByHeadCountWithKidsCountingWhole()
        {
            UseTwoFamilies();
            FamilyStores.GetFamilyResults(112, 12, 15, true, true, false);

            Assert.Equal(new[] { 103.04, 25.76 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));
        }

        [Fact]
        public void WithTipsBeforeTaxTheTotalIsWhatTheSharesAddUpTo()
        {
            UseTwoFamilies();
            FamilyStores.GetFamilyResults(112, 12, 15, false, true, true);
            Assert.Equal(127, FamilyStores.TotalToPay, 9);
            Assert.Equal(new[] { 95.25, 31.75 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));

            GroupStores.AllGroups = new List<Group> { new Group(1, "", 3), new Group(2, "B", 5) };
            GroupStores.GetGroupResults(112, 12, 15, false, true);
            Assert.Equal(127, GroupStores.TotalToPay, 9);
            Assert.Equal(new[] { 47.625, 79.375 }, Rounded(GroupStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));
            Assert.Equal(new[] { 5.625, 9.375 }, Rounded(GroupStores.AllResults.ConvertAll(r => r.TipsToBePaid)));
        }
    }
}
