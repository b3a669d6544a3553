// Stand-in for the data-access library Dot.StreamObject (replacement written for this project):
// one connection to an SQLite file, reading and writing mapped entities, values as parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;
using Dot.StreamObject.Data.Adapter;

namespace Dot.StreamObject
{
    public class StreamContext
    {
        internal SqliteConnection Connection;
        internal SqliteTransaction Transaction = null;

        /// <summary>Values of the next statement of QueryRows, handed on by the code that built its SQL.</summary>
        public Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public StreamContext(string DbName)
        {
            Connection = SqliteAdapter.Open(DbName);
        }

        private bool _Writeable = false;
        /// <summary>When set, what follows runs in one transaction until Commit or RollBack.</summary>
        public bool Writeable
        {
            get { return _Writeable; }
            set
            {
                _Writeable = value;
                if (value && Transaction == null) Transaction = Connection.BeginTransaction();
            }
        }

        public void Commit()
        {
            if (Transaction != null) Transaction.Commit();
            Transaction = null;
        }

        public void RollBack()
        {
            if (Transaction != null) Transaction.Rollback();
            Transaction = null;
        }

        public void Close()
        {
            RollBack();
            Connection.Close();
        }

        #region Retrieve
        /// <summary>Fills the entity by its key; Verified when the row is found.</summary>
        public EntityObject RetrieveEntity(EntityObject objEntity)
        {
            string TableName;
            List<PropertyInfo> objProperties = EntityObject.Mapped(objEntity.GetType(), out TableName);
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            string cSQL = "SELECT " + ColumnList(objProperties) + " FROM " + SqliteAdapter.Quote(TableName)
                + " WHERE " + KeyClause(objEntity, TableName, objProperties, objValues);
            objEntity.Verified = false;
            using (SqliteDataReader objReader = SqliteAdapter.Command(this, cSQL, objValues).ExecuteReader())
            {
                if (objReader.Read()) Fill(objReader, objEntity, objProperties);
            }
            return objEntity;
        }

        /// <summary>The first entity that matches, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<EntityObject> outrns = RetrieveEntitys(objCriteria);
            return outrns.Count == 0 ? null : outrns[0];
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            string TableName;
            List<PropertyInfo> objProperties = EntityObject.Mapped(objCriteria.EntityType, out TableName);
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            string cSQL = "SELECT " + ColumnList(objProperties) + " FROM " + SqliteAdapter.Quote(TableName);
            string cWhere = objCriteria.Root == null ? "" : objCriteria.Root.ToSql(objValues);
            if (cWhere != "") cSQL += " WHERE " + cWhere;
            if (objCriteria.Orders.Count > 0) cSQL += " ORDER BY " + string.Join(", ", objCriteria.Orders);
            if (objCriteria.Top > 0) cSQL += " LIMIT " + objCriteria.Top;

            List<EntityObject> outrns = new List<EntityObject>();
            using (SqliteDataReader objReader = SqliteAdapter.Command(this, cSQL, objValues).ExecuteReader())
            {
                while (objReader.Read())
                {
                    EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
                    Fill(objReader, objEntity, objProperties);
                    outrns.Add(objEntity);
                }
            }
            return outrns;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            return RetrieveEntitys(objCriteria).ConvertAll(e => (T)e);
        }
        #endregion

        #region SaveChanges/DeleteEntity
        /// <summary>UPDATE by key when the entity was Verified, else INSERT.</summary>
        public void SaveChanges(EntityObject objEntity)
        {
            string TableName;
            List<PropertyInfo> objProperties = EntityObject.Mapped(objEntity.GetType(), out TableName);
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            List<string> objNames = new List<string>();
            foreach (PropertyInfo objProperty in objProperties)
            {
                string cName = "@v" + objValues.Count;
                objValues[cName] = objProperty.GetValue(objEntity, null);
                objNames.Add(objEntity.Verified ? SqliteAdapter.Quote(EntityObject.ColumnOf(objProperty)) + " = " + cName : cName);
            }
            string cSQL;
            if (objEntity.Verified)
            {
                cSQL = "UPDATE " + SqliteAdapter.Quote(TableName) + " SET " + string.Join(", ", objNames)
                    + " WHERE " + KeyClause(objEntity, TableName, objProperties, objValues);
            }
            else
            {
                cSQL = "INSERT INTO " + SqliteAdapter.Quote(TableName) + " (" + ColumnList(objProperties) + ") VALUES (" + string.Join(", ", objNames) + ")";
            }
            SqliteAdapter.Command(this, cSQL, objValues).ExecuteNonQuery();
            objEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            string TableName;
            List<PropertyInfo> objProperties = EntityObject.Mapped(objEntity.GetType(), out TableName);
            Dictionary<string, object> objValues = new Dictionary<string, object>();
            string cSQL = "DELETE FROM " + SqliteAdapter.Quote(TableName) + " WHERE " + KeyClause(objEntity, TableName, objProperties, objValues);
            SqliteAdapter.Command(this, cSQL, objValues).ExecuteNonQuery();
        }
        #endregion

        #region internal
        private static string ColumnList(List<PropertyInfo> objProperties)
        {
            return string.Join(", ", objProperties.ConvertAll(p => SqliteAdapter.Quote(EntityObject.ColumnOf(p))));
        }

        /// <summary>"key = value" for each primary key column of the table.</summary>
        private string KeyClause(EntityObject objEntity, string TableName, List<PropertyInfo> objProperties, Dictionary<string, object> objValues)
        {
            Dictionary<string, object> objTable = new Dictionary<string, object>();
            objTable["@t"] = TableName;
            List<string> objKeys = new List<string>();
            using (SqliteDataReader objReader = SqliteAdapter.Command(this, "SELECT name FROM pragma_table_info(@t) WHERE pk > 0 ORDER BY pk", objTable).ExecuteReader())
            {
                while (objReader.Read()) objKeys.Add(objReader.GetString(0));
            }
            List<string> outrns = new List<string>();
            foreach (PropertyInfo objProperty in objProperties)
            {
                if (!objKeys.Contains(EntityObject.ColumnOf(objProperty))) continue;
                string cName = "@k" + objValues.Count;
                objValues[cName] = objProperty.GetValue(objEntity, null);
                outrns.Add(SqliteAdapter.Quote(EntityObject.ColumnOf(objProperty)) + " = " + cName);
            }
            return string.Join(" AND ", outrns);
        }

        private static void Fill(SqliteDataReader objReader, EntityObject objEntity, List<PropertyInfo> objProperties)
        {
            for (int i = 0; i < objProperties.Count; i++)
            {
                objProperties[i].SetValue(objEntity, SqliteAdapter.FromDb(objReader.GetValue(i), objProperties[i].PropertyType), null);
            }
            objEntity.Verified = true;
        }
        #endregion
    }
}
