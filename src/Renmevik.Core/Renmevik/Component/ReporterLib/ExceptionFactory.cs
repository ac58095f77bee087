using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Factory for Exceptions
    /// Allows to create specific Exceptions from Renmevik component
    /// </summary>
    public class ExceptionFactory
    {
        //
        // M E M B E R S
        //


        //
        // F I E L D S
        //
        #region Fields
        /// <summary>
        /// Key used to access the help data
        /// </summary>
        public static string HELPDATA_INDEX = "helpData";

        /// <summary>
        /// Key used to access the Unique ID
        /// </summary>
        public static string UNIQUEID_INDEX = "uniqueId";
        #endregion



        //
        // C O N S T R U C T O R S
        //

        /// <summary>
        /// Constructor. Private as no instance allowed
        /// </summary>
        private ExceptionFactory() { }



        //
        // C R E A T E   E X C E P T I O N   B A S E
        //

        #region Private methods
        /* 
         * Five differents Exceptions creator model :
         * - m: message
         * - ie: inner exception
         * - hr: hresult
         * - uni: uniqueId
         * 
         * CreateExceptionBase(m, ie, uni)
         * CreateExceptionBase(m, hr, uni)
         * CreateExceptionBase(m, uni)
         * CreateExceptionBase(hr, uni)
         * CreateExceptionBase(uni)
         */



        //
        // CreateExceptionBase(m, ie, uni)
        //
        // CreateExceptionBase(m, hr, uni)
        //
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Create an Exception with message and the uniqueId
        /// </summary>
        /// <param name="message"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static Exception CreateExceptionBase(string message, string uniqueId)
        {
            // A null id is stored as an empty string, so the Data entry always exists and
            // ExceptionAsString prints no UniqueID line for it.
            if (uniqueId == null)
                uniqueId = string.Empty;
            if (message == null)
                message = "Error";

            var e = new Exception(message);
            e.Data.Add(UNIQUEID_INDEX, uniqueId);

            return e;
        }


        //
        // CreateExceptionBase(hr, uni)
        //
        //  CreateExceptionBase(hr)
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Create an Exception with the HRESULT and the uniqueId
        /// </summary>
        /// <param name="hres"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static Exception CreateExceptionBase(int hres, string uniqueId)
        {
            if (uniqueId == null)
            {
                uniqueId = string.Empty;
            }

            Exception e;
            // Zero means no HRESULT was given, so the result is a plain exception with no HRESULT
            // help data.
            if (hres == 0)
            {
                e = CreateExceptionBase(uniqueId);
            }
            else
            {
                // For an unrecognised code this may return a generic exception instead of null;
                // the null branch covers runtimes that give null.
                e = Marshal.GetExceptionForHR(hres);
                if (e == null)
                {
                    // hres is not a valid HRESULT !
                    e = CreateExceptionBase("The hres param is not a valid HRESULT : hres = " + Convert.ToString(hres), "Renmevik.Components.ReporterLib.CreateExceptionBase(HRESULT,String)");
                }

                // The indexer overwrites rather than adds, since the fallback exception built
                // above already holds its own uniqueId entry.
                e.Data[UNIQUEID_INDEX] = uniqueId;
                // The HRESULT is stored as uppercase hex without prefix, for example -2147024809
                // becomes "80070057".
                AddHelpData(e, "HRESULT", String.Format("{0:X}", hres));
            }

            return e;
        }


        //
        // CreateExceptionBase(m, uni)
        //
        // CreateExceptionBase(hr, uni)
        //
        //      CreateExceptionBase(uni)
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Create an Exception with the message, the inner Exception and the uniqueId
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static Exception CreateExceptionBase(string message, Exception inner, string uniqueId)
        {
            if (uniqueId == null)
                uniqueId = string.Empty;
            if (message == null)
                message = "Error";

            Exception e;
            // Without an inner exception this falls back to the message-only overload, giving the
            // same Data layout either way.
            if (inner == null)
            {
                e = CreateExceptionBase(message, uniqueId);
            }
            else
            {
                e = new Exception(message, inner);
                e.Data.Add(UNIQUEID_INDEX, uniqueId);
            }

            return e;
        }


        //
        // CreateExceptionBase(m, hr, uni)
        //
        //  CreateExceptionBase(uni)
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Create an Exception with the message, the HRESULT and the uniqueId
        /// </summary>
        /// <param name="message"></param>
        /// <param name="hres"></param>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static Exception CreateExceptionBase(string message, int hres, string uniqueId)
        {
            if (uniqueId == null)
            {
                uniqueId = string.Empty;
            }

            if (message == null)
            {
                message = "Error";
            }

            Exception e;
            if (hres == 0)
            {
                e = CreateExceptionBase(message, uniqueId);
            }
            else
            {
                // Here the HRESULT exception becomes the inner exception, so the caller's message
                // stays on the outer one.
                Exception inner = Marshal.GetExceptionForHR(hres);
                if (inner == null)
                {
                    // inner error is not a valid HRESULT !
                    inner = CreateExceptionBase("The hres param is not a valid HRESULT : hres = " + Convert.ToString(hres), "Renmevik.Components.ReporterLib.CreateExceptionBase(String,HRESULT,String)");
                }

                e = new Exception(message, inner);
                e.Data.Add(UNIQUEID_INDEX, uniqueId);
                AddHelpData(e, "HRESULT", String.Format("{0:X}", hres));
            }

            return e;
        }


        //
        //  CreateExceptionBase(uni)
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Create an Exception with uniqueId
        /// </summary>
        /// <param name="uniqueId"></param>
        /// <returns></returns>
        private static Exception CreateExceptionBase(string uniqueId)
        {
            if (uniqueId == null)
                uniqueId = string.Empty;

            var e = new Exception();
            e.Data.Add(UNIQUEID_INDEX, uniqueId);
            return e;
        }
        #endregion



        //
        // C R E A T E   E X C E P T I O N
        //

        #region Public methods
        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <param name="detail"></param>
        /// <returns></returns>
        public static Exception CreateException(string message, Exception inner, string detail)
        {
            // Frame 1 is the method that called CreateException; the id then reads like
            // "Namespace.Type.Method : detail".
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            // Assumes ReflectedType is not null whenever a method is found; only the (message,
            // hres) overload checks this.
            string uniqueId = m == null ? detail : (m.ReflectedType.FullName + "." + m.Name + " : " + detail);
            return CreateExceptionBase(message, inner, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        /// <returns></returns>
        public static Exception CreateException(string message, Exception inner)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? string.Empty : (m.ReflectedType.FullName + "." + m.Name);
            return CreateExceptionBase(message, inner, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="hres"></param>
        /// <param name="detail"></param>
        /// <returns></returns>
        public static Exception CreateException(string message, int hres, string detail)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? detail : m.ReflectedType.FullName + "." + m.Name + " : " + detail;
            return CreateExceptionBase(message, hres, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="hres"></param>
        /// <returns></returns>
        public static Exception CreateException(string message, int hres)
        {
            var m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = String.Empty;
            // This overload alone guards each part, so a missing method name still leaves "Type."
            // as the id.
            if (m != null && m.ReflectedType != null && m.ReflectedType.FullName != null)
            {
                uniqueId = m.ReflectedType.FullName + ".";
                if (m.Name != null)
                {
                    uniqueId += m.Name;
                }
            }
            return CreateExceptionBase(message, hres, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="detail"></param>
        /// <returns></returns>
        public static Exception CreateException(string message, string detail)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? detail : m.ReflectedType.FullName + "." + m.Name + " : " + detail;
            return CreateExceptionBase(message, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Exception CreateException(string message)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? string.Empty : m.ReflectedType.FullName + "." + m.Name;
            return CreateExceptionBase(message, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="hres"></param>
        /// <param name="detail"></param>
        /// <returns></returns>
        public static Exception CreateException(int hres, string detail)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? detail : m.ReflectedType.FullName + "." + m.Name + " : " + detail;
            return CreateExceptionBase(hres, uniqueId);
        }

        /// <summary>
        /// Create an exception from the specified parameters
        /// </summary>
        /// <param name="hres"></param>
        /// <returns></returns>
        public static Exception CreateException(int hres)
        {
            MethodBase m = new StackTrace().GetFrame(1).GetMethod();
            string uniqueId = m == null ? string.Empty : m.ReflectedType.FullName + "." + m.Name;
            return CreateExceptionBase(hres, uniqueId);
        }
        #endregion



        //
        // H E L P   D A T A
        //

        #region Help Data
        /// <summary>
        /// Add supplementary help data 
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="helpData"></param>
        public static void AddHelpData(Exception ex, Dictionary<string, string> helpData)
        {
            if (ex == null || helpData == null || ex.Data == null)
                return;

            // Merges into the existing dictionary; a key already present makes Dictionary.Add
            // throw ArgumentException.
            if (ex.Data.Contains(HELPDATA_INDEX))
            {
                // The cast assumes the stored value is a Dictionary<string, string>; any other
                // type under this key throws InvalidCastException.
                var hpEx = (Dictionary<string, string>)ex.Data[HELPDATA_INDEX];
                foreach (KeyValuePair<string, string> item in helpData)
                {
                    hpEx.Add(item.Key, item.Value);
                }
                ex.Data[HELPDATA_INDEX] = hpEx;
            }
            else
            {
                // The caller's dictionary is stored by reference, so later changes to it show up
                // in the exception.
                ex.Data[HELPDATA_INDEX] = helpData;
            }
        }

        /// <summary>
        /// Add supplementary help data 
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="keyPairValue"></param>
        public static void AddHelpData(Exception ex, string[,] keyPairValue)
        {
            if (ex == null || keyPairValue == null || ex.Data == null)
                return;

            Dictionary<string, string> helpData = ex.Data.Contains(HELPDATA_INDEX)
                ? (Dictionary<string, string>)ex.Data[HELPDATA_INDEX]
                : new Dictionary<string, string>();

            // Row i holds the key in column 0 and the value in column 1; a duplicate or null key
            // throws from Add.
            for (int i = 0; i < keyPairValue.GetLength(0); ++i)
            {
                helpData.Add(keyPairValue[i, 0], keyPairValue[i, 1]);
            }

            ex.Data[HELPDATA_INDEX] = helpData;
        }

        /// <summary>
        /// Add supplementary help data 
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void AddHelpData(Exception ex, string key, string value)
        {
            // The call is ignored only when both key and value are null; a single null becomes an
            // empty string.
            if ((key == null && value == null) || (ex == null || ex.Data == null))
                return;
            if (key == null) key = string.Empty;
            if (value == null) value = string.Empty;

            Dictionary<string, string> helpData = ex.Data.Contains(HELPDATA_INDEX)
                ? (Dictionary<string, string>)ex.Data[HELPDATA_INDEX]
                : new Dictionary<string, string>();

            // Add throws if the key already exists, so two HRESULT entries on the same exception
            // would fail.
            helpData.Add(key, value);
            ex.Data[HELPDATA_INDEX] = helpData;
        }

        /// <summary>
        /// Add unique id to an existing exception
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="uniqueId"></param>
        public static void AddUniqueId(Exception ex, string uniqueId)
        {
            if (ex == null || uniqueId == null || ex.Data == null)
                return;

            ex.Data[UNIQUEID_INDEX] = uniqueId;
        }

        /// <summary>
        /// Read full help data from an Exception
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ReadHelpData(Exception ex)
        {
            if (ex == null)
                return null;
            if (ex.Data == null)
                return null;

            // Returns null when the key is absent, because the IDictionary indexer gives null for
            // missing keys.
            return ex.Data[HELPDATA_INDEX] as Dictionary<string, string>;
        }

        /// <summary>
        /// Help data as string
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string HelpDataAsString(Exception ex)
        {
            string msg = null;

            var helpData = ReadHelpData(ex);
            if (helpData != null)
            {
                var sb = new StringBuilder();
                int count = helpData.Count;
                foreach (KeyValuePair<string, string> entry in helpData)
                {
                    sb.Append(entry.Key).Append(": ").Append(entry.Value);
                    // Separators go between entries only, so there is no trailing newline; an
                    // empty dictionary gives an empty string.
                    if (--count != 0)
                        sb.Append(Environment.NewLine);
                }
                msg = sb.ToString();
            }

            return msg;
        }

        /// <summary>
        /// Read unique id from the Exception
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string ReadUniqueId(Exception ex)
        {
            if (ex == null)
                return null;
            if (ex.Data == null)
                return null;

            return ex.Data[UNIQUEID_INDEX] as string;
        }
        #endregion

        

        //
        // M I S C E L L A N E O U S
        //

        #region Miscellaneous
        /// <summary>
        /// Convert an Exception to String
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string ExceptionAsString(Exception ex)
        {
            if (ex == null)
                return null;
            // Help data and the unique id are appended after ToString, because Exception.ToString
            // does not include Data.
            var sb = new StringBuilder(ex.ToString());

            string help = HelpDataAsString(ex);
            if (!string.IsNullOrEmpty(help))
            {
                sb.Append(Environment.NewLine).Append("Help Data:").Append(Environment.NewLine).Append(help);
            }

            string uni = ReadUniqueId(ex);
            if (!string.IsNullOrEmpty(uni))
            {
                sb.Append(Environment.NewLine).Append("UniqueID:").Append(Environment.NewLine).Append(uni);
            }

            return sb.ToString();
        }
        #endregion
    }
}
