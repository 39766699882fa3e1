using System.ServiceModel;

namespace JalriFen.FileTransfer
{
    [ServiceContract(ConfigurationName = "FileTransfer.IFileTransferService")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IFileTransferService
    {
        [FaultContract(typeof(SenderFaultDetail), Action = @"http://tempuri.org/IFileTransferService/GetVersionNumberR1V1SenderFaultDetailFault", Name = "SenderFaultDetail", Namespace = "http://schemas.samples-author.example/samples/2006/06")]
        [FaultContract(typeof(ReceiverFaultDetail), Action = @"http://tempuri.org/IFileTransferService/GetVersionNumberR1V1ReceiverFaultDetailFault", Name = "ReceiverFaultDetail", Namespace = "http://schemas.datacontract.org/2004/07/Evtaren.Installer")]
        [OperationContract(Action = @"http://tempuri.org/IFileTransferService/GetVersionNumberR1V1", ReplyAction = @"http://tempuri.org/IFileTransferService/GetVersionNumberR1V1Response")]
        string[] GetVersionNumberR1V1(out string stringStatus, out string[] stringOutputResult, string stringApplicationID, string stringUser, string stringComputer, string stringDomain);
        [OperationContract(Action = @"http://tempuri.org/IFileTransferService/DownloadInstaller", ReplyAction = @"http://tempuri.org/IFileTransferService/DownloadInstallerResponse")]
        RemoteFileInfo DownloadInstaller(DownloadRequest request);
    }
}
