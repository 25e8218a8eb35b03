/*
 * Calls FamilyStores directly, without the phone. Two families are set in AllFamilies, with bill
 * 112, tax 12 and tips 15, and each result's ShouldPayAmount is compared.
 */
using System.Collections.Generic;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class StoresTests
    {
        /// <summary>
        /// Rounds to 9 places so floating-point noise cannot break the exact comparison of the
        /// lists.
        /// </summary>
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
        public void FamiliesByHeadCountWithKidsCountingWhole()
        {
            UseTwoFamilies();
            // Counting heads as 4 and 1, the 128.8 total splits into 4/5 = 103.04 and 1/5 = 25.76.
            FamilyStores.GetFamilyResults(112, 12, 15, true, true, false);

            Assert.Equal(new[] { 103.04, 25.76 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));
        }

        [Fact]
        public void WithTipsBeforeTaxTheTotalIsWhatTheSharesAddUpTo()
        {
            UseTwoFamilies();
            // Tips before tax give 127. With kids at half, the weights are 3 and 1, giving 95.25
            // and 31.75.
            FamilyStores.GetFamilyResults(112, 12, 15, false, true, true);
            Assert.Equal(127, FamilyStores.TotalToPay, 9);
            Assert.Equal(new[] { 95.25, 31.75 }, Rounded(FamilyStores.AllResults.ConvertAll(r => r.ShouldPayAmount)));
        }
    }
}
