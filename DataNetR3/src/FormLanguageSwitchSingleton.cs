// Stands in for FormLanguageSwitchSingleton, an outside class declared by its callers in the namespace
// System.Globalization: it switches the UI culture of the calling thread, so the strings looked up after it
// come in that language.
using System.Threading;

namespace System.Globalization
{
    public sealed class FormLanguageSwitchSingleton
    {
        private static readonly FormLanguageSwitchSingleton _Instance = new FormLanguageSwitchSingleton();

        private FormLanguageSwitchSingleton() { }

        public static FormLanguageSwitchSingleton Instance
        {
            get { return _Instance; }
        }

        public void ChangeCurrentThreadUICulture(CultureInfo Culture)
        {
            Thread.CurrentThread.CurrentUICulture = Culture;
        }
    }
}
