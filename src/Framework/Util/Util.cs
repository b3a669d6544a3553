using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Dot.StreamObject.Data;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A business rule failure: Name is the field, Logistic the message code (DataMiss, DataNotFd,
    /// DataExist, ...), Refx the value it is about.
    /// </summary>
    public class LogisticException : Exception
    {
        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " - " + cLogistic + " - " + cRefx)
        {
            _Name = cName;
            _Logistic = cLogistic;
            _Refx = cRefx;
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
        }
        private string _Logistic;
        public string Logistic
        {
            get { return _Logistic; }
        }
        private string _Refx;
        public string Refx
        {
            get { return _Refx; }
        }
    }

    public class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return string.IsNullOrEmpty(cValue);
        }

        /// <summary>"YES", "Y", "1" and "true" are true, in any case.</summary>
        public static bool IsTrue(string cValue)
        {
            string c = (cValue ?? "").Trim().ToUpper();
            return c == "YES" || c == "Y" || c == "1" || c == "TRUE";
        }
    }

    public class XConvert
    {
        private string _ZZLiveBlock = "";
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }
        private StreamContext _Trans = null;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        public string ToString(string cValue)
        {
            return cValue ?? "";
        }

        /// <summary>"" for an empty date (MinValue).</summary>
        public string ToDateTimeString(DateTime dValue)
        {
            return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    public class ZZGeneral
    {
        private static string _DbName = null;

        public static string Base64Encoder(string cValue)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cValue));
        }

        /// <summary>
        /// The DbName app setting, read once and kept: under Mono, ConfigurationManager fails in a
        /// process that ASP.NET does not host once a request object has been made.
        /// </summary>
        public static string DbName()
        {
            if (_DbName == null) _DbName = ConfigurationManager.AppSettings["DbName"] ?? "";
            return _DbName;
        }

        /// <summary>The posted or query string value, or "".</summary>
        public static string XRequest(string cName)
        {
            if (HttpContext.Current == null) return "";
            return HttpContext.Current.Request.Form[cName] ?? HttpContext.Current.Request.QueryString[cName] ?? "";
        }

        /// <summary>The rows of a statement, each by column name; the values go in as @p0, @p1, ...</summary>
        public static List<VContexts> XRows(StreamContext Trans, string cSQL, params object[] objValues)
        {
            Trans.Parameters = new Dictionary<string, object>();
            for (int i = 0; i < objValues.Length; i++) Trans.Parameters["@p" + i] = objValues[i];
            QueryRows objQueryRows = new QueryRows(Trans);
            objQueryRows.CommandText = cSQL;
            objQueryRows.Open();
            List<VContexts> outrns = new List<VContexts>();
            while (!objQueryRows.EOF)
            {
                VContexts objRow = new VContexts();
                for (int i = 0; i < objQueryRows.Columns.Length; i++) objRow[objQueryRows.Columns[i]] = objQueryRows[i];
                outrns.Add(objRow);
                objQueryRows.MoveNext();
            }
            objQueryRows.Close();
            return outrns;
        }
    }

    public class ZZTrace
    {
        /// <summary>Debug lines are written only while this is set.</summary>
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cMessage)
        {
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine("DEBUG " + cFile + " " + cMessage);
        }

        public static void Error(string cFile, object objError)
        {
            Console.Error.WriteLine("ERROR " + cFile + " " + objError);
        }
    }
}
