/*
 * Checks that book metadata loaded from the sample phone's settings file reaches BookItem and
 * survives a save and reload, and that loading fails with clear messages. BookMetadata.Settings is
 * static, so each test assigns it from a fresh load before it builds any BookItem.
 */
using System;
using System.IO;
using BookUploader.CReaderClasses;
using CReader.Reader;
using WindowsPhone.Tools;
using Xunit;

namespace BookUploader.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void BookItemShowsItsBooksMetadata()
        {
            string Phone;
            BookMetadata.Settings = new CReaderConnectorBak(TestPhone.Connect(out Phone)).LoadIsolatedStorageSettings();
            BookItem Journey = new BookItem("Journey.txt");
            // Journey.txt has a recorded entry in the sample settings, while Poems.txt, checked
            // next, has none and shows the defaults.
            Assert.Equal(42.5, Journey.Percent);
            Assert.Equal(new DateTime(2026, 11, 2, 20, 15, 0), Journey.LastAccess);
            Assert.Equal("By noon the hills", Journey.Annotation);
            BookItem Poems = new BookItem("Poems.txt");
            Assert.Equal(0.0, Poems.Percent);
            Assert.Equal(DateTime.MinValue, Poems.LastAccess);
            Assert.Equal(String.Empty, Poems.Annotation);
        }

        [Fact]
        public void SavedMetadataReachesThePhone()
        {
            string Phone;
            WindowsPhoneDevice Device = TestPhone.Connect(out Phone);
            string SettingsFile = Path.Combine(Phone, TestPhone.CReaderApp, "__ApplicationSettings");
            // The first line is kept so the test can show that saving leaves the file's header as
            // it was.
            string Header = File.ReadAllLines(SettingsFile)[0];
            CReaderConnectorBak Connector = new CReaderConnectorBak(Device);
            BookMetadata.Settings = Connector.LoadIsolatedStorageSettings();
            new BookItem("Poems.txt").Metadata = new BookMetadata { LastAccess = new DateTime(2026, 12, 1), m_record = new BookmarkItem { Content = "wind", Percent = 50 } };
            // Saving writes the whole shared dictionary, including the entry just assigned for
            // Poems.txt.
            Connector.SaveIsolatedStorageSettings(BookMetadata.Settings);

            Assert.Equal(Header, File.ReadAllLines(SettingsFile)[0]);
            // A new connector and a fresh load show that the values came from the file and not
            // from the dictionary in memory.
            BookMetadata.Settings = new CReaderConnectorBak(Device).LoadIsolatedStorageSettings();
            BookItem Poems = new BookItem("Poems.txt");
            Assert.Equal(50.0, Poems.Percent);
            Assert.Equal("wind", Poems.Annotation);
            // The other book's entry comes through the save unchanged.
            Assert.Equal(42.5, new BookItem("Journey.txt").Percent);
            BookMetadata.RemoveKey("Poems.txt");
            Assert.Null(BookMetadata.LoadKey("Poems.txt"));
        }

        [Fact]
        public void LoadFailsWithoutSettingsOrCReader()
        {
            string Phone;
            WindowsPhoneDevice Device = TestPhone.Connect(out Phone);
            File.Delete(Path.Combine(Phone, TestPhone.CReaderApp, "__ApplicationSettings"));
            Assert.Equal("Failed to read CReader settings", Assert.Throws<Exception>(() => new CReaderConnectorBak(Device).LoadIsolatedStorageSettings()).Message);
            // With the app folder gone, the missing app is reported instead of the missing
            // settings file.
            Directory.Delete(Path.Combine(Phone, TestPhone.CReaderApp), true);
            Assert.Equal("CReader not installed", Assert.Throws<Exception>(() => new CReaderConnectorBak(Device).LoadIsolatedStorageSettings()).Message);
        }
    }
}
