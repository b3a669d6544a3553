using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Row of table ZUPREFXM, the document number prefixes; only the key is read here.
    /// </summary>
    public class ZUPREFXMEntity : EntityObject
    {
        private string _PREFIX_CODE = "";
        [AttributeMapping(TableName = "ZUPREFXM", ColumnName = "PREFIX_CODE")]
        public string PREFIX_CODE
        {
            get { return _PREFIX_CODE; }
            set { _PREFIX_CODE = value; }
        }
    }
}
