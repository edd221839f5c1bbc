/*
 * Reads and writes values under HKEY_LOCAL_MACHINE, prefixing the given subkey path with the hive
 * name for Registry.GetValue and SetValue, and sends encrypted strings through EncryptionUtil.
 * Every method catches exceptions and logs them with the path and value name to the shared "Lib"
 * logger instead of throwing. Callers therefore get a default of null or 0 when a read fails, and
 * a failed write is reported only in the log. The Set methods for plain strings, ints and longs
 * also log the value itself.
 */
using System;
using Bravinia.Logger;
using Microsoft.Win32;

namespace DotDcmLib
{
    // Registry Utilities class
    public sealed class RegUtil
    {
        private static LogManager logger_ = LogManager.GetLogManagerObj("Lib");
        // prevent instantiation of this class
        private RegUtil() { }

        public static string GetStringValue(string regPath, string keyName)
        {
            string value = null;

            try
            {
                // GetValue returns null when the key is missing and the default when the value is
                // missing; "as string" turns a non-string value such as a DWORD into null rather
                // than throwing.
                value = Registry.GetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, null) as string;
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName), ex);
            } // catch

            return value;
        } // GetStringValue

        public static string GetStringValueDecrypted(string regPath, string keyName)
        {
            string value = null;

            try
            {
                // EncryptionUtil already returns null and logs when the native call fails, so this
                // catch covers exceptions such as a missing accmutil.dll.
                value = EncryptionUtil.GetStringValueDecrypted(regPath, keyName);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName), ex);
            } // catch

            return value;
        } // GetStringValueDecrypted

        public static void SetStringValue(string regPath, string keyName, string keyValue)
        {
            try
            {
                // SetValue creates the subkey when it is absent and stores a string as REG_SZ.
                Registry.SetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, keyValue);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\", keyValue=\"{2}\"", regPath, keyName, keyValue), ex);
            } // catch

        } // SetStringValue
        public static void SetStringValueEncrypted(string regPath, string keyName, string keyValue)
        {
            try
            {
                EncryptionUtil.SetStringValueEncrypted(regPath, keyName, keyValue);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName), ex);
            } // catch

        } // SetStringValueEncrypted
        public static void SetIntValue(string regPath, string keyName, int keyValue)
        {
            try
            {
                // An int is stored as REG_DWORD, which is what GetIntValue's cast expects.
                Registry.SetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, keyValue);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\", keyValue=\"{2}\"", regPath, keyName, keyValue), ex);
            } // catch

        } // SetIntValue

        public static int GetIntValue(string regPath, string keyName)
        {
            int value = 0;

            try
            {
                // The unboxing cast needs a DWORD: a missing value gives the default 0, a missing
                // key gives null and the cast throws, and a QWORD or string throws
                // InvalidCastException; each exception is logged and 0 is returned.
                value = (int)Registry.GetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, 0);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName), ex);
            } // catch

            return value;
        } // GetIntValue

        public static void SetLongValue(string regPath, string keyName, long keyValue)
        {
            try
            {
                // A long is stored as REG_QWORD, which GetIntValue could not read back.
                Registry.SetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, keyValue);
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\", keyValue=\"{2}\"", regPath, keyName, keyValue), ex);
            } // catch
        } // SetLongValue

        public static long GetLongValue(string regPath, string keyName)
        {
            long value = 0;

            try
            {
                // Convert.ToInt64 accepts a DWORD, a QWORD or a numeric string, and turns a
                // missing key's null into 0, unlike the cast in GetIntValue.
                value = Convert.ToInt64(Registry.GetValue(string.Format("HKEY_LOCAL_MACHINE\\{0}", regPath), keyName, 0));
            } // try
            catch (Exception ex)
            {
                logger_.Report(LogSeverity.Error, string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName), ex);
            } // catch

            return value;
        } // GetLongValue

    } // RegUtil
} // namespace DotDcmLib
