// Stand-in for Microsoft.SmartDevice.Connectivity, which no registry serves: only the members that
// BookUploader calls. The phone is a folder on this machine (see WindowsPhoneDevice).
using System;
using System.IO;

namespace Microsoft.SmartDevice.Connectivity
{
    /// <summary>
    /// The connected phone: the folder that stands in for it.
    /// </summary>
    public class Device
    {
        internal string Folder;
    }

    public class RemoteApplication
    {
        public Guid ProductID { get; internal set; }
    }

    public class RemoteFileInfo
    {
        internal string Path;

        public bool IsDirectory()
        {
            return Directory.Exists(Path);
        }
    }
}
