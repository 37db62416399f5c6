using System.Collections.Generic;
using System.Runtime.Serialization;

using CReader.Reader;

namespace BookUploader.CReaderClasses
{
    /// <summary>
    /// CReader's settings dictionary. Its contract is the one DataContractSerializer gives
    /// Dictionary&lt;string, object&gt;, so it reads what SaveIsolatedStorageSettings writes.
    /// </summary>
    [CollectionDataContract(Name = "ArrayOfKeyValueOfstringanyType", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays",
        ItemName = "KeyValueOfstringanyType", KeyName = "Key", ValueName = "Value")]
    [KnownType(typeof(BookMetadata))]
    [KnownType(typeof(SystemControlSettings))]
    class MyIsolatedStorageSettings : Dictionary<string, object>
    {
    }
}
