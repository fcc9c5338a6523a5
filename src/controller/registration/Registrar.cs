/*
 * Derives a 20-character serial from a user name by hashing it with fixed strings, checks entered
 * serials against it, and keeps the registration details and usage counters under the current
 * user's registry. Register validates a pair before copying it into the shared
 * model.registration.Registration fields and persisting them. LoadRegistration reads the key back
 * and copies the name and serial only when they still validate. IsRegistered looks only at whether
 * the stored user name is non-empty. Registry failures are caught and logged, never thrown.
 */
using System;
using System.Data;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Text;

namespace iPodRip.controller.registration
{
    /// <summary>
    /// Main class for Registration.
    /// </summary>
    public static class Registrar
    {
        // Default key values
        private const string KEY_VALUE_USER_NAME = "UserName";
        private const string KEY_VALUE_SERIAL_NUMBER = "SerialNumber";
        private const string KEY_VALUE_TRACK_COUNT = "TrackCount";
        private const string KEY_VALUE_LAUNCH_COUNT = "LaunchCount";
        private const string KEY_VALUE_LAST_UPDATE_CHECK = "LastUpdateCheck";

        /// <summary>
        /// Generates registration string fro the name string
        /// </summary>
        /// <param name="name">Name string (UserName in most cases)</param>
        /// <returns>Registration key</returns>
        /// <remarks>
        /// Key Length can vary on hash length and last subString actions. To make key 
        /// longer, this.key.SubString shold be increased.
        /// </remarks>
        public static string createHash(string name)
        {
            // string should have customer name and ipodrip to understand if it is called from createHash
            string k2 = "SECRET_PLACEHOLDER_1";
            // Surrounding spaces are removed, so "abc " and "abc" give the same serial.
            name = name.Trim();
            string str = name + "SECRET_PLACEHOLDER_2" + k2 + "ipodrip";
            // The combined text is UTF-8 encoded, so every name character maps to defined bytes
            // before hashing.
            byte[] Code = UTF8Encoding.UTF8.GetBytes(str);
            HashAlgorithm sha1 = new SHA1CryptoServiceProvider();

            // get the byte array using the ComputeHash method
            // which takes byte[] as an argument
            byte[] temp = sha1.ComputeHash(Code);

            // create a string from the byte value
            string serial = "";
            // Each of the 20 SHA-1 bytes becomes two uppercase hex digits, giving a 40-character
            // string.
            foreach (byte x in temp)
                serial += x.ToString("X2");

            // SubString(0, 20) SHA1 key will be 160 bits long, and cut down to relevant size
            serial = serial.Substring(0, 20).ToUpper();

            // Only the first 20 hex digits, which are the first 10 hash bytes, are returned; for
            // example, a hash starting 0A 1B gives a serial starting "0A1B".
            return serial;
        }

        /// <summary>
        /// Checks the if the name and serial are provide valid registration credentials.
        /// </summary>
        /// <param name="name">Name string</param>
        /// <param name="serial">Serial string</param>
        /// <returns>Registration valid boolean</returns>
        public static bool IsRegistrationValid(string name, string serial)
        {
            // create a serial number from the Name giving
            string cr = createHash(name);
            // Dashes are dropped, so a serial typed in dashed groups matches the undashed hash,
            // and the comparison ignores letter case on both sides.
            serial = serial.Replace("-", "").Trim(); // remove dashes and trim
            if (cr.ToLower() == serial.ToLower())
                return true;
            else
            {
                // check if the serialkey produced for the lowercase of the name
                cr = createHash(name.ToLower());
                // The lowercase retry lets a serial issued for the lowercase name validate even
                // when the name is typed with capitals.
                if (cr.ToLower() == serial.ToLower())
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Attempts to register the software with the provided name and serial.
        /// </summary>
        /// <param name="name">Name string</param>
        /// <param name="serial">Serial string</param>
        /// <returns>Registration success boolean.</returns>
        public static bool Register(string name, string serial)
        {
            // Invalid pairs are rejected before anything is written, so the model and the registry
            // keep their previous values.
            bool registered = IsRegistrationValid(name, serial);
            if (!registered)
                return false;

            model.registration.Registration.UserName = name;
            // The serial is stored as the caller passed it, dashes and spaces included, because
            // the cleanup in IsRegistrationValid only changes its own copy.
            model.registration.Registration.SerialNumber = serial;
            // Saving also rewrites the counters and the last update time from the current model.
            SaveRegistration();

            return true;
        }

        /// <summary>
        /// Returns a boolean describing whether or not this software has been registered in the user's registry.
        /// </summary>
        /// <returns>Is registered boolean.</returns>
        public static bool IsRegistered
        {
            get
            {
                // A null or an empty user name both mean unregistered, and the serial is not
                // looked at here.
                if (null == model.registration.Registration.UserName)
                    return false;
                if ("" == model.registration.Registration.UserName)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Erases registration and messages from the user's registry.
        /// </summary>
        public static void ResetRegistration()
        {
            try
            {
                // Removes the whole key, including the counts and the last update time, but leaves
                // the in-memory model unchanged; a missing key throws, and the exception is
                // logged.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Northwind Labs\\iPodRip");
            }
            catch (Exception e) { logging.Logger.Log("ResetRegistration failed.", e); }
        }

        /// <summary>
        /// Loads the registration information and messages from registry.
        /// </summary>
        public static void LoadRegistration()
        {
            try
            {
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Northwind Labs\\iPodRip"))
                {
                    // When the key is missing, every model value stays as it was.
                    if (null != rk)
                    {
                        string userName = (string)rk.GetValue(KEY_VALUE_USER_NAME, "");
                        string serialNumber = (string)rk.GetValue(KEY_VALUE_SERIAL_NUMBER, "");
                        // The stored pair is checked again, so an invalid name or serial in the
                        // registry is ignored and does not mark the software as registered.
                        if (Registrar.IsRegistrationValid(userName, serialNumber))
                        {
                            model.registration.Registration.UserName = userName;
                            model.registration.Registration.SerialNumber = serialNumber;
                        }
                        // SetValue stores these longs and the DateTime as strings, which is why
                        // they are read back as strings and parsed; a value that cannot be parsed
                        // throws and skips the reads after it.
                        model.registration.Registration.TrackCount = long.Parse((string)rk.GetValue(KEY_VALUE_TRACK_COUNT, "0"));
                        model.registration.Registration.LaunchCount = long.Parse((string)rk.GetValue(KEY_VALUE_LAUNCH_COUNT, "0"));
                        // A missing update time defaults to DateTime.MinValue, passed through its
                        // string form so that it can be parsed.
                        model.registration.Registration.LastUpdateCheck = DateTime.Parse((string)rk.GetValue(KEY_VALUE_LAST_UPDATE_CHECK, DateTime.MinValue.ToString()));
                        rk.Close();
                    }
                }
            }
            catch (Exception e) { logging.Logger.Log("Registrar.LoadRegistration failed.", e); }
        }

        /// <summary>
        /// Saves the current registration and messages to the user's registry.
        /// </summary>
        public static void SaveRegistration()
        {
            try
            {
                // The key is opened writable and created when absent, for example on the first
                // save.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Northwind Labs\\iPodRip", true);
                if (null == rk)
                    rk = Registry.CurrentUser.CreateSubKey("Software\\Northwind Labs\\iPodRip");

                // The name and serial are written only when a user name is set, so otherwise the
                // earlier registry values remain.
                if (IsRegistered)
                {
                    rk.SetValue(KEY_VALUE_USER_NAME, model.registration.Registration.UserName);
                    rk.SetValue(KEY_VALUE_SERIAL_NUMBER, model.registration.Registration.SerialNumber);
                }
                // The counters and the update time are written on every call, whether or not the
                // software is registered.
                rk.SetValue(KEY_VALUE_TRACK_COUNT, model.registration.Registration.TrackCount);
                rk.SetValue(KEY_VALUE_LAUNCH_COUNT, model.registration.Registration.LaunchCount);
                rk.SetValue(KEY_VALUE_LAST_UPDATE_CHECK, model.registration.Registration.LastUpdateCheck);


                rk.Close();
            }
            catch (Exception e) { logging.Logger.Log("Registrar.SaveRegistration failed.", e); }
        }
    }
}
