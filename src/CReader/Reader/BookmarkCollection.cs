/*
 * Observable list of bookmark items, so bound views follow additions and removals.
 */
using System.Collections.ObjectModel;

namespace CReader.Reader {
    internal class BookmarkCollection : ObservableCollection<BookmarkItem> {
    }
}
