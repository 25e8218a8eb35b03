/*
 * Checks the main page's layout, the About page with its version, and both ways the app closes.
 */
using WindowsPhone;
using Xunit;

namespace SmartSplitBill.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnMainPageAndAboutThroughItsButton()
        {
            Phone.Start();
            Assert.Equal("== MainPage ==\nSMART SPLIT BILL\nsplit bill\n[btnByNumberOfPeople] By number of people\n[btnByFamily] By family\n"
                + "[btnByGroup] By group\n[bntAbout] About\n[btnExit] Exit\n", Device.Screen());

            // The About button's name is bntAbout, as the main page text shows.
            Device.Tap("bntAbout");
            Assert.StartsWith("== About ==", Device.Screen());
            Assert.Contains("txtVersion = 1.0.1.0", Device.Screen());

            Device.Back();
            Assert.StartsWith("== MainPage ==", Device.Screen());
        }

        [Fact]
        public void ExitButtonAndBackOnTheFirstPageCloseTheApp()
        {
            Phone.Start();
            Device.Tap("btnExit");
            Assert.True(Device.IsClosed);

            // A fresh start puts the app back on the main page so Back can be checked there.
            Phone.Start();
            Device.Back();
            Assert.True(Device.IsClosed);
        }
    }
}
