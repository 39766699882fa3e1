// Replacement for the application server (not the real one): users and security (GSSecurity), login and
// server settings (clsServerSettings) and the synchronization calls (clsSyncProcess).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Evtaren.G8Proxy.Server
{
    public class GSSecurity : ProxyBase
    {
        public GSSecurity(string[] s) : base(s, "Users") { }

        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
        public string GetName(string userId, string delmark, out string status, out string[] result) => Describe("userName", delmark, out status, out result, "userId", userId);
        public int NumberOfUsers(out string status, out string[] result) => Run(data => data.Tables["Users"].Select("ISNULL(delmark, '') <> 'Y'").Length, out status, out result);

        /// <summary>
        /// The users page with each user's enabled groups, customers and warehouses as lists.
        /// </summary>
        public DataTable ExportToExcelList(string filter, string sort, int from, int to, out int total, out string status, out string[] result)
        {
            int intTotal = 0;
            DataTable objList = Run(data =>
            {
                DataTable objUsers = Page(data.Tables["Users"], filter, sort, from, to, out intTotal);
                string[,] stringLists = { { "USER_GROUP", "UserGroups", "groupId", "access" }, { "USER_CUSTOMER", "CusAccessPolicy", "cus_id", "accessRights" }, { "USER_WAEHOUSE", "WarAccessPolicy", "war_id", "accessRights" } };
                for (int i = 0; i < stringLists.GetLength(0); i++)
                {
                    objUsers.Columns.Add(stringLists[i, 0]);
                    foreach (DataRow objUser in objUsers.Rows)
                    {
                        DataRow[] objRows = data.Tables[stringLists[i, 1]].Select(Where("userId", Text(objUser["userId"]), stringLists[i, 3], "Enabled", "delmark", "N"));
                        objUser[stringLists[i, 0]] = string.Join(", ", objRows.Select(objRow => Text(objRow[stringLists[i, 2]])));
                    }
                }
                objUsers.AcceptChanges();
                return objUsers;
            }, out status, out result);
            total = intTotal;
            return objList;
        }

        /// <summary>
        /// Stores the signatures of table "t1" (SIGNATURE kept as Base64); a user's earlier signature is replaced.
        /// </summary>
        public bool DataManipulationSignaturesR1V1(DataSet data, out string status, out string[] result)
        {
            DataTable objSignatures = data.Tables["t1"].Copy();
            foreach (DataRow objRow in objSignatures.Rows)
            {
                objRow["DML_Indicator"] = "U";
            }
            return Store("Signatures", objSignatures, out status, out result, null);
        }

        public bool UpdateGateWayStatus(out string status, out string[] result)
        {
            return Write(data =>
            {
                SyncRow(data)["gatewayUpdatedOn"] = DateTime.Now.ToString("s");
                return true;
            }, out status, out result);
        }

        /// <summary>
        /// The store's tables; the filter may be a "AND (object_name = '...')" fragment or an expression on
        /// object_name / TABLE_NAME.
        /// </summary>
        public DataTable GetRepotingToolsTableNames(string appId, string filter, int from, int to, out int total, out string status, out string[] result)
        {
            int intTotal = 0;
            DataTable objPage = Run(data =>
            {
                string stringFilter = (filter ?? "").Trim();
                if (stringFilter.StartsWith("AND ", StringComparison.OrdinalIgnoreCase))
                {
                    stringFilter = stringFilter.Substring(4);
                }
                return Page(TableNames(data), stringFilter, "TABLE_NAME ASC", from, to, out intTotal);
            }, out status, out result);
            total = intTotal;
            return objPage;
        }

        public DataTable GetRepotingToolsColumnNames(string appId, string tableName, out string status, out string[] result) => Run(data => ColumnNames(data, tableName), out status, out result);

        // The application database's stored packages, functions and arguments are the rows of store table
        // DatabasePackages: the packages whose name begins with the filter, a package's functions, and the
        // arguments of ref3.ref1 as new rows of report reportId.
        public DataTable LoadPackagesName(string appId, string nameFilter, out string status, out string[] result) => Run(data => NameList("OBJECT_NAME", Packages(data, appId, null, null).Where(objRow => Text(objRow["OBJECT_NAME"]).StartsWith(nameFilter ?? "", StringComparison.OrdinalIgnoreCase))), out status, out result);
        public DataTable LoadFunctionsName(string appId, string packageName, out string status, out string[] result) => Run(data => NameList("PROCEDURE_NAME", Packages(data, appId, packageName ?? "", null)), out status, out result);
        public DataTable LoadArgumentsName(string appId, string reportId, string ref3, string ref1, out string status, out string[] result) => Run(data => Arguments(data, appId, reportId, ref3, ref1), out status, out result);

        private static DataRow[] Packages(DataSet data, string appId, string packageName, string functionName)
        {
            return data.Tables["DatabasePackages"].Select(Where("appId", appId ?? "", "OBJECT_NAME", packageName, "PROCEDURE_NAME", functionName));
        }

        private static DataTable Arguments(DataSet data, string appId, string reportId, string ref3, string ref1)
        {
            DataTable objArguments = data.Tables["ReportingToolArgument"].Clone();
            foreach (DataRow objRow in Packages(data, appId, ref3 ?? "", ref1 ?? "").Where(objRow => Text(objRow["argumrntId"]).Length > 0))
            {
                DataRow objArgument = objArguments.Rows.Add();
                SetValues(objArgument, "reportId", reportId, "argumrntId", Text(objRow["argumrntId"]), "argumentName", Text(objRow["argumentName"]), "dataType", Text(objRow["dataType"]), "defaultValue", Text(objRow["defaultValue"]), "DML_Indicator", "I");
            }
            return objArguments;
        }

        // A report structure is the result shape of "ref_3.ref_1": the client makes one report column of
        // each of its columns, so the columns (no rows) of the store table named there are returned.
        public DataTable GenerateDocumentReportStructure(DataTable table, string appId, string reportId, string qualifiedName, out string status, out string[] result) => Run(data => Structure(data, qualifiedName), out status, out result);
        public DataTable GenerateBIReportStructure(DataTable table, string appId, string reportId, string qualifiedName, out string status, out string[] result) => Run(data => Structure(data, qualifiedName), out status, out result);

        private static DataTable Structure(DataSet data, string qualifiedName)
        {
            string stringName = qualifiedName.Split('.').FirstOrDefault(stringPart => data.Tables.Contains(stringPart));
            DataTable objStructure = stringName == null ? new DataTable("Structure") : data.Tables[stringName].Clone();
            foreach (string stringFlag in new string[] { "DML_Indicator", "DML_Flag" })
            {
                if (objStructure.Columns.Contains(stringFlag))
                {
                    objStructure.Columns.Remove(stringFlag);
                }
            }
            return objStructure;
        }

        internal static DataTable TableNames(DataSet data)
        {
            DataTable objNames = new DataTable("TableNames");
            objNames.Columns.Add("TABLE_NAME");
            objNames.Columns.Add("object_name");
            foreach (DataTable objTable in data.Tables)
            {
                objNames.Rows.Add(objTable.TableName, objTable.TableName);
            }
            objNames.AcceptChanges();
            return objNames;
        }

        /// <summary>
        /// One new row (ColumnName, dataType, ColumnWidth, DisplayName) per column of the store table,
        /// left unaccepted so the caller merges them as new rows.
        /// </summary>
        private static DataTable ColumnNames(DataSet data, string tableName)
        {
            DataTable objColumns = new DataTable("ColumnNames");
            objColumns.Columns.Add("ColumnName");
            objColumns.Columns.Add("dataType");
            objColumns.Columns.Add("ColumnWidth");
            objColumns.Columns.Add("DisplayName");
            if (tableName != null && data.Tables.Contains(tableName))
            {
                foreach (DataColumn objColumn in data.Tables[tableName].Columns)
                {
                    if (objColumn.ColumnName != "DML_Indicator" && objColumn.ColumnName != "DML_Flag")
                    {
                        objColumns.Rows.Add(objColumn.ColumnName, "String", "100", objColumn.ColumnName);
                    }
                }
            }
            return objColumns;
        }

        private static DataTable NameList(string column, IEnumerable<DataRow> rows)
        {
            DataTable objNames = new DataTable(column);
            objNames.Columns.Add(column);
            foreach (string stringName in rows.Select(objRow => Text(objRow[column])).Distinct())
            {
                objNames.Rows.Add(stringName);
            }
            objNames.AcceptChanges();
            return objNames;
        }

        internal static DataRow SyncRow(DataSet data)
        {
            DataTable objStatus = data.Tables["SyncStatus"];
            if (objStatus.Rows.Count == 0)
            {
                objStatus.Rows.Add("UnAvailable", "Stopped", "");
            }
            return objStatus.Rows[0];
        }
    }

    public class clsServerSettings : ProxyBase
    {
        public clsServerSettings(string[] s) : base(s, "Users") { }

        /// <summary>
        /// "SUCCESS" with details[0]/[1] = impersonation user and password (details[0] null when no such
        /// account is kept); "FAILED" with the reason in details[1]; null with the exception type in details[0].
        /// </summary>
        public string ValidateLoginServer(string userId, string password, string authenticationId, out string status, out string[] details)
        {
            string[] stringDetails = new string[6];
            try
            {
                status = ServerStore.Use(data =>
                {
                    DataRow objUser = FindRow(data.Tables["Users"], "userId", userId);
                    string stringReason = null;
                    if (objUser == null || Text(objUser["delmark"]) == "Y")
                    {
                        stringReason = "Invalid User.";
                    }
                    else if (!string.Equals(Text(objUser["accountEnabled"]), "ENABLED", StringComparison.OrdinalIgnoreCase))
                    {
                        stringReason = "User account is disabled.";
                    }
                    else if (new GSEncyptionManager.clsDecrypt().Decrypt(Text(objUser["password"])) != password)
                    {
                        stringReason = "Invalid Password.";
                    }
                    if (stringReason != null)
                    {
                        stringDetails = new string[] { null, stringReason, stringReason, null, "LOGIN", stringReason };
                        return Failed;
                    }
                    DataRow objAccount = FindRow(data.Tables["ImpersonativeSettings"], "delmark", "N");
                    if (objAccount != null)
                    {
                        stringDetails[0] = Text(objAccount["userId"]);
                        stringDetails[1] = Text(objAccount["password"]);
                    }
                    return Success;
                });
            }
            catch (Exception exception)
            {
                status = null;
                stringDetails = new string[] { exception.GetType().FullName, exception.GetType().Name, exception.Message, null, exception.GetType().Name, exception.Message };
            }
            details = stringDetails;
            return status;
        }

        public DataTable GetDateTimeFormats(string dateTimeFormatId, out string status, out string[] result)
        {
            int intTotal;
            return Query("CustomDateFormat", Where("ID", dateTimeFormatId), "", "", 1, int.MaxValue, out intTotal, out status, out result);
        }

        /// <summary>
        /// Stores the new password in the client's encrypted form.
        /// </summary>
        public string ChangePassword(string userId, string newPassword, out string status, out string[] result)
        {
            bool boolChanged = Write(data =>
            {
                DataRow objUser = FindRow(data.Tables["Users"], "userId", userId);
                if (objUser == null)
                {
                    throw new ArgumentException("Invalid User.");
                }
                GSEncryptionManager.EncryptManager objEncrypt = new GSEncryptionManager.EncryptManager(GSEncyptionManager.enumEncryptionAlgorithm.TripleDES, "ENCRYPTION_KEY_PLACEHOLDER");
                objUser["password"] = objEncrypt.Encrypt(newPassword) + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";
                Stamp(objUser, false, userId, Machine);
                return true;
            }, out status, out result);
            return boolChanged ? Success : status;
        }

        public string[] GetSyncStatus(out string status, out string[] result)
        {
            return Run(data =>
            {
                DataRow objStatus = GSSecurity.SyncRow(data);
                return new string[] { Text(objStatus["interfaceStatus"]), Text(objStatus["processStatus"]) };
            }, out status, out result);
        }

        public void UpdateSyncStatus(string interfaceStatus, string processStatus, out string status, out string[] result)
        {
            Write(data =>
            {
                SetValues(GSSecurity.SyncRow(data), "interfaceStatus", interfaceStatus, "processStatus", processStatus);
                return true;
            }, out status, out result);
        }
    }

    /// <summary>
    /// Pushes the administration's master data to an application. All applications share this one store,
    /// so there is nothing to copy: every step succeeds.
    /// </summary>
    public class clsSyncProcess : ProxyBase
    {
        public clsSyncProcess(string[] s) : base(s, null) { }
        public string DataManipulationBusinessUnit(out string status, out string[] result) => Synchronized(out status, out result);
        public string DataManipulationRegions(out string status, out string[] result) => Synchronized(out status, out result);
        public string DeleteRegion(out string status, out string[] result) => Synchronized(out status, out result);
        public string DataManipulationCountries(out string status, out string[] result) => Synchronized(out status, out result);
        public string DeleteCountries(out string status, out string[] result) => Synchronized(out status, out result);
        public string DataManipulationCurrencies(out string status, out string[] result) => Synchronized(out status, out result);
        public string DeleteCurrency(out string status, out string[] result) => Synchronized(out status, out result);
        public string DataManipulationSequences(out string status, out string[] result) => Synchronized(out status, out result);
        public string DeleteSequence(out string status, out string[] result) => Synchronized(out status, out result);

        private static string Synchronized(out string status, out string[] result)
        {
            status = Success;
            result = null;
            return Success;
        }
    }
}
