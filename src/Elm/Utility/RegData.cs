using Microsoft.Win32;

namespace Elm.Utility
{
    /// <summary>
    /// Reads the program's optional tuning values from the current user's registry key
    /// (Software\BraneDor; under Mono its file-based registry).
    /// </summary>
    public class RegData
    {
        private const string KeyName = @"Software\BraneDor";

        public RegData()
        {
        }

        /// <summary>
        /// Sets value from the named registry value when it is present and a number; otherwise
        /// value is left as it was.
        /// </summary>
        public void ReadInt(string valueName, ref int value)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                if (key == null)
                {
                    return;
                }
                object data = key.GetValue(valueName);
                int result;
                if (data != null && int.TryParse(data.ToString(), out result))
                {
                    value = result;
                }
            }
        }
    }
}
