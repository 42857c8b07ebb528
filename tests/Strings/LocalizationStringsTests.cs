/*
 * Checks the string lookups: LocalizationStrings.GetString returns a key's text, or null for a key
 * without text, and a DataNetStrings property returns its text whole.
 */
using IxtaVex.Strings;
using LocalizationLibrary;
using Xunit;

namespace Tests.Strings
{
    public class LocalizationStringsTests
    {
        [Fact]
        public void GetStringGivesTheKnownText()
        {
            Assert.Equal("Selected Object doesn't exist", LocalizationStrings.GetString("MSG353"));
        }

        [Fact]
        public void GetStringGivesNullForAKeyWithoutText()
        {
            // MSG928 is a VelmeRixStrings key, so both string tables are searched.
            Assert.Null(LocalizationStrings.GetString("MSG928"));
        }

        [Fact]
        public void DataNetStringsPropertyKeepsItsLineBreak()
        {
            // The expected text spells the break as \r\n, so the property's text must match it
            // exactly.
            Assert.Equal("Can not exchange series.\r\nOnly one series selected.", DataNetStrings.MSG1165);
        }
    }
}
