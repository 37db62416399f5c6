using System.Runtime.Serialization;

namespace CReader.Reader {
    /// <summary>
    /// A place in a book: its text and how far into the book it stands.
    /// </summary>
    [DataContract]
    public class BookmarkItem {
        [DataMember]
        public string Content;

        [DataMember]
        public double Percent;
    }
}
