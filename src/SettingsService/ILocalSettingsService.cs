/*
 * Declares a key-value settings store with a setter and a getter for each of int, bool, string,
 * long, double and float. Each value is read back with the getter of the same type and the same
 * key.
 */
namespace FenneMex.SettingsService
{
    public interface ILocalSettingsService
    {
        void SetInt(string key, int value);

        void SetBool(string key, bool value);

        void SetString(string key, string value);

        void SetLong(string key, long value);

        void SetDouble(string key, double value);

        void SetFloat(string key, float value);

        int GetInt(string key);

        bool GetBool(string key);

        string GetString(string key);

        long GetLong(string key);

        double GetDouble(string key);

        float GetFloat(string key);
    }
}
