/*
 * Finds one application by product ID on a connected phone and lists the files at the top level of
 * its isolated storage. The constructor needs a connected device. AppExists scans the installed
 * applications and caches the match, and RemoteApp throws when there is none.
 * GetRemoteAppStoreRoot wraps that application as a storage root, which GetItemList refreshes and
 * filters down to files.
 */
using System;
using System.Linq;
using WindowsPhone.Tools;
using System.Collections.ObjectModel;

namespace BookUploader.Helper
{
    public class PDFConnector
    {
        private WindowsPhoneDevice _Device;
        private RemoteApplicationEx _RemoteApp;

        #region private fields of APP property
        /// <summary>
        /// Matched against each installed application's ProductID.
        /// </summary>
        private Guid _AppGuid = new Guid("bc4f319a-9a9a-df11-a490-00237de2db9e");
        private string _ApplicationName = "Adobe PDF Reader";
        #endregion

        public PDFConnector(WindowsPhoneDevice Device)
        {
            Init(Device);
        }

        public RemoteApplicationEx RemoteApp
        {
            get
            {
                // The message names the application, so callers get either the cached application
                // or an exception, never null.
                if (!AppExists())
                    ThrowException(ApplicationName + " is not installed or is installed from MarketPlace");
                return _RemoteApp;
            }
        }

        public Guid AppGuid
        {
            get
            {
                return _AppGuid;
            }
        }

        public string ApplicationName
        {
            get
            {
                return _ApplicationName;
            }
        }

        public bool AppExists()
        {
            if (_RemoteApp == null)
            {
                // The loop has no break, so the last matching application is kept. When nothing
                // matches, the cache stays null and each later call scans again.
                foreach (RemoteApplicationEx App in _Device.InstalledApplications)
                {
                    if (App.RemoteApplication.ProductID == AppGuid)
                        _RemoteApp = App;
                }
            }
            if (_RemoteApp == null)
                return false;
            return true;
        }

        public ObservableCollection<RemoteAppIsoStoreItem> GetItemList()
        {
            if (!_Device.Connected)
                ThrowException("Device not connected");
            RemoteAppIsoStoreItem RemoteAppStoreRoot = GetRemoteAppStoreRoot();
            RemoteAppStoreRoot.Update(false);
            // This is a new collection, so when there are no top-level files the caller gets it
            // empty rather than an exception.
            ObservableCollection<RemoteAppIsoStoreItem> Books = new ObservableCollection<RemoteAppIsoStoreItem>();
            if (RemoteAppStoreRoot == null)
                ThrowException("No Item Store Found");
            foreach (RemoteAppIsoStoreItem item in RemoteAppStoreRoot.Children)
            {
                // Only files are kept and subdirectories are skipped. Nested folders are never
                // updated, so their contents are not listed.
                if (!item.RemoteFile.IsDirectory())
                    Books.Add(item);
            }
            return Books;
        }

        public RemoteAppIsoStoreItem GetRemoteAppStoreRoot()
        {
            if (!_Device.Connected)
                ThrowException("Device not connected");
            return new RemoteAppIsoStoreItem(_Device.CurrentDevice, RemoteApp);
        }

        #region private helper method
        private void ThrowException(string message)
        {
            throw new Exception(message);
        }

        private void Init(WindowsPhoneDevice Device)
        {
            // The device is stored only after both checks pass.
            if (Device == null)
                ThrowException("No device assigned");
            if (!Device.Connected)
                ThrowException("Device not connected");
            _Device = Device;
        }
        #endregion
    }
}
