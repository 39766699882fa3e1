// Replacement for the application server (not the real one): rights of groups on components and the
// data-access policies of users (groups, applications, business units, customers, warehouses).
using System.Data;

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
        public DataTable SearchR2V1(string groupId, string serviceId, string filter, string sort, int from, int to, out int total, out string status, out string[] result)
        {
            int intTotal = 0;
            DataTable objPage = Run(data =>
            {
                DataTable objRights = data.Tables["SystemAccessPolicy"].Clone();
                foreach (DataRow objRow in data.Tables["SystemAccessPolicy"].Select(Where("groupId", groupId, "serviceId", serviceId)))
                {
                    objRights.ImportRow(objRow);
                }
                foreach (DataRow objComponent in data.Tables["ServerComponents"].Select(Where("serviceId", serviceId, "delmark", "N")))
                {
                    if (FindRow(objRights, "componentId", Text(objComponent["componentId"])) == null)
                    {
                        DataRow objNew = objRights.NewRow();
                        SetValues(objNew, "groupId", groupId, "serviceId", serviceId, "componentId", Text(objComponent["componentId"]), "title", Text(objComponent["title"]), "delmark", "N", "DML_Indicator", "");
                        foreach (string stringRight in stringRights)
                        {
                            objNew[stringRight] = "Disabled";
                        }
                        objRights.Rows.Add(objNew);
                    }
                }
                objRights.AcceptChanges();
                return Page(objRights, filter, sort, from, to, out intTotal);
            }, out status, out result);
            total = intTotal;
            return objPage;
        }

        public bool SaveR2V1(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class UserGroups : ProxyBase
    {
        public UserGroups(string[] s) : base(s, "UserGroups") { }
        public DataTable Search(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("userId", userId), filter, sort, from, to, out total, out status, out result);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("groupId", key1), filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class clsApplicationAccessPolicy : ProxyBase
    {
        public clsApplicationAccessPolicy(string[] s) : base(s, "AppAccessPolicy") { }
        public DataTable Search(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("userId", userId), filter, sort, from, to, out total, out status, out result);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("appId", key1), filter, sort, from, to, out total, out status, out result);
        public DataTable AppLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class BUDataAccessPolicy : ProxyBase
    {
        public BUDataAccessPolicy(string[] s) : base(s, "BUAccessPolicy") { }
        public DataTable SearchBunit(string userId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("userId", userId), filter, sort, from, to, out total, out status, out result);
        public DataTable DAPSearch(string key1, string key2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("bu_id", key1), filter, sort, from, to, out total, out status, out result);
        public DataTable BULOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class CusDataAccessPolicy : ProxyBase
    {
        public CusDataAccessPolicy(string[] s) : base(s, "CusAccessPolicy") { }
        public DataTable Search(string userId, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("userId", userId, "appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable DAPSearch(string parentId, string parentName, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("cus_id", parentId, "appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable ListCustomer(string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("Customer", Where("appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable CusLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class WarDataAccessPolicy : ProxyBase
    {
        public WarDataAccessPolicy(string[] s) : base(s, "WarAccessPolicy") { }
        public DataTable Search(string userId, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("userId", userId, "appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable DAPSearch(string parentId, string parentName, string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("war_id", parentId, "appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable ListWarehouse(string appId, string buId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("Warehouse", Where("appId", Given(appId), "BeId", Given(buId)), filter, sort, from, to, out total, out status, out result);
        public DataTable WarLOV(string filter, int from, int to, out int total, out string status, out string[] result) => Query("", filter, "", from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }
}
