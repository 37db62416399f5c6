/*
 * Gives each test its own phone folder, copied from the phone folder beside the test binaries, and
 * a device connected to it.
 */
using System;
using System.IO;
using WindowsPhone.Tools;

namespace BookUploader.Tests
{
    /// <summary>
    /// A copy of the sample phone in stubs/phone, made in a new temporary folder for each test.
    /// </summary>
    static class TestPhone
    {
        /// <summary>
        /// Folder names of the two apps in the sample phone; the device takes each GUID-named
        /// subfolder as an app with that product ID.
        /// </summary>
        public const string CReaderApp = "44e2b548-198c-4649-9747-9ab07f6797cb";
        public const string PdfApp = "bc4f319a-9a9a-df11-a490-00237de2db9e";

        public static WindowsPhoneDevice Connect(out string Folder)
        {
            Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phone"), Folder);
            // Connect reads this variable, so it must be set first; the tests run one at a time
            // because the variable is shared by the whole process.
            Environment.SetEnvironmentVariable("PHONE_STANDIN_DIR", Folder);
            WindowsPhoneDevice Device = new WindowsPhoneDevice();
            Device.Connect();
            return Device;
        }

        private static void Copy(string From, string To)
        {
            Directory.CreateDirectory(To);
            foreach (string file in Directory.GetFiles(From))
                File.Copy(file, Path.Combine(To, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(From))
                Copy(folder, Path.Combine(To, Path.GetFileName(folder)));
        }
    }
}
