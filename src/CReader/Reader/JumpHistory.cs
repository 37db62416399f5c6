/*
 * Observable list of 64-bit values kept as a book's jump history.
 */
using System;
using System.Collections.ObjectModel;

namespace CReader.Reader {
    internal class JumpHistory : ObservableCollection<Int64> {
    }
}
