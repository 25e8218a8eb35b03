/*
 * Splits a tax-inclusive bill plus a tip across groups, either equally or in proportion to each
 * group's NumberOfPeople. AllGroups must be set before any method runs. GetGroupResults computes
 * the total via GetTotalToPay and publishes per-group results and the total through AllResults and
 * TotalToPay. Those are null and 0 before the first call and are replaced on each call.
 */
using System.Collections.Generic;

namespace SmartSplitBill
{
    public static class GroupStores
    {
        public static List<Group> AllGroups { get; set; }

        private static List<GroupResults> mAllResults;
        private static double mTotalToPay;

        public static List<GroupResults> AllResults
        {
            get { return mAllResults; }
        }

        public static double TotalToPay
        {
            get { return mTotalToPay; }
        }

        public static int GetTotalMemebers()
        {
            int totalMembers = 0;

            // Throws NullReferenceException when AllGroups is unset; an empty list gives 0.
            foreach (Group g in AllGroups)
            {
                totalMembers += g.NumberOfPeople;
            }

            return totalMembers;
        }

        public static void GetGroupResults(double billAmount, double taxPercentage, double tipsPercentage, bool afterTax, bool shareByHeadCount)
        {
            List<GroupResults> allResults = new List<GroupResults>();
            int totalCount = AllGroups.Count;

            double totalCriteria = 0; // Used when calculating the final amount accoring to the UI settings.

            #region determine the total criterior before meaning any calculation
            // Divisor for every share: total people under head count, otherwise the number of
            // groups, so each group pays one equal part.
            if (shareByHeadCount == true) // Count by head
            {
                foreach (Group gp in AllGroups)
                {
                    totalCriteria += gp.NumberOfPeople;
                }
            }
            else // Equally share.
            {
                totalCriteria = totalCount;
            }
            #endregion

            #region calculate the results
            // Backs the tax out of the entered bill: 112 at 12% gives 100.
            double billBeforeTax = billAmount / (1 + (taxPercentage / 100));
            double totalToPay = GetTotalToPay(billAmount, billBeforeTax, tipsPercentage, afterTax, taxPercentage);
            mTotalToPay = totalToPay;

            GroupResults result = null;
            foreach (Group gp in AllGroups)
            {
                result = new GroupResults(gp.GroupIndex, gp.GroupName, gp.NumberOfPeople);
                // Example: a total of 128.8 split by head count between groups of 3 and 1 gives
                // 96.6 and 32.2. With a zero divisor the shares are NaN.
                double weight = shareByHeadCount ? gp.NumberOfPeople : 1;
                result.ShouldPayAmount = (totalToPay / totalCriteria) * weight;
                result.TaxToBePaid = ((billAmount - billBeforeTax) / totalCriteria) * weight;
                result.TipsToBePaid = ((totalToPay - billAmount) / totalCriteria) * weight;

                allResults.Add(result);
            }

            mAllResults = allResults;

            #endregion
        }

        private static double GetTotalToPay(double billAmount, double billBeforeTax, double tipsPercentage, bool afterTax, double taxPercentage)
        {
            double totalToPay = 0;

            // Same rules as the family split: on a 112 bill at 15%, the tip is 16.8 after tax, or
            // 15 on the pre-tax 100.
            if (afterTax)
            {
                totalToPay = billAmount * (1 + (tipsPercentage / 100));
            }
            else
            {
                totalToPay = (billBeforeTax * (tipsPercentage / 100)) + billAmount;
            }

            return totalToPay;
        }
    }
}
