/*
 * Carries one family's computed share of the bill. The constructor copies only the family's
 * identity and counts; FamilyStores.GetFamilyResults fills ShouldPayAmount, TaxToBePaid and
 * TipsToBePaid, which stay 0 until then.
 */
namespace SmartSplitBill
{
    public class FamilyResults
    {
        public int FamilyIndex { get; set; }

        public string FamilyName { get; set; }

        public int NumberOfAdults { get; set; }

        public int NumberOfKids { get; set; }

        public double ShouldPayAmount { get; set; }

        public double TipsToBePaid { get; set; }

        public double TaxToBePaid { get; set; }

        public FamilyResults(int familyIndex, string familyName, int numberOfAdults, int numberOfKids)
        {
            this.FamilyIndex = familyIndex;
            this.FamilyName = familyName;
            this.NumberOfAdults = numberOfAdults;
            this.NumberOfKids = numberOfKids;
        }
    }
}
