// Replacement for the application server (not the real one): master-data types with the standard
// Search(filter, sort, from, to, out total) / Save(table) / GetDescription(key, delmark) shapes, each over
// one store table (the table name is the second base argument).
using System.Data;

namespace Evtaren.G8Proxy.Server
{
    public class Applications : ProxyBase
    {
        public Applications(string[] s) : base(s, "Applications") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string appId, string delmark, out string status, out string[] result) => Describe("appName", delmark, out status, out result, "appId", appId);
    }

    public class BusinessOrganization : ProxyBase
    {
        public BusinessOrganization(string[] s) : base(s, "BusinessOrganization") { }
        public DataTable Search(string delmark, out string status, out string[] result) => SearchAll(delmark, out status, out result);
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class BusinessUnit : ProxyBase
    {
        public BusinessUnit(string[] s) : base(s, "BusinessUnit") { }
        public DataTable Search(out string status, out string[] result) => SearchAll("N", out status, out result);
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string buId, string delmark, out string status, out string[] result) => Describe("bu_name", delmark, out status, out result, "bu_id", buId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Country : ProxyBase
    {
        public Country(string[] s) : base(s, "Country") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string countryId, string delmark, out string status, out string[] result) => Describe("countryName", delmark, out status, out result, "countryId", countryId);
        public string GetDescription(string regionId, string countryId, string delmark, out string status, out string[] result) => Describe("countryName", delmark, out status, out result, "regionId", regionId, "countryId", countryId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Currency : ProxyBase
    {
        public Currency(string[] s) : base(s, "Currency") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string currencyId, string delmark, out string status, out string[] result) => Describe("curName", delmark, out status, out result, "id", currencyId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Region : ProxyBase
    {
        public Region(string[] s) : base(s, "Region") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string regionId, string delmark, out string status, out string[] result) => Describe("regionName", delmark, out status, out result, "regionId", regionId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class GSTimeZone : ProxyBase
    {
        public GSTimeZone(string[] s) : base(s, "TimeZone") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string id, string delmark, out string status, out string[] result) => Describe("description", delmark, out status, out result, "id", id);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Language : ProxyBase
    {
        public Language(string[] s) : base(s, "Language") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string languageId, string delmark, out string status, out string[] result) => Describe("languageName", delmark, out status, out result, "id", languageId);
    }

    public class Groups : ProxyBase
    {
        public Groups(string[] s) : base(s, "Groups") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string groupId, string delmark, out string status, out string[] result) => Describe("groupName", delmark, out status, out result, "groupId", groupId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class SystemServices : ProxyBase
    {
        public SystemServices(string[] s) : base(s, "SystemServices") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string serviceId, string delmark, out string status, out string[] result) => Describe("description", delmark, out status, out result, "serviceId", serviceId);
    }

    public class ServerComponents : ProxyBase
    {
        public ServerComponents(string[] s) : base(s, "ServerComponents") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string componentId, string delmark, out string status, out string[] result) => Describe("title", delmark, out status, out result, "componentId", componentId);
    }

    public class Reference : ProxyBase
    {
        public Reference(string[] s) : base(s, "Reference") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string groupId, string refId, string delmark, out string status, out string[] result) => Describe("description", delmark, out status, out result, "groupId", groupId, "refId", refId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class ListReferenceGroup : ProxyBase
    {
        public ListReferenceGroup(string[] s) : base(s, "ReferenceGroup") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string groupId, string delmark, out string status, out string[] result) => Describe("description", delmark, out status, out result, "groupId", groupId);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Documents : ProxyBase
    {
        public Documents(string[] s) : base(s, "Documents") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetID(string docType, string delmark, out string status, out string[] result) => Describe("docType", delmark, out status, out result, "docType", docType);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class Schedulers : ProxyBase
    {
        public Schedulers(string[] s) : base(s, "Schedulers") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string id, string delmark, out string status, out string[] result) => Describe("description", delmark, out status, out result, "ID", id);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class SchedulersArgs : ProxyBase
    {
        public SchedulersArgs(string[] s) : base(s, "SchedulerArgs") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string schedulerId, string seqNo, out string status, out string[] result) => Describe("argumentName", "", out status, out result, "SchedulerId", schedulerId, "seqNo", seqNo);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class ReportingTool : ProxyBase
    {
        public ReportingTool(string[] s) : base(s, "ReportingTool") { }

        /// <summary>
        /// The reports with appName taken from Applications by appId, as a server join would.
        /// </summary>
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result)
        {
            DataTable objPage = Query("", filter, sort, from, to, out total, out status, out result);
            if (objPage != null)
            {
                foreach (DataRow objRow in objPage.Rows)
                {
                    objRow["appName"] = Describe("Applications", "appName", "", out status, out result, "appId", Text(objRow["appId"])) ?? "";
                }
                objPage.AcceptChanges();
            }
            return objPage;
        }

        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class ReportingToolArgument : ProxyBase
    {
        public ReportingToolArgument(string[] s) : base(s, "ReportingToolArgument") { }
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    public class SystemVariables : ProxyBase
    {
        public SystemVariables(string[] s) : base(s, "SystemVariables") { }
        public DataTable Search(out string status, out string[] result) => SearchAll("N", out status, out result);
        public DataTable Search(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("", filter, sort, from, to, out total, out status, out result);
        public bool SaveR2V1(DataTable table, out string status, out string[] result) => Store(table, out status, out result, null);
    }

    // ---------- keyed searches: the key arguments become a fixed filter and fixed column values on save ----------

    public class Dictionaries : ProxyBase
    {
        public Dictionaries(string[] s) : base(s, "Dictionary") { }
        public DataTable Search(string languageId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("languageId", languageId), filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable changes, string languageId, out string status, out string[] result) => Store(changes, out status, out result, "languageId", languageId);
    }

    public class SystemComponentDictionary : ProxyBase
    {
        public SystemComponentDictionary(string[] s) : base(s, "ComponentDictionary") { }
        public DataTable Search(string languageId, string componentId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("languageId", languageId, "componentId", componentId), filter, sort, from, to, out total, out status, out result);
        public bool Save(DataTable table, string languageId, string componentId, out string status, out string[] result) => Store(table, out status, out result, "languageId", languageId, "componentId", componentId);
        public string GetLevelDesc(string componentId, string level, out string status, out string[] result) => Describe("description", "", out status, out result, "componentId", componentId, "key", level);
    }

    public class TechLogs : ProxyBase
    {
        public TechLogs(string[] s) : base(s, "TechLogs") { }
        public DataTable Search(string componentId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("componentId", componentId), filter, sort, from, to, out total, out status, out result);
        public bool Save(string componentId, DataTable table, out string status, out string[] result) => Store(table, out status, out result, "componentId", componentId);
    }

    public class GSTrigger : ProxyBase
    {
        public GSTrigger(string[] s) : base(s, "EmailTrigger") { }
        public DataTable ComponentSearch(string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query("EmailComponent", "", filter, sort, from, to, out total, out status, out result);

        /// <summary>
        /// The client sends no service (the list is searched by it) and the name only when its lookup ran:
        /// empty ones are taken from the server component with the same ID.
        /// </summary>
        public bool ComponentSave(DataTable table, out string status, out string[] result)
        {
            DataTable objComponents = table == null ? null : table.Copy();
            Run(data =>
            {
                foreach (DataRow objRow in objComponents == null ? new DataRow[0] : objComponents.Select())
                {
                    DataRow objComponent = FindRow(data.Tables["ServerComponents"], "componentId", Text(objRow["ID"]));
                    if (objComponent != null)
                    {
                        SetValues(objRow, "service", Text(objRow["service"]).Length > 0 ? Text(objRow["service"]) : Text(objComponent["serviceId"]),
                            "Name", Text(objRow["Name"]).Length > 0 ? Text(objRow["Name"]) : Text(objComponent["title"]));
                    }
                }
                return true;
            }, out status, out result);
            return Store("EmailComponent", objComponents, out status, out result, null);
        }

        public string GetComponentDescription(string componentId, out string status, out string[] result) => Describe("EmailComponent", "Name", "", out status, out result, "ID", componentId);
        public DataTable Search(string componentId, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("componentId", componentId), filter, sort, from, to, out total, out status, out result);
        public string GetDescription(string componentId, string triggerId, string delmark, out string status, out string[] result) => Describe("triggerName", delmark, out status, out result, "componentId", componentId, "triggerID", triggerId);
        public bool Save(string componentId, DataTable table, out string status, out string[] result) => Store(table, out status, out result, "componentId", componentId);
    }

    public class UserSetting : ProxyBase
    {
        public UserSetting(string[] s) : base(s, "UserSetting") { }
        public DataTable SearchR2V1(string formId, string objectId, string objectId2, string filter, string sort, int from, int to, out int total, out string status, out string[] result) => Query(Where("formId", formId, "objectId", objectId, "settingName", objectId2), filter, sort, from, to, out total, out status, out result);
        public bool SaveR2V1(string formId, string objectId, string settingName, DataTable table, out string status, out string[] result) => Store(table, out status, out result, "formId", formId, "objectId", objectId, "settingName", settingName);
    }
}
