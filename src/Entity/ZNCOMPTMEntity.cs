using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Row of table ZNCOMPTM, the companies; only the key is read here.
    /// </summary>
    public class ZNCOMPTMEntity : EntityObject
    {
        private string _COMP_CODE = "";
        [AttributeMapping(TableName = "ZNCOMPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }
    }
}
