// Replacement for the application server (not the real one): date formats, impersonation account, licence
// entries (the licence key check always refuses), LOV table list, event log, grid layouts and application
// list, and the machine/user stamps.
using System;
using System.Data;
using System.IO;
using System.Text;

namespace Evtaren.G8Proxy.Server
{
    public class CustomDateFormat : ProxyBase
    {
        public CustomDateFormat(string[] s) : base(s, "CustomDateFormat") { }

        public DataTable Search(string delmark, out string status, out string[] result) => SearchAll(delmark, out status, out result);
        public string GetDescription(string id, string delmark, out string status, out string[] result) => Describe("shortDatePattern", delmark, out status, out result, "ID", id);

        /// <summary>
        /// The ID of the format with exactly these patterns, or null; the case counts (MM months, mm minutes,
        /// HH 24-hour, hh 12-hour), so the case-blind Describe is not used here.
        /// </summary>
        public string GetID(string shortDatePattern, string timePattern, string delmark, out string status, out string[] result)
        {
            return Run(data =>
            {
                foreach (DataRow objRow in data.Tables["CustomDateFormat"].Select(string.IsNullOrEmpty(delmark) ? "" : Where("delmark", delmark)))
                {
                    if (Text(objRow["shortDatePattern"]) == shortDatePattern && Text(objRow["timePattern"]) == timePattern)
                    {
                        return Text(objRow["ID"]);
                    }
                }
                return null;
            }, out status, out result);
        }

        /// <summary>
        /// The next free numeric ID.
        /// </summary>
        public string GetSequenceID(out string status, out string[] result)
        {
            return Run(data =>
            {
                int intLast = 0;
                foreach (DataRow objRow in data.Tables["CustomDateFormat"].Rows)
                {
                    int intID;
                    if (int.TryParse(Text(objRow["ID"]), out intID) && intID > intLast)
                    {
                        intLast = intID;
                    }
                }
                return (intLast + 1).ToString();
            }, out status, out result);
        }

        public bool CreateNew(string id, string shortDatePattern, string timePattern, string unused, string timeSeparator, string amSymbol, string pmSymbol,
                              string createdAt, string createdBy, string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Write(data =>
            {
                DataTable objFormats = data.Tables["CustomDateFormat"];
                if (FindRow(objFormats, "ID", id) != null)
                {
                    throw new DuplicateNameException("Record already exists: ID, " + id);
                }
                DataRow objRow = objFormats.NewRow();
                SetValues(objRow, "ID", id, "shortDatePattern", shortDatePattern, "timePattern", timePattern, "timeSeparator", timeSeparator, "amSymbol", amSymbol, "pmSymbol", pmSymbol, "createdAt", createdAt, "createdBy", createdBy);
                Stamp(objRow, true, modifiedBy, modifiedAt);
                objFormats.Rows.Add(objRow);
                return true;
            }, out status, out result);
        }

        /// <summary>
        /// Changes the format with this ID; false when there is none.
        /// </summary>
        public bool Edit(string id, string shortDatePattern, string timePattern, string unused, string timeSeparator, string amSymbol, string pmSymbol,
                         string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Write(data =>
            {
                DataRow objRow = FindRow(data.Tables["CustomDateFormat"], "ID", id);
                if (objRow == null)
                {
                    return false;
                }
                SetValues(objRow, "shortDatePattern", shortDatePattern, "timePattern", timePattern, "timeSeparator", timeSeparator, "amSymbol", amSymbol, "pmSymbol", pmSymbol);
                Stamp(objRow, false, modifiedBy, modifiedAt);
                return true;
            }, out status, out result);
        }
    }

    public class GSImpersonativeSettings : ProxyBase
    {
        public GSImpersonativeSettings(string[] s) : base(s, "ImpersonativeSettings") { }

        public DataTable Search(string delmark, out string status, out string[] result) => SearchAll(delmark, out status, out result);
        public string GetDescription(string userId, string delmark, out string status, out string[] result) => Describe("userId", delmark, out status, out result, "userId", userId);

        /// <summary>
        /// Sets the account's (encrypted) password; an account not kept yet is added.
        /// </summary>
        public bool Edit(string userId, string encryptedPassword, string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Write(data =>
            {
                DataTable objAccounts = data.Tables["ImpersonativeSettings"];
                DataRow objRow = FindRow(objAccounts, "userId", userId);
                bool boolNew = objRow == null;
                if (boolNew)
                {
                    objRow = objAccounts.NewRow();
                    objRow["userId"] = userId;
                }
                objRow["password"] = encryptedPassword;
                Stamp(objRow, boolNew, modifiedBy, modifiedAt);
                if (boolNew)
                {
                    objAccounts.Rows.Add(objRow);
                }
                return true;
            }, out status, out result);
        }
    }

    public class LicenseManager : ProxyBase
    {
        public LicenseManager(string[] s) : base(s, "License") { }

        public DataTable Search(string delmark, out string status, out string[] result) => SearchAll(delmark, out status, out result);

        // The licence check stays in force: no key, setting or stored row passes it.
        public bool IsValidLicenseKey(out string status, out string[] result)
        {
            status = Success;
            result = null;
            return false;
        }

        public bool IsValidLicenseKey(string licenseKey, out string status, out string[] result)
        {
            status = Success;
            result = null;
            return false;
        }

        public bool CreateNew(string licenseTo, string type, string numberOfBO, string numberofUsers, string licenseKey, string flag, string status_,
                              string createdAt, string createdBy, string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Write(data =>
            {
                DataTable objLicenses = data.Tables["License"];
                if (FindRow(objLicenses, "licenseTo", licenseTo) != null)
                {
                    throw new DuplicateNameException("Record already exists: licenseTo, " + licenseTo);
                }
                DataRow objRow = objLicenses.NewRow();
                SetValues(objRow, "licenseTo", licenseTo, "type", type, "numberOfBO", numberOfBO, "numberofUsers", numberofUsers, "licenseKey", licenseKey, "agreement", flag, "status", status_, "createdAt", createdAt, "createdBy", createdBy);
                Stamp(objRow, true, modifiedBy, modifiedAt);
                objLicenses.Rows.Add(objRow);
                return true;
            }, out status, out result);
        }

        public bool Edit(string id, string licenseTo, string type, string numberOfBO, string numberofUsers, string licenseKey, string flag, string status_,
                         string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Change(id, modifiedBy, modifiedAt, out status, out result, "licenseTo", licenseTo, "type", type, "numberOfBO", numberOfBO, "numberofUsers", numberofUsers, "licenseKey", licenseKey, "agreement", flag, "status", status_);
        }

        public bool Edit(string licenseTo, string status_, string modifiedBy, string modifiedAt, out string status, out string[] result)
        {
            return Change(licenseTo, modifiedBy, modifiedAt, out status, out result, "status", status_);
        }

        private bool Change(string licenseTo, string modifiedBy, string modifiedAt, out string status, out string[] result, params string[] pairs)
        {
            return Write(data =>
            {
                DataRow objRow = FindRow(data.Tables["License"], "licenseTo", licenseTo);
                if (objRow == null)
                {
                    return false;
                }
                SetValues(objRow, pairs);
                Stamp(objRow, false, modifiedBy, modifiedAt);
                return true;
            }, out status, out result);
        }
    }

    public class LOVUserSettings : ProxyBase
    {
        public LOVUserSettings(string[] s) : base(s, null) { }
        public DataTable LOVTableName(out string status, out string[] result) => Run(data => GSSecurity.TableNames(data), out status, out result);
    }

    public class EventViewers : ProxyBase
    {
        private static readonly string[] stringFields = { "Error", "User", "Domain", "Source", "Category", "DateTime", "ClassName", "MethodName", "NamespaceName", "ErrorDescription" };

        public EventViewers(string[] s) : base(s, "EventLog") { }

        /// <summary>
        /// The errors logged on the date ("ddMMyyyy") as text, one block per entry.
        /// </summary>
        public string Search(string path, out string status, out string[] result)
        {
            return Run(data =>
            {
                StringBuilder objText = new StringBuilder();
                foreach (DataRow objRow in data.Tables["EventLog"].Select(Where("logDate", path)))
                {
                    foreach (string stringField in stringFields)
                    {
                        objText.Append(stringField).Append(":\t").AppendLine(Text(objRow[stringField]));
                    }
                    objText.AppendLine();
                }
                return objText.ToString();
            }, out status, out result);
        }
    }

    public class AppPath : ProxyBase
    {
        public AppPath(string[] s) : base(s, null) { }

        /// <summary>
        /// The grid layouts of a form: seed\layouts\[formName].txt and [formName]_[n].txt, one table each.
        /// </summary>
        public DataSet GetServerList(string formName, out string status, out string[] result)
        {
            return Run(data =>
            {
                DataSet objLayouts = new DataSet(formName ?? "Layouts");
                string stringFolder = Path.Combine(ServerStore.SeedFolder, "layouts");
                if (formName != null && Directory.Exists(stringFolder))
                {
                    foreach (string stringFile in Directory.GetFiles(stringFolder, "*.txt"))
                    {
                        string stringName = Path.GetFileNameWithoutExtension(stringFile);
                        if (string.Equals(stringName, formName, StringComparison.OrdinalIgnoreCase) || stringName.StartsWith(formName + "_", StringComparison.OrdinalIgnoreCase))
                        {
                            objLayouts.Tables.Add(ServerStore.ReadTableFile(stringFile));
                        }
                    }
                }
                return objLayouts;
            }, out status, out result);
        }

        /// <summary>
        /// The applications to log in to: name (the application's name, which the client's appSettings map
        /// to its id) and AppName (the id).
        /// </summary>
        public DataTable GetDirectoryInfo(out string status, out string[] result)
        {
            return Run(data =>
            {
                DataTable objDirectory = new DataTable("Directory");
                objDirectory.Columns.Add("name");
                objDirectory.Columns.Add("AppName");
                foreach (DataRow objRow in data.Tables["Applications"].Select(Where("delmark", "N"), "appId ASC"))
                {
                    objDirectory.Rows.Add(Text(objRow["appName"]), Text(objRow["appId"]));
                }
                objDirectory.AcceptChanges();
                return objDirectory;
            }, out status, out result);
        }
    }

    /// <summary>
    /// The machine and user the client stamps into createdAt/By and modifiedAt/By.
    /// </summary>
    public class GSSystemInformation
    {
        public GSSystemInformation() { }
        public string getCreatedAt() => Environment.MachineName;
        public string getCreatedBy() => Environment.UserName;
        public string getModifiedAt() => Environment.MachineName;
        public string getModifiedBy() => Environment.UserName;
    }
}

namespace Evtaren.G8Proxy.Server.Lib
{
    // Only the namespace is used by the client (a using in DataAccessPolicy.HeaderCheckBoxes.cs).
    internal static class NamespaceAnchor { }
}
