/*
 * Data-contract record of three settings: culture name, lock-screen disabling and new-line
 * adjustment.
 */
using System.Runtime.Serialization;

namespace CReader.Reader {
    [DataContract]
    public class SystemControlSettings {
        [DataMember]
        public string Culture;

        [DataMember]
        public bool DisableLockScreen;

        [DataMember]
        public bool NewLineAdjust;
    }
}
