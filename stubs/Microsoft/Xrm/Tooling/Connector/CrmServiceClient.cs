// Stand-in for Microsoft.Xrm.Tooling.Connector.CrmServiceClient: keeps Entity records in a JSON file under App_Data.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Web;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Xrm.Tooling.Connector
{
    /// <summary>Records live in the file named by the connection string's Path= (relative to the web root), else App_Data/crm.json.
    /// Each value is stored with its type; RetrieveMultiple takes QueryExpression with Equal conditions.</summary>
    public class CrmServiceClient : IOrganizationService, IDisposable
    {
        static readonly object gate = new object();
        readonly string path;

        public CrmServiceClient(string crmConnectionString)
        {
            var root = string.IsNullOrEmpty(HttpRuntime.AppDomainAppPath) ? AppDomain.CurrentDomain.BaseDirectory : HttpRuntime.AppDomainAppPath;
            var b = new DbConnectionStringBuilder { ConnectionString = crmConnectionString ?? "" };
            path = Path.Combine(root, b.TryGetValue("Path", out var p) ? Convert.ToString(p) : Path.Combine("App_Data", "crm.json"));
        }

        /// <summary>
        /// Always true here; the real client reports whether the connection succeeded.
        /// </summary>
        public bool IsReady => true;

        public Guid Create(Entity entity)
        {
            var id = entity.Id == Guid.Empty ? Guid.NewGuid() : entity.Id;
            Use(db =>
            {
                var table = (JObject)(db[entity.LogicalName] ?? (db[entity.LogicalName] = new JObject()));
                if (table[id.ToString()] != null) throw Fault(entity.LogicalName + " " + id + " already exists.");
                var record = new JObject();
                Write(record, entity.Attributes);
                record[entity.LogicalName + "id"] = Typed(id);
                table[id.ToString()] = record;
            });
            return id;
        }

        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet)
        {
            Entity result = null;
            Use(db => result = ToEntity(entityName, id, Find(db, entityName, id), columnSet), false);
            return result;
        }

        public void Update(Entity entity) => Use(db => Write(Find(db, entity.LogicalName, entity.Id), entity.Attributes));

        public void Delete(string entityName, Guid id) => Use(db => Find(db, entityName, id).Parent.Remove());

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            // Only QueryExpression with Equal conditions is accepted. The real service also takes
            // FetchExpression and QueryByAttribute and applies link entities, ordering and paging,
            // which this stub ignores.
            var q = query as QueryExpression ?? throw new NotSupportedException("Only QueryExpression is supported.");
            var list = new List<Entity>();
            Use(db => list.AddRange(((db[q.EntityName] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                .Where(r => Matches((JObject)r.Value, q.Criteria))
                .Select(r => ToEntity(q.EntityName, Guid.Parse(r.Name), (JObject)r.Value, q.ColumnSet))
                .Take(q.TopCount ?? int.MaxValue)), false);
            return new EntityCollection(list) { EntityName = q.EntityName };
        }

        public OrganizationResponse Execute(OrganizationRequest request) => throw new NotSupportedException("Execute is not supported by the CRM stand-in.");
        /// <summary>
        /// Relationships are not kept: both methods throw, where the real client would link or
        /// unlink the records.
        /// </summary>
        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) => throw new NotSupportedException();
        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) => throw new NotSupportedException();
        public void Dispose() { }

        void Use(Action<JObject> action, bool save = true)
        {
            lock (gate)
            {
                var db = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                action(db);
                if (!save) return;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, db.ToString(Formatting.Indented));
            }
        }

        static JObject Find(JObject db, string entityName, Guid id) =>
            db[entityName]?[id.ToString()] as JObject ?? throw Fault(entityName + " With Id = " + id + " Does Not Exist");

        static void Write(JObject record, AttributeCollection attributes)
        {
            foreach (var a in attributes)
                if (a.Value == null) record.Remove(a.Key); else record[a.Key] = Typed(a.Value);
        }

        static JObject Typed(object value) => new JObject
        {
            ["t"] = value.GetType().FullName,
            ["v"] = JToken.FromObject(value is EntityReference r ? new { r.LogicalName, r.Id, r.Name } : value)
        };

        static object Value(JToken typed)
        {
            var name = (string)typed["t"];
            return typed["v"].ToObject(typeof(Entity).Assembly.GetType(name) ?? Type.GetType(name, true));
        }

        static Entity ToEntity(string entityName, Guid id, JObject record, ColumnSet columns)
        {
            var e = new Entity(entityName, id);
            foreach (var p in record.Properties())
                if (columns == null || columns.AllColumns || columns.Columns.Contains(p.Name)) e[p.Name] = Value(p.Value);
            return e;
        }

        static bool Matches(JObject record, FilterExpression filter)
        {
            if (filter == null) return true;
            var results = filter.Conditions.Select(c =>
            {
                if (c.Operator != ConditionOperator.Equal) throw new NotSupportedException("Only Equal conditions are supported.");
                var v = record[c.AttributeName];
                return v != null && string.Equals(Key(Value(v)), Key(c.Values.FirstOrDefault()), StringComparison.OrdinalIgnoreCase);
            }).Concat(filter.Filters.Select(f => Matches(record, f))).ToList();
            return results.Count == 0 || (filter.FilterOperator == LogicalOperator.Or ? results.Any(r => r) : results.All(r => r));
        }

        static string Key(object v)
        {
            if (v is EntityReference r) v = r.Id;
            else if (v is OptionSetValue o) v = o.Value;
            else if (v is Money m) v = m.Value;
            var code = Convert.GetTypeCode(v);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal
                ? Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString("G29", CultureInfo.InvariantCulture)
                : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static FaultException<OrganizationServiceFault> Fault(string message) =>
            new FaultException<OrganizationServiceFault>(new OrganizationServiceFault { Message = message }, new FaultReason(message));
    }
}
