/*
 * Collects the headcount and optional name of one family or group per page, chaining one page per
 * entry until the last, then runs the split and opens the results page. Each visit reads its
 * position and the bill settings from the query string; the first entry also prefills its boxes
 * from saved application settings and, on Next, writes them back. Entries are kept in the shared
 * FamilyStores or GroupStores lists: the first page replaces the list, and later pages update the
 * entry with the same index or append one. When the index equals the requested count, Next hands
 * the bill, tax, tip and sharing flags to the store's results method.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;

namespace SmartSplitBill
{
    public partial class InformationDetails : PhoneApplicationPage
    {
        /// <summary>
        /// Either "family" or the group case; any other value gets the group labels and storage but
        /// runs no results method on the last page.
        /// </summary>
        private string type;
        /// <summary>
        /// "1" shows the kids box and counts adults and kids separately; "0" forces kids to zero;
        /// the family layout treats any value other than "1" as a single member count.
        /// </summary>
        private string countkid;
        /// <summary>
        /// How many entries to collect; compared as text with index to find the last page.
        /// </summary>
        private string noOfGroup;
        /// <summary>
        /// 1-based position of this page's entry, as text. OnNavigatedTo overwrites the
        /// initializer, and a missing query value leaves it null.
        /// </summary>
        private string index = "1";
        private string noOfPeople;
        private string taxPercentage;
        private string tipsPercentage;
        private string  isAfterTax;
        private string billAmount;
        private string share;
        double totalToPay;
        double eachPay;
        double eachPayTax;
        double eachPayTips;
        string pageTitle;

        /// <summary>
        /// Record whether each settings key was found on load, so the save step knows to overwrite
        /// it or add it.
        /// </summary>
        bool myFamilyAdultsExist = false;
        bool myFamilyKidsExist = false;
        bool myFamilyMembersExist = false;
        bool myFamilyNameExist = false;
        string myFamilyMembers;
        /// <summary>
        /// Application-wide settings store that keeps the first entry's values between runs.
        /// </summary>
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;

        public InformationDetails()
        {
            InitializeComponent();
            btnNext.Content = AppResources.ButtonNext;
        }
        
        /// <summary>
        /// Runs on every arrival, including a return by Back, so the query values, prefills and
        /// labels are set again each time.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            NavigationContext.QueryString.TryGetValue("number", out noOfGroup);
            NavigationContext.QueryString.TryGetValue("tax", out taxPercentage);
            NavigationContext.QueryString.TryGetValue("tip", out tipsPercentage);
            NavigationContext.QueryString.TryGetValue("isAfterTax", out isAfterTax);
            NavigationContext.QueryString.TryGetValue("billAmount", out billAmount);
            NavigationContext.QueryString.TryGetValue("share", out share);
            NavigationContext.QueryString.TryGetValue("countkid", out countkid);
            NavigationContext.QueryString.TryGetValue("index", out index); 
            NavigationContext.QueryString.TryGetValue("type", out type);

            if (index == "1")
            {
                // Each saved value is read in its own try, so a missing key falls back only that
                // one box to its default.
                try
                {
                    this.txtNumberOfPeople.Text = (string)userSettings["MyFamilyAdults"];
                    myFamilyAdultsExist = true;
                }
                catch (KeyNotFoundException)
                {
                    this.txtNumberOfPeople.Text = "2";
                }

                try
                {
                    // This value is kept in a field and not shown yet, since it is copied into the
                    // people box further down only for groups and families counted without kids.
                    myFamilyMembers = (string)userSettings["MyFamilyMember"];
                    myFamilyMembersExist = true;
                }
                catch (KeyNotFoundException)
                {
                    myFamilyMembers = "2";
                }

                try
                {
                    this.txtNumberOfKids.Text = (string)userSettings["MyFamilyKids"];
                    myFamilyKidsExist = true;
                }
                catch (KeyNotFoundException)
                {
                    this.txtNumberOfKids.Text = "2";
                }

                try
                {
                    this.txtFamilyName.Text = (string)userSettings["MyFamilyName"];
                    myFamilyNameExist = true;
                }
                catch (KeyNotFoundException)
                {
                    this.txtFamilyName.Text = string.Empty;
                }
            }


            // Families show a family-name label and, with countkid "1", separate adults and kids
            // boxes; groups always hide the kids box.
            if(type == "family")
            {
                pageTitle = AppResources.TheFamilyNumber;
                lblFamilyName.Text = AppResources.FamilyNameOptional;
                if (countkid == "1")
                {
                    lblNumberOfAdult.Text = AppResources.NumberOfAdults;
                    lblNumberOfKids.Visibility = System.Windows.Visibility.Visible;
                    lblNumberOfKids.Text = AppResources.NumberOfKids;
                    txtNumberOfKids.Visibility = System.Windows.Visibility.Visible;
                }
                else {
                    lblNumberOfAdult.Text = AppResources.NumberOfFamilyMember;
                    lblNumberOfKids.Visibility = System.Windows.Visibility.Collapsed;
                    txtNumberOfKids.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else {
                pageTitle = AppResources.TheGroupNumber;
                lblNumberOfKids.Visibility = System.Windows.Visibility.Collapsed;
                txtNumberOfKids.Visibility = System.Windows.Visibility.Collapsed;
                lblNumberOfAdult.Text = AppResources.NubmerOfPeopleInGroup;
                lblFamilyName.Text = AppResources.GroupNameOptional;
            }

            // On the first page the saved member count replaces the adults box whenever kids are
            // not counted separately, e.g. a group or a family with countkid "0"; with countkid
            // "1" the saved adults value stays.
            if (index == "1")
            {
                if (type == "family")
                {
                    PageTitle.Text = AppResources.MyFamily;
                    if (countkid != "1")
                    {
                        txtNumberOfPeople.Text = myFamilyMembers;
                    }
                }
                else {
                    PageTitle.Text = AppResources.MyGroup;
                    txtNumberOfPeople.Text = myFamilyMembers;
                }
            }
            else {
                // Later pages append the index to the title, e.g. the group title followed by "3"
                // for the third group.
                PageTitle.Text = pageTitle + index;
            }
            
            // Text comparison: where index equals noOfGroup, e.g. "4" of "4", the button shows the
            // each-pay text, which btnNext_Click uses to choose between moving on and computing
            // results.
            if (index == noOfGroup)
            {
                btnNext.Content = AppResources.EachPay;
            }
        }

        /// <summary>
        /// Validates the boxes, records this entry in the store, then either saves first-page
        /// defaults and opens the next entry page or, on the last page, computes the split and
        /// opens the results page.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            Cursor = Cursors.Wait;
            if (txtNumberOfPeople.Text == string.Empty)
            {
                string message = string.Empty;

                if (type == "family")
                {
                    if (countkid == "1")
                    {
                        message = AppResources.NumberOfAdultsMustEnter;
                    }
                    else {
                        message = AppResources.NumberOfFamilyMustEnter;
                    }
                }
                else 
                {
                    message = AppResources.NumberOfGroupPeopleMustEnter;
                }
                MessageBox.Show(message);
                txtNumberOfPeople.Focus();
                return;
            }

            try
            {
                // Parsed only to validate: Convert.ToInt16 throws on non-digits and on values
                // outside -32768 to 32767, e.g. "40000", and both report the must-be-numeric
                // message.
                Convert.ToInt16(txtNumberOfPeople.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MustBeNumeric);
                txtNumberOfPeople.Focus();
                return;
            }

            // Index of the next page, e.g. index "2" gives 3.
            int intIndex = Convert.ToInt16(index) + 1;
            int numOfAdult = Convert.ToInt16(txtNumberOfPeople.Text);
            int numOfKids;
            int totalMembers = 0;
            // A group's size comes from the same box as the family adults count.
            int groupNumber = Convert.ToInt16(txtNumberOfPeople.Text);
           
            // An empty kids box counts as zero kids.
            if (txtNumberOfKids.Text == string.Empty)
            {
                numOfKids = 0;
            }
            else {
                try
                {
                    Convert.ToInt16(txtNumberOfKids.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show(AppResources.MustBeNumeric);
                    txtNumberOfKids.Focus();
                    return;
                }
                numOfKids = Convert.ToInt16(txtNumberOfKids.Text);
            }

            // With countkid "0" any kids text is ignored, so totalMembers equals the adult count.
            if(countkid == "0")
            {
                numOfKids = 0;
            }

            totalMembers = numOfAdult + numOfKids;


            // The first page starts a new list, dropping entries from any earlier pass through
            // these pages; later pages look up their index, so pressing Back and then Next again
            // updates an entry instead of adding a second one.
            if (index == "1")
            {
                if (type == "family")
                {
                    FamilyStores.AllFamilies = new List<Family>();
                    FamilyStores.AllFamilies.Clear();
                    FamilyStores.AllFamilies.Add(new Family(1, txtFamilyName.Text, numOfAdult, numOfKids, totalMembers));
                }
                else {
                    GroupStores.AllGroups = new List<Group>();
                    GroupStores.AllGroups.Clear();
                    GroupStores.AllGroups.Add(new Group(1, txtFamilyName.Text, groupNumber));
                }
            }
            else {
                bool fExist = false;

                if (type == "family")
                {
                    Family existFamily = null;
                    foreach (Family x in FamilyStores.AllFamilies)
                    {
                        // Matched as text, e.g. FamilyIndex 3 matches index "3".
                        if (x.FamilyIndex.ToString() == index)
                        {
                            fExist = true;
                            existFamily = x;
                            break;
                        }                        
                    }
                    if (fExist)
                    {
                        existFamily.FamilyName = txtFamilyName.Text;
                        existFamily.NumberOfAdults = numOfAdult;
                        existFamily.NumberOfKids = numOfKids;
                        existFamily.TotalMembers = totalMembers;
                    }
                    else
                        FamilyStores.AllFamilies.Add(new Family(Convert.ToInt16(index), txtFamilyName.Text, numOfAdult, numOfKids, totalMembers));
                }
                else 
                {
                    bool gExist = false;
                    Group existGroup=null;
                    foreach (Group x in GroupStores.AllGroups)
                    {
                        if (x.GroupIndex.ToString() == index)
                        {
                            gExist = true;
                            existGroup = x;
                            break;
                        }
                    }
                    if (gExist)
                    {
                        existGroup.GroupName = txtFamilyName.Text;
                        existGroup.NumberOfPeople = groupNumber;
                    }
                    else
                        GroupStores.AllGroups.Add(new Group(Convert.ToInt16(index), txtFamilyName.Text, groupNumber));
                }
            }
            // The button label set in OnNavigatedTo decides between moving on and finishing. When
            // only one entry is requested, the first page is also the last, so its values are not
            // saved as defaults.
            if(btnNext.Content.ToString() != AppResources.EachPay)
            {
                if (index == "1")
                {
                    // Each key uses the indexer if it was found on load and Add otherwise, since
                    // Add fails on a key that already exists.
                    if (myFamilyNameExist)
                    {
                        userSettings["MyFamilyName"] = this.txtFamilyName.Text;
                    }
                    else
                        userSettings.Add("MyFamilyName", this.txtFamilyName.Text);



                    // Only the boxes shown for this layout are saved: adults and kids with
                    // countkid "1", otherwise the single count under the member key.
                    if (countkid == "1")
                    {

                        if (myFamilyAdultsExist)
                        {
                            userSettings["MyFamilyAdults"] = this.txtNumberOfPeople.Text;
                        }
                        else
                            userSettings.Add("MyFamilyAdults", this.txtNumberOfPeople.Text);


                        if (myFamilyKidsExist)
                        {
                            userSettings["MyFamilyKids"] = this.txtNumberOfKids.Text;
                        }
                        else
                            userSettings.Add("MyFamilyKids", this.txtNumberOfKids.Text);
                    }
                    else
                        if (myFamilyMembersExist)
                        {
                            userSettings["MyFamilyMember"] = this.txtNumberOfPeople.Text;
                        }
                        else
                            userSettings.Add("MyFamilyMember", this.txtNumberOfPeople.Text);

                }

                // Carries the type, count, bill and rate settings forward unchanged with the next
                // index, e.g. index=3 after page 2.
                string navigateTo = "/InformationDetails.xaml?type="+type + "&number=" + noOfGroup.ToString() +
                                    "&index=" + intIndex.ToString() + "&eachPay=" + Decimal.Round(Convert.ToDecimal(eachPay),2)  +
                                    "&billAmount=" + billAmount + "&totalToPay=" + Decimal.Round(Convert.ToDecimal(totalToPay),2).ToString()+
                                     "&eachPayTips=" + Decimal.Round(Convert.ToDecimal(eachPayTips),2).ToString() + "&eachPayTax=" + Decimal.Round(Convert.ToDecimal(eachPayTax),2).ToString() +
                                     "&share=" + share + "&countkid=" + countkid +
                                     "&isAfterTax=" + isAfterTax + "&tax=" + taxPercentage +
                                     "&tip=" + tipsPercentage;

                NavigationService.Navigate(new Uri(navigateTo, UriKind.Relative));
            }
            else
            {

                double numberOfPeople = Convert.ToDouble(noOfPeople);
                // Only tax treats an empty value as zero.
                double tax = taxPercentage == string.Empty ? 0.0:Convert.ToDouble(taxPercentage);
                double tip = Convert.ToDouble(tipsPercentage);
                // isAfterTax "1" sets the tax-after flag; any other value clears it.
                bool taxAfter = isAfterTax == "1"? true:false;
                double bill = Convert.ToDouble(billAmount);

                if (type == "family")
                {
                    // The sharing flag is true for any share value other than "equal"; the family
                    // call also passes whether kids were counted separately.
                    FamilyStores.GetFamilyResults(bill, tax, tip, taxAfter, share != "equal", countkid == "1");
                }
                if (type == "group")
                {
                    GroupStores.GetGroupResults(bill, tax, tip, taxAfter, share != "equal");
                   
                }
                

                // The results page receives the type and allresult=1.
                string navigateTo = "/EachToPay.xaml?type=" + type + "&allresult=1";

                NavigationService.Navigate(new Uri(navigateTo, UriKind.Relative));
            }
            
            Cursor = Cursors.None;
        }

        /// <summary>
        /// Selecting all on tap lets typing replace the prefilled value.
        /// </summary>
        private void txtNumberOfPeople_Tap(object sender, GestureEventArgs e)
        {
            this.txtNumberOfPeople.SelectAll();
        }

        private void txtNumberOfKids_Tap(object sender, GestureEventArgs e)
        {
            this.txtNumberOfKids.SelectAll();
        }

        private void txtFamilyName_Tap(object sender, GestureEventArgs e)
        {
            this.txtFamilyName.SelectAll();
        }
    }
}
