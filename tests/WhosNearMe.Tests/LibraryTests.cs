/*
 * Checks the library's state that lives in files or comes from the radio. It covers settings
 * written and read back, friend IDs converted both ways, a conversation's delete time, and an
 * empty cell. Each test that writes a file deletes it in a finally block, so the next test starts
 * without it.
 */
using System;
using System.IO;
using NordeNix.WhosNearMe.Client.WhosNearMeLib;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.DataLayer;
using NordeNix.WhosNearMe.Client.WhosNearMeLib.NativeMethods;
using Xunit;

// The tests share the files in the program's folder (settings, device id) and the stand-ins.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WhosNearMe.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedBackSkippingAnUnreadableLine()
        {
            SettingsEntity settings = SettingsEntity.LoadSettings();
            settings.MinAge = 21;
            settings.OnlyWithPhoto = true;
            settings.UnitsMeasure = 1;
            settings.SaveSettings();
            string path = FilePathBuilder.GetPathForFilename("WhosNearMe.ini");
            // Two lines the loader cannot use are appended after the saved ones: a MaxAge with a
            // non-numeric value and a line with no equals sign.
            File.AppendAllText(path, "MaxAge=old\nno equals sign\n");
            try
            {
                SettingsEntity loaded = SettingsEntity.LoadSettings();
                Assert.Equal(21, loaded.MinAge);
                // MaxAge is still expected to be 135 after the MaxAge=old line, so an unreadable
                // line is passed over instead of failing the load.
                Assert.Equal(135, loaded.MaxAge);
                Assert.True(loaded.OnlyWithPhoto);
                Assert.Equal(1, loaded.UnitsMeasure);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FriendIdRoundTripsAndABadOneIsRefused()
        {
            string friendId = FriendManager.ConvertToFriendID(4711);
            Assert.Matches("^[0-9]{1,12}$", friendId);
            Assert.Equal(4711, FriendManager.ConvertFromFriendID(friendId));
            // Adds one to the last digit, wrapping 9 to 0. An ID ending in 7 becomes one ending in
            // 8, and converting it back is expected to throw.
            string typo = friendId.Substring(0, friendId.Length - 1) + ((friendId[friendId.Length - 1] - '0' + 1) % 10);
            Assert.ThrowsAny<Exception>(() => FriendManager.ConvertFromFriendID(typo));
            Assert.ThrowsAny<Exception>(() => FriendManager.ConvertFromFriendID("abc"));
        }

        [Fact]
        public void DeletedConversationTimeSurvivesAReload()
        {
            DateTime last = new DateTime(2026, 12, 1, 10, 30, 0);
            // With no DeletedMessages.dat, a profile never deleted reads as DateTime.MinValue.
            // Checking 902 afterwards shows the stored time belongs only to 901.
            Assert.Equal(DateTime.MinValue, DeletedMessagesManager.GetLastDeletedMessageTime(901));
            DeletedMessagesManager.DeleteMessage(901, last);
            try
            {
                Assert.Equal(last, DeletedMessagesManager.GetLastDeletedMessageTime(901));
                Assert.Equal(DateTime.MinValue, DeletedMessagesManager.GetLastDeletedMessageTime(902));
            }
            finally
            {
                File.Delete(FilePathBuilder.GetPathForFilename("DeletedMessages.dat"));
            }
        }

        [Fact]
        public void CellIsAllZeroWithoutARadio()
        {
            GeoDataEntity geoData = new GeoDataEntity();
            Assert.Equal(0, geoData.CellID);
            Assert.Equal(0, geoData.LocationCode);
            Assert.Equal(0, geoData.MobileCountryCode);
            Assert.Equal(0, geoData.MobileNetworkCode);
        }
    }
}
