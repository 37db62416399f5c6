/*
 * Declares what a connector exposes about its application: a product GUID, a display name, and an
 * installed check.
 */
using System;
using WindowsPhone.Tools;
using Microsoft.SmartDevice.Connectivity;

namespace BookUploader.Helper
{
    public interface IIsolatedStorageConnector
    {

        #region Immutable Property
        Guid AppGuid { get; }
        string ApplicationName { get; }
        #endregion

        #region Important Method
        bool AppExists();
        #endregion

    }
}
