/*
 * Checks a license file of "Name:", "Expires:" and "Key:" lines by shape only. The key must split
 * into five or six dash-separated groups, and the expiry must be "NEVER" or a day-month-year date
 * after today. Unlike CmLicense, this check computes no hash, reads no Type line, and lets a
 * missing or unreadable file throw from StreamReader to the caller.
 */
using System;
using System.IO;

namespace DotDcmLib
{
    public static class dotDefenderLicense
    {
        #region Public Members
        public static ValidationResult CheckLicenseFile(string filePath)
        {
            string name = "";
            string expire = "";
            string key = "";

            // There is no catch here, so a missing path throws FileNotFoundException out of
            // CheckLicenseFile.
            using (StreamReader readerStream = new StreamReader(filePath))
            {
                string currentLine = null;
                while ((currentLine = readerStream.ReadLine()) != null)
                {
                    // A later duplicate line overwrites the value taken from an earlier one.
                    if (currentLine.StartsWith("Name:"))
                    {
                        name = currentLine.Replace("Name: ", "");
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

            // An absent line leaves its field empty, so any missing field gives Invalid before the
            // key or date is examined.
            if (key == "" || name == "" || expire == "")
            {
                return ValidationResult.Invalid;
            }

            return CheckLicenseParameters(expire, key);
        }
        #endregion

        #region Private Procedures
        private static ValidationResult CheckLicenseParameters(string date, string key)
        {
            // The key is checked first, and the date only when the key passes, so a bad key is
            // never reported as Old.
            if (CheckKey(key) == ValidationResult.Valid)
            {
                return CheckDate(date);
            }

            return ValidationResult.Invalid;
        } // CheckLicenseParameters

        private static ValidationResult CheckDate(string expire_date)
        {
            if (expire_date.CompareTo("NEVER") == 0)
            {
                return ValidationResult.Never;
            } // if 

            // Validation
            string[] seg = expire_date.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (seg.Length != 3)
            {
                return ValidationResult.Invalid;
            }

            int m = -1;
            try
            {
                Months dt = (Months)Enum.Parse(typeof(Months), seg[1]);
                // The month name parses to a zero-based Months value, and adding one gives the
                // calendar month used below.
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
                // DateTime.Today is midnight, so an expiry dated today is already Old.
                if (k.Ticks <= DateTime.Today.Ticks)
                {
                    return ValidationResult.Old;
                } // if
            } // try
            catch (Exception) { }

            return ValidationResult.Valid;
        } // CheckDate
        private static ValidationResult CheckKey(string key)
        {
            string[] seg = key.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);

            // Only the number of groups is tested: "a-b-c-d-e" passes with five, while a key from
            // CmLicense.calculate_key has eight groups and returns Invalid.
            if (seg.Length == 6 || // with 6 new version
                seg.Length == 5)
            {
                return ValidationResult.Valid;
            }
            return ValidationResult.Invalid;
        } // CheckKey

        #endregion
    } // dotDefenderLicense
} // namespace DotDcmLib
