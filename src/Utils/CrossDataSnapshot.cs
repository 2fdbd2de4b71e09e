/*
 * Wraps a Firebase DataSnapshot so shared code can walk child nodes, test and read leaf values,
 * and turn a subtree into a Newtonsoft JObject or a ParserJson. ToJObject recurses through
 * GetChildren and picks each leaf's JSON type with the Is* checks. Those checks compare the
 * runtime type of the exported value with the types of sample Java boxed objects. Each navigation
 * call (Child, GetChildren) returns new wrappers around the underlying snapshots.
 */
using System;
using System.Collections.Generic;
using Java.Lang;
using Firebase.Database;
using FenneMex.Droid.Utils;
using Newtonsoft.Json.Linq;

namespace FenneMex.Utils
{
    public class CrossDataSnapshot
    {
		private DataSnapshot _dataSnapshot;

		public CrossDataSnapshot(DataSnapshot dataSnapShot)
		{
			this._dataSnapshot = dataSnapShot;
		}

		/// <summary>
		/// A missing snapshot makes ToJObject return null, which the ParserJson constructor turns
		/// into an empty object.
		/// </summary>
		public ParserJson ToParserJson()
		{
			return new ParserJson(ToJObject());
		}

		public JObject ToJObject()
		{
			// Returning null here stops the recursion for a missing node. Nested nodes always
			// exist because they come from GetChildren.
			if (!Exists())
			{
				return null;
			}

			JObject json = new JObject();
			foreach (var nodo in GetChildren())
			{
				// Nodes with children are tested first so they become nested objects. Leaves are
				// tried in the order String, Boolean, Long, Double, and a leaf matching none of
				// these adds no property.
				if (nodo.HasChildren())
				{
					json.Add(nodo.GetKey(), nodo.ToJObject());
				} else if (nodo.IsString())
				{
					json.Add(nodo.GetKey(), nodo.GetStringValue(true));
				} else if (nodo.IsBool())
				{
					json.Add(nodo.GetKey(), nodo.GetBoolValue(true));
				} else if (nodo.IsLong())
				{
					json.Add(nodo.GetKey(), nodo.GetLongValue(true));
				} else if (nodo.IsDouble())
				{
					json.Add(nodo.GetKey(), nodo.GetDoubleValue(true));
				}
			}
			return json;
		}

		/// <summary>
		/// Builds a one-property object holding the node's string value only when that value is a
		/// Java String; any other value gives an empty object.
		/// </summary>
		static JObject AggiungiNodo(CrossDataSnapshot nodo)
		{
			JObject obj = new JObject();
			var type = nodo.GetValue(true).GetType();
			Java.Lang.String sample = new Java.Lang.String();
			if (type == sample.GetType())
			{
				obj.Add(nodo.GetKey(), nodo.GetStringValue(true));
			}
			return obj;
		}

		public bool IsString()
		{
			// The comparison is an exact type match, so only a value whose runtime type is
			// Java.Lang.String counts. The other Is* methods work the same way for their types.
			var valueType = GetTypeValue();
			Java.Lang.String sample = new Java.Lang.String();
			return valueType == sample.GetType();
		}

		public bool IsBool()
		{
			var valueType = GetTypeValue();
			Java.Lang.Boolean sample = new Java.Lang.Boolean(true);
			return valueType == sample.GetType();
		}

		public bool IsLong()
		{
			var valueType = GetTypeValue();
			Java.Lang.Long sample = new Java.Lang.Long(1);
			return valueType == sample.GetType();
		}

		public bool IsDouble()
		{
			var valueType = GetTypeValue();
			Java.Lang.Double sample = new Java.Lang.Double(1.0);
			return valueType == sample.GetType();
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
			// Builds a wrapper for the child path and asks it whether it exists.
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
			// The exported value is cast to Java.Lang.Object and converted by JavaCast. Callers
			// pick the right getter after checking the matching Is* method, as ToJObject does.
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

		public DateTime GetDateTimeValue(bool useExportFormat)
		{
			// Parses the string form with DateTime.Parse under the current culture, which throws
			// FormatException when the text is not a date.
			return DateTime.Parse(GetStringValue(useExportFormat));
		}

		public List<CrossDataSnapshot> GetChildren()
		{
			// Returns a new list each call; a leaf node gives an empty list.
			List<CrossDataSnapshot> children = new List<CrossDataSnapshot>();
			foreach (var item in _dataSnapshot.Children.ToEnumerable())
			{
				children.Add(new CrossDataSnapshot(item));
			}
			return children;
		}
	}
}
