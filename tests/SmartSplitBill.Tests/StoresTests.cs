using System.Collections.Generic;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class StoresTests
    {
        [Fact]
        public void FamiliesByHeadCountWithKidsCountingHalf()
        {
            FamilyStores.AllFamilies = new List<Family>
            {
                new Family(1, "", 2, 2, 4),
                new Family(2, "Lee", 1, 0, 1)
            };

            FamilyStores.GetFamilyResults(112, 12, 15, true, true, true);

            Assert.Equal(128.8, FamilyStores.TotalToPay, 9);
            Assert.Equal(new[] { 96.6, 32.2 }, FamilyStores.AllResults.ConvertAll(r => System.Math.Round(r.ShouldPayAmount, 9)));
            Assert.Equal(new[] { 9.0, 3.0 }, FamilyStores.AllResults.ConvertAll(r => System.Math.Round(r.TaxToBePaid, 9)));
            Assert.Equal(new[] { 12.6, 4.2 }, FamilyStores.AllResults.ConvertAll(r => System.Math.Round(r.TipsToBePaid, 9)));
        }
    }
}
