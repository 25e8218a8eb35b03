/*
 * Holds one group's index, name and size; the constructor stores its totalMembers argument as
 * NumberOfPeople, which GroupStores uses as the head count.
 */
namespace SmartSplitBill
{
    public class Group
    {
        public int GroupIndex { get; set; }

        public string GroupName { get; set; }

        public int NumberOfPeople { get; set; }

        public Group(int groupIndex, string groupName, int totalMembers)
        {
            this.GroupIndex = groupIndex;
            this.GroupName = groupName;
            this.NumberOfPeople = totalMembers;
        }
    }
}
