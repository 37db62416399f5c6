/*
 * Runs the book and PDF listings, the text converter and the error messages against a fresh copy
 * of the sample phone for each test. Each phone test gets its copy from TestPhone.Connect and then
 * deletes or adds folders in it to reach the case it checks. Conversions go through temporary
 * files because EncodingConverter works on streams, and Convert checks the UTF-16 LE mark before
 * it decodes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BookUploader.Helper;
using WindowsPhone.Tools;
using Xunit;

// The stand-in phone is named by an environment variable, and the settings are held statically.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BookUploader.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CReaderConnectorListsTheBooks()
        {
            string Phone;
            CReaderConnector Connector = new CReaderConnector(TestPhone.Connect(out Phone));
            Assert.True(Connector.AppExists());
            // The names are sorted, so the check holds whatever order the phone's folder listing
            // gives.
            Assert.Equal(new[] { "Journey.txt", "Poems.txt" }, Connector.GetBookList().Select(Item => Item.Name).OrderBy(Name => Name));
        }

        [Fact]
        public void PDFConnectorListsOnlyPlainFiles()
        {
            string Phone;
            WindowsPhoneDevice Device = TestPhone.Connect(out Phone);
            // An empty subfolder in the PDF app's storage, so the result matches the two expected
            // names only if the listing leaves folders out.
            Directory.CreateDirectory(Path.Combine(Phone, TestPhone.PdfApp, "Cache"));
            Assert.Equal(new[] { "Manual.pdf", "Timetable.pdf" }, new PDFConnector(Device).GetItemList().Select(Item => Item.Name).OrderBy(Name => Name));
        }

        [Fact]
        public void ConvertToUnicodeKeepsTheText()
        {
            // One GB18030 character whose two bytes begin a UTF-8 BOM.
            Assert.Equal("\u9518", Convert(new byte[] { 0xEF, 0xBB }));
            // With the full three-byte mark the input is read as UTF-8, and the mark itself does
            // not reach the text.
            Assert.Equal("Snow \u96ea", Convert(new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("Snow \u96ea")).ToArray()));
        }

        [Fact]
        public void ErrorsCarryTheirMessages()
        {
            string Phone;
            WindowsPhoneDevice Device = TestPhone.Connect(out Phone);
            // Clearing the variable makes the next Connect leave Connected false, while Device
            // keeps the folder it was given before.
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", null);
            WindowsPhoneDevice Unplugged = new WindowsPhoneDevice();
            Unplugged.Connect();
            Assert.Equal("No device assigned", Assert.Throws<Exception>(() => new CReaderConnector(null)).Message);
            Assert.Equal("Device not connected", Assert.Throws<Exception>(() => new PDFConnector(Unplugged)).Message);

            // The app is still installed without its Books folder, which gives a different message
            // from a missing app.
            Directory.Delete(Path.Combine(Phone, TestPhone.CReaderApp, "Books"), true);
            Assert.Equal("No Book Store Found", Assert.Throws<Exception>(() => new CReaderConnector(Device).GetBookList()).Message);

            Directory.Delete(Path.Combine(Phone, TestPhone.CReaderApp), true);
            Directory.Delete(Path.Combine(Phone, TestPhone.PdfApp), true);
            Assert.Equal("CReader not installed", Assert.Throws<Exception>(() => new CReaderConnector(Device).GetBookList()).Message);
            PDFConnector Pdf = new PDFConnector(Device);
            // The constructor accepts a connected device, so the missing app shows only when the
            // list is read.
            Assert.Equal(Pdf.ApplicationName + " is not installed or is installed from MarketPlace", Assert.Throws<Exception>(() => Pdf.GetItemList()).Message);

            Assert.Equal("Error: The input file is too short", Assert.Throws<Exception>(() => Convert(new byte[0])).Message);
        }

        /// <summary>
        /// Converts the bytes as a file and returns the text of the output, which must be UTF-16 LE.
        /// </summary>
        private static string Convert(byte[] Input)
        {
            string InFile = Path.GetTempFileName();
            string OutFile = Path.GetTempFileName();
            File.WriteAllBytes(InFile, Input);
            using (FileStream InStream = File.OpenRead(InFile))
            using (FileStream OutStream = File.Create(OutFile))
            {
                EncodingConverter.ConvertToUnicode(InStream, OutStream);
            }
            byte[] Output = File.ReadAllBytes(OutFile);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, Output.Take(2));
            // The two mark bytes are skipped, and trailing line breaks are trimmed so they do not
            // affect the comparison.
            return Encoding.Unicode.GetString(Output, 2, Output.Length - 2).TrimEnd('\r', '\n');
        }
    }
}
