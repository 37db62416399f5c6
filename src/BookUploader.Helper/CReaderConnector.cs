/*
 * Finds one application by product ID among a connected phone's installed applications and lists
 * the entries inside a top-level "Books" folder in its isolated storage. The constructor needs a
 * connected device. AppExists finds and caches the matching application, and RemoteApp throws when
 * there is none. GetRemoteAppStoreRoot wraps that application as a storage root, which GetBookList
 * refreshes and searches.
 */
using System;
using WindowsPhone.Tools;
using System.Collections.ObjectModel;

namespace BookUploader.Helper
{
    public class CReaderConnector
    {
        private WindowsPhoneDevice _Device;
        private RemoteApplicationEx _RemoteApp;

        #region private fields of APP property
        /// <summary>
        /// Compared against each installed application's ProductID in AppExists.
        /// </summary>
        private Guid _AppGuid = new Guid("44e2b548-198c-4649-9747-9ab07f6797cb");
        private string _ApplicationName = "CReader";
        #endregion


        public CReaderConnector(WindowsPhoneDevice Device)
        {
            Init(Device);
        }

        public RemoteApplicationEx RemoteApp
        {
            get
            {
                // RemoteApp either returns the application cached by AppExists or throws, so it
                // never returns null.
                if (!AppExists())
                    ThrowException(ApplicationName + " not installed");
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
                // The loop has no break, so if several applications share the ID the last one
                // wins. On a miss the cache stays null, and the next call scans again.
                foreach (RemoteApplicationEx App in _Device.InstalledApplications)
                {
                    if (App.RemoteApplication.ProductID == AppGuid)
                        _RemoteApp = App;
                }
            }
            return _RemoteApp != null;
        }

        public ObservableCollection<RemoteAppIsoStoreItem> GetBookList()
        {
            if (!_Device.Connected)
                ThrowException("Device not connected");
            RemoteAppIsoStoreItem RemoteAppStoreRoot = GetRemoteAppStoreRoot();
            // Update(false) loads the root's Children before they are read; the Books folder gets
            // the same treatment below.
            RemoteAppStoreRoot.Update(false);
            ObservableCollection<RemoteAppIsoStoreItem> Books = null;
            foreach (RemoteAppIsoStoreItem item in RemoteAppStoreRoot.Children)
            {
                if (item.Name == "Books" && item.RemoteFile.IsDirectory())
                {
                    item.Update(false);
                    Books = item.Children;
                }
            }
            // A missing folder throws, while an empty Books folder returns an empty collection.
            if (Books == null)
                ThrowException("No Book Store Found");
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
