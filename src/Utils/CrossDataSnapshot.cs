using System;
using System.Collections.Generic;
using Java.Lang;
using Firebase.Database;
using FenneMex.Droid.Utils;
using Newtonsoft.Json.Linq;

namespace FenneMex.Utils
{
    /// <summary>
    /// Wraps a Firebase DataSnapshot so callers avoid Java types.
    /// </summary>
    public class CrossDataSnapshot
    {
		private DataSnapshot _dataSnapshot;

		public CrossDataSnapshot(DataSnapshot dataSnapShot)
		{
			this._dataSnapshot = dataSnapShot;
		}

		public ParserJson ToParserJson()
		{
			return new ParserJson(ToJObject());
		}

		/// <summary>
		/// Returns null when the snapshot does not exist. Children with any other value type are
		/// dropped silently.
		/// </summary>
		public JObject ToJObject()
		{
			if (!Exists())
			{
				return null;
			}

			JObject json = new JObject();
			foreach (var nodo in GetChildren())
			{
				// Child nodes are checked first, so a node with children is recursed into instead
				// of read as a scalar.
				if (nodo.HasChildren())
				{
					var t = nodo.ToJObject();
					json.Add(nodo.GetKey(), t);
				} else if (nodo.IsString())
				{
					var t = nodo.GetStringValue(true);
					json.Add(nodo.GetKey(), t);
				} else if (nodo.IsBool())
				{
					var t = nodo.GetBoolValue(true);
					json.Add(nodo.GetKey(), t);
				} else if (nodo.IsLong())
				{
					var t = nodo.GetLongValue(true);
					json.Add(nodo.GetKey(), t);
				} else if (nodo.IsDouble())
				{
					var t = nodo.GetDoubleValue(true);
					json.Add(nodo.GetKey(), t);
				}
			}
			return json;
		}

		static JObject AggiungiNodo(CrossDataSnapshot nodo)
		{
			JObject obj = new JObject();
			var type = nodo.GetValue(true).GetType();
			Java.Lang.String T = new Java.Lang.String();
			if (type == T.GetType())
			{
				var t = nodo.GetStringValue(true);
				obj.Add(nodo.GetKey(), t);
			}
			return obj;
		}

		/// <summary>
		/// Each type test makes a throwaway Java object just to get its runtime type. A null value
		/// would throw.
		/// </summary>
		public bool IsString()
		{
			var t = GetTypeValue();
			Java.Lang.String T = new Java.Lang.String();
			return t == T.GetType();
		}

		public bool IsBool()
		{
			var t = GetTypeValue();
			Java.Lang.Boolean T = new Java.Lang.Boolean(true);
			return t == T.GetType();
		}

		public bool IsLong()
		{
			var t = GetTypeValue();
			Java.Lang.Long T = new Java.Lang.Long(1);
			return t == T.GetType();
		}

		public bool IsDouble()
		{
			var t = GetTypeValue();
			Java.Lang.Double T = new Java.Lang.Double(1.0);
			return t == T.GetType();
		}

		public bool HasChildren()
		{
			return _dataSnapshot.HasChildren;
		}

		public string GetKey()
		{
			return _dataSnapshot.Key;
		}

		public bool Exists()
		{
			return _dataSnapshot.Exists();
		}

		public bool ChildExist(string path)
		{
			return Child(path).Exists();
		}

		public CrossDataSnapshot Child(string value)
		{
			return new CrossDataSnapshot(_dataSnapshot.Child(value));
		}

		public Type GetTypeValue()
		{
			return GetValue(true).GetType();
		}

		public object GetValue(bool useExportFormat)
		{
			return _dataSnapshot.GetValue(useExportFormat);
		}

		public string GetStringValue(bool useExportFormat)
		{
			return JavaCast.ToString((Java.Lang.Object)GetValue(useExportFormat));
		}

		public long GetLongValue(bool useExportFormat)
		{
			return JavaCast.ToLong((Java.Lang.Object)GetValue(useExportFormat));
		}

		public double GetDoubleValue(bool useExportFormat)
		{
			return JavaCast.ToDouble((Java.Lang.Object)GetValue(useExportFormat));
		}

		public bool GetBoolValue(bool useExportFormat)
		{
			return JavaCast.ToBool((Java.Lang.Object)GetValue(useExportFormat));
		}

		/// <summary>
		/// Parses with the current culture; throws on bad or empty text.
		/// </summary>
		public DateTime GetDateTimeValue(bool useExportFormat)
		{
			var d = GetStringValue(useExportFormat);
			return DateTime.Parse(d);
		}

		public List<CrossDataSnapshot> GetChildren()
		{
			List<CrossDataSnapshot> Children = new List<CrossDataSnapshot>();
			foreach (var item in _dataSnapshot.Children.ToEnumerable())
			{
				Children.Add(new CrossDataSnapshot(item));
			}
			return Children;
		}
	}
}
