// Replacement for the application server (not the real one): the exception sink the client calls from
// CommonFunctions. Errors go to the store's EventLog table, which EventViewers.Search reads back by date.
using System;
using System.Data;
using Evtaren.G8Proxy.Server;

namespace Evtaren.ExceptionManager
{
    public class G8Server
    {
        public G8Server() { }

        public void HandleException(string applicationName, string className, string methodName, Exception exception)
        {
            Log(exception == null ? "" : exception.Message, applicationName, exception == null ? "" : exception.GetType().FullName, className, methodName,
                exception == null || exception.TargetSite == null || exception.TargetSite.DeclaringType == null ? "" : exception.TargetSite.DeclaringType.Namespace,
                exception == null ? "" : exception.ToString());
        }

        public void ShowErrorMessage(string message)
        {
            Log(message, "", "Message", "", "", "", message);
        }

        // Never throws: a failure to log is dropped.
        private static void Log(string error, string source, string category, string className, string methodName, string namespaceName, string description)
        {
            string stringStatus;
            string[] stringResult;
            ProxyBase.Write(data =>
            {
                DataRow objRow = data.Tables["EventLog"].NewRow();
                ProxyBase.SetValues(objRow, "logDate", DateTime.Now.ToString("ddMMyyyy"), "DateTime", DateTime.Now.ToString("s"), "Error", error, "User", Environment.UserName,
                    "Domain", Environment.UserDomainName, "Source", source, "Category", category, "ClassName", className, "MethodName", methodName,
                    "NamespaceName", namespaceName, "ErrorDescription", description);
                data.Tables["EventLog"].Rows.Add(objRow);
                return true;
            }, out stringStatus, out stringResult);
        }
    }
}
