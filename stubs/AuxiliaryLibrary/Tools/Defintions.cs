// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Tools.Defintions.CountryInfo, the
// country dialing codes that the contact form offers and reads back from a phone number. Written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AuxiliaryLibrary.Tools
{
    public static class Defintions
    {
        public class CountryInfo
        {
            const string Table =
                "Argentina +54;Australia +61;Austria +43;Belgium +32;Brazil +55;Bulgaria +359;Canada +1;Chile +56;" +
                "China +86;Colombia +57;Croatia +385;Cyprus +357;Czech Republic +420;Denmark +45;Egypt +20;Estonia +372;" +
                "Finland +358;France +33;Germany +49;Greece +30;Hong Kong +852;Hungary +36;Iceland +354;India +91;" +
                "Indonesia +62;Ireland +353;Israel +972;Italy +39;Japan +81;Jordan +962;Korea +82;Latvia +371;" +
                "Lithuania +370;Luxembourg +352;Malaysia +60;Malta +356;Mexico +52;Netherlands +31;New Zealand +64;" +
                "Norway +47;Peru +51;Philippines +63;Poland +48;Portugal +351;Romania +40;Russia +7;Saudi Arabia +966;" +
                "Singapore +65;Slovakia +421;Slovenia +386;South Africa +27;Spain +34;Sweden +46;Switzerland +41;" +
                "Taiwan +886;Thailand +66;Turkey +90;Ukraine +380;United Arab Emirates +971;United Kingdom +44;" +
                "United States +1;Venezuela +58;Vietnam +84";

            public static readonly List<CountryInfo> Profiles = Table.Split(';')
                .Select(e => new CountryInfo { Country = e.Substring(0, e.LastIndexOf(' ')), DialingCode = e.Substring(e.LastIndexOf(' ') + 1) })
                .ToList();

            public string Country { get; set; }
            public string DialingCode { get; set; }

            /// <summary>
            /// The country whose dialing code the text starts with (the longest code that fits; the first country listed
            /// for a shared code), and in number the text after it. Null, with number the whole text, when none fits.
            /// </summary>
            public static CountryInfo RemoveDialingCode(string text, out string number)
            {
                number = text ?? "";
                string t = number;
                CountryInfo found = Profiles.Where(p => t.StartsWith(p.DialingCode, StringComparison.Ordinal))
                    .OrderByDescending(p => p.DialingCode.Length).FirstOrDefault();
                if (found != null)
                    number = t.Substring(found.DialingCode.Length);
                return found;
            }

            public override string ToString() { return Country; }
        }
    }
}
