/*
 * Splits a bill evenly among a typed number of people. The constructor fills the tax and tip boxes
 * from isolated-storage settings, or with 12 and 15 when none are saved. Loading, focus and tax
 * edits show or hide the choice of tipping before or after tax. The button validates the inputs in
 * order, computes the total and each person's share, tip and tax, saves the percentages, and
 * passes the rounded figures to EachToPay.xaml in the query string.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Windows;

namespace SmartSplitBill
{
    public partial class NumberOfPeople : PhoneApplicationPage
    {
        /// <summary>
        /// Persists across app runs; the two percentage keys hold the text boxes' strings exactly
        /// as typed.
        /// </summary>
        IsolatedStorageSettings userSettings = IsolatedStorageSettings.ApplicationSettings;

        double noOfPeople;
        double taxPercentage;
        double tipsPercentage;
        bool isAfterTax;
        double billAmount;
        /// <summary>
        /// Must be set before GetTotalToPay runs, because its before-tax branch reads this field
        /// rather than a parameter.
        /// </summary>
        double billBeforeTax;
        double totalToPay;
        double eachPay;
        double eachPayTax;
        double eachPayTips;

        /// <summary>
        /// These flags record whether each setting key exists, from when the page was built or from
        /// the save step's first Add. The save step uses them to pick between the indexer and Add,
        /// because Add throws on a key that is already present.
        /// </summary>
        bool taxKeyExist;
        bool tipsKeyExist;

        public NumberOfPeople()
        {
            InitializeComponent();

            this.GotFocus += new RoutedEventHandler(NumberOfPeople_GotFocus);
            this.Loaded += new RoutedEventHandler(NumberOfPeople_Loaded);

            try
            {
                // The indexer throws KeyNotFoundException for a missing key, which routes to the
                // default. The cast to string matches the save step, which stores only strings.
                string taxValue = (string)userSettings["taxPercentage"];
                txtTaxPercentage.Text = taxValue;
                taxKeyExist = true;
            }
            catch (KeyNotFoundException)
            {
                // With no saved value the flag stays false, so the first save uses Add.
                txtTaxPercentage.Text = "12";
            }

            try
            {
                string tipsValue = (string)userSettings["tipsPercentage"];
                txtTipsPercentage.Text = tipsValue;
                tipsKeyExist = true;
            }
            catch (KeyNotFoundException)
            {
                txtTipsPercentage.Text = "15";
            }
        }

        private void NumberOfPeople_Loaded(object sender, RoutedEventArgs e)
        {
            // Calls the TextChanged handler directly, with null arguments it never reads, to set
            // the radio buttons for the text loaded from settings.
            txtTaxPercentage_TextChanged(sender, null);
        }

        private void NumberOfPeople_GotFocus(object sender, RoutedEventArgs e)
        {
            // GotFocus is routed, so this runs whenever a control within the page takes focus.
            txtTaxPercentage_TextChanged(sender, null);
        }

        /// <summary>
        /// Checks run for people, tips, tax, then bill. The first failure shows a message, focuses
        /// that box and returns before anything is computed or saved.
        /// </summary>
        private void btnEachPay_Click(object sender, RoutedEventArgs e)
        {
            // Empty check
            if (txtNumberOfPeople.Text == string.Empty)
            {
                MessageBox.Show(AppResources.NumberOfPeopleMustEnnter);
                txtNumberOfPeople.Focus();
                return;
            }

            // Must be Numeric check.
            try
            {
                // ToInt16 throws for text like "2.5" or for values past 32767, so both are
                // reported as not numeric.
                Convert.ToInt16(txtNumberOfPeople.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MustBeNumeric);
                txtNumberOfPeople.Focus();
                return;
            }

            // Can't be zero
            if (Convert.ToInt16(txtNumberOfPeople.Text) == 0)
            {
                MessageBox.Show(AppResources.NumberOfPeopleNotZero);
                txtNumberOfPeople.Focus();
                return;
            }

            // Tips Empty check
            if (txtTipsPercentage.Text == string.Empty)
            {
                MessageBox.Show(AppResources.TipsMustEnter);
                txtTipsPercentage.Focus();
                return;
            }

            // Must be Numeric check.
            try
            {
                Convert.ToDouble(txtTipsPercentage.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MustBeNumeric);
                txtTipsPercentage.Focus();
                return;
            }

            // Tax Percentage
            if (txtTaxPercentage.Text == string.Empty)
            {
                // An empty tax box means 0%, so billBeforeTax equals the bill and the tax share is
                // 0.
                taxPercentage = 0;
            }
            else
            {
                try
                {
                    Convert.ToDouble(txtTaxPercentage.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show(AppResources.MustBeNumeric);
                    txtTaxPercentage.Focus();
                    return;
                }

                taxPercentage = Convert.ToDouble(txtTaxPercentage.Text);
            }

            // Bill amount check
            if (txtBillAmount.Text == string.Empty)
            {
                MessageBox.Show(AppResources.BillMustEnter);
                txtBillAmount.Focus();
                return;
            }

            try
            {
                Convert.ToDouble(txtBillAmount.Text);
            }
            catch (Exception)
            {
                MessageBox.Show(AppResources.MustBeNumeric);
                txtBillAmount.Focus();
                return;
            }

            noOfPeople = Convert.ToDouble(txtNumberOfPeople.Text);
            tipsPercentage = Convert.ToDouble(txtTipsPercentage.Text);
            // This is read even when the radio buttons are hidden; at 0% tax both formulas give
            // the same total.
            isAfterTax = (bool)radTipsOnAfterTax.IsChecked;
            billAmount = Convert.ToDouble(txtBillAmount.Text);
            // Worked example: a 112 bill at 12% tax, with a 15% tip after tax and 4 people, gives
            // billBeforeTax 100, total 128.8, each 32.2, tips 4.2 and tax 3.
            billBeforeTax = billAmount / (1 + (taxPercentage / 100));
            totalToPay = GetTotalToPay(billAmount, tipsPercentage, isAfterTax, taxPercentage);
            eachPay = totalToPay / noOfPeople;
            eachPayTips = (totalToPay - billAmount) / noOfPeople;
            // Equals (bill minus billBeforeTax) divided by the number of people, since
            // billBeforeTax times the rate is the tax backed out.
            eachPayTax = (billBeforeTax * (taxPercentage / 100)) / noOfPeople;

            // Settings are written only after every check passes, so an invalid entry is never
            // saved.
            if (taxKeyExist)
            {
                userSettings["taxPercentage"] = txtTaxPercentage.Text;
            }
            else
            {
                userSettings.Add("taxPercentage", txtTaxPercentage.Text);
                taxKeyExist = true;
            }

            if (tipsKeyExist)
            {
                userSettings["tipsPercentage"] = txtTipsPercentage.Text;
            }
            else
            {
                userSettings.Add("tipsPercentage", txtTipsPercentage.Text);
                tipsKeyExist = true;
            }

            // Math.Round on a decimal rounds midpoints to even, so 2.345 becomes 2.34. The bill
            // amount goes through as the raw typed text.
            NavigationService.Navigate(new Uri("/EachToPay.xaml?&type=people" +
                "&eachPay=" + Math.Round(Convert.ToDecimal(eachPay), 2) + "&billAmount=" + txtBillAmount.Text + "&totalToPay=" + Math.Round(Convert.ToDecimal(totalToPay), 2).ToString() +
                "&eachPayTips=" + Math.Round(Convert.ToDecimal(eachPayTips), 2).ToString() + "&eachPayTax=" + Math.Round(Convert.ToDecimal(eachPayTax), 2).ToString(), UriKind.Relative));
        }

        /// <summary>
        /// totalBill is the tax-inclusive amount. After tax, the tip applies to it; otherwise the
        /// tip applies to the billBeforeTax field.
        /// </summary>
        private double GetTotalToPay(double totalBill, double tipsPercentage, bool afterTax, double taxPercentage)
        {
            double totalToPay = 0;

            if (afterTax)
            {
                totalToPay = totalBill * (1 + (tipsPercentage / 100));
            }
            else
            {
                totalToPay = (billBeforeTax * (tipsPercentage / 100)) + totalBill;
            }

            return totalToPay;
        }

        private void txtNumberOfPeople_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Selecting all on tap lets the next keystrokes replace the whole value.
            txtNumberOfPeople.SelectAll();
        }

        private void txtTaxPercentage_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            txtTaxPercentage.SelectAll();
        }

        private void txtTipsPercentage_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            txtTipsPercentage.SelectAll();
        }

        private void txtBillAmount_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            txtBillAmount.SelectAll();
        }

        /// <summary>
        /// Hides both tip-basis buttons when there is no tax, meaning the box is empty or parses to
        /// zero, such as "0.00". Text that does not parse as a decimal leaves them visible.
        /// </summary>
        private void txtTaxPercentage_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Set the visiblitiy for the RadioButtons.
            if (txtTaxPercentage.Text == string.Empty)
            {
                radTipsOnAfterTax.Visibility = System.Windows.Visibility.Collapsed;
                radTipsOnBeforeTax.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (decimal.TryParse(txtTaxPercentage.Text, out decimal taxValue) && taxValue == 0)
            {
                radTipsOnAfterTax.Visibility = System.Windows.Visibility.Collapsed;
                radTipsOnBeforeTax.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                radTipsOnAfterTax.Visibility = System.Windows.Visibility.Visible;
                radTipsOnBeforeTax.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
