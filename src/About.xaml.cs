/*
 * Code-behind for the About page; it only builds the page from its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace SmartSplitBill
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }
    }
}
