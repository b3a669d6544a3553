using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of the business objects: the transaction and the live session they work in.
    /// </summary>
    public class BLogic
    {
        private StreamContext _Trans = null;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }
        private string _ZZLiveBlock = "";
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        private string _ZZLOGON_ID = "";
        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }
    }

    /// <summary>Header key library; the screen only hands it the transaction.</summary>
    public class ZZHDKeyLib : BLogic
    {
    }
}

namespace Ixlelin.Framework.Exceptions
{
}
