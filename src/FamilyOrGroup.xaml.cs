/*
 * Collects a bill amount, tax and tip percentages and a count of families or groups, works out
 * each share's payment, and passes the results to another page in the query string. The "type"
 * query value read in OnNavigatedTo sets up the page for families or groups, and later picks the
 * labels, messages, kid check box and target page. The constructor restores the last tax and tip
 * percentages from application settings. btnNext_Click validates the inputs in order, sets
 * billBeforeTax before calling GetTotalToPay (which reads that field), saves the percentages and
 * navigates, while the tax box's TextChanged handler, also run on load and focus, shows the
 * tip-basis choice only for nonzero tax.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Collections.Generic;

namespace SmartSplitBill
{
    public partial class FamilyOrGroup : PhoneApplicationPage
    {
        /// <summary>
        /// Set from the "type" query value; only "family" is tested, so any other value, or none
        /// (TryGetValue then leaves it null), gets the group wording and behaviour.
        /// </summary>
        string type;
        /// <summary>
        /// Only the presence of this query value is checked; its branch sets the same title and
        /// label as the type check does.
        /// </summary>
        string index;

        /// <summary>
        /// Parsed from txtNumberOfGroup and copied into noOfPeople, which divides every per-share
        /// amount.
        /// </summary>
        double noOfGroup;
        double noOfPeople;
        double taxPercentage;
        double tipsPercentage;
        bool isAfterTax;
        double billAmount;
        /// <summary>
        /// Must be set before GetTotalToPay runs, because that method's before-tax branch reads
        /// this field rather than a parameter.
        /// </summary>
        double billBeforeTax;
        double totalToPay;
        double eachPay;
        double eachPayTax;
        double eachPayTips;
        /// <summary>
        /// True once the settings key is known to exist, either found in the constructor or added
        /// in btnNext_Click.
        /// </summary>
        bool taxKeyExist;
        bool tipsKeyExist;
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;     
        public FamilyOrGroup()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FamilyOrGroup_Loaded);
            this.GotFocus += new RoutedEventHandler(FamilyOrGroup_GotFocus);

            // A missing key throws KeyNotFoundException, which marks a first run; the defaults of
            // 12 and 15 are only shown, and are not written to settings until Next succeeds.
            try
            {
                string taxPer = (string)userSettings["taxPercentage"];
                txtTaxPercentage.Text = taxPer;
                taxKeyExist = true;
            }
            catch (KeyNotFoundException)
            {
                txtTaxPercentage.Text = "12";
            }

            try
            {
                string tipsPer = (string)userSettings["tipsPercentage"];
                txtTipsPercentage.Text = tipsPer;
                tipsKeyExist = true;
            }
            catch (KeyNotFoundException)
            {
                txtTipsPercentage.Text = "15";
            }


            // Same text radShareEqually_Checked sets; radShareByHeadCount_Checked replaces it with
            // ButtonNext because that path leads to a details page instead.
            this.btnNext.Content = AppResources.EachPay;


        }

        /// <summary>
        /// GotFocus is a routed event, so this runs whenever any control on the page gains focus;
        /// with Loaded it reapplies the tax-based visibility of the tip radio buttons, passing null
        /// args that the handler never reads.
        /// </summary>
        void FamilyOrGroup_GotFocus(object sender, RoutedEventArgs e)
        {
            this.txtTaxPercentage_TextChanged(sender, null);
        }

        void FamilyOrGroup_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtTaxPercentage_TextChanged(sender, null);
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (base.NavigationContext.QueryString.TryGetValue("type", out type))
            {
                if (type == "family")
                {
                    this.PageTitle.Text = AppResources.SplitByFamily;
                    this.lblNumberOfFamilyOrGroup.Text = AppResources.NumberOfFamily;
                    
                }
                else
                {
                    this.PageTitle.Text = AppResources.SplitByGroup;
                    this.lblNumberOfFamilyOrGroup.Text = AppResources.NumberOfGroup;
                }
            }

            if (base.NavigationContext.QueryString.TryGetValue("index", out index))
            {
                if (type == "family")
                {
                    this.PageTitle.Text = AppResources.SplitByFamily;
                    this.lblNumberOfFamilyOrGroup.Text = AppResources.NumberOfFamily;
                }
                else
                {
                    this.PageTitle.Text = AppResources.SplitByGroup;
                    this.lblNumberOfFamilyOrGroup.Text = AppResources.NumberOfGroup;
                }
            }


        }

        /// <summary>
        /// Head-count sharing navigates to InformationDetails.xaml, so the button reads ButtonNext;
        /// the kid check box is shown only for families, and its state is sent there as countkid.
        /// </summary>
        private void radShareByHeadCount_Checked(object sender, RoutedEventArgs e)
        {
            if (type == "family")
            {
                this.chkKidCountHalf.Visibility = Visibility.Visible;
            }

             this.btnNext.Content = AppResources.ButtonNext;
        }

        private void radShareEqually_Checked(object sender, RoutedEventArgs e)
        {
            // The check box may not exist yet when this handler first runs, so nothing is touched
            // until it does.
            if (this.chkKidCountHalf != null)
            {
                if (type == "family")
                {
                    this.chkKidCountHalf.Visibility = Visibility.Collapsed;
                }

               this.btnNext.Content = AppResources.EachPay;
            
            }
        }

        /// <summary>
        /// Checks the fields in a fixed order (number, tax, tips, bill) and stops at the first
        /// failure with a message and focus on that box. Nothing is computed, saved or navigated to
        /// until all checks pass.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            string msg = string.Empty;
            if (type == "family")
            {
                msg = AppResources.NumberOfFamilyMustEnter;
            }
            else 
            {
                msg = AppResources.NumberOfGroupPeopleMustEnter;
            }
            if (this.txtNumberOfGroup.Text == string.Empty)
            {
                MessageBox.Show(msg);
                this.txtNumberOfGroup.Focus();
            }
            else 
            {
                try
                {
                    // Int16 parsing rejects decimals and text with FormatException and values
                    // beyond 32767 with OverflowException, and both show the same MustBeNumeric
                    // message. The value is parsed again as a double below.
                    Convert.ToInt16(this.txtNumberOfGroup.Text);
                }
                catch (Exception) 
                {
                    MessageBox.Show(AppResources.MustBeNumeric);
                    this.txtNumberOfGroup.Focus();
                    return;
                }

                // Only 1 to 10 is accepted, so the later divisions by noOfPeople never divide by
                // zero.
                if (Convert.ToInt16(this.txtNumberOfGroup.Text) < 1 || Convert.ToInt16(this.txtNumberOfGroup.Text) > 10)
                {
                    MessageBox.Show(AppResources.Number1to10);
                    this.txtNumberOfGroup.Focus();
                    return;
                }
                else {
                    // Empty tax counts as 0%, unlike empty tips, which is an error; at 0%
                    // billBeforeTax equals the bill and eachPayTax is 0.
                    if (this.txtTaxPercentage.Text == string.Empty)
                    {
                        taxPercentage = 0;                       
                    }
                    else
                    {
                        try 
                        {
                            Convert.ToDouble(this.txtTaxPercentage.Text);
                        }
                        catch (Exception) 
                        {
                            MessageBox.Show(AppResources.MustBeNumeric);
                            this.txtTaxPercentage.Focus();
                            return;
                        }

                        taxPercentage = Convert.ToDouble(this.txtTaxPercentage.Text);
                    }
                    

                    if (this.txtTipsPercentage.Text == string.Empty)
                    {
                        MessageBox.Show(AppResources.TipsMustEnter);
                        this.txtTipsPercentage.Focus();
                        return;
                    }
                    else {
                        try 
                        {
                            Convert.ToDouble(this.txtTipsPercentage.Text);
                        }
                        catch (Exception) 
                        {
                            MessageBox.Show(AppResources.MustBeNumeric);
                            this.txtTipsPercentage.Focus();
                            return;
                        }

                        if (this.txtBillAmount.Text == string.Empty)
                        {
                            MessageBox.Show(AppResources.BillMustEnter);
                            this.txtBillAmount.Focus();
                            return;
                        }
                        else 
                        {
                            try 
                            {
                                Convert.ToDouble(this.txtBillAmount.Text);
                            }
                            catch (Exception) 
                            {
                                MessageBox.Show(AppResources.MustBeNumeric);
                                this.txtBillAmount.Focus();
                                return;
                            }

                            noOfGroup = Convert.ToDouble(this.txtNumberOfGroup.Text);
                            noOfPeople = noOfGroup;
                            tipsPercentage = Convert.ToDouble(this.txtTipsPercentage.Text);
                            // The radio is read even when hidden. That does no harm, because at 0%
                            // tax both tip bases give the same total.
                            isAfterTax = this.radTipsOnAfterTax.IsChecked.Value;
                            billAmount = Convert.ToDouble(this.txtBillAmount.Text);

                            // The bill amount is taken to include tax, so the pre-tax amount is
                            // backed out by dividing. Example: a 112 bill at 12% tax gives 112 /
                            // 1.12 = 100.
                            billBeforeTax = billAmount / (1 + taxPercentage / 100);


                            // Example with a 112 bill, 12% tax, 15% tips after tax and 4 shares:
                            // total 128.8, eachPay 32.2, eachPayTips 16.8 / 4 = 4.2, eachPayTax
                            // 100 × 0.12 / 4 = 3.
                            totalToPay = GetTotalToPay(billAmount, tipsPercentage, isAfterTax, taxPercentage);
                            eachPay = totalToPay / noOfPeople;
                            // Tips are whatever the total adds on top of the bill, so this holds
                            // for both GetTotalToPay branches.
                            eachPayTips = (totalToPay - billAmount) / noOfPeople;
                            eachPayTax = billBeforeTax * (taxPercentage / 100) / noOfPeople;



                            // Add throws if the key is already present, so the flags set in the
                            // constructor, or after the first Add, choose between overwriting the
                            // entry and adding it.
                            if (taxKeyExist == true)
                            {
                                userSettings["taxPercentage"] = this.txtTaxPercentage.Text;
                            }
                            else {
                                userSettings.Add("taxPercentage", this.txtTaxPercentage.Text);
                                taxKeyExist = true;
                            }

                            if (tipsKeyExist == true)
                            {
                                userSettings["tipsPercentage"] = this.txtTipsPercentage.Text;
                            }
                            else {
                                userSettings.Add("tipsPercentage", this.txtTipsPercentage.Text);
                                tipsKeyExist = true;
                            }

                            // Head count goes to InformationDetails.xaml with index=1 plus the
                            // count, tax, tip and isAfterTax values; equal sharing goes straight
                            // to EachToPay.xaml with only the computed amounts. Money values are
                            // rounded to 2 places by decimal.Round, which rounds midpoints to even
                            // (2.125 becomes 2.12), while billAmount, tax and tip are sent as
                            // typed.
                            if (type == "family")
                            {
                                if (this.radShareByHeadCount.IsChecked == true)
                                {
                                    // countkid is added only on the family head-count path; the
                                    // group head-count URL below has the same fields without it.
                                    this.NavigationService.Navigate(new Uri("/InformationDetails.xaml?type=family&number="+noOfGroup.ToString()+"&index=1&eachPay="+decimal.Round(Convert.ToDecimal(eachPay), 2)+"&billAmount=" 
                                        + this.txtBillAmount.Text+"&totalToPay="+decimal.Round(Convert.ToDecimal(totalToPay), 2)+"&eachPayTips="+decimal.Round(Convert.ToDecimal(eachPayTips),2)
                                        + "&eachPayTax=" + decimal.Round(Convert.ToDecimal(eachPayTax), 2) + "&share=" 
                                        + (this.radShareEqually.IsChecked==true ? "equal" : "headcount")+"&countkid="+(this.chkKidCountHalf.IsChecked==true ? "1": "0")
                                        + "&isAfterTax="+(this.isAfterTax ? "1":"0")+"&tax="+this.txtTaxPercentage.Text+"&tip="+this.txtTipsPercentage.Text,UriKind.Relative));
                                }
                                else 
                                {
                                    this.NavigationService.Navigate(new Uri("/EachToPay.xaml?type=family&eachPay=" + decimal.Round(Convert.ToDecimal(eachPay), 2)
                                        + "&billAmount=" + this.txtBillAmount.Text + "&totalToPay=" + decimal.Round(Convert.ToDecimal(totalToPay), 2) + "&eachPayTips=" + decimal.Round(Convert.ToDecimal(eachPayTips), 2)
                                        + "&eachPayTax=" + decimal.Round(Convert.ToDecimal(eachPayTax), 2) + "&share="
                                        + (this.radShareEqually.IsChecked == true ? "equal" : "headcount"), UriKind.Relative));
                                }
                            }
                            else 
                            {
                                if (this.radShareByHeadCount.IsChecked == true)
                                {
                                    this.NavigationService.Navigate(new Uri("/InformationDetails.xaml?type=group&number=" + noOfGroup.ToString() + "&index=1&eachPay=" + decimal.Round(Convert.ToDecimal(eachPay), 2) + "&billAmount="
                                        + this.txtBillAmount.Text + "&totalToPay=" + decimal.Round(Convert.ToDecimal(totalToPay), 2) + "&eachPayTips=" + decimal.Round(Convert.ToDecimal(eachPayTips), 2)
                                        + "&eachPayTax=" + decimal.Round(Convert.ToDecimal(eachPayTax), 2) + "&share="
                                        + (this.radShareEqually.IsChecked == true ? "equal" : "headcount")
                                        + "&isAfterTax=" + (this.isAfterTax ? "1" : "0") + "&tax=" + this.txtTaxPercentage.Text + "&tip=" + this.txtTipsPercentage.Text, UriKind.Relative));
                                }
                                else
                                {
                                    this.NavigationService.Navigate(new Uri("/EachToPay.xaml?type=group&eachPay=" + decimal.Round(Convert.ToDecimal(eachPay), 2)
                                        + "&billAmount=" + this.txtBillAmount.Text + "&totalToPay=" + decimal.Round(Convert.ToDecimal(totalToPay), 2) + "&eachPayTips=" + decimal.Round(Convert.ToDecimal(eachPayTips), 2)
                                        + "&eachPayTax=" + decimal.Round(Convert.ToDecimal(eachPayTax), 2) + "&share="
                                        + (this.radShareEqually.IsChecked == true ? "equal" : "headcount"), UriKind.Relative));
                                }
                            }
                        }

                    
                    }

                }

            }
            

        }

        /// <summary>
        /// After tax, the tip applies to the full bill: 112 at 15% gives 128.8. Before tax, it
        /// applies to billBeforeTax, which the caller must already have set: 100 × 0.15 + 112 =
        /// 127. At 0% tax the two results are equal.
        /// </summary>
        private double GetTotalToPay(double totalBill, double tipsPercentage, bool afterTax, double taxPercentage)
        {
            double total = 0;
            if (afterTax)
            {
                total = totalBill * (1 + tipsPercentage / 100);
            }
            else
            {
                total = billBeforeTax * (tipsPercentage / 100) + totalBill;
            }

            return total;
        }

        /// <summary>
        /// Each of the four tap handlers selects its box's whole text, so the next keystroke
        /// replaces the old value instead of appending to it.
        /// </summary>
        private void txtNumberOfGroup_Tap(object sender, GestureEventArgs e)
        {
            this.txtNumberOfGroup.SelectAll();
        }

        private void txtTaxPercentage_Tap(object sender, GestureEventArgs e)
        {
            this.txtTaxPercentage.SelectAll();
        }

        private void txtTipsPercentage_Tap(object sender, GestureEventArgs e)
        {
            this.txtTipsPercentage.SelectAll();
        }

        private void txtBillAmount_Tap(object sender, GestureEventArgs e)
        {
            this.txtBillAmount.SelectAll();
        }

        /// <summary>
        /// Hides both tip-basis radio buttons when the tax box is empty or parses to zero, since
        /// both bases then give the same total. Any other text shows them, including text that
        /// fails to parse, which btnNext_Click reports later. decimal.TryParse is used so that bad
        /// input here never throws.
        /// </summary>
        private void txtTaxPercentage_TextChanged(object sender, TextChangedEventArgs e)
        {
            decimal taxValue;
            if (this.txtTaxPercentage.Text == string.Empty)
            {
                this.radTipsOnAfterTax.Visibility = Visibility.Collapsed;
                this.radTipsOnBeforeTax.Visibility = Visibility.Collapsed;
            }
            else
            {                
                if (decimal.TryParse(this.txtTaxPercentage.Text, out taxValue) && taxValue == 0)
                {
                    this.radTipsOnAfterTax.Visibility = Visibility.Collapsed;
                    this.radTipsOnBeforeTax.Visibility = Visibility.Collapsed;
                }
                else 
                {
                    this.radTipsOnAfterTax.Visibility = Visibility.Visible;
                    this.radTipsOnBeforeTax.Visibility = Visibility.Visible;
                }                
            }
        }

    }
}
