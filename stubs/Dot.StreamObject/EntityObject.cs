// Stand-in for the data-access library Dot.StreamObject (replacement written for this project):
// the base of every mapped entity and the attribute that maps a property to a table column.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
    public class EntityObject
    {
        private bool _Verified = false;
        /// <summary>True once the row was read from or written to the database.</summary>
        public bool Verified
        {
            get { return _Verified; }
            set { _Verified = value; }
        }

        internal static List<PropertyInfo> Mapped(Type objType, out string TableName)
        {
            List<PropertyInfo> outrns = new List<PropertyInfo>();
            TableName = "";
            foreach (PropertyInfo objProperty in objType.GetProperties())
            {
                AttributeMapping CM = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
                if (CM == null) continue;
                TableName = CM.TableName;
                outrns.Add(objProperty);
            }
            return outrns;
        }

        internal static string ColumnOf(PropertyInfo objProperty)
        {
            return ((AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping))).ColumnName;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        private string _TableName = "";
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        private string _ColumnName = "";
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
        private string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
