using System.ServiceModel;

namespace JalriFen.FileTransfer
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "DownloadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class DownloadRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string ApplicationID;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string Computer;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string Domain;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string FileType;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public string UserName;
    }
}
