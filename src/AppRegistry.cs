/*
 * Keeps the application's user preferences as named values under one fixed key in the current
 * user's registry hive, exposed through AppRegistry's properties. Each getter reads through
 * GetRegistryValue with a default, and each setter writes through SetRegistryValue or
 * SetRegistryValueByte. The object holds no state between calls, so every property access goes to
 * the registry. Booleans are stored as the strings "1" and "0", integers as decimal text held at
 * or above a minimum, the database list as comma-joined text, and the password as a binary value.
 */
using System;
using Microsoft.Win32;

namespace VelmeVik
{
    public class AppRegistry : IContainUserPreferences
    {
        /// <summary>
        /// The full path, starting with the hive name, is the form Registry.GetValue and
        /// Registry.SetValue take; every preference in the class is a named value under this one
        /// key.
        /// </summary>
        private const string AppRegKey = "HKEY_CURRENT_USER\\Software\\Dorbenor Software Solutions\\SimpleSQL\\";

        /// <summary>
        /// converts a registry value to bool. registry values are expected to be "0" or "1"
        /// if the value is missing, defaultValue is returned
        /// </summary>
        private static bool ConvertRegKeyToBool(string regKey, bool defaultValue)
        {
            string DefKey = "0";
            if (defaultValue)
                DefKey = "1";

            // Example: with defaultValue true and no stored value, the read returns "1", so the
            // result is true; any stored text other than "1", such as "true" or "", reads as
            // false.
            string boolKey = GetRegistryValue(regKey, DefKey);
            if (boolKey == "1")
                return true;
            else
                return false;
        }

        /// <summary>
        /// converts a registry value to bool. registry values are expected to be "0" or "1"
        /// defaults to false
        /// </summary>
        private static bool ConvertRegKeyToBool(string regKey)
        {
            return ConvertRegKeyToBool(regKey, false);
        }

        /// <summary>
        /// makes it easier to save bit (converted to string) in a registry key
        /// </summary>
        private static void SaveBoolRegKey(string regKey, bool value)
        {
            // Writes the same "1"/"0" form that ConvertRegKeyToBool tests for, so a saved value
            // reads back unchanged.
            if (value)
            {
                SetRegistryValue(regKey, "1");
            }
            else
            {
                SetRegistryValue(regKey, "0");
            }
        }

        /// <summary>
        /// converts a registry value to an integer, never below minimum
        /// </summary>
        private static int ConvertRegKeyToInt(string regKey, int minimum)
        {
            int keyValue;
            // A missing value reads as "0", which the checks below then raise to minimum when
            // minimum is positive.
            string inString = GetRegistryValue(regKey, "0");
            bool isInt = Int32.TryParse(inString, out keyValue);

            // Example with minimum 505: stored "abc" gives 505, stored "300" gives 505, stored
            // "600" gives 600.
            if (isInt == false)
                keyValue = minimum;

            if (keyValue < minimum)
                keyValue = minimum;

            return keyValue;
        }

        /// <summary>
        /// something to make it easy to save an intger to the registry
        /// </summary>
        private static void SaveIntRegKey(string regKey, int value, int minimum)
        {
            // Clamping on save as well as on load keeps the stored text at or above the same floor
            // the getter applies.
            if (value < minimum)
                value = minimum;

            SetRegistryValue(regKey, value.ToString());
        }


        public bool FormBackupUserDBsChecked
        {
            get { return ConvertRegKeyToBool("UserDBs"); }
            set { SaveBoolRegKey("UserDBs", value); }
        }

        public bool FormBackupToMultipleFiles
        {
            get { return ConvertRegKeyToBool("BackupToMultipleFiles"); }
            set { SaveBoolRegKey("BackupToMultipleFiles", value); }
        }

        public bool FormBackupSystemDBsChecked
        {
            get { return ConvertRegKeyToBool("SystemDBs"); }
            set { SaveBoolRegKey("SystemDBs", value); }
        }

        public bool RememberPwd
        {
            get { return ConvertRegKeyToBool("RememberPwd"); }
            set { SaveBoolRegKey("RememberPwd", value); }
        }

        public string LastConnectedUsingWinSec
        {
            // Unlike the bool properties, this is kept as free text with the default "False" and
            // does not pass through ConvertRegKeyToBool, so callers must compare the string
            // themselves.
            get { return GetRegistryValue("LastConnectedUsingWinSec", "False"); }
            set { SetRegistryValue("LastConnectedUsingWinSec", value); }
        }

        public string LastSelectedBackupDestination
        {
            get { return GetRegistryValue("LastSelectedBackupDestination","c:\\"); }
            set { SetRegistryValue("LastSelectedBackupDestination",value); }    
        }

        public string LastConnectedLogonId
        {
            get { return GetRegistryValue("LastConnectedLogonId","sa"); }
            set { SetRegistryValue("LastConnectedLogonId", value); }
        }

        public string LastConnectedSQLServer
        {
            get { return GetRegistryValue("LastConnectedSQLServer",""); }
            set { SetRegistryValue("LastConnectedSQLServer", value); }
        }

        public string AppLogFileName
        {
            // The stored value name is "LogFileName", not the property name.
            get { return GetRegistryValue("LogFileName", ""); }
            set { SetRegistryValue("LogFileName", value); }
        }

        public bool AppEnableLogging
        {
            get { return ConvertRegKeyToBool("EnableLogging"); }
            set { SaveBoolRegKey("EnableLogging", value); }
        }

        public bool AppEnableDetailedLogging
        {
            get { return ConvertRegKeyToBool("EnableDetailedLogging"); }
            set { SaveBoolRegKey("EnableDetailedLogging", value); }
        }


        public bool WarnIfNotSimpleDatabase
        {
            get
            {
                // This is the only bool preference that reads as true when the value is missing.
                return ConvertRegKeyToBool("WarnIfNotSimpleDatabase", true);
            }
            set
            {
                SaveBoolRegKey("WarnIfNotSimpleDatabase", value);
            }

        }

        public int BackupFormHeight
        {
            // 505 serves both as the default when the value is unset and as the floor on save; the
            // width uses 430 in the same way.
            get { return ConvertRegKeyToInt("BackupFormHeight", 505); }
            set { SaveIntRegKey("BackupFormHeight", value, 505); }
        }

        public int BackupFormWidth
        {
            get { return ConvertRegKeyToInt("BackupFormWidth", 430); }
            set { SaveIntRegKey("BackupFormWidth", value, 430); }
        }

        public byte[] LastConnectedPassword
        {
            get
            {
                // Read directly rather than through GetRegistryValue, because the value is binary
                // and the string cast there would not apply.
                object regVal = Registry.GetValue(AppRegKey, "LastConnectedPassword", null);
                if (regVal == null)
                    return new byte[0];

                // A null assigned to the setter is stored as an empty string, and this check turns
                // that back into an empty array. Any other value is cast to byte[], so it must
                // have been written by SetRegistryValueByte.
                if (regVal.ToString() == "")
                    return new byte[0]; 
                
                return (byte[])regVal;
            }
            set
            {
                if (value == null)
                    SetRegistryValue("LastConnectedPassword", "");
                else
                    SetRegistryValueByte("LastConnectedPassword", value);
            }
        }

        public string[] LastSelectedDb
        {
            get
            {
                // A missing or empty value splits into a one-element array holding "", not an
                // empty array. Example: "master,model" gives two items, "master" and "model".
                string regVal = GetRegistryValue("LastSelectedDb", "");
                return regVal.Split(',');
            }
            set
            {
                string outString = "";
                // Example: the items "a" and "b" build "a,b,", and the step below trims it to
                // "a,b". An item that itself contains a comma would come back as two items on
                // read.
                foreach (string item in value)
                {
                    outString = outString + item + ",";
                }
                // trim off last ","
                if (outString.Length > 0)
                    outString = outString.Substring(0, outString.Length - 1);


                SetRegistryValue("LastSelectedDb", outString);
            }
        }

        public string BackupFileNamePattern
        {
            // The pattern is kept as one text value; the default lists four comma-separated codes.
            get { return GetRegistryValue("BackupFileNamePattern", "DT,TM,DB,EX"); }
            set { SetRegistryValue("BackupFileNamePattern", value); }
        }

        private static string GetRegistryValue(string keyName, string defaultValue)
        {
            // The cast assumes the stored value is a string. A value of another registry kind
            // under this name would make the cast throw. Registry.GetValue gives null while the
            // key itself does not exist yet, which also reads as the default.
            return (string)Registry.GetValue(AppRegKey, keyName, defaultValue) ?? defaultValue;
        }

        private static void SetRegistryValueByte(string keyName, byte[] value)
        {
            // RegistryValueKind.Binary stores the array as REG_BINARY, which Registry.GetValue
            // returns as a byte[] for the LastConnectedPassword getter.
            Registry.SetValue(AppRegKey, keyName, value, RegistryValueKind.Binary);
        }

        private static void SetRegistryValue(string keyName, string value)
        {
            // the registry does not accept null values
            if (String.IsNullOrEmpty(value))
                value = "";

            // With no kind given, SetValue stores the string as REG_SZ, and it creates the key if
            // it does not exist yet.
            Registry.SetValue(AppRegKey, keyName, value);
        }
    }
}
