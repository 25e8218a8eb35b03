using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Marketplace;
using WindowsPhone;
using Xunit;

// The tests share static state (Application.Current, the stores, the settings).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartSplitBill.Tests
{
    // Runs the app on the stand-in phone, as the phone shell does.
    internal static class Phone
    {
        private static StringWriter printed;

        // A new app on a phone where nothing is saved; the store's licence answers trial unless
        // the test sets it to full.
        public static void Start(bool trial = true)
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
            LicenseInformation.Trial = trial;
            Restart();
        }

        // The app started again, with what it saved before.
        public static void Restart()
        {
            printed = new StringWriter();
            Console.SetOut(printed);
            Device.Start(() => new App());
        }

        // The MESSAGE and MARKETPLACE lines printed since the last call.
        public static string Printed()
        {
            string text = printed.ToString();
            printed.GetStringBuilder().Clear();
            return text;
        }
    }
}
