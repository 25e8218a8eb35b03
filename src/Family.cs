/*
 * Holds one family's index, name and head counts as entered, for FamilyStores. TotalMembers is
 * stored as passed; FamilyStores computes its totals from adults and kids instead.
 */
namespace SmartSplitBill
{
    public class Family
    {
        public int FamilyIndex { get; set; }

        public string FamilyName { get; set; }

        public int NumberOfAdults { get; set; }

        public int NumberOfKids { get; set; }

        public int TotalMembers { get; set; }

        public Family(int familyIndex, string familyName, int numberOfAdults, int numberOfKids, int totalMembers)
        {
            this.FamilyIndex = familyIndex;
            this.FamilyName = familyName;
            this.NumberOfAdults = numberOfAdults;
            this.NumberOfKids = numberOfKids;
            this.TotalMembers = totalMembers;
        }
    }
}
