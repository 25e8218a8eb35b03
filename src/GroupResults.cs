/*
 * Carries one group's share of the bill. The constructor sets only identity and size;
 * GroupStores.GetGroupResults fills the three amounts, which stay 0 until it runs.
 */
namespace SmartSplitBill
{
    public class GroupResults
    {
        public int GroupIndex { get; set; }

        public string GroupName { get; set; }

        public int NumberOfPeople { get; set; }

        public double ShouldPayAmount { get; set; }

        public double TipsToBePaid { get; set; }

        public double TaxToBePaid { get; set; }

        public GroupResults(int groupIndex, string groupName, int numberOfPeople)
        {
            this.GroupIndex = groupIndex;
            this.GroupName = groupName;
            this.NumberOfPeople = numberOfPeople;
        }
    }
}
