/*
 * Splits a tax-inclusive bill plus a tip across families, either in equal shares or by head count
 * with kids optionally counted as half. Callers set AllFamilies first. GetFamilyResults reads that
 * list, works out the total through GetTotalToPay, and stores one FamilyResults per family plus
 * the total in the static fields behind AllResults and TotalToPay. Those fields are null and 0
 * before the first call and are replaced on each call.
 */
using System.Collections.Generic;

namespace SmartSplitBill
{
    public static class FamilyStores
    {
        public static List<Family> AllFamilies { get; set; }

        private static List<FamilyResults> mAllResults;
        private static double mTotalToPay;

        public static List<FamilyResults> AllResults
        {
            get { return mAllResults; }
        }

        public static double TotalToPay
        {
            get { return mTotalToPay; }
        }

        public static int GetTotalAdults()
        {
            int totalAdults = 0;

            // Throws NullReferenceException if AllFamilies was never set; an empty list gives 0.
            foreach (Family fm in AllFamilies)
            {
                totalAdults += fm.NumberOfAdults;
            }

            return totalAdults;
        }

        public static int GetTotalKids()
        {
            int totalKids = 0;

            foreach (Family fm in AllFamilies)
            {
                totalKids += fm.NumberOfKids;
            }

            return totalKids;
        }

        public static int GetTotalMembers()
        {
            return GetTotalAdults() + GetTotalKids();
        }

        public static void GetFamilyResults(double billAmount, double taxPercentage, double tipsPercentage, bool afterTax, bool shareByHeadCount, bool kidCountHalf)
        {
            List<FamilyResults> allResults = new List<FamilyResults>();

            int totalCount = AllFamilies.Count;
            double totalCriteria = 0; // Used when calculating the final amount accoring to the UI settings.

            #region determine the total criterior before meaning any calculation
            // totalCriteria is the divisor for every share: the sum of family weights under head
            // count, or the number of families under equal sharing.
            if (shareByHeadCount == true) // Count by head
            {
                if (kidCountHalf == true)
                {
                    foreach (Family fm in AllFamilies)
                    {
                        // Example: 2 adults and 3 kids add 2 + 1.5 = 3.5 when kids count half.
                        totalCriteria += fm.NumberOfAdults + (0.5 * fm.NumberOfKids);
                    }
                }
                else
                {
                    foreach (Family fm in AllFamilies)
                    {
                        totalCriteria += fm.NumberOfAdults + fm.NumberOfKids;
                    }
                }
            }
            else // Equally share.
            {
                totalCriteria = totalCount;
            }
            #endregion

            #region calculate the results
            // The entered bill is taken as including tax, so this backs the tax out: 112 at 12%
            // gives 100.
            double billBeforeTax = billAmount / (1 + (taxPercentage / 100));
            double totalToPay = GetTotalToPay(billAmount, billBeforeTax, tipsPercentage, afterTax, taxPercentage);
            mTotalToPay = totalToPay;

            FamilyResults result = null;
            foreach (Family fm in AllFamilies)
            {
                result = new FamilyResults(fm.FamilyIndex, fm.FamilyName, fm.NumberOfAdults, fm.NumberOfKids);

                // Each family's weight is adults plus kids, with kids scaled by 0.5 when
                // kidCountHalf is set, or 1 when sharing equally. For example, a total of 128.8
                // over a criteria of 3 gives a weight-3 family 128.8 / 3 * 3 = 128.8.
                double weight = shareByHeadCount ? fm.NumberOfAdults + (fm.NumberOfKids * (kidCountHalf ? 0.5 : 1)) : 1;
                // The shares add up to totalToPay because the weights sum to totalCriteria. If
                // totalCriteria is 0 (every family has no members under head count), each share is
                // NaN. An empty list skips the loop and yields an empty result list.
                result.ShouldPayAmount = (totalToPay / totalCriteria) * weight;

                result.TaxToBePaid = ((billAmount - billBeforeTax) / totalCriteria) * weight;
                // The tip is whatever totalToPay adds above the bill, split by the same weight.
                result.TipsToBePaid = ((totalToPay - billAmount) / totalCriteria) * weight;

                allResults.Add(result);
            }

            mAllResults = allResults;
            #endregion
        }

        private static double GetTotalToPay(double billAmount, double billBeforeTax, double tipsPercentage, bool afterTax, double taxPercentage)
        {
            double totalToPay = 0;

            if (afterTax)
            {
                // Tip on the tax-inclusive bill: 112 with 15% gives 128.8.
                totalToPay = billAmount * (1 + (tipsPercentage / 100));
            }
            else
            {
                // Tip on the pre-tax amount only: 100 times 15% plus 112 gives 127.
                totalToPay = (billBeforeTax * (tipsPercentage / 100)) + billAmount;
            }

            return totalToPay;
        }
    }
}
