// Replacement for the file-transfer server (not the real one): answers the launcher's version check from the
// settings file and streams the installer file (MSI or CAB) from the installer folder.
using System.Configuration;
using System.IO;

namespace JalriFen.FileTransfer
{
    public class FileTransferService : IFileTransferService
    {
        public string[] GetVersionNumberR1V1(out string stringStatus, out string[] stringOutputResult, string stringApplicationID, string stringUser, string stringComputer, string stringDomain)
        {
            stringStatus = "SUCCESS";
            stringOutputResult = new string[0];
            return new string[]
            {
                ConfigurationManager.AppSettings["ApplicationVersion"],
                ConfigurationManager.AppSettings["FrameworkVersion"],
                ConfigurationManager.AppSettings["FrameworkPath"],
                ConfigurationManager.AppSettings["FrameworkIsMSI"],
                ConfigurationManager.AppSettings["FrameworkName"]
            };
        }

        public RemoteFileInfo DownloadInstaller(DownloadRequest request)
        {
            string stringPath = Path.Combine(ConfigurationManager.AppSettings["InstallerFolder"], ConfigurationManager.AppSettings[request.FileType]);
            // Read whole: Mono neither closes a returned file stream nor raises OperationCompleted, so an open file would leak.
            byte[] arrayBytes = File.ReadAllBytes(stringPath);
            RemoteFileInfo objRemoteFileInfo = new RemoteFileInfo();
            objRemoteFileInfo.FileName = Path.GetFileName(stringPath);
            objRemoteFileInfo.Length = arrayBytes.Length;
            objRemoteFileInfo.FileByteStream = new MemoryStream(arrayBytes);
            return objRemoteFileInfo;
        }
    }
}
