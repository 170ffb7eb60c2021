// Replacement for ElectroServer 5's client API (EsObject), written for this project from its callers; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Text;

namespace Telsarex.Electroserver5.Api
{
    // A typed map: each variable keeps its value and the type it was set with.
    public class EsObject
    {
        private readonly OrderedDictionary<string, KeyValuePair<string, object>> variables = new OrderedDictionary<string, KeyValuePair<string, object>>();

        public bool variableExists(string name) { return variables.ContainsKey(name); }

        public void setInteger(string name, int value) { Set(name, "int", value); }
        public void setString(string name, string value) { Set(name, "string", value); }
        public void setBoolean(string name, bool value) { Set(name, "bool", value); }
        public void setLong(string name, long value) { Set(name, "long", value); }
        public void setFloat(string name, float value) { Set(name, "float", value); }
        public void setEsObject(string name, EsObject value) { Set(name, "EsObject", value); }
        public void setIntegerArray(string name, int[] value) { Set(name, "int[]", value); }
        public void setStringArray(string name, string[] value) { Set(name, "string[]", value); }
        public void setBooleanArray(string name, bool[] value) { Set(name, "bool[]", value); }
        public void setLongArray(string name, long[] value) { Set(name, "long[]", value); }
        public void setFloatArray(string name, float[] value) { Set(name, "float[]", value); }
        public void setEsObjectArray(string name, EsObject[] value) { Set(name, "EsObject[]", value); }

        public int getInteger(string name) { return Get<int>(name, "int"); }
        public int getInteger(string name, int defaultValue) { return variableExists(name) ? getInteger(name) : defaultValue; }
        public string getString(string name) { return Get<string>(name, "string"); }
        public string getString(string name, string defaultValue) { return variableExists(name) ? getString(name) : defaultValue; }
        public bool getBoolean(string name) { return Get<bool>(name, "bool"); }
        public bool getBoolean(string name, bool defaultValue) { return variableExists(name) ? getBoolean(name) : defaultValue; }
        public long getLong(string name) { return Get<long>(name, "long"); }
        public long getLong(string name, long defaultValue) { return variableExists(name) ? getLong(name) : defaultValue; }
        public float getFloat(string name) { return Get<float>(name, "float"); }
        public float getFloat(string name, float defaultValue) { return variableExists(name) ? getFloat(name) : defaultValue; }
        public EsObject getEsObject(string name) { return Get<EsObject>(name, "EsObject"); }
        public EsObject getEsObject(string name, EsObject defaultValue) { return variableExists(name) ? getEsObject(name) : defaultValue; }
        public int[] getIntegerArray(string name) { return Get<int[]>(name, "int[]"); }
        public int[] getIntegerArray(string name, int[] defaultValue) { return variableExists(name) ? getIntegerArray(name) : defaultValue; }
        public string[] getStringArray(string name) { return Get<string[]>(name, "string[]"); }
        public string[] getStringArray(string name, string[] defaultValue) { return variableExists(name) ? getStringArray(name) : defaultValue; }
        public bool[] getBooleanArray(string name) { return Get<bool[]>(name, "bool[]"); }
        public bool[] getBooleanArray(string name, bool[] defaultValue) { return variableExists(name) ? getBooleanArray(name) : defaultValue; }
        public long[] getLongArray(string name) { return Get<long[]>(name, "long[]"); }
        public long[] getLongArray(string name, long[] defaultValue) { return variableExists(name) ? getLongArray(name) : defaultValue; }
        public float[] getFloatArray(string name) { return Get<float[]>(name, "float[]"); }
        public float[] getFloatArray(string name, float[] defaultValue) { return variableExists(name) ? getFloatArray(name) : defaultValue; }
        public EsObject[] getEsObjectArray(string name) { return Get<EsObject[]>(name, "EsObject[]"); }
        public EsObject[] getEsObjectArray(string name, EsObject[] defaultValue) { return variableExists(name) ? getEsObjectArray(name) : defaultValue; }

        // an array is copied: what is sent keeps the values it had when set, even if the script reuses its array
        private void Set(string name, string type, object value)
        {
            variables[name] = new KeyValuePair<string, object>(type, value is Array array ? array.Clone() : value);
        }

        private T Get<T>(string name, string type)
        {
            KeyValuePair<string, object> v;
            if (!variables.TryGetValue(name, out v))
                throw new KeyNotFoundException("EsObject has no variable '" + name + "': " + this);
            if (v.Value is Array empty && empty.Length == 0 && typeof(T).IsArray)
                return (T)(object)Array.CreateInstance(typeof(T).GetElementType(), 0);   // an empty array has no type of its own
            if (v.Key != type)
                throw new InvalidCastException("EsObject variable '" + name + "' is " + v.Key + ", not " + type);
            return (T)v.Value;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<string, KeyValuePair<string, object>> kv in variables)
            {
                if (sb.Length > 1) sb.Append(", ");
                sb.Append(kv.Key).Append(':').Append(kv.Value.Key).Append('=').Append(Format(kv.Value.Value));
            }
            return sb.Append('}').ToString();
        }

        private static string Format(object value)
        {
            if (value == null) return "null";
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is float) return ((float)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (value is Array)
            {
                List<string> items = new List<string>();
                foreach (object item in (Array)value) items.Add(Format(item));
                return "[" + string.Join(", ", items) + "]";
            }
            return value.ToString();
        }
    }
}
