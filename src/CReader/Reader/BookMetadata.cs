/*
 * Holds per-book reading state as a data contract with a fixed name and namespace, stored in the
 * static Settings dictionary keyed by file name. LoadKey, SaveKey and RemoveKey read and change
 * that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.Serialization;

namespace CReader.Reader
{
    [DataContract(Name = "BookMetadata", Namespace = "http://schemas.datacontract.org/2004/07/CReader.Reader")]
    class BookMetadata
    {
        [DataMember]
        public BookmarkCollection Bookmarks { get; set; }
        [DataMember]
        public JumpHistory JumpHistory { get; set; }
        [DataMember]
        public DateTime LastAccess { get; set; }

        [DataMember]
        public BookmarkItem m_record;

        /// <summary>
        /// CReader's settings, as CReaderConnectorBak.LoadIsolatedStorageSettings returned them.
        /// </summary>
        public static IDictionary<string, object> Settings { get; set; }

        public static BookMetadata LoadKey(string fileName){
            object metadata = null;
            if (Settings != null)
            {
                // A missing key leaves metadata null, and a value of another type becomes null
                // through the as cast, so callers see null for both.
                Settings.TryGetValue(fileName, out metadata);
            }
            return metadata as BookMetadata;
        }

        public static void RemoveKey(string fileName)
        {
            // RemoveKey and SaveKey need Settings to be set; with null they throw.
            Settings.Remove(fileName);
        }

        public void SaveKey(string fileName)
        {
            Settings[fileName] = this;
        }
    }
}
