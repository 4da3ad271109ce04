/*
 * Data contract for the root of the update JSON: program name, base64 icon, copy list, program to
 * start, and an optional source program.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JSON
{
    [DataContract]
    public class Actualitzador
    {
        [DataMember]
        public string Programa { get; set; }
        [DataMember]
        public string Icona { get; set; }
        [DataMember]
        public List<Arxius> Arxius { get; set; }
        [DataMember]
        public string Obrir { get; set; }
        [DataMember(IsRequired = false)]
        public string ProgramaOrigen { get; set; }
    }
}
