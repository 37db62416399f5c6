/*
 * Wraps one book file for data binding. Its name and icon come from the path, while reading
 * percent, last-access time and annotation are looked up afresh on every read from the shared
 * BookMetadata.Settings dictionary, keyed by the file name. Their setters discard the value and
 * only raise PropertyChanged, so after the dictionary changes a caller refreshes bindings through
 * FireUpdateAll. Subscriptions are added and removed without locks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Threading;

using CReader.Reader;
using CReader;

namespace BookUploader.CReaderClasses {
    class BookItem : INotifyPropertyChanged
    {
        private string m_fileName;
        private string m_imageName;
     
        private PropertyChangedEventHandler m_PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler expected;
                PropertyChangedEventHandler current = this.m_PropertyChanged;
                // Lock-free add: combine onto a snapshot and publish only if no other thread
                // swapped the field meanwhile; otherwise CompareExchange returns the newer
                // delegate and the loop retries with it, so no concurrent subscription is lost.
                do
                {
                    expected = current;
                    PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_PropertyChanged, updated, expected);
                }
                while (current != expected);
            }
            remove
            {
                PropertyChangedEventHandler expected;
                PropertyChangedEventHandler current = this.m_PropertyChanged;
                do
                {
                    expected = current;
                    PropertyChangedEventHandler updated = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.m_PropertyChanged, updated, expected);
                }
                while (current != expected);
            }
        }
        public BookItem(string fileName){
            m_fileName = fileName;
            // Every item uses this same icon path, whatever the file.
            m_imageName = @"/Images/eBook.png";
        }

        public void FirePropertyChanged(string propName)
        {
            // With no subscriber the call does nothing.
            if (m_PropertyChanged != null)
            {
                this.m_PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Covers only the three metadata-derived properties; FileName and BookName are not
        /// re-announced here.
        /// </summary>
        public void FireUpdateAll()
        {
            FirePropertyChanged("LastAccess");
            FirePropertyChanged("Percent");
            FirePropertyChanged("Annotation");
        }

        public string Annotation
        {
            get
            {
                BookMetadata metadata = Metadata;
                if (metadata == null)
                {
                    return String.Empty;
                }
                return metadata.m_record.Content;
            }
            set
            {
                FirePropertyChanged("Annotation");
            }
        }
        public string BookName
        {
            // For example, a path ending in "Tale.txt" yields "Tale".
            get { return Path.GetFileNameWithoutExtension(m_fileName); }
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
                FirePropertyChanged("FileName");
            }
        }

        public string ImageName
        {
            get { return m_imageName; }
        }

        public DateTime LastAccess
        {
            get
            {
                BookMetadata metadata = Metadata;
                if (metadata == null)
                {
                    // DateTime.MinValue marks a book with no stored metadata.
                    return DateTime.MinValue;
                }
                return metadata.LastAccess;
            }
            set
            {
                FirePropertyChanged("LastAccess");
            }
        }

        public BookMetadata Metadata
        {
            get
            {
                // Not cached: each get is a dictionary lookup, and it is null when Settings is
                // unset, the key is absent or the entry is not a BookMetadata.
                return BookMetadata.LoadKey(m_fileName);
            }
            set
            {
                // Stores into BookMetadata.Settings under this file name; assigning null throws,
                // since SaveKey is called on the value.
                value.SaveKey(m_fileName);
            }
        }

        public double Percent
        {
            get
            {
                BookMetadata metadata = Metadata;
                if (metadata != null)
                {
                    return metadata.m_record.Percent;
                }
                // A book with no metadata reads as 0.0.
                return 0.0;
            }
            set
            {
                FirePropertyChanged("Percent");
            }
        }
    }

}
