// Stand-in for the Firebase Realtime Database service behind Xamarin.Firebase.Database: one in-memory JSON tree per
// database URL, value/single-value listener registrations (cancelled when their app signs out, as rules requiring a
// signed-in user do), writes that notify listeners on the UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Firebase.Database
{
    internal sealed class CloudTree
    {
        public JToken Root;

        public readonly List<Registration> Registrations = new List<Registration>();
    }

    internal sealed class Registration
    {
        public CloudTree Tree;
        public Query Query;
        public IValueEventListener Listener;
        public bool Once;
        public bool Active = true;
        public JToken Last;
    }

    internal static class CloudStore
    {
        static readonly object Gate = new object();
        static Dictionary<string, CloudTree> _trees = new Dictionary<string, CloudTree>();

        internal static readonly IComparer<string> KeyOrder = new FirebaseKeyOrder();

        internal static string NormalizeUrl(string url) => url.TrimEnd('/');

        internal static string[] SplitPath(string path) =>
            (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

        internal static JToken ParseJson(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JToken.ReadFrom(reader);
            }
        }

        /// <summary>Replaces every tree; listeners registered on the earlier trees are dropped.</summary>
        internal static void Load(string json)
        {
            var trees = new Dictionary<string, CloudTree>();
            foreach (JProperty database in ((JObject)ParseJson(json)).Properties())
            {
                trees[NormalizeUrl(database.Name)] = new CloudTree { Root = Normalize(database.Value) };
            }
            lock (Gate)
            {
                foreach (Registration registration in _trees.Values.SelectMany(t => t.Registrations))
                {
                    registration.Active = false;
                }
                _trees = trees;
            }
        }

        internal static JToken Get(string url, string[] path)
        {
            lock (Gate)
            {
                return InKeyOrder(NodeAt(TreeOf(url).Root, path));
            }
        }

        /// <summary>Applies the writes (null value = remove), then tells every listener whose data changed.</summary>
        internal static void Write(string url, IList<KeyValuePair<string[], JToken>> writes)
        {
            var deliveries = new List<KeyValuePair<Registration, DataSnapshot>>();
            lock (Gate)
            {
                CloudTree tree = TreeOf(url);
                foreach (KeyValuePair<string[], JToken> write in writes)
                {
                    tree.Root = SetAt(tree.Root, write.Key, 0, Normalize(write.Value));
                }
                foreach (Registration registration in tree.Registrations)
                {
                    if (registration.Once || !registration.Active
                        || !writes.Any(w => IsAncestorOrSelf(w.Key, registration.Query.Path) || IsAncestorOrSelf(registration.Query.Path, w.Key)))
                    {
                        continue;
                    }
                    JToken current = registration.Query.Evaluate(tree.Root);
                    if (JToken.DeepEquals(current, registration.Last))
                    {
                        continue;
                    }
                    registration.Last = current;
                    deliveries.Add(new KeyValuePair<Registration, DataSnapshot>(registration, registration.Query.Snapshot(current)));
                }
            }
            foreach (KeyValuePair<Registration, DataSnapshot> delivery in deliveries)
            {
                Post(delivery.Key, delivery.Value);
            }
        }

        internal static void Attach(Query query, IValueEventListener listener, bool once)
        {
            Registration registration;
            DataSnapshot snapshot;
            lock (Gate)
            {
                CloudTree tree = TreeOf(query.Url);
                registration = new Registration { Tree = tree, Query = query, Listener = listener, Once = once };
                registration.Last = query.Evaluate(tree.Root);
                tree.Registrations.Add(registration);
                snapshot = query.Snapshot(registration.Last);
            }
            Post(registration, snapshot);
        }

        /// <summary>
        /// Removes the listener's registrations: on a reference, every one at that location; on a query, that query's.
        /// </summary>
        internal static void Detach(Query query, IValueEventListener listener)
        {
            lock (Gate)
            {
                CloudTree tree = TreeOf(query.Url);
                foreach (Registration registration in tree.Registrations.ToList())
                {
                    bool sameQuery = query is DatabaseReference
                        ? registration.Query.Path.SequenceEqual(query.Path)
                        : registration.Query.Spec == query.Spec;
                    if (sameQuery && registration.Query.App == query.App && ReferenceEquals(registration.Listener, listener))
                    {
                        registration.Active = false;
                        tree.Registrations.Remove(registration);
                    }
                }
            }
        }

        /// <summary>
        /// The app signed out: the rules no longer let it read, so each of its listeners is removed and told OnCancelled.
        /// </summary>
        internal static void SignedOut(FirebaseApp app)
        {
            var cancelled = new List<Registration>();
            lock (Gate)
            {
                foreach (CloudTree tree in _trees.Values)
                {
                    foreach (Registration registration in tree.Registrations.Where(r => r.Query.App == app).ToList())
                    {
                        registration.Active = false;
                        tree.Registrations.Remove(registration);
                        cancelled.Add(registration);
                    }
                }
            }
            foreach (Registration registration in cancelled)
            {
                Device.BeginInvokeOnMainThread(() => registration.Listener.OnCancelled(new DatabaseError()));
            }
        }

        static void Post(Registration registration, DataSnapshot snapshot)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                lock (Gate)
                {
                    if (!registration.Active)
                    {
                        return;
                    }
                    if (registration.Once)
                    {
                        registration.Active = false;
                        registration.Tree.Registrations.Remove(registration);
                    }
                }
                registration.Listener.OnDataChange(snapshot);
            });
        }

        static CloudTree TreeOf(string url)
        {
            if (!_trees.TryGetValue(url, out CloudTree tree))
            {
                tree = new CloudTree();
                _trees.Add(url, tree);
            }
            return tree;
        }

        static bool IsAncestorOrSelf(string[] ancestor, string[] path) =>
            ancestor.Length <= path.Length && ancestor.SequenceEqual(path.Take(ancestor.Length));

        internal static JToken NodeAt(JToken node, IEnumerable<string> path)
        {
            foreach (string key in path)
            {
                node = (node as JObject)?[key];
            }
            return node;
        }

        static JToken SetAt(JToken node, string[] path, int index, JToken value)
        {
            if (index == path.Length)
            {
                return value;
            }
            JObject parent = node as JObject ?? new JObject();
            JToken child = parent[path[index]];
            JToken newChild = SetAt(child, path, index + 1, value);
            if (newChild == null)
            {
                parent.Remove(path[index]);
            }
            else if (!ReferenceEquals(newChild, child))
            {
                parent[path[index]] = newChild;
            }
            return parent.Count == 0 ? null : parent;
        }

        /// <summary>
        /// Database form of a value: no nulls, no empty objects, arrays as objects keyed by index, integral numbers as
        /// integers. Returns new tokens.
        /// </summary>
        internal static JToken Normalize(JToken token)
        {
            switch (token)
            {
                case null:
                    return null;
                case JObject obj:
                    return ObjectOf(obj.Properties().Select(p => new KeyValuePair<string, JToken>(p.Name, p.Value)));
                case JArray array:
                    return ObjectOf(array.Select((item, i) => new KeyValuePair<string, JToken>(i.ToString(), item)));
                case JValue value when value.Type == JTokenType.Null || value.Type == JTokenType.Undefined:
                    return null;
                case JValue value when value.Type == JTokenType.Float:
                    double d = value.Value<double>();
                    return Math.Floor(d) == d && Math.Abs(d) < 9.2e18 ? new JValue((long)d) : new JValue(d);
                default:
                    return token.DeepClone();
            }
        }

        static JObject ObjectOf(IEnumerable<KeyValuePair<string, JToken>> children)
        {
            var obj = new JObject();
            foreach (KeyValuePair<string, JToken> child in children)
            {
                JToken value = Normalize(child.Value);
                if (value != null)
                {
                    obj[child.Key] = value;
                }
            }
            return obj.Count == 0 ? null : obj;
        }

        static JToken InKeyOrder(JToken token)
        {
            if (!(token is JObject obj))
            {
                return token?.DeepClone();
            }
            var sorted = new JObject();
            foreach (JProperty property in obj.Properties().OrderBy(p => p.Name, KeyOrder))
            {
                sorted[property.Name] = InKeyOrder(property.Value);
            }
            return sorted;
        }

        /// <summary>A value written by the app (Java boxed values, maps) as JSON.</summary>
        internal static JToken ToJson(Java.Lang.Object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Java.Lang.String s:
                    return new JValue(s.ToString());
                case Java.Lang.Boolean b:
                    return new JValue(b.BooleanValue());
                case Java.Lang.Double d:
                    return new JValue(d.DoubleValue());
                // A Java Float also matches here and loses its fraction, so 1.5f is stored as 1;
                // the SDK stores floats as fractional numbers.
                case Java.Lang.Number n:
                    return new JValue(n.LongValue());
                case Java.Util.HashMap map:
                    var obj = new JObject();
                    foreach (KeyValuePair<string, Java.Lang.Object> entry in map.Entries)
                    {
                        obj[entry.Key] = ToJson(entry.Value);
                    }
                    return obj;
                // Lists, Map types other than HashMap, and plain Java objects land here and throw,
                // while the SDK converts lists and maps and serializes objects through their
                // getters and public fields.
                default:
                    throw new DatabaseException("Failed to convert value of type " + value.GetType().FullName);
            }
        }

        /// <summary>A stored value as the app reads it: String, Long, Double, Boolean, or a HashMap for a node.</summary>
        internal static Java.Lang.Object ToJava(JToken token)
        {
            switch (token)
            {
                case null:
                    return null;
                // Every node comes back as a HashMap, even one with integer keys; the SDK's
                // getValue returns a List when all keys are integers and more than half of the
                // indexes up to the largest key hold values.
                case JObject obj:
                    var map = new Java.Util.HashMap();
                    foreach (JProperty property in obj.Properties())
                    {
                        map.Put(property.Name, ToJava(property.Value));
                    }
                    return map;
                default:
                    JValue value = (JValue)token;
                    switch (value.Type)
                    {
                        case JTokenType.Boolean:
                            return new Java.Lang.Boolean(value.Value<bool>());
                        case JTokenType.Integer:
                            return new Java.Lang.Long(value.Value<long>());
                        case JTokenType.Float:
                            return new Java.Lang.Double(value.Value<double>());
                        default:
                            return new Java.Lang.String((string)value);
                    }
            }
        }

        /// <summary>Firebase's order of values under OrderByChild: null, false, true, numbers, strings, objects.</summary>
        internal static int CompareValues(JToken a, JToken b)
        {
            int rank = Rank(a).CompareTo(Rank(b));
            if (rank != 0)
            {
                return rank;
            }
            switch (Rank(a))
            {
                case 3:
                    return a.Value<double>().CompareTo(b.Value<double>());
                case 4:
                    return string.CompareOrdinal(a.Value<string>(), b.Value<string>());
                default:
                    return 0;
            }
        }

        static int Rank(JToken token)
        {
            switch (token?.Type)
            {
                case null:
                    return 0;
                case JTokenType.Boolean:
                    return token.Value<bool>() ? 2 : 1;
                case JTokenType.Integer:
                case JTokenType.Float:
                    return 3;
                case JTokenType.Object:
                    return 5;
                default:
                    return 4;
            }
        }

        /// <summary>Firebase's key order: keys that are 32-bit integers first, numerically, then the others as strings.</summary>
        sealed class FirebaseKeyOrder : IComparer<string>
        {
            static readonly Regex IntegerKey = new Regex(@"^(0|-?[1-9][0-9]{0,9})$");

            public int Compare(string a, string b)
            {
                bool aIsInt = TryInt(a, out int x);
                bool bIsInt = TryInt(b, out int y);
                if (aIsInt && bIsInt)
                {
                    return x.CompareTo(y);
                }
                if (aIsInt != bIsInt)
                {
                    return aIsInt ? -1 : 1;
                }
                return string.CompareOrdinal(a, b);
            }

            static bool TryInt(string key, out int value)
            {
                value = 0;
                return IntegerKey.IsMatch(key) && int.TryParse(key, out value);
            }
        }
    }
}
