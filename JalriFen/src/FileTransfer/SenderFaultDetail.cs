using System.Runtime.Serialization;

namespace JalriFen.FileTransfer
{
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SenderFaultDetail", Namespace = "http://schemas.samples-author.example/samples/2006/06")]
    public partial class SenderFaultDetail
    {
    }
}
