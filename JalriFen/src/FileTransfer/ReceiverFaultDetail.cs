using System.Runtime.Serialization;

namespace JalriFen.FileTransfer
{
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ReceiverFaultDetail", Namespace = "http://schemas.datacontract.org/2004/07/Evtaren.Installer")]
    public partial class ReceiverFaultDetail
    {
    }
}
