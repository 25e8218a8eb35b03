/*
 * Start page that routes each button elsewhere: per-person splitting, family or group entry
 * starting at index 0, the About page, or exit.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace SmartSplitBill
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
        }

        private void btnByNumberOfPeople_Click(object sender, RoutedEventArgs e)
        {
                NavigationService.Navigate(new Uri("/NumberOfPeople.xaml", UriKind.Relative));
        }

        private void btnByFamily_Click(object sender, RoutedEventArgs e)
        {
            // Family and group share one target page, told apart by the type value.
            NavigationService.Navigate(new Uri("/FamilyOrGroup.xaml?type=family&index=0", UriKind.Relative));
        }

        private void btnByGroup_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/FamilyOrGroup.xaml?type=group&index=0", UriKind.Relative));
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Not caught here; the App's unhandled-exception handler only breaks into an attached
            // debugger and leaves it unhandled, so the runtime ends the app.
            throw new Exception("ExitAppException"); // Exit the application:
        }

        private void bntAbout_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }
    }
}
