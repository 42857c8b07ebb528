/*
 * Registers a result collector as the search engine's server and the module's SearchFor as its
 * client, searches for "ROOM", and checks that only the logger whose comment contains it comes
 * back, labelled as a comment match.
 */
using System.Collections.Generic;
using System.Threading;
using IxtaVex.SearchEngine;
using IxtaVex.Settings;
using Xunit;

namespace Tests.IxtaVexTests
{
    public class SearchTests
    {
        [Fact]
        public void SearchEngineFindsDevicesByName()
        {
            TestLogger Cold = new TestLogger { Comment = "Cold room 2", SerialNumber = 1001 };
            TestLogger Hall = new TestLogger { Comment = "Entrance hall", SerialNumber = 1002 };
            TestDeviceModule Module = new TestDeviceModule(Cold, Hall);
            List<SearchResult> Found = new List<SearchResult>();
            ManualResetEvent First = new ManualResetEvent(false);
            Search Engine = SettingsFile.BaseSettings.SearchMechanism;
            // The callback may run on another thread than the test, so the list is locked both
            // here and when it is read below.
            Engine.SubscribeServer(r => { lock (Found) Found.Add(r); First.Set(); }, () => { });
            Engine.SubscribeClient(Module.SearchFor);

            // Matching ignores case and finds the text anywhere in the name.
            Engine.InvokeSearch("ROOM", "code");
            Assert.True(First.WaitOne(5000));
            // Results arrive asynchronously; this pause lets any further match arrive before the
            // single-result check.
            Thread.Sleep(200);
            lock (Found)
            {
                Assert.Single(Found);
                Assert.Same(Cold, Found[0].Device);
                Assert.Equal("Comment:", Found[0].Subtitle);
                Assert.Equal("Cold room 2", Found[0].Description);
            }
        }
    }
}
