// Replacement for the application server (not the real one): rights of groups on components and the
// data-access policies of users (groups, applications, business units, customers, warehouses).
using System.Data;
using System.Linq;

namespace Evtaren.G8Proxy.Server
{
    public class SystemAccessPolicy : ProxyBase
    {
        private static readonly string[] stringRights = { "access", "new", "edit", "delete", "confirm", "send", "mail", "report", "export", "import", "ref1", "ref2", "ref3" };

        public SystemAccessPolicy(string[] s) : base(s, "SystemAccessPolicy") { }

        /// <summary>
        /// Every component of the service, with the group's rights; a component the group has no row for
        /// yet comes back with every right Disabled (saved as an update, it is inserted).
        /// </summary>
        public DataTable SearchR2V1(string groupId, string serviceId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("SystemAccessPolicy", Where("groupId", groupId, "serviceId", serviceId), "ServerComponents", Where("serviceId", serviceId, "delmark", "N"), new[] { "componentId", "componentId", "title", "title" }, stringRights, filter, sort, from, to, out total, out status, out result, "groupId", groupId, "serviceId", serviceId);

        public bool SaveR2V1(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class UserGroups : ProxyBase
    {
        public UserGroups(string[] s) : base(s, "UserGroups") { }
        public DataTable Search(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("UserGroups", Where("userId", userId), "Groups", Where("delmark", "N"), new[] { "groupId", "groupId", "groupName", "groupName" }, new[] { "access" }, filter, sort, from, to, out total, out status, out result, "userId", userId);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("UserGroups", Where("groupId", key1), "Users", Where("delmark", "N"), new[] { "userId", "userId" }, new[] { "access" }, filter, sort, from, to, out total, out status, out result, "groupId", key1, "groupName", key2);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, "NEW_RECORD", "N");
    }

    public class clsApplicationAccessPolicy : ProxyBase
    {
        public clsApplicationAccessPolicy(string[] s) : base(s, "AppAccessPolicy") { }
        public DataTable Search(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("AppAccessPolicy", Where("userId", userId), "Applications", Where("delmark", "N"), new[] { "appId", "appId", "App_Name", "appName" }, new[] { "access" }, filter, sort, from, to, out total, out status, out result, "userId", userId);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("AppAccessPolicy", Where("appId", key1), "Users", Where("delmark", "N"), new[] { "userId", "userId" }, new[] { "access" }, filter, sort, from, to, out total, out status, out result, "appId", key1, "App_Name", Describe("Applications", "appName", "", out status, out result, "appId", key1));
        public DataTable AppLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, "NEW_RECORD", "N");
    }

    public class BUDataAccessPolicy : ProxyBase
    {
        public BUDataAccessPolicy(string[] s) : base(s, "BUAccessPolicy") { }
        public DataTable SearchBunit(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("BUAccessPolicy", Where("userId", userId), "BusinessUnit", Where("delmark", "N"), new[] { "bu_id", "bu_id", "bu_name", "bu_name" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "userId", userId);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("BUAccessPolicy", Where("bu_id", key1), "Users", Where("delmark", "N"), new[] { "userId", "userId" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "bu_id", key1, "bu_name", key2);
        public DataTable BULOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, "NEW_RECORD", "N");
    }

    public class CusDataAccessPolicy : ProxyBase
    {
        public CusDataAccessPolicy(string[] s) : base(s, "CusAccessPolicy") { }
        public DataTable Search(string userId, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("CusAccessPolicy", Where("userId", userId, "appId", Given(appId), "BeId", Given(buId)), "Customer", Where("appId", Given(appId), "BeId", Given(buId), "delmark", "N"), new[] { "cus_id", "CUS_ID", "cus_name", "CUS_NAME" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "userId", userId, "appId", appId, "BeId", buId);
        public DataTable DAPSearch(string parentId, string parentName, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("CusAccessPolicy", Where("cus_id", parentId, "appId", Given(appId), "BeId", Given(buId)), "Users", Where("delmark", "N"), new[] { "userId", "userId" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "cus_id", parentId, "cus_name", parentName, "appId", appId, "BeId", buId);
        public DataTable ListCustomer(string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("Customer", Where("appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable CusLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, "NEW_RECORD", "N");
    }

    public class WarDataAccessPolicy : ProxyBase
    {
        public WarDataAccessPolicy(string[] s) : base(s, "WarAccessPolicy") { }
        public DataTable Search(string userId, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("WarAccessPolicy", Where("userId", userId, "appId", Given(appId), "BeId", Given(buId)), "Warehouse", Where("appId", Given(appId), "BeId", Given(buId), "delmark", "N"), new[] { "war_id", "WAR_ID", "war_name", "WAR_NAME" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "userId", userId, "appId", appId, "BeId", buId);
        public DataTable DAPSearch(string parentId, string parentName, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Grants.List("WarAccessPolicy", Where("war_id", parentId, "appId", Given(appId), "BeId", Given(buId)), "Users", Where("delmark", "N"), new[] { "userId", "userId" }, new[] { "accessRights" }, filter, sort, from, to, out total, out status, out result, "war_id", parentId, "war_name", parentName, "appId", appId, "BeId", buId);
        public DataTable ListWarehouse(string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("Warehouse", Where("appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable WarLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, "NEW_RECORD", "N");
    }

    /// <summary>
    /// A rights grid lists every entity (or every user) with its rights: the stored rows of the policy
    /// table that match where, plus, for each row of the entity table matching entityWhere that none of them holds,
    /// a new row with the entity's columns (map: policy column, entity column; the first pair is the one
    /// matched), the fixed values, every right Disabled and NEW_RECORD Y where the table has it; saved as an update, it is
    /// inserted.
    /// </summary>
    internal static class Grants
    {
        internal static DataTable List(string policy, string where, string entities, string entityWhere, string[] map, string[] rights, string filter, string sort, int from, int to, out int total, out string status, out string[] result, params string[] fixedPairs)
        {
            int intTotal = 0;
            DataTable objPage = ProxyBase.Run(data =>
            {
                DataTable objGrants = data.Tables[policy].Clone();
                foreach (DataRow objRow in data.Tables[policy].Select(where))
                {
                    objGrants.ImportRow(objRow);
                }
                foreach (DataRow objEntity in data.Tables[entities].Select(entityWhere))
                {
                    if (!objGrants.Rows.Cast<DataRow>().Any(objRow => string.Equals(ProxyBase.Text(objRow[map[0]]), ProxyBase.Text(objEntity[map[1]]), System.StringComparison.OrdinalIgnoreCase)))
                    {
                        DataRow objNew = objGrants.NewRow();
                        for (int i = 0; i < map.Length; i += 2)
                        {
                            objNew[map[i]] = ProxyBase.Text(objEntity[map[i + 1]]);
                        }
                        for (int i = 0; i < fixedPairs.Length; i += 2)
                        {
                            objNew[fixedPairs[i]] = fixedPairs[i + 1] ?? "";
                        }
                        foreach (string stringRight in rights)
                        {
                            objNew[stringRight] = "Disabled";
                        }
                        if (objGrants.Columns.Contains("NEW_RECORD"))
                        {
                            objNew["NEW_RECORD"] = "Y";
                        }
                        ProxyBase.SetValues(objNew, "delmark", "N", "DML_Indicator", "");
                        objGrants.Rows.Add(objNew);
                    }
                }
                objGrants.AcceptChanges();
                return ProxyBase.Page(objGrants, filter, sort, from, to, out intTotal);
            }, out status, out result);
            total = intTotal;
            return objPage;
        }
    }
}
