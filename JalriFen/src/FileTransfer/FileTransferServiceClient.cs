using System.ServiceModel;

namespace JalriFen.FileTransfer
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class FileTransferServiceClient : ClientBase<IFileTransferService>, IFileTransferService
    {
        public FileTransferServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public string[] GetVersionNumberR1V1(out string stringStatus, out string[] stringOutputResult, string stringApplicationID, string stringUser, string stringComputer, string stringDomain)
        {
            return base.Channel.GetVersionNumberR1V1(out stringStatus, out stringOutputResult, stringApplicationID, stringUser, stringComputer, stringDomain);
        }

        RemoteFileInfo IFileTransferService.DownloadInstaller(DownloadRequest request)
        {
            return base.Channel.DownloadInstaller(request);
        }

        public void DownloadInstaller(string ApplicationID, string Computer, string Domain, string FileType, string UserName, out string FileName, out long Length, out System.IO.Stream FileByteStream)
        {
            DownloadRequest inValue = new DownloadRequest();
            inValue.ApplicationID = ApplicationID;
            inValue.Computer = Computer;
            inValue.Domain = Domain;
            inValue.FileType = FileType;
            inValue.UserName = UserName;
            RemoteFileInfo retVal = ((IFileTransferService)(this)).DownloadInstaller(inValue);
            FileName = retVal.FileName;
            Length = retVal.Length;
            FileByteStream = retVal.FileByteStream;
        }
    }
}
