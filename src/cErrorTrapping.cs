/*
 * Keeps a shared static error code and message, plus a table that maps codes 0 to 4 to short
 * texts; codes 1 to 4 are the codes that Load returns.
 */
using System.Collections.Generic;

namespace MathLib
{
    public static class cErrorTrapping
    {
        static int _iCode = 0;
        static string _sMessage = "";
        static Dictionary<int, string> _dictionary = new Dictionary<int, string>()
        {
            {0, "Unknown exception" },{1,"File not found"},{2,"File empty" },{3, "Expired"},{ 4, "Different pc" }
        };

        public static int iCode
        {
            get
            {
                return _iCode;
            }
            set
            {
                _iCode = value;
            }
        }
        public static string sMessage
        {
            get
            {
                return _sMessage;
            }
            set
            {
                _sMessage = value;
            }
        }

        public static Dictionary<int, string> dictionary
        {
            get
            {
                return _dictionary;
            }
            set
            {
                _dictionary = value;
            }
        }
        /// <summary>
        /// TryGetValue sets the output to null when the code is absent, so unknown codes return
        /// null rather than "".
        /// </summary>
        public static string GetMessage(int Code)
        {
            string strMessage = "";
            dictionary.TryGetValue(Code,out strMessage);

            return strMessage;
        }
    }
}
