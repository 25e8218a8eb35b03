/*
 * Shows bill-split results on a pivot page whose ten slots each have fields for amount to pay,
 * total, bill or member count, tax and tips. On each navigation to the page, a trial check may
 * first send the user to the buy page. The query string then chooses the mode. When allresult is
 * "1", one slot is filled per family or group from the static FamilyStores or GroupStores results.
 * Otherwise only the first slot is filled, from values passed in the query string. In both modes,
 * pivot items past the filled slots are removed, and the home button opens the main page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace SmartSplitBill
{
    public partial class EachToPay : PhoneApplicationPage
    {
        /// <summary>
        /// Cleared after the first trial redirect, so later navigations to this same page instance
        /// skip the message and the buy page.
        /// </summary>
        private Boolean showBuyScreen = true;
        /// <summary>
        /// Only subscribes the Loaded handler after InitializeComponent; all values are filled in
        /// OnNavigatedTo.
        /// </summary>
        public EachToPay()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(EachToPay_Loaded);
        }

        private void EachToPay_Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // The trial check runs on every navigation, but the redirect happens once per page
            // instance because of showBuyScreen. The rest of this method still runs after the
            // Navigate call.
            if (LicenseHandler.CheckIsTrial() && showBuyScreen == true)
            {
                MessageBox.Show(AppResources.TrialMessage);
                NavigationService.Navigate(new Uri("/Buy.xaml", UriKind.Relative));
                showBuyScreen = false;
            }

            // The seven arrays below are parallel: index i in each one refers to the controls on
            // pivot item i, giving ten slots numbered 0 to 9. A result at index ten or beyond
            // would index past these arrays.
            TextBox[] txtAllEachToPay = {
                                            txtEachPayAmount, txtEachPayAmount1, txtEachPayAmount2, txtEachPayAmount3, txtEachPayAmount4
                                            ,txtEachPayAmount5, txtEachPayAmount6, txtEachPayAmount7, txtEachPayAmount8, txtEachPayAmount9
                                        };
            TextBox[] txtAllTotalToPay = {
                                            txtTotalToPay, txtTotalToPay1, txtTotalToPay2, txtTotalToPay3, txtTotalToPay4
                                            ,txtTotalToPay5, txtTotalToPay6, txtTotalToPay7, txtTotalToPay8, txtTotalToPay9
                                        };
            TextBlock[] lblAllTotalBillAmount = {
                                                    lblTotalBillAmount, lblTotalBillAmount1,lblTotalBillAmount2, lblTotalBillAmount3, lblTotalBillAmount4
                                                    ,lblTotalBillAmount5, lblTotalBillAmount6,lblTotalBillAmount7, lblTotalBillAmount8, lblTotalBillAmount9
                                                };
            TextBox[] txtAllTotalBillAnount = {
                                                txtTotalBillAmount, txtTotalBillAmount1, txtTotalBillAmount2, txtTotalBillAmount3, txtTotalBillAmount4
                                                ,txtTotalBillAmount5, txtTotalBillAmount6, txtTotalBillAmount7, txtTotalBillAmount8, txtTotalBillAmount9
                                              };
            TextBox[] txtAllEachPayTax = {
                                            txtEachPayTax,txtEachPayTax1,txtEachPayTax2,txtEachPayTax3,txtEachPayTax4
                                            ,txtEachPayTax5,txtEachPayTax6,txtEachPayTax7,txtEachPayTax8,txtEachPayTax9
                                         };
            TextBox[] txtAllEachPayTips = {
                                            txtEachPayTips, txtEachPayTips1, txtEachPayTips2, txtEachPayTips3, txtEachPayTips4
                                            ,txtEachPayTips5, txtEachPayTips6, txtEachPayTips7, txtEachPayTips8, txtEachPayTips9
                                          };
            TextBlock[] lblAllTaxes = {
                                            lblEachPayTax, lblEachPayTax1,lblEachPayTax2, lblEachPayTax3, lblEachPayTax4
                                            ,lblEachPayTax5, lblEachPayTax6, lblEachPayTax7, lblEachPayTax8, lblEachPayTax9
                                      };
            string eachPay, totalToPay, billAmount, eachPayTips, eachPayTax, type, share, allresult;

            // TryGetValue leaves a missing key's variable null. A null then fails the comparisons
            // below with "1", the type names or string.Empty.
            NavigationContext.QueryString.TryGetValue("type", out type);
            NavigationContext.QueryString.TryGetValue("share", out share);
            NavigationContext.QueryString.TryGetValue("eachPay", out eachPay);
            NavigationContext.QueryString.TryGetValue("totalToPay", out totalToPay);
            NavigationContext.QueryString.TryGetValue("billAmount", out billAmount);
            NavigationContext.QueryString.TryGetValue("eachPayTips", out eachPayTips);
            NavigationContext.QueryString.TryGetValue("eachPayTax", out eachPayTax);
            NavigationContext.QueryString.TryGetValue("allresult", out allresult);
            // A value of "1" shows every stored family or group result on its own pivot item. Any
            // other value, including a missing one, shows a single result built from the query
            // string.
            if (allresult == "1")
            {
                if (type == "family")
                {

                    // The loop is bounded by AllResults but reads names from AllFamilies at the
                    // same index, so the two lists are expected to line up entry for entry.
                    for (int i = 0; i < FamilyStores.AllResults.Count; i++)
                    {
                        string familyname = FamilyStores.AllFamilies[i].FamilyName;
                        // A blank name stays empty; any other name is wrapped in parentheses, e.g.
                        // Smith becomes (Smith), for use in both the header and the member label.
                        if (familyname != string.Empty)
                        {
                            familyname = "(" + familyname + ")";
                        }
                        // The first slot is labelled as the user's own family. Other slots combine
                        // the bracketed name with the number from the result's FamilyIndex.
                        if (i == 0)
                        {
                            ((PivotItem)pivDetails.Items[i]).Header = AppResources.MyFamily;
                        }
                        else
                        {
                            ((PivotItem)pivDetails.Items[i]).Header = familyname + " " + AppResources.TheFamilyNumber + FamilyStores.AllResults[i].FamilyIndex;
                        }
                        // A zero tax hides both the tax box and its label for that slot. A nonzero
                        // tax leaves their visibility as it already is.
                        if (FamilyStores.AllResults[i].TaxToBePaid == 0)
                        {
                            txtAllEachPayTax[i].Visibility = Visibility.Collapsed;
                            lblAllTaxes[i].Visibility = Visibility.Collapsed;
                        }
                        // Trial users see a full-version notice instead of the per-family amount;
                        // total, tax and tips are still filled.
                        if (LicenseHandler.CheckIsTrial())
                        {
                            txtAllEachToPay[i].Text = AppResources.OnlyAvailableForFullVersion;
                        }
                        else
                        {
                            // Decimal.Round to two places uses banker's rounding by default, so
                            // 12.345 becomes 12.34 and 12.355 becomes 12.36. ToString then formats
                            // with the current culture.
                            txtAllEachToPay[i].Text = Decimal.Round(Convert.ToDecimal(FamilyStores.AllResults[i].ShouldPayAmount), 2).ToString();
                        }
                        // Every slot shows the same overall total from FamilyStores, not a
                        // per-family value.
                        txtAllTotalToPay[i].Text = Decimal.Round(Convert.ToDecimal(FamilyStores.TotalToPay), 2).ToString();
                        lblAllTotalBillAmount[i].Text = AppResources.FamilyMembers + " " + familyname;
                        // In family mode this box shows the family's adult and kid counts instead
                        // of a bill amount.
                        txtAllTotalBillAnount[i].Text = AppResources.Adults + " " + FamilyStores.AllResults[i].NumberOfAdults.ToString()
                                                        + " " + AppResources.Kids + " " + FamilyStores.AllResults[i].NumberOfKids.ToString();
                        txtAllEachPayTax[i].Text = Decimal.Round(Convert.ToDecimal(FamilyStores.AllResults[i].TaxToBePaid), 2).ToString();
                        txtAllEachPayTips[i].Text = Decimal.Round(Convert.ToDecimal(FamilyStores.AllResults[i].TipsToBePaid), 2).ToString();
                    }
                    // Each pass removes the item just past the last result. With 3 results the
                    // loop runs 7 times, each time removing index 3, so a ten-item pivot ends with
                    // items 0 to 2. The guard stops removal once only result items remain.
                    for (int i = FamilyStores.AllResults.Count; i < 10; i++)
                    {
                        if (pivDetails.Items.Count > FamilyStores.AllResults.Count)
                        {
                            pivDetails.Items.RemoveAt(FamilyStores.AllResults.Count);
                        }
                    }
                }
                else
                {
                    // The loop is bounded by AllGroups but reads AllResults at the same index.
                    // Both lists must therefore share their order, and AllResults needs at least
                    // as many entries.
                    for (int i = 0; i < GroupStores.AllGroups.Count; i++)
                    {
                        string groupname = GroupStores.AllGroups[i].GroupName;
                        if (groupname != string.Empty)
                        {
                            groupname = "(" + groupname + ")";
                        }
                        // Unlike the family headers, group headers hold only the number; the
                        // bracketed group name goes into the label instead.
                        if (i == 0)
                        {
                            ((PivotItem)pivDetails.Items[i]).Header = AppResources.MyGroup;
                        }
                        else
                        {
                            ((PivotItem)pivDetails.Items[i]).Header = AppResources.TheGroupNumber + GroupStores.AllResults[i].GroupIndex;
                        }
                        if (GroupStores.AllResults[i].TaxToBePaid == 0)
                        {
                            txtAllEachPayTax[i].Visibility = Visibility.Collapsed;
                            lblAllTaxes[i].Visibility = Visibility.Collapsed;
                        }
                        if (LicenseHandler.CheckIsTrial())
                        {
                            txtAllEachToPay[i].Text = AppResources.OnlyAvailableForFullVersion;
                        }
                        else
                        {
                            txtAllEachToPay[i].Text = Decimal.Round(Convert.ToDecimal(GroupStores.AllResults[i].ShouldPayAmount), 2).ToString();
                        }
                        txtAllTotalToPay[i].Text = Decimal.Round(Convert.ToDecimal(GroupStores.TotalToPay), 2).ToString();
                        lblAllTotalBillAmount[i].Text = AppResources.NumberOfPeople + " " + groupname;
                        // Shows the group's head count where the bill amount would otherwise
                        // appear.
                        txtAllTotalBillAnount[i].Text = GroupStores.AllResults[i].NumberOfPeople.ToString();
                        txtAllEachPayTax[i].Text = Decimal.Round(Convert.ToDecimal(GroupStores.AllResults[i].TaxToBePaid), 2).ToString();
                        txtAllEachPayTips[i].Text = Decimal.Round(Convert.ToDecimal(GroupStores.AllResults[i].TipsToBePaid), 2).ToString();
                    }
                    // Same trimming as in the family branch, keyed on the group result count.
                    for (int i = GroupStores.AllResults.Count; i < 10; i++)
                    {
                        if (pivDetails.Items.Count > GroupStores.AllResults.Count)
                        {
                            pivDetails.Items.RemoveAt(GroupStores.AllResults.Count);
                        }
                    }
                }
            }
            else
            {
                // Headers are set only on an exact type match, so an unknown or missing type
                // leaves the first header unchanged.
                if (type == "people")
                {
                    ((PivotItem)pivDetails.Items[0]).Header = AppResources.EachPay;
                }
                if (type == "family")
                {
                    ((PivotItem)pivDetails.Items[0]).Header = AppResources.EachFamily;
                }
                if (type == "group")
                {
                    ((PivotItem)pivDetails.Items[0]).Header = AppResources.EachGroup;
                }
                // Tax is hidden when it is passed as empty or as a value that converts to zero. A
                // missing key gives null, which is not string.Empty, but Convert.ToDecimal turns a
                // null string into 0, so tax is hidden then too. A non-numeric value makes
                // Convert.ToDecimal throw a FormatException.
                if (eachPayTax == string.Empty)
                {
                    lblEachPayTax.Visibility = Visibility.Collapsed;
                    txtEachPayTax.Visibility = Visibility.Collapsed;
                }
                else if (Convert.ToDecimal(eachPayTax) == 0)
                {
                    lblEachPayTax.Visibility = Visibility.Collapsed;
                    txtEachPayTax.Visibility = Visibility.Collapsed;
                }
                // Only family and group amounts are withheld in trial mode; the plain per-person
                // amount is shown to everyone.
                if (type == "family" || type == "group")
                {
                    if (LicenseHandler.CheckIsTrial())
                    {
                        txtEachPayAmount.Text = AppResources.OnlyAvailableForFullVersion;
                    }
                    else
                    {
                        txtEachPayAmount.Text = eachPay;
                    }
                }
                else
                {
                    txtEachPayAmount.Text = eachPay;
                }
                // These strings are shown exactly as received, with no parsing or rounding.
                txtTotalToPay.Text = totalToPay;
                txtTotalBillAmount.Text = billAmount;
                txtEachPayTips.Text = eachPayTips;
                txtEachPayTax.Text = eachPayTax;

                // Removes index 1 up to nine times, leaving only the first pivot item, the one
                // just filled.
                for (int i = 1; i < 10; i++)
                {
                    if (pivDetails.Items.Count > 1)
                    {
                        pivDetails.Items.RemoveAt(1);
                    }
                }
            }
        }

        /// <summary>
        /// Navigates forward to the main page instead of going back, so this page stays on the back
        /// stack.
        /// </summary>
        private void btnHome_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }
    }
}
