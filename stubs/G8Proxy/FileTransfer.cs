// Replacement for the application server (not the real one): the licence agreement download, done as a
// file copy from the configured folder (LicenseAgreementPath, relative to the exe or absolute), where the build
// puts a blank placeholder of the vendor's document (LicenseAgreement\EvtarenLicenseAgreement.pdf).
using System;
using System.IO;
using Evtaren.G8Proxy.Server;

namespace Evtaren.G8Proxy.FileTransfer
{
    public class clsFileTransfer
    {
        public clsFileTransfer() { }

        public void DownloadLicenseAgreement(string remoteFile, string localFile, string[] settings, out string status, out string[] result)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localFile)));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, remoteFile), localFile, true);
                status = ProxyBase.Success;
                result = null;
            }
            catch (Exception exception)
            {
                status = ProxyBase.Failed;
                result = ProxyBase.Failure(exception.GetType().Name, exception.Message);
            }
        }
    }
}
