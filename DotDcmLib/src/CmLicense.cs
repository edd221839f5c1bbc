/*
 * Writes and checks license text files made of "Name:", "Type:", "Expires:" and "Key:" lines.
 * CreateLicense formats the expiry with calculate_date and signs name, type and expiry with
 * calculate_key. CheckLicense reads the same lines back, recomputes the key from the parsed fields
 * and, when it matches, passes the expiry text to DateValidation. The key is only reproduced when
 * both sides hash identical strings: the type's enum name and the exact expiry text, such as
 * "NEVER" or a day-month-year string. All members are static and share no state.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DotDcmLib
{
    public class CmLicense
    {
        /// <summary>
        /// Returns NotFound for a missing file, Invalid when the stored key differs from the
        /// recomputed one, and otherwise whatever DateValidation reports for the expiry text.
        /// </summary>
        public static ValidationResult CheckLicense(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return ValidationResult.NotFound;
            } // if

            // Load license file
            string name = "";
            // These starting values remain for any line the file lacks; an absent Key: line leaves
            // key empty, which never equals the non-empty hash.
            CMLicenseType type = CMLicenseType.EndUser;
            string expire = "01-xxx-2000";
            string key = "";

            try
            {
                using (StreamReader readerStream = new StreamReader(filePath))
                {
                    string currentLine = null;
                    while ((currentLine = readerStream.ReadLine()) != null)
                    {
                        // The prefix test omits the space, but Replace removes "Name: " with the
                        // space; a later duplicate line overwrites an earlier one.
                        if (currentLine.StartsWith("Name:"))
                        {
                            name = currentLine.Replace("Name: ", "");
                        } // if

                        // Extracte type
                        if (currentLine.StartsWith("Type:"))
                        {
                            currentLine = currentLine.Replace("Type: ", "");
                            // Enum.Parse throws on an unknown type name, and the catch below then
                            // ends reading, so later lines are not parsed.
                            type = (CMLicenseType)Enum.Parse(typeof(CMLicenseType), currentLine);
                        } // if

                        // Extract expiration date
                        if (currentLine.StartsWith("Expires:"))
                        {
                            expire = currentLine.Replace("Expires: ", "");
                        } // if

                        // Extract Key
                        if (currentLine.StartsWith("Key:"))
                        {
                            key = currentLine.Replace("Key: ", "");
                        } // if

                    } // while readerstream
                } // using stream

            } // try
            catch (Exception)
            {
                // After a read failure the fields keep whatever was parsed so far, and the key
                // comparison still runs on them.
                MessageBox.Show("Unable to read license file", "Information");
            }

            // Calculate Key
            if (calculate_key(name, type.ToString(), expire).CompareTo(key) != 0)
            {
                // Any change to name, type or expiry text changes the MD5 input, so editing the
                // date in the file lands here.
                return ValidationResult.Invalid;
            } // if 

            // Check the dates
            return DateValidation(expire);
        } // CheckLicense
        /// <summary>
        /// The expiry string is computed twice, for the Expires line and for the key, and both
        /// calls return the same text for the same arguments, so the result verifies under
        /// CheckLicense.
        /// </summary>
        public static string CreateLicense(string name, CMLicenseType type, DateTime expire_date, bool neverExpire)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine("# Bravinia License File.");
            strBuilder.AppendLine("# Version 2.1.0\n");
            strBuilder.AppendFormat("Name: {0}\n", name);
            strBuilder.AppendFormat("Type: {0}\n", type.ToString());
            strBuilder.AppendFormat("Expires: {0}\n", calculate_date(expire_date, neverExpire));
            strBuilder.AppendFormat("Key: {0}\n", calculate_key(name, type.ToString(), calculate_date(expire_date, neverExpire)));
            

            return strBuilder.ToString();
        } // CreateLicense

        #region Helper Procedures
        /// <summary>
        /// Accepts "NEVER" or day-month-year, with the month written as a Months name; for example,
        /// day 15, a month name whose enum value is 2, and year 2030 give new DateTime(2030, 3,
        /// 15).
        /// </summary>
        public static ValidationResult DateValidation(string expire_date)
        {
            if (expire_date.CompareTo("NEVER") == 0)
            {
                return ValidationResult.Never;
            } // if 

            // Validation
            string[] seg = expire_date.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops the empty pieces produced by doubled dashes before the
            // three-part count is checked.
            if (seg.Length != 3) return ValidationResult.Invalid;

            int m = -1;
            try
            {
                Months dt = (Months)Enum.Parse(typeof(Months), seg[1]);
                // The enum value is zero-based, so one is added to get the calendar month;
                // calculate_date subtracts it again.
                m = (int)dt + 1;
            } // try
            catch
            {
                return ValidationResult.Invalid;
            } // catch

            try
            {
                int d = int.Parse(seg[0]);
                int y = int.Parse(seg[2]);

                // Validate the date.
                DateTime k = new DateTime(y, m, d);
                // DateTime.Today is midnight, so a license expiring today is already Old.
                if(k.Ticks <= DateTime.Today.Ticks)
                {
                    return ValidationResult.Old;
                } // if
            } // try
            catch (Exception)
            {
            }
            
            return ValidationResult.Valid;
        } // DateValidation
        
        /// <summary>
        /// This is the inverse of DateValidation's parsing: the day is padded to two digits, the
        /// month number minus one is cast to Months and written by name, and the year is written
        /// with four digits.
        /// </summary>
        public static string calculate_date(DateTime date, bool bNeverExpire)
        {
            if (bNeverExpire)
            {
                return "NEVER";
            } // if

            StringBuilder str = new StringBuilder("");
            try
            {
                Months months = (Months)(date.Month - 1);
                str.AppendFormat("{0}-{1}-{2}", date.ToString("dd"), months.ToString(), date.ToString("yyyy"));
            } // try
            catch
            {
            } // catch

            return str.ToString();
        } // calculate_date
        /// <summary>
        /// Hashes the ASCII bytes of the fixed prefix followed by name, type and expire with MD5;
        /// ASCII encoding turns non-ASCII characters into '?' before hashing.
        /// </summary>
        public static string calculate_key(string name, string type, string expire)
        {
            // Calculate MD5 sum
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            md5.Initialize();

            StringBuilder secretBuilder = new StringBuilder();
            secretBuilder.Append("LICENSE_SECRET_PLACEHOLDER");

            md5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(secretBuilder.ToString() + name + type + expire));

            // Generate output string
            byte[] byteArr = md5.Hash;
            StringBuilder str = new StringBuilder();

            for (int i = 0; i < byteArr.Length; ++i)
            {
                str.Append(byteArr[i].ToString("x2").ToLower());
                // A dash follows bytes at odd index 1, 3 through 13, that is every two bytes
                // except after the last, so the 16 hash bytes become 8 groups of 4 hex digits.
                if (i > 0 && i + 1 != byteArr.Length && (i + 1) % 2 == 0)
                {
                    str.Append("-");
                } // if

            } // for each BYTE
            return str.ToString();
        } // calculate_key

        #endregion
    } // CmLicense
} // namespace DotDcmLib
