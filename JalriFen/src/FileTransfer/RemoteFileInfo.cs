using System.ServiceModel;

namespace JalriFen.FileTransfer
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "RemoteFileInfo", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class RemoteFileInfo
    {
        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string FileName;

        [MessageHeader(Namespace = "http://tempuri.org/")]
        public long Length;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public System.IO.Stream FileByteStream;
    }
}
