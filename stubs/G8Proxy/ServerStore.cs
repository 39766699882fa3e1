// Replacement for the application server (not the real one): the one store of DataTables that every proxy
// type works on, kept in a file (appSettings "ServerStoreFile", default ServerStore.xml next to the exe) and
// loaded from the plain seed folder (seed\<TableName>.txt) on first use.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Evtaren.G8Proxy.Server
{
    internal static class ServerStore
    {
        private static readonly object objGate = new object();
        private static DataSet objDataSet;

        internal static string SeedFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed"); }
        }

        private static string StoreFile
        {
            get
            {
                string stringFile = ConfigurationManager.AppSettings["ServerStoreFile"];
                if (string.IsNullOrEmpty(stringFile))
                {
                    stringFile = "ServerStore.xml";
                }
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Environment.ExpandEnvironmentVariables(stringFile));
            }
        }

        /// <summary>
        /// Runs work on the store while holding its lock; the store is loaded on the first call.
        /// </summary>
        internal static T Use<T>(Func<DataSet, T> work)
        {
            lock (objGate)
            {
                if (objDataSet == null)
                {
                    objDataSet = Load();
                }
                return work(objDataSet);
            }
        }

        /// <summary>
        /// Accepts the pending changes and writes the whole store to its file.
        /// </summary>
        internal static void Persist(DataSet objData)
        {
            objData.AcceptChanges();
            string stringFile = StoreFile;
            Directory.CreateDirectory(Path.GetDirectoryName(stringFile));
            objData.WriteXml(stringFile, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Key columns of a store table, from "key=" in the first comment line of its seed file.
        /// </summary>
        internal static string[] Keys(DataTable objTable)
        {
            string stringKeys = objTable.ExtendedProperties["key"] as string;
            return string.IsNullOrEmpty(stringKeys) ? new string[0] : stringKeys.Split(',');
        }

        /// <summary>
        /// Columns the client must fill in a table of the store (or a copy of one): its key columns and
        /// those a grid layout marks MANDATORY.
        /// </summary>
        internal static string[] Required(DataTable objTable)
        {
            return (objTable.ExtendedProperties["required"] as string ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static DataSet Load()
        {
            DataSet objData = new DataSet("ServerStore");
            if (File.Exists(StoreFile))
            {
                objData.ReadXml(StoreFile, XmlReadMode.ReadSchema);
            }
            if (Directory.Exists(SeedFolder))
            {
                // A table missing from the store file comes from the seed; a column added to a seed
                // file later is added to the stored table.
                foreach (string stringFile in Directory.GetFiles(SeedFolder, "*.txt"))
                {
                    DataTable objSeed = ReadTableFile(stringFile);
                    DataTable objTable = objData.Tables[objSeed.TableName];
                    if (objTable == null)
                    {
                        objData.Tables.Add(objSeed);
                        continue;
                    }
                    foreach (DataColumn objColumn in objSeed.Columns)
                    {
                        if (!objTable.Columns.Contains(objColumn.ColumnName))
                        {
                            objTable.Columns.Add(objColumn.ColumnName, typeof(string));
                        }
                    }
                    objTable.ExtendedProperties["key"] = objSeed.ExtendedProperties["key"];
                }
                // The columns a grid layout marks MANDATORY are required in the table it is bound to
                // ("bound table <name>" in its first line), as the key columns are.
                foreach (DataTable objTable in objData.Tables)
                {
                    objTable.ExtendedProperties["required"] = objTable.ExtendedProperties["key"];
                }
                foreach (string stringFile in Directory.GetFiles(Path.Combine(SeedFolder, "layouts"), "*.txt"))
                {
                    Match objBound = Regex.Match(File.ReadLines(stringFile).First(), @"\bbound table (\w+)");
                    DataTable objLayout = ReadTableFile(stringFile);
                    if (objBound.Success && objData.Tables.Contains(objBound.Groups[1].Value) && objLayout.Columns.Contains("FieldType"))
                    {
                        foreach (DataRow objRow in objLayout.Select("FieldType = 'MANDATORY'"))
                        {
                            objData.Tables[objBound.Groups[1].Value].ExtendedProperties["required"] += "," + objRow["Column_Name"];
                        }
                    }
                }
            }
            objData.AcceptChanges();
            return objData;
        }

        /// <summary>
        /// Reads a table file: '#' lines are comments ("key=a,b" in one names the key columns), the first
        /// other line holds the column names separated by '|', each further line one row.
        /// </summary>
        internal static DataTable ReadTableFile(string stringFile)
        {
            DataTable objTable = new DataTable(Path.GetFileNameWithoutExtension(stringFile));
            foreach (string stringLine in File.ReadAllLines(stringFile, Encoding.UTF8))
            {
                if (stringLine.StartsWith("#"))
                {
                    Match objKey = Regex.Match(stringLine, @"\bkey=([A-Za-z0-9_,]*)");
                    if (objKey.Success && !objTable.ExtendedProperties.ContainsKey("key"))
                    {
                        objTable.ExtendedProperties["key"] = objKey.Groups[1].Value;
                    }
                    continue;
                }
                if (stringLine.Trim().Length == 0)
                {
                    continue;
                }
                string[] stringValues = stringLine.Split('|');
                if (objTable.Columns.Count == 0)
                {
                    foreach (string stringName in stringValues)
                    {
                        objTable.Columns.Add(stringName.Trim(), typeof(string));
                    }
                    continue;
                }
                DataRow objRow = objTable.NewRow();
                for (int i = 0; i < objTable.Columns.Count; i++)
                {
                    objRow[i] = i < stringValues.Length ? stringValues[i] : "";
                }
                objTable.Rows.Add(objRow);
            }
            objTable.AcceptChanges();
            return objTable;
        }
    }
}
