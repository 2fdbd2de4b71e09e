/*
 * Wraps a Newtonsoft JObject for reading values by key. Child, First and GetChildren return new
 * wrappers, and a missing key gives an empty wrapper instead of null, so chained lookups do not
 * throw on an absent key. Typed getters read strings, numbers and booleans, and turn Unix seconds
 * or day-first date strings into DateTime. CrossDataSnapshot produces these wrappers through
 * ToParserJson.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenneMex.Utils
{
    public class ParserJson
    {
        private JObject _jsonData;

        public ParserJson(JObject jsonData)
        {
            // A null object becomes an empty one, so later methods can assume _jsonData is never
            // null.
            this._jsonData = jsonData ?? new JObject();
        }

        public ParserJson()
        {
            _jsonData = new JObject();
        }

        public ParserJson(string jSonString)
        {
            if (string.IsNullOrEmpty(jSonString))
            {
                _jsonData = new JObject();
                return;
            }

            // JObject.Parse throws JsonReaderException when the text is malformed or not a JSON
            // object.
            _jsonData = JObject.Parse(jSonString);
        }

        public bool Exists()
        {
            // True only when the object has at least one property.
            return _jsonData != null && _jsonData.First != null;
        }

        public bool ChildExist(string path)
        {
            return _jsonData.ContainsKey(path);
        }

        public ParserJson First()
        {
            // The first property's value is cast to JObject, so a scalar or array there throws
            // InvalidCastException.
            if (_jsonData.Count > 0)
                return new ParserJson((JObject)((JProperty)_jsonData.First).Value);

            return new ParserJson();
        }

        public ParserJson Child(string path)
        {
            if (ChildExist(path))
            {
                // The same cast applies here: the child must be an object, not a scalar or an
                // array.
                return new ParserJson((JObject)_jsonData.Property(path).Value);
            }
            return new ParserJson();
        }

        public object GetValue()
        {
            return _jsonData.Value<object>();
        }

        public string GetKey()
        {
            return _jsonData.Path;
        }

        public string GetStringValue(string path)
        {
            // A missing key or a JSON null gives an empty string instead of null.
            string s = _jsonData.Value<String>(path);
            if (s == null)
            {
                return string.Empty;
            }
            return s;
        }

        public long GetIntValue(string path)
        {
            return _jsonData.Value<long>(path);
        }

        public bool GetBoolValue(string path)
        {
            return _jsonData.Value<bool>(path);
        }

        public DateTime GetDateTimeValue(string path)
        {
            var dt = GetIntValue(path);
            try
            {
				// The stored number is seconds since the Unix epoch, converted to local time; for
				// example, 3600 is one hour after the epoch. Values out of range throw, and the
				// method returns default(DateTime).
				var dto = DateTimeOffset.FromUnixTimeSeconds(dt);
                return dto.LocalDateTime;
            }
            catch
            {
                return default(DateTime);
            }
        }

        public DateTime GetDateTimeStringValue(string path)
        {
            string s = GetStringValue(path);
            if (string.IsNullOrEmpty(s))
            {
                return default(DateTime);
            }
            var provider = new CultureInfo("it-IT");
            try
            {
                // The result has an unspecified kind, so ToLocalTime treats it as UTC and shifts
                // it into the local zone.
                var dt =
                DateTime.ParseExact(s, "dd/MM/yyyy HH:mm:ss", provider);

                dt = dt.ToLocalTime();
                return dt;
            }
            catch
            {
                return default(DateTime);
            }
        }

        //data in formato dd/mm/yyyy
        public DateTime GetDateValue(string path)
        {
            string s = GetStringValue(path);
            if (string.IsNullOrEmpty(s))
            {
                return default(DateTime);
            }
            var provider = new CultureInfo("it-IT");
            try
            {
                // The d/M pattern accepts one- or two-digit day and month. AssumeLocal marks the
                // result as local, so the ToLocalTime call after it does not shift the time.
                var dt =
                DateTime.ParseExact(s, "d/M/yyyy", provider, DateTimeStyles.AssumeLocal);

                dt = dt.ToLocalTime();
                return dt;
            }
            catch
            {
                return default(DateTime);
            }
        }

        public List<ParserJson> GetChildren()
        {
            List<ParserJson> result = new List<ParserJson>();
            if (_jsonData.Count > 0)
            {
                var children = _jsonData.Children();
                foreach (var itm in children)
                {
					// Each child is a property, so each wrapper holds an object whose only
					// property is that child's key and value.
					result.Add(new ParserJson(new JObject(itm)));
                }
            }
            return result;
        }

		public Dictionary<int, string> ToDictionaryKeysAsIntValuesAsString(string jsonString)
		{
			// Ignores the wrapped object and parses the given string, whose keys must read as
			// integers.
			return JsonConvert.DeserializeObject<Dictionary<int, string>>(jsonString);
		}

		public override string ToString()
		{
			return _jsonData.ToString();
        }

	}
}
