// Replacement for the file-transfer server (not the real one): hosts FileTransferService on the address in the
// settings file (127.0.0.1) with a streamed basicHttpBinding, until the process is stopped.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace JalriFen.FileTransfer
{
    public static class Program
    {
        public static void Main()
        {
            BasicHttpBinding objBinding = new BasicHttpBinding();
            objBinding.TransferMode = TransferMode.Streamed;
            objBinding.MaxReceivedMessageSize = int.MaxValue;
            ServiceHost objServiceHost = new ServiceHost(typeof(FileTransferService), new Uri(ConfigurationManager.AppSettings["Address"]));
            objServiceHost.AddServiceEndpoint(typeof(IFileTransferService), objBinding, "");
            objServiceHost.Open();
            Console.WriteLine("File-transfer replacement listening on " + ConfigurationManager.AppSettings["Address"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
