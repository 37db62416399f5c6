/*
 * Reads and writes the isolated-storage application settings of the app whose product ID is
 * _AppGuid on a connected Windows Phone device. The constructor only checks the device; the
 * installed app is found lazily by AppExists and cached, and RemoteApp throws when it is absent.
 * LoadIsolatedStorageSettings downloads the settings file, keeps its first line and deserializes
 * the rest, and SaveIsolatedStorageSettings writes that line back ahead of the new data, so a load
 * must come before a save.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BookUploader.Helper;
using Microsoft.SmartDevice.Connectivity;
using WindowsPhone.Tools;

namespace BookUploader.CReaderClasses
{
    class CReaderConnectorBak:IIsolatedStorageConnector
    {
        private WindowsPhoneDevice _Device;
        private RemoteApplicationEx _RemoteApp;
        private Guid _AppGuid= new Guid("44e2b548-198c-4649-9747-9ab07f6797cb");
        private string _ApplicationName = "CReader";
        /// <summary>
        /// Set only by LoadIsolatedStorageSettings and null until then; the save writes it back as
        /// the file's first line.
        /// </summary>
        private string _IsolatedStorageSettingFirstLine;

        public CReaderConnectorBak(WindowsPhoneDevice Device)
        {
            Init(Device);
        }

        public RemoteApplicationEx RemoteApp
        {
            get
            {
                if (!AppExists())
                {
                    ThrowException(ApplicationName + " not installed");
                }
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

        public string IsolatedStorageSettingFirstLine
        {
            get {
                    return _IsolatedStorageSettingFirstLine;
                }
        }

        //锁屏，主题，语言，省流量等配置信息
        public IDictionary<string, object> LoadIsolatedStorageSettings()
        {
            RemoteAppIsoStoreItem IsoConfigItem = new RemoteAppIsoStoreItem(_Device.CurrentDevice,RemoteApp);
            IsoConfigItem.Update(false);
            MyIsolatedStorageSettings settings = null;
            foreach (RemoteAppIsoStoreItem FoundItem in IsoConfigItem.Children)
            {
                if (FoundItem.Name == "__ApplicationSettings")
                {
                    string sysurl = BUHelper.GetUserAppDataPath();
                    // The GUID text is appended straight to the folder path, which already ends in
                    // a backslash, giving one subfolder per app.
                    string tempUrl = sysurl + _AppGuid;
                    string appSettingItem = tempUrl + @"\__ApplicationSettings";
                    // After the download, the code expects the file at
                    // tempUrl\__ApplicationSettings.
                    FoundItem.Get(tempUrl, true);

                    StreamReader streamReader = new StreamReader(appSettingItem);
                    _IsolatedStorageSettingFirstLine = streamReader.ReadLine();  //读取第一行关于文件版本的配置信息
                    // Everything after the first line is copied to a separate XML file, so the
                    // serializer reads only the serialized object.
                    string tempXml = tempUrl + @"\__TempApplicationSettings.xml";
                    StreamWriter streamWriter = new StreamWriter(tempXml);
                    while (!streamReader.EndOfStream)
                    {
                        streamWriter.WriteLine(streamReader.ReadLine());
                    }
                    streamWriter.Close();
                    streamReader.Close();

                    XmlObjectSerializer xmlSerializer = new DataContractSerializer(typeof(MyIsolatedStorageSettings));
                    using (FileStream fileStream = File.Open(tempXml, FileMode.Open, FileAccess.Read))
                    {
                        settings = (MyIsolatedStorageSettings)xmlSerializer.ReadObject(fileStream);
                    }
                    // Only the first item with this name is read.
                    break;
                }
            }
            // Also reached when no child has that name, so a missing settings file surfaces as an
            // exception rather than a null return.
            if (settings == null)
            {
                ThrowException("Failed to read " + ApplicationName + " settings");
            }
            return settings;
        }

        //锁屏，主题，语言，省流量等配置信息
        public void SaveIsolatedStorageSettings(IDictionary<string,object> Settings)
        {
            //0.配置信息已经改变
     
            string sysurl = BUHelper.GetUserAppDataPath();
            string tempUrl = sysurl + @"\" + _AppGuid;
            string appSettingItem = tempUrl +@"\__ApplicationSettings";
            
            //1.首先，修改配置信息
            using (FileStream fileStream = File.Open(appSettingItem, FileMode.Create, FileAccess.ReadWrite))
            {
                StreamWriter Writer = new StreamWriter(fileStream);
                Writer.WriteLine(IsolatedStorageSettingFirstLine);  //必须第一行关于文件版本的配置信息
                Writer.Flush();

                // The XML is serialized to memory and then appended to the same stream after the
                // flushed first line, so it follows that line directly.
                MemoryStream memStream = new MemoryStream();
                System.Runtime.Serialization.DataContractSerializer Dcs = new DataContractSerializer(
                    typeof(Dictionary<string, object>));
                Dcs.WriteObject(memStream, Settings);
                memStream.WriteTo(fileStream);

                fileStream.Close();
            }

            //2.然后上传这个配置信息

            RemoteAppIsoStoreItem IsoConfigItem = new RemoteAppIsoStoreItem(_Device.CurrentDevice, RemoteApp);
            IsoConfigItem.Update(false);
            // Every child with this name is overwritten with the local file; if none exists,
            // nothing is uploaded and no error is raised.
            foreach (RemoteAppIsoStoreItem FoundItem in IsoConfigItem.Children)
            {
                if (FoundItem.Name == "__ApplicationSettings")
                {
                    FoundItem.Put(appSettingItem, true);
                }
            }
        }

        private void Init(WindowsPhoneDevice Device)
        {
            if (Device == null)
            {
                ThrowException("No device assigned");
            }
            if (Device.Connected == false)
            {
                ThrowException("Device not connected");
            }

            _Device = Device;

        }

        public bool AppExists()
        {
            if (_RemoteApp==null)
            {
                // The search has no early exit, so with several matches the last one is kept; a
                // failed search is not cached, so each call rescans while the app is absent.
                foreach (RemoteApplicationEx application in _Device.InstalledApplications)
                {
                    if (application.RemoteApplication.ProductID == _AppGuid)
                    {
                        _RemoteApp = application;
                    }
                }
            }
            if (_RemoteApp == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every failure in this class surfaces as a plain System.Exception carrying only the
        /// message.
        /// </summary>
        private void ThrowException(string message)
        {
            throw new Exception(message);
        }

    }
}
