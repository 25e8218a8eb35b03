/*
 * Store page: one button opens marketplace details through a MarketplaceDetailTask, the other
 * returns to the previous page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace SmartSplitBill
{
    public partial class Buy : PhoneApplicationPage
    {
         /// <summary>
         /// One task object per page instance, reused by every buy click.
         /// </summary>
         private MarketplaceDetailTask detailTask = new MarketplaceDetailTask();

        public Buy()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            detailTask.Show();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }
    }
}
