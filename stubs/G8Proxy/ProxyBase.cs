// Replacement for the application server (not the real one): the helper behind every proxy type. It runs
// the common Search / Save / GetDescription shapes over the store and turns any exception into the
// failure protocol the client reads (status other than "SUCCESS", 6-slot result array).
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace Evtaren.G8Proxy.Server
{
    public abstract class ProxyBase
    {
        internal const string Success = "SUCCESS";
        internal const string Failed = "FAILED";

        // The 9-slot settings array from CommonFunctions.StringInfo/ServiceSettings: [0] application,
        // [1] business unit, [2] user, [3] machine, [4] domain, [5] impersonated user, [6] password,
        // [7] "", [8] form id.
        internal readonly string[] stringSettings;
        private readonly string stringTable;

        internal ProxyBase(string[] settings, string table)
        {
            stringSettings = settings ?? new string[9];
            stringTable = table;
        }

        internal string User
        {
            get { return stringSettings.Length > 2 ? stringSettings[2] : null; }
        }

        internal string Machine
        {
            get { return stringSettings.Length > 3 ? stringSettings[3] : null; }
        }

        /// <summary>
        /// Failure details as CommonFunctions.ShowErrorMessage reads them: code in [1] and [4], text in [2] and [5].
        /// </summary>
        internal static string[] Failure(string code, string text)
        {
            return new string[] { Failed, code, text, null, code, text };
        }

        /// <summary>
        /// Runs work on the store; status "SUCCESS" and a null result, or the failure protocol on an exception.
        /// </summary>
        internal static T Run<T>(Func<DataSet, T> work, out string status, out string[] result)
        {
            try
            {
                T value = ServerStore.Use(work);
                status = Success;
                result = null;
                return value;
            }
            catch (Exception exception)
            {
                status = Failed;
                result = Failure(exception.GetType().Name, exception.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Like Run, and writes the store afterwards; on an exception the changes made so far are undone.
        /// </summary>
        internal static T Write<T>(Func<DataSet, T> work, out string status, out string[] result)
        {
            return Run(data =>
            {
                try
                {
                    T value = work(data);
                    ServerStore.Persist(data);
                    return value;
                }
                catch
                {
                    data.RejectChanges();
                    throw;
                }
            }, out status, out result);
        }

        /// <summary>
        /// The value, or null (no condition in Where) when it is empty.
        /// </summary>
        internal static string Given(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        internal static string Text(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (value is byte[])
            {
                return Convert.ToBase64String((byte[])value);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("s");
            }
            return value.ToString();
        }

        /// <summary>
        /// "[col] = 'value' AND ..." from column/value pairs; a null value adds no condition.
        /// </summary>
        internal static string Where(params string[] pairs)
        {
            string stringWhere = "";
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (pairs[i + 1] != null)
                {
                    stringWhere += (stringWhere.Length > 0 ? " AND " : "") + "[" + pairs[i] + "] = '" + pairs[i + 1].Replace("'", "''") + "'";
                }
            }
            return stringWhere;
        }

        internal static string And(string first, string second)
        {
            if (string.IsNullOrWhiteSpace(first))
            {
                return second ?? "";
            }
            return string.IsNullOrWhiteSpace(second) ? first : "(" + first + ") AND (" + second + ")";
        }

        /// <summary>
        /// Rows from..to (1-based, inclusive) of the rows matching filter in sort order; total = all matches.
        /// The required columns (ServerStore.Required) come back non-nullable with "" as default, so the
        /// client's "should not be null" checks see them.
        /// </summary>
        internal static DataTable Page(DataTable source, string filter, string sort, int from, int to, out int total)
        {
            // Select takes a LIKE wildcard only at the ends of the pattern: a LIKE with % or _ elsewhere is
            // matched as SQL LIKE would, by a regular expression into a boolean column of a copy of the table.
            DataTable objSource = source;
            string stringFilter = Regex.Replace(filter ?? "", @"(\w+)\s+(NOT\s+)?LIKE\s+'((?:[^']|'')*)'", objLike =>
            {
                string stringPattern = objLike.Groups[3].Value.Replace("''", "'");
                if (stringPattern.Trim('%').IndexOfAny(new char[] { '%', '_' }) < 0)
                {
                    return objLike.Value;
                }
                objSource = objSource == source ? source.Copy() : objSource;
                Regex objPattern = new Regex("^" + string.Concat(stringPattern.Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()))) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                DataColumn objMatch = objSource.Columns.Add("Like" + objSource.Columns.Count, typeof(bool));
                foreach (DataRow objRow in objSource.Rows)
                {
                    objRow[objMatch] = objPattern.IsMatch(Text(objRow[objLike.Groups[1].Value]));
                }
                return objLike.Groups[2].Value + "[" + objMatch.ColumnName + "]";
            }, RegexOptions.IgnoreCase);
            DataRow[] objRows = objSource.Select(stringFilter, sort ?? "");
            DataTable objPage = source.Clone();
            foreach (string stringColumn in ServerStore.Required(source))
            {
                objPage.Columns[stringColumn].AllowDBNull = false;
                objPage.Columns[stringColumn].DefaultValue = "";
            }
            for (int i = Math.Max(from, 1) - 1; i < objRows.Length && i < to; i++)
            {
                objPage.ImportRow(objRows[i]);
            }
            total = objRows.Length;
            return objPage;
        }

        internal static DataRow FindRow(DataTable table, params string[] pairs)
        {
            foreach (DataRow objRow in table.Rows)
            {
                if (objRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                bool boolMatch = true;
                for (int i = 0; i < pairs.Length && boolMatch; i += 2)
                {
                    boolMatch = string.Equals(Text(objRow[pairs[i]]), pairs[i + 1] ?? "", StringComparison.OrdinalIgnoreCase);
                }
                if (boolMatch)
                {
                    return objRow;
                }
            }
            return null;
        }

        internal static void SetValues(DataRow row, params string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                row[pairs[i]] = pairs[i + 1];
            }
        }

        /// <summary>
        /// Fills the created/modified stamps the store table has (the given or the caller's user and machine).
        /// </summary>
        internal void Stamp(DataRow row, bool create, string by, string at)
        {
            DataColumnCollection objColumns = row.Table.Columns;
            if (!objColumns.Contains("modifiedOn"))
            {
                return;
            }
            string stringNow = DateTime.Now.ToString("s");
            if (create || Text(row["createdOn"]).Length == 0)
            {
                row["createdOn"] = Text(row["createdOn"]).Length > 0 ? row["createdOn"] : stringNow;
                row["createdBy"] = Text(row["createdBy"]).Length > 0 ? Text(row["createdBy"]) : (by ?? User);
                row["createdAt"] = Text(row["createdAt"]).Length > 0 ? Text(row["createdAt"]) : (at ?? Machine);
            }
            row["modifiedOn"] = stringNow;
            row["modifiedBy"] = by ?? (Text(row["modifiedBy"]).Length > 0 ? Text(row["modifiedBy"]) : User);
            row["modifiedAt"] = at ?? (Text(row["modifiedAt"]).Length > 0 ? Text(row["modifiedAt"]) : Machine);
            if (objColumns.Contains("delmark") && Text(row["delmark"]).Length == 0)
            {
                row["delmark"] = "N";
            }
        }

        // ---------- the common shapes over this type's table ----------

        internal DataTable Query(string where, string filter, string sort, int from, int to, out int total, out string status, out string[] result)
        {
            return Query(stringTable, where, filter, sort, from, to, out total, out status, out result);
        }

        internal static DataTable Query(string table, string where, string filter, string sort, int from, int to, out int total, out string status, out string[] result)
        {
            int intTotal = 0;
            DataTable objPage = Run(data => Page(data.Tables[table], And(where, filter), sort, from, to, out intTotal), out status, out result);
            total = intTotal;
            return objPage;
        }

        /// <summary>
        /// All rows, or only those with the given delmark ("N"), in stored order.
        /// </summary>
        internal DataTable SearchAll(string delmark, out string status, out string[] result)
        {
            int intTotal;
            return Query(string.IsNullOrEmpty(delmark) ? "" : Where("delmark", delmark), "", "", 1, int.MaxValue, out intTotal, out status, out result);
        }

        /// <summary>
        /// The column of the first row whose key pairs match (and whose delmark matches, when one is
        /// given); null when nothing matches.
        /// </summary>
        internal string Describe(string column, string delmark, out string status, out string[] result, params string[] pairs)
        {
            return Describe(stringTable, column, delmark, out status, out result, pairs);
        }

        internal static string Describe(string table, string column, string delmark, out string status, out string[] result, params string[] pairs)
        {
            return Run(data =>
            {
                DataRow objRow = FindRow(data.Tables[table], pairs);
                if (objRow == null || (!string.IsNullOrEmpty(delmark) && !string.Equals(Text(objRow["delmark"]), delmark, StringComparison.OrdinalIgnoreCase)))
                {
                    return null;
                }
                return Text(objRow[column]);
            }, out status, out result);
        }

        internal bool Store(DataTable changes, out string status, out string[] result, params string[] fixedPairs)
        {
            return Store(stringTable, changes, out status, out result, fixedPairs);
        }

        /// <summary>
        /// Applies the rows marked DML_Indicator I (insert; a stored key refuses it), U (update by the row's
        /// original key, inserting when none is stored; a key changed to another stored key refuses it) or
        /// D (delete), with the fixed column values given, then writes the store. Nothing is kept when a row fails.
        /// </summary>
        internal bool Store(string table, DataTable changes, out string status, out string[] result, params string[] fixedPairs)
        {
            return Write(data =>
            {
                if (changes != null)
                {
                    foreach (DataRow objRow in changes.Rows)
                    {
                        Apply(data.Tables[table], objRow, fixedPairs);
                    }
                }
                return true;
            }, out status, out result);
        }

        private void Apply(DataTable store, DataRow row, string[] fixedPairs)
        {
            bool boolDeleted = row.RowState == DataRowState.Deleted;
            string stringAction = boolDeleted ? "D" : (row.Table.Columns.Contains("DML_Indicator") ? Text(row["DML_Indicator"]).ToUpperInvariant() : "");
            if (stringAction != "I" && stringAction != "U" && stringAction != "D")
            {
                return;
            }
            string[] stringKeys = ServerStore.Keys(store);
            DataRow objTarget = FindRow(store, KeyPairs(stringKeys, row, row.HasVersion(DataRowVersion.Original) ? DataRowVersion.Original : DataRowVersion.Current, fixedPairs));
            if (stringAction == "D")
            {
                if (objTarget != null)
                {
                    objTarget.Delete();
                }
                return;
            }
            DataRow objSame = FindRow(store, KeyPairs(stringKeys, row, DataRowVersion.Current, fixedPairs));
            if (objSame != null && (stringAction == "I" || (objTarget != null && objSame != objTarget)))
            {
                throw new DuplicateNameException("Record already exists: " + string.Join(", ", KeyPairs(stringKeys, row, DataRowVersion.Current, fixedPairs)));
            }
            if (objTarget == null || stringAction == "I")
            {
                objTarget = objSame ?? store.NewRow();
            }
            foreach (DataColumn objColumn in store.Columns)
            {
                string stringFixed = Fixed(fixedPairs, objColumn.ColumnName);
                if (stringFixed != null)
                {
                    objTarget[objColumn] = stringFixed;
                }
                else if (row.Table.Columns.Contains(objColumn.ColumnName))
                {
                    object objValue = row[objColumn.ColumnName];
                    objTarget[objColumn] = objValue == DBNull.Value ? (object)DBNull.Value : Text(objValue);
                }
            }
            foreach (string stringFlag in new string[] { "DML_Indicator", "DML_Flag" })
            {
                if (store.Columns.Contains(stringFlag))
                {
                    objTarget[stringFlag] = "";
                }
            }
            Stamp(objTarget, stringAction == "I", null, null);
            if (objTarget.RowState == DataRowState.Detached)
            {
                store.Rows.Add(objTarget);
            }
        }

        private static string[] KeyPairs(string[] keys, DataRow row, DataRowVersion version, string[] fixedPairs)
        {
            string[] stringPairs = new string[keys.Length * 2];
            for (int i = 0; i < keys.Length; i++)
            {
                stringPairs[2 * i] = keys[i];
                stringPairs[2 * i + 1] = Fixed(fixedPairs, keys[i]) ?? (row.Table.Columns.Contains(keys[i]) ? Text(row[keys[i], version]) : "");
            }
            return stringPairs;
        }

        private static string Fixed(string[] pairs, string column)
        {
            for (int i = 0; pairs != null && i < pairs.Length; i += 2)
            {
                if (string.Equals(pairs[i], column, StringComparison.OrdinalIgnoreCase))
                {
                    return pairs[i + 1];
                }
            }
            return null;
        }
    }
}
