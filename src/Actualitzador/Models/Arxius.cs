/*
 * One copy entry, read from Origen and written to Desti.
 */
using System.Runtime.Serialization;

namespace JSON
{
    [DataContract]
    public class Arxius
    {
        [DataMember]
        public string Origen { get; set; }
        [DataMember]
        public string Desti { get; set; }
    }
}
