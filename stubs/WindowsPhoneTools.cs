// Stand-in for the WindowsPhone.Tools library, which no registry serves: only the members that
// BookUploader calls. The phone is the folder named by PHONE_STANDIN_DIR; each subfolder named by a
// GUID is an installed app with that product ID, and its contents are the app's isolated storage.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.SmartDevice.Connectivity;

namespace WindowsPhone.Tools
{
    public class WindowsPhoneDevice
    {
        public bool Connected { get; private set; }
        public Device CurrentDevice { get; private set; }

        /// <summary>
        /// Connected stays false when PHONE_STANDIN_DIR is unset or names no folder.
        /// </summary>
        public void Connect()
        {
            string folder = Environment.GetEnvironmentVariable("PHONE_STANDIN_DIR");
            Connected = !String.IsNullOrEmpty(folder) && Directory.Exists(folder);
            if (Connected)
                CurrentDevice = new Device { Folder = folder };
        }

        public List<RemoteApplicationEx> InstalledApplications
        {
            get
            {
                List<RemoteApplicationEx> Apps = new List<RemoteApplicationEx>();
                Guid ProductID;
                foreach (string folder in Directory.GetDirectories(CurrentDevice.Folder))
                {
                    if (Guid.TryParse(Path.GetFileName(folder), out ProductID))
                        Apps.Add(new RemoteApplicationEx { Folder = folder, RemoteApplication = new RemoteApplication { ProductID = ProductID } });
                }
                return Apps;
            }
        }
    }

    public class RemoteApplicationEx
    {
        internal string Folder;

        public RemoteApplication RemoteApplication { get; internal set; }
    }

    /// <summary>
    /// A file or folder of an app's isolated storage.
    /// </summary>
    public class RemoteAppIsoStoreItem
    {
        private string _Path;

        /// <summary>
        /// The root of the app's isolated storage.
        /// </summary>
        public RemoteAppIsoStoreItem(Device Device, RemoteApplicationEx App) : this(App.Folder)
        {
        }

        private RemoteAppIsoStoreItem(string ItemPath)
        {
            _Path = ItemPath;
            RemoteFile = new RemoteFileInfo { Path = ItemPath };
            Children = new ObservableCollection<RemoteAppIsoStoreItem>();
        }

        public string Name
        {
            get { return Path.GetFileName(_Path); }
        }

        public RemoteFileInfo RemoteFile { get; private set; }

        public ObservableCollection<RemoteAppIsoStoreItem> Children { get; private set; }

        /// <summary>
        /// Lists the folder's files and subfolders as Children; the listing is always read anew.
        /// </summary>
        public void Update(bool Force)
        {
            Children.Clear();
            foreach (string entry in Directory.GetFileSystemEntries(_Path))
                Children.Add(new RemoteAppIsoStoreItem(entry));
        }

        /// <summary>
        /// Copies this file, or this folder with all it holds, into LocalFolder.
        /// </summary>
        public void Get(string LocalFolder, bool Overwrite)
        {
            Directory.CreateDirectory(LocalFolder);
            string target = Path.Combine(LocalFolder, Name);
            if (!RemoteFile.IsDirectory())
            {
                File.Copy(_Path, target, Overwrite);
                return;
            }
            Update(false);
            foreach (RemoteAppIsoStoreItem child in Children)
                child.Get(target, Overwrite);
        }

        /// <summary>
        /// Copies LocalFile under its own name into this folder, or beside this file.
        /// </summary>
        public void Put(string LocalFile, bool Overwrite)
        {
            string folder = RemoteFile.IsDirectory() ? _Path : Path.GetDirectoryName(_Path);
            string name = Path.GetFileName(LocalFile.Replace('\\', Path.DirectorySeparatorChar));
            File.Copy(LocalFile, Path.Combine(folder, name), Overwrite);
        }
    }
}
