using System;
using System.Text;
using System.Runtime.InteropServices;
using Bravinia.Logger;

namespace DotDcmLib
{
	/// <summary>
	/// The EncryptionUtil class is a static class that wraps most of the useful functions from accmutil.dll.
	/// </summary>
	public static class EncryptionUtil
	{
        #region NativeMethods
        /// <summary>
        /// Every wrapper below treats a return of 1 as success and any other value as failure, and
        /// passes a null enc_key.
        /// </summary>
        [DllImport("accmutil.dll", SetLastError=true)]
		static extern int EncryptString(string instr, [Out] StringBuilder outstr, out UInt32 out_size, StringBuilder enc_key);

		[DllImport("accmutil.dll", SetLastError=true)]
		static extern int DecryptString(string instr, [Out] StringBuilder outstr, out UInt32 out_size, StringBuilder enc_key);

		[DllImport("accmutil.dll", SetLastError=true)]
		static extern int RegSetPrivateValue(UIntPtr key, string subkey, string name, string value, StringBuilder enc_key);

		[DllImport("accmutil.dll", SetLastError=true)]
		static extern int RegGetPrivateValue(UIntPtr key, string subkey, string name, [Out] StringBuilder value, out UInt32 value_size, StringBuilder enc_key);
        #endregion

        //the HKEY_LOCAL_MACHINE registry handle
        private static readonly UIntPtr HKEY_LOCAL_MACHINE = new UIntPtr(0x80000002u);
        private static LogManager logger_ = LogManager.GetLogManagerObj("Lib");
        /// <summary>
		/// Encrypts a string.
		/// </summary>
		/// <param name="value">The string to encrypt.</param>
		/// <returns>Returns an encrypted string if encryption succeeds, otherwise returns an empty string.</returns>
		public static string Encrypt(string value)
		{
			// The capacity sets the size of the buffer the native call fills.
			StringBuilder outstr = new StringBuilder(4096);
			UInt32 out_size = (UInt32)outstr.Capacity;
			int rc = EncryptionUtil.EncryptString(value, outstr, out out_size, null);

			// Failure returns string.Empty, not null, unlike GetStringValueDecrypted.
			if(1 == rc)
			{
				return outstr.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Decrypts a string.
		/// </summary>
		/// <param name="value">The string to decrypt.</param>
		/// <returns>Returns a decrypted string if decryption succeeds, otherwise returns an empty string.</returns>
		public static string Decrypt(string value)
		{
			StringBuilder outstr = new StringBuilder(4096);
			UInt32 out_size = (UInt32)outstr.Capacity;
			int rc = EncryptionUtil.DecryptString(value, outstr, out out_size, null);

			if(1 == rc)
			{
				return outstr.ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets an encrypted string registry value and decrypts it.
		/// </summary>
		/// <param name="regPath">The path to the registry key.</param>
		/// <param name="keyName">The name of the value.</param>
		/// <returns>Returns a decrypted string value.</returns>
		/// <remarks>Useful only for string values. You must encrypt the string value using accutil.dll</remarks>
		public static string GetStringValueDecrypted(string regPath, string keyName)
		{
			StringBuilder outstr = new StringBuilder(4096);
			UInt32 out_size = (UInt32)outstr.Capacity;
			// regPath is relative to HKEY_LOCAL_MACHINE; no other hive is used.
			int rc = EncryptionUtil.RegGetPrivateValue(HKEY_LOCAL_MACHINE, regPath, keyName, outstr, out out_size, null);

			if(1 != rc)
			{
				logger_.Error(string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName));
				// Failure is logged with the path and value name, and null is returned.
				return null;
			}
			
			return outstr.ToString();
		}//GetStringValueDecrypted
			
		/// <summary>
		/// Sets an encrypted string value in the registry.
		/// </summary>
		/// <param name="regPath">The path to the registry key.</param>
		/// <param name="keyName">The name of the key value.</param>
		/// <param name="keyValue">The string value to store in the registry.</param>
		/// <remarks>If the registry path does not exists, it will be created by the registry functions.</remarks>
		public static void SetStringValueEncrypted(string regPath, string keyName, string keyValue)
		{
			// Failure is only logged; the caller gets no result.
			int rc = EncryptionUtil.RegSetPrivateValue(HKEY_LOCAL_MACHINE, regPath, keyName, keyValue, null);

			if(1 != rc)
			{
				logger_.Error(string.Format("regPath=\"{0}\", keyName=\"{1}\"", regPath, keyName));
			}
		}//SetStringValueEncrypted
	}//EncryptionUtil
}
