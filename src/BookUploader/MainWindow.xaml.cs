using System;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

using BookUploader.CReaderClasses;
using BookUploader.Helper;
using CReader.Reader;
using WindowsPhone.Tools;

namespace BookUploader
{
    /// <summary>
    /// Connects to the phone, lists CReader's books and the PDF reader's files, and uploads text books
    /// into CReader's Books folder.
    /// </summary>
    public partial class MainWindow : Window
    {
        private WindowsPhoneDevice _Device;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                _Device = new WindowsPhoneDevice();
                _Device.Connect();
                BookMetadata.Settings = new CReaderConnectorBak(_Device).LoadIsolatedStorageSettings();
                ListBooks();
                PdfList.ItemsSource = new PDFConnector(_Device).GetItemList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ListBooks()
        {
            BookList.ItemsSource = new CReaderConnector(_Device).GetBookList().Select(Item => new BookItem(Item.Name)).ToList();
        }

        /// <summary>
        /// Converts the chosen text file to UTF-16 in a temporary folder, puts it into CReader's Books
        /// folder and lists the books again.
        /// </summary>
        private void Upload_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            Dialog.Filter = "Text files (*.txt)|*.txt";
            if (Dialog.ShowDialog(this) != true)
                return;
            try
            {
                string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(Dialog.FileName));
                using (FileStream InStream = File.OpenRead(Dialog.FileName))
                using (FileStream OutStream = File.Create(tempFile))
                {
                    EncodingConverter.ConvertToUnicode(InStream, OutStream);
                }
                RemoteAppIsoStoreItem Root = new CReaderConnector(_Device).GetRemoteAppStoreRoot();
                Root.Update(false);
                Root.Children.First(Item => Item.Name == "Books").Put(tempFile, true);
                ListBooks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
