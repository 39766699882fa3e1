/*
 * Makes sure a local application and its framework are present and current, then starts the
 * application. On load it takes one of two paths: if the application's .config is missing it first
 * unpacks a bundled CAB and installs a bundled framework MSI, otherwise it goes straight to a
 * version check. Each stage runs on a BackgroundWorker, and that worker's completion handler
 * starts the next stage. The check compares versions in the application's config with those from
 * the file-transfer service and builds a string dictionary of flags. The next handler then either
 * launches the executable or kills the running copy and passes the dictionary to the update
 * worker, which downloads and installs what is flagged. A caught error shows a message and sets
 * boolclose so the button can shut the launcher down.
 */
using System;
using System.ServiceModel;
using JalriFen.FileTransfer;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Configuration;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
namespace JalriFen
{
    public partial class G8ApplicationServerR1V2 : Window
    {
        /// <summary>
        /// The checker, extract and update workers are each created just before they start and set
        /// back to null in their completion handler's finally block.
        /// </summary>
        private BackgroundWorker objBackgroundWorkerChecker;
        private BackgroundWorker objBackgroundWorkerUpdate;
        private BackgroundWorker objBackgroundWorkerExtract;
        private BackgroundWorker objBackgroundWorkerExtractTemp;
        /// <summary>
        /// Assigned from the check worker's result; the same instance is passed to the update
        /// worker as its argument, so that worker reads the same entries through this field or
        /// through its argument.
        /// </summary>
        private Dictionary<string, string> objDictionaryUpdateVersion;
        /// <summary>
        /// Set to true by the catch blocks of the load, button, worker and completion handlers
        /// (CloseExistingApplication's catch leaves it alone); Button_Click only shuts down once it
        /// is true.
        /// </summary>
        private Boolean boolclose = false;
        public G8ApplicationServerR1V2()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Topmost = false;
                // A "<ExeName>.config" file in the working directory marks the application as
                // already unpacked. With ExeName "App.exe" the path checked is "<current
                // dir>\App.exe.config". ExeName is also launched as-is later, so it includes the
                // extension.
                if (!File.Exists(Environment.CurrentDirectory + "\\" + ConfigurationManager.AppSettings["ExeName"].ToString() + ".config"))
                {
                    txtStarting.Text = "Starting...";
                    objBackgroundWorkerExtract = new BackgroundWorker();
                    objBackgroundWorkerExtract.DoWork += new DoWorkEventHandler(BackgroundWorkerExtract_DoWork);
                    objBackgroundWorkerExtract.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerExtract_RunWorkerCompleted);
                    // The extract worker gets the CAB name at index 0 and the framework MSI name
                    // at index 1; both are resolved against the current directory.
                    objBackgroundWorkerExtract.RunWorkerAsync(new string[] { ConfigurationManager.AppSettings["ApplicationCAB"].ToString(), ConfigurationManager.AppSettings["FrameworkMSI"].ToString() });
                }
                else
                {
                    txtStarting.Text = "Connecting...";
                    objBackgroundWorkerChecker = new BackgroundWorker();
                    objBackgroundWorkerChecker.DoWork += new DoWorkEventHandler(BackgroundWorkerCheck_DoWork);
                    objBackgroundWorkerChecker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerCheck_RunWorkerCompleted);
                    // Only the executable name is passed; the check worker appends ".config"
                    // itself to find the application's settings.
                    objBackgroundWorkerChecker.RunWorkerAsync(ConfigurationManager.AppSettings["ExeName"].ToString());
                }
            }
            catch (Exception exception)
            {
                // After a load failure no worker is started, so the window keeps its status text
                // until the button is clicked.
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clicks do nothing until some handler has caught an error and set boolclose.
                if (boolclose)
                {
                    // With OnExplicitShutdown set, the following Shutdown call is what ends the
                    // application, whatever windows remain open.
                    Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown;
                    Application.Current.Shutdown();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
        }

        private void BackgroundWorkerExtract_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string[] stringApplication = (string[])e.Argument;
                FileInfo fileinfoApplication = new FileInfo(Environment.CurrentDirectory + "\\" + stringApplication[0]);
                // When the CAB is absent, nothing is extracted and the framework MSI is not
                // installed either, because that step is nested inside this check.
                if (fileinfoApplication.Exists)
                {
                    Process process = new Process();
                    process.StartInfo.FileName = "Expand";
                    // Expand with -F:* extracts every file in the CAB into the current directory.
                    process.StartInfo.Arguments = "\"" + Environment.CurrentDirectory + "\\" + stringApplication[0] + "\" -F:* \"" + Environment.CurrentDirectory + "\"";
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                    // Standard error is drained asynchronously while standard output is read to
                    // its end, so the child cannot stall on a full pipe before WaitForExit
                    // returns.
                    process.BeginErrorReadLine();
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    process.Close();
                    DirectoryInfo infoDirectory = new DirectoryInfo(Environment.CurrentDirectory);
                    // Any *.OSD files that came out of the CAB are removed from the working
                    // directory.
                    FileInfo[] arrayFileInfos = infoDirectory.GetFiles("*.OSD");
                    foreach (FileInfo infoFile in arrayFileInfos)
                    {
                        infoFile.Delete();
                    }
                    fileinfoApplication = new FileInfo(Environment.CurrentDirectory + "\\" + stringApplication[1]);
                    if (fileinfoApplication.Exists)
                    {
                        process = new Process();
                        process.StartInfo.FileName = "msiexec.exe";
                        // msiexec /i with /qb installs the framework package with a basic progress
                        // UI; the worker waits for it to finish.
                        process.StartInfo.Arguments = "/i \"" + Environment.CurrentDirectory + "\\" + stringApplication[1] + "\" /qb";
                        process.StartInfo.RedirectStandardError = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();
                        process.WaitForExit();
                        process.StandardOutput.ReadToEnd();
                        process.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are reported here and the completion handler still runs afterwards, so
                // the version check is attempted even after a failed extraction.
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
        }

        private void BackgroundWorkerExtract_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Whatever the extraction did, this always chains into the version check, using
                // the same ExeName setting as the direct path in Window_Loaded.
                txtStarting.Text = "Connecting...";
                objBackgroundWorkerChecker = new BackgroundWorker();
                objBackgroundWorkerChecker.DoWork += new DoWorkEventHandler(BackgroundWorkerCheck_DoWork);
                objBackgroundWorkerChecker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerCheck_RunWorkerCompleted);
                objBackgroundWorkerChecker.RunWorkerAsync(ConfigurationManager.AppSettings["ExeName"].ToString());
            }

            catch (Exception exception)
            {
                Topmost = false;
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
            finally
            {
                this.objBackgroundWorkerExtract = null;
            }
        }

        private void BackgroundWorkerCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            FileTransferServiceClient objFileTransferService;
            XmlDocument objXmlDocument;
            XmlNodeList objXmlNodeList;
            Dictionary<string, string> objDictionary;
            string stringComputer;
            string stringDomain;
            string stringUserName;
            string stringApplicationID = null;
            string stringAuthenticationVersion = null;
            string stringFrameworkVersion = null;
            string[] stringApplicationResult;
            string[] stringOutputResult = null;
            string stringRoot;
            string stringStatus;
            bool boolStatus = true;
            try
            {
                objXmlDocument = new XmlDocument();
                stringRoot = Environment.CurrentDirectory;
                // The application's own config is loaded as XML, because ConfigurationManager only
                // exposes the launcher's settings.
                objXmlDocument.Load(stringRoot + "\\" + e.Argument.ToString() + ".config");
                objXmlNodeList = objXmlDocument.SelectNodes("/configuration/appSettings");
                foreach (XmlNode objXmlNodeApps in objXmlNodeList)
                {
                    foreach (XmlNode objXmlNodeApp in objXmlNodeApps.ChildNodes)
                    {
                        // Only child nodes that carry at least one attribute are inspected for a
                        // key/value pair.
                        if (objXmlNodeApp.Attributes.Count > 0)
                        {
                            if (objXmlNodeApp.Attributes["key"].Value == "ApplicationID")
                            {
                                stringApplicationID = objXmlNodeApp.Attributes["value"].Value;
                            }

                            if (objXmlNodeApp.Attributes["key"].Value == "AuthenticationVersion")
                            {
                                stringAuthenticationVersion = objXmlNodeApp.Attributes["value"].Value;
                            }

                            if (objXmlNodeApp.Attributes["key"].Value == "FrameworkVersion")
                            {
                                stringFrameworkVersion = objXmlNodeApp.Attributes["value"].Value;
                            }

                            // The break leaves only the inner loop once all three values are
                            // found; any key that is absent stays null and is compared as null
                            // below.
                            if (stringApplicationID != null && stringAuthenticationVersion != null && stringFrameworkVersion != null)
                            {
                                break;
                            }
                        }
                    }
                }
                stringComputer = System.Windows.Forms.SystemInformation.ComputerName;
                stringDomain = System.Windows.Forms.SystemInformation.UserDomainName;
                stringUserName = System.Windows.Forms.SystemInformation.UserName;
                objFileTransferService = new FileTransferServiceClient("BasicHttpBinding_IFileTransferService");
                // The reply is read by position. Element 0 is compared with AuthenticationVersion
                // and element 1 with FrameworkVersion. Element 2 is a directory path, stored as
                // DLLInfo. Element 3 is the IsMSI flag. Element 4 is compared with registry
                // DisplayName values and stored as FrameworkID.
                stringApplicationResult = objFileTransferService.GetVersionNumberR1V1(out stringStatus, out stringOutputResult, stringApplicationID, stringUserName, stringComputer, stringDomain);
                // When the service returns null, e.Result stays unset; the completion handler then
                // fails on the null dictionary, shows a message and sets boolclose.
                if (stringApplicationResult != null)
                {
                    objDictionary = new Dictionary<string, string>();
                    // "Application" becomes "true" whenever the two version strings differ in any
                    // way; there is no ordering, so "2.1" against "2.0" and "2.0" against "2.1"
                    // both request an update.
                    if (stringApplicationResult[0] != stringAuthenticationVersion)
                    {
                        objDictionary.Add(key: "Application", value: "true");
                    }
                    else
                    {
                        objDictionary.Add(key: "Application", value: "false");
                    }

                    // A framework version mismatch wins. Otherwise an MSI framework (element 3
                    // "Y") is judged by the installed-programs list, and any other framework by
                    // the files in directory element 2. Example: reply {"2.1","1.5",dir,"N"} with
                    // local versions "2.0" and "1.5" gives Application "true". The framework
                    // versions match, and element 3 is not "Y", so the directory check runs. If
                    // dir holds files, Framework is "false".
                    if (stringApplicationResult.Length > 1 && stringApplicationResult[1] != stringFrameworkVersion)
                    {
                        boolStatus = true;
                        objDictionary.Add(key: "Framework", value: "true");
                    }
                    else if (stringApplicationResult.Length > 3 && stringApplicationResult[3] == "Y")
                    {
                        // The Uninstall key under HKLM lists installed programs; each subkey is
                        // opened and its DisplayName value read for comparison with reply element
                        // 4.
                        string stringRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                        using (RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey(stringRegistryKey))
                        {
                            var applications = objRegistryKey.GetSubKeyNames()
                                                             .Select(stringSubkeys => new
                                                             {
                                                                 stringSubkeys,
                                                                 stringParticularName = objRegistryKey.OpenSubKey(stringSubkeys),
                                                             })
                                                             .Select(an => new
                                                             {
                                                                 stringApplication = an.stringParticularName.GetValue("DisplayName")
                                                             });
                            foreach (var application in applications)
                            {
                                if (application.stringApplication != null && application.stringApplication.ToString() == stringApplicationResult[4])
                                {
                                    // boolStatus starts true, so Framework stays "true" (install
                                    // needed) unless some entry's DisplayName matches; further
                                    // matches change nothing.
                                    boolStatus = false;
                                }
                            }
                        }
                        if (boolStatus)
                        {
                            objDictionary.Add(key: "Framework", value: "true");
                        }
                        else
                        {
                            objDictionary.Add(key: "Framework", value: "false");
                        }
                    }
                    else if (stringApplicationResult.Length > 1)
                    {
                        // An existing directory with at least one file directly inside counts as
                        // installed ("false"). A missing directory requests an install, and so
                        // does one with only subfolders, because GetFiles checks the top level
                        // only.
                        if (Directory.Exists(stringApplicationResult[2]))
                        {
                            if (Directory.GetFiles(stringApplicationResult[2]).Length > 0)
                            {
                                objDictionary.Add(key: "Framework", value: "false");
                            }
                            else
                            {
                                objDictionary.Add(key: "Framework", value: "true");
                            }
                        }
                        else
                        {
                            objDictionary.Add(key: "Framework", value: "true");
                        }
                    }
                    else
                    {
                        // A reply holding only the application version never requests a framework
                        // install.
                        objDictionary.Add(key: "Framework", value: "false");
                    }
                    objDictionary.Add(key: "ApplicationID", value: stringApplicationID);
                    objDictionary.Add(key: "ExeName", value: e.Argument.ToString());
                    // DLLInfo, IsMSI and FrameworkVersion are added only when an install is
                    // needed, which is the only case where BackgroundWorkerUpdate_DoWork reads
                    // them; filling them takes at least four reply elements.
                    if (objDictionary["Framework"] != "false")
                    {
                        objDictionary.Add(key: "DLLInfo", value: stringApplicationResult[2]);
                        objDictionary.Add(key: "IsMSI", value: stringApplicationResult[3]);
                        objDictionary.Add(key: "FrameworkVersion", value: stringApplicationResult[1]);
                    }
                    // FrameworkID is stored only when the reply has a fifth element that is not
                    // null; the update worker reads it for an MSI framework.
                    if (stringApplicationResult.Length > 4)
                    {
                        if (stringApplicationResult[4] != null)
                        {
                            objDictionary.Add(key: "FrameworkID", value: stringApplicationResult[4]);
                        }
                    }
                    // A result dictionary always holds Application, Framework, ApplicationID and
                    // ExeName; the later handlers index these keys directly.
                    e.Result = objDictionary;
                }
            }
            catch (Exception exception)
            {
                // On any failure e.Result stays null, which the completion handler turns into
                // another caught error.
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
        }

        private void BackgroundWorkerCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                objDictionaryUpdateVersion = (Dictionary<string, string>)e.Result;
                // Only when neither flag is "true" is the executable started directly; any "true"
                // flag takes the upgrade path.
                if (objDictionaryUpdateVersion["Application"] == "false" && objDictionaryUpdateVersion["Framework"] == "false")
                {
                    txtStarting.Text = "Stating...";
                    FileInfo fileinfoStart;
                    string stringRoot = Environment.CurrentDirectory;
                    fileinfoStart = new FileInfo(stringRoot + "\\" + ConfigurationManager.AppSettings["ExeName"].ToString());
                    // If the executable is missing, the window still closes without starting
                    // anything.
                    if (fileinfoStart.Exists)
                    {
                        Process.Start(stringRoot + "\\" + ConfigurationManager.AppSettings["ExeName"].ToString());
                    }
                    this.Close();
                }
                else
                {
                    // The running copy is killed before the upgrade starts replacing its files.
                    CloseExistingApplication();
                    txtStarting.Text = "Upgrading...";
                    objBackgroundWorkerUpdate = new BackgroundWorker();
                    objBackgroundWorkerUpdate.DoWork += new DoWorkEventHandler(BackgroundWorkerUpdate_DoWork);
                    objBackgroundWorkerUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerUpdate_RunWorkerCompleted);
                    // The field itself is passed, so the worker argument and
                    // objDictionaryUpdateVersion are one dictionary.
                    objBackgroundWorkerUpdate.RunWorkerAsync(objDictionaryUpdateVersion);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
            finally
            {
                // Runs whether the branch above succeeded or threw, releasing the finished
                // checker.
                this.objBackgroundWorkerChecker = null;
            }

        }

        private void BackgroundWorkerUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            Dictionary<string, string> objDictionaryDetails;
            FileTransferServiceClient objFileTransferService = null;
            XmlDocument objXmlDocument;
            FileInfo objFileInfo;
            Process objProcess;
            System.IO.Stream stream;
            string stringRoot;
            string stringComputer;
            string stringDomain;
            string stringUserName;
            string stringFilename;
            long lngLength = 0;
            // Downloads are copied to disk in 2048-byte chunks.
            int intBufferSize = 2048;
            try
            {
                objDictionaryDetails = (Dictionary<string, string>)e.Argument;
                stringComputer = System.Windows.Forms.SystemInformation.ComputerName;
                stringDomain = System.Windows.Forms.SystemInformation.UserDomainName;
                stringUserName = System.Windows.Forms.SystemInformation.UserName;
                stringRoot = Environment.CurrentDirectory;
                objFileTransferService = new FileTransferServiceClient("BasicHttpBinding_IFileTransferService");
                // When both flags are "true", the framework is installed and its version written
                // to the config before the application CAB is downloaded.
                if (objDictionaryDetails["Framework"] == "true")
                {
                    // Requests an "MSI"-kind package for this application and machine; the call
                    // returns the file name to save under and a stream with the contents.
                    objFileTransferService.DownloadInstaller(objDictionaryDetails["ApplicationID"], stringComputer, stringDomain, "MSI", stringUserName, out stringFilename, out lngLength, out stream);
                    using (FileStream objFileStream = new FileStream(stringRoot + "\\" + stringFilename, FileMode.Create, FileAccess.Write))
                    {
                        var buffer = new byte[intBufferSize];
                        while (true)
                        {
                            // Read can return fewer bytes than requested, so only that many are
                            // written, and 0 ends the copy. A 5000-byte download arrives as 2048,
                            // 2048, 904, then 0.
                            var read = stream.Read(buffer, 0, intBufferSize);

                            if (read == 0)
                                break;

                            objFileStream.Write(buffer, 0, read);
                        }
                        objFileStream.Close();
                    }
                    // The install steps are skipped if the saved file is not found, but the config
                    // update below runs either way.
                    objFileInfo = new FileInfo(stringRoot + "\\" + stringFilename);
                    if (objFileInfo.Exists)
                    {
                        // IsMSI "Y" means an installer package: matching installed entries are
                        // removed first, then the new package is installed. Any other value treats
                        // the download as a CAB expanded into the DLLInfo directory.
                        if (objDictionaryUpdateVersion["IsMSI"] == "Y")
                        {
                            string stringRegistryKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
                            using (RegistryKey objRegistryKey = Registry.LocalMachine.OpenSubKey(stringRegistryKey))
                            {
                                var applications = objRegistryKey.GetSubKeyNames()
                                                                 .Select(stringSubkeys => new
                                                                 {
                                                                     stringSubkeys,
                                                                     stringParticularName = objRegistryKey.OpenSubKey(stringSubkeys),
                                                                 })
                                                                 .Select(an => new
                                                                 {
                                                                     stringApplication = an.stringParticularName.GetValue("DisplayName")
                                                                 });
                                foreach (var application in applications)
                                {
                                    // Each installed entry whose DisplayName equals FrameworkID
                                    // triggers its own msiexec /x run, and each run is waited for
                                    // before scanning continues.
                                    if (application.stringApplication != null && application.stringApplication.ToString() == objDictionaryDetails["FrameworkID"])
                                    {
                                        objProcess = new Process();
                                        objProcess.StartInfo.FileName = "msiexec.exe";
                                        // The DLLInfo value follows "/x" directly; this process
                                        // uses default start settings, so msiexec shows its own
                                        // window.
                                        objProcess.StartInfo.Arguments = "/x" + objDictionaryDetails["DLLInfo"] + " /qb";
                                        objProcess.Start();
                                        objProcess.WaitForExit();
                                        objProcess.Close();
                                    }
                                }
                            }
                            // The new package is installed only after every matching uninstall has
                            // finished.
                            objProcess = new Process();
                            objProcess.StartInfo.FileName = "msiexec.exe";
                            objProcess.StartInfo.Arguments = "/i \"" + stringRoot + "\\" + stringFilename + "\" /qb";
                            objProcess.StartInfo.RedirectStandardError = true;
                            objProcess.StartInfo.RedirectStandardOutput = true;
                            objProcess.StartInfo.UseShellExecute = false;
                            objProcess.StartInfo.CreateNoWindow = true;
                            objProcess.Start();
                            objProcess.WaitForExit();
                            objProcess.StandardOutput.ReadToEnd();
                            objProcess.Close();
                        }
                        else
                        {
                            objProcess = new Process();
                            objProcess.StartInfo.FileName = "Expand";
                            // Extraction targets the DLLInfo directory, while the *.OSD cleanup
                            // below scans the working directory.
                            objProcess.StartInfo.Arguments = "\"" + stringRoot + "\\" + stringFilename + "\" -F:* \"" + objDictionaryDetails["DLLInfo"] + "\"";
                            objProcess.StartInfo.RedirectStandardError = true;
                            objProcess.StartInfo.RedirectStandardOutput = true;
                            objProcess.StartInfo.UseShellExecute = false;
                            objProcess.StartInfo.CreateNoWindow = true;
                            objProcess.Start();
                            objProcess.BeginErrorReadLine();
                            objProcess.StandardOutput.ReadToEnd();
                            objProcess.WaitForExit();
                            objProcess.Close();
                            DirectoryInfo infoDirectory = new DirectoryInfo(Environment.CurrentDirectory);
                            FileInfo[] arrayFileInfos = infoDirectory.GetFiles("*.OSD");
                            foreach (FileInfo infoFile in arrayFileInfos)
                            {
                                infoFile.Delete();
                            }
                        }
                    }

                    // Writing the server's FrameworkVersion into the application's config makes
                    // the next check see equal framework versions. Only the first FrameworkVersion
                    // entry under appSettings is changed.
                    objXmlDocument = new XmlDocument();
                    objXmlDocument.Load(stringRoot + "\\" + objDictionaryDetails["ExeName"] + ".config");
                    foreach (XmlNode objXmlNodeApps in objXmlDocument.SelectNodes("/configuration/appSettings"))
                    {
                        foreach (XmlNode objXmlNodeApp in objXmlNodeApps.ChildNodes)
                        {
                            if (objXmlNodeApp.Attributes.Count > 0)
                            {
                                if (objXmlNodeApp.Attributes["key"].Value == "FrameworkVersion")
                                {
                                    objXmlNodeApp.Attributes["value"].Value = objDictionaryDetails["FrameworkVersion"];
                                    break;
                                }
                            }
                        }
                    }
                    objXmlDocument.Save(stringRoot + "\\" + objDictionaryDetails["ExeName"] + ".config");
                }

                // The application CAB is expanded into the working directory, next to the
                // executable that is launched once the worker completes.
                if (objDictionaryDetails["Application"] == "true")
                {
                    // Same download call as the framework step but for the "CAB" kind; it reuses
                    // the client, file name and stream variables.
                    objFileTransferService.DownloadInstaller(objDictionaryDetails["ApplicationID"], stringComputer, stringDomain, "CAB", stringUserName, out stringFilename, out lngLength, out stream);
                    using (FileStream objFileStream = new FileStream(stringRoot + "\\" + stringFilename, FileMode.Create, FileAccess.Write))
                    {
                        var buffer = new byte[intBufferSize];
                        while (true)
                        {
                            var read = stream.Read(buffer, 0, intBufferSize);

                            if (read == 0)
                                break;

                            objFileStream.Write(buffer, 0, read);
                        }
                        objFileStream.Close();
                    }
                    objFileInfo = new FileInfo(stringRoot + "\\" + stringFilename);
                    if (objFileInfo.Exists)
                    {
                        objProcess = new Process();
                        objProcess.StartInfo.FileName = "Expand";
                        objProcess.StartInfo.Arguments = "\"" + stringRoot + "\\" + stringFilename + "\" -F:* \"" + stringRoot + "\"";
                        objProcess.StartInfo.RedirectStandardError = true;
                        objProcess.StartInfo.RedirectStandardOutput = true;
                        objProcess.StartInfo.UseShellExecute = false;
                        objProcess.StartInfo.CreateNoWindow = true;
                        objProcess.Start();
                        objProcess.BeginErrorReadLine();
                        objProcess.StandardOutput.ReadToEnd();
                        objProcess.WaitForExit();
                        objProcess.Close();
                        DirectoryInfo infoDirectory = new DirectoryInfo(Environment.CurrentDirectory);
                        FileInfo[] arrayFileInfos = infoDirectory.GetFiles("*.OSD");
                        foreach (FileInfo infoFile in arrayFileInfos)
                        {
                            infoFile.Delete();
                        }
                    }
                }
                // Close is reached only after both steps finish; on any exception the catch aborts
                // the channel instead.
                objFileTransferService.Close();
            }
            catch (Exception exception)
            {
                // After aborting, the error is shown and boolclose set; the completion handler
                // still runs next.
                objFileTransferService.Abort();
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
        }

        private void BackgroundWorkerUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The executable is started whenever it exists, even after a failed update,
                // because the worker catches its own errors and completion always arrives here.
                FileInfo objFileInfo = new FileInfo(Environment.CurrentDirectory + "\\" + ConfigurationManager.AppSettings["ExeName"].ToString());
                if (objFileInfo.Exists)
                {
                    Process.Start(Environment.CurrentDirectory + "\\" + ConfigurationManager.AppSettings["ExeName"].ToString());
                }
                // Closing the window after the launch leaves only the started application running.
                this.Close();
            }
            catch (Exception exception)
            {
                Topmost = false;
                MessageBox.Show(exception.Message);
                boolclose = true;
            }
            finally
            {
                this.objBackgroundWorkerUpdate = null;
            }

        }

        /// <summary>
        /// Finds the first process whose upper-cased name equals the AppID setting and kills that
        /// one only. ProcessName carries no ".exe", so AppID has to be the upper-case name without
        /// extension to match. Errors show a message but leave boolclose unset, so the upgrade
        /// continues.
        /// </summary>
        private void CloseExistingApplication()
        {
            try
            {
                Process[] processes = Process.GetProcesses();
                for (int count = 0; count < processes.Length; count++)
                {
                    if (processes[count].ProcessName.ToUpper() == ConfigurationManager.AppSettings["AppID"].ToString())
                    {
                        processes[count].Kill();
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Topmost = false;
                MessageBox.Show(exception.Message);
            }
        }
    }
}
