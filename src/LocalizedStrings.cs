/*
 * Exposes a single static AppResources instance through an instance property, so every
 * LocalizedStrings object returns the same resources.
 */
namespace SmartSplitBill
{
    public class LocalizedStrings
    {
        private static AppResources localizedResources = new AppResources();

        public AppResources LocalizedResources
        {
            get { return localizedResources; }
        }

        public LocalizedStrings()
        {

        }
    }
}
