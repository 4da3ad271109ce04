using System.Runtime.Serialization;

namespace JSON
{
    [DataContractAttribute]
    public class Arxius
    {
        [DataMember]
        public string Origen { get; set; }
        [DataMember]
        public string Desti { get; set; }
    }
}
