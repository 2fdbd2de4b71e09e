// Stand-in for Xamarin.Firebase.Database (com.google.firebase.database): FirebaseDatabase (one per app), references,
// queries, snapshots and listeners over the in-memory trees of CloudStore.
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SystemTask = System.Threading.Tasks.Task;

namespace Firebase.Database
{
    public interface IValueEventListener
    {
        void OnCancelled(DatabaseError error);

        void OnDataChange(DataSnapshot snapshot);
    }

    /// <summary>
    /// This stub's DatabaseError carries no code, message or details. The library's DatabaseError
    /// gives an error code and a message.
    /// </summary>
    public class DatabaseError : Java.Lang.Object
    {
    }

    public class DatabaseException : Java.Lang.RuntimeException
    {
        public DatabaseException(string message) : base(message)
        {
        }
    }

    public class FirebaseDatabase : Java.Lang.Object
    {
        static readonly Dictionary<FirebaseApp, FirebaseDatabase> Instances = new Dictionary<FirebaseApp, FirebaseDatabase>();

        readonly FirebaseApp _app;
        readonly string _url;

        FirebaseDatabase(FirebaseApp app, string url)
        {
            _app = app;
            _url = url;
        }

        /// <summary>The app's database (one per app; apps on the same URL share its tree).</summary>
        public static FirebaseDatabase GetInstance(FirebaseApp app)
        {
            lock (Instances)
            {
                if (!Instances.TryGetValue(app, out FirebaseDatabase database))
                {
                    database = new FirebaseDatabase(app, CloudStore.NormalizeUrl(app.Options.DatabaseUrl));
                    Instances.Add(app, database);
                }
                return database;
            }
        }

        public DatabaseReference Reference => new DatabaseReference(_app, _url, new string[0]);

        /// <summary>host side: the cloud's content; top-level keys are database URLs. Drops listeners of an earlier boot.</summary>
        public static void LoadCloud(string json)
        {
            CloudStore.Load(json);
        }

        /// <summary>host side: JSON of the value at path ("null" when there is none).</summary>
        public static string CloudGet(string url, string path)
        {
            JToken value = CloudStore.Get(CloudStore.NormalizeUrl(url), CloudStore.SplitPath(path));
            return value == null ? "null" : value.ToString(Formatting.None);
        }

        /// <summary>host side: writes JSON at path as another client would; listeners are told as for the app's writes.</summary>
        public static void CloudSet(string url, string path, string json)
        {
            CloudStore.Write(CloudStore.NormalizeUrl(url), new[]
            {
                new KeyValuePair<string[], JToken>(CloudStore.SplitPath(path), CloudStore.ParseJson(json))
            });
        }

        /// <summary>host side: removes the value at path as another client would.</summary>
        public static void CloudDelete(string url, string path)
        {
            CloudStore.Write(CloudStore.NormalizeUrl(url), new[]
            {
                new KeyValuePair<string[], JToken>(CloudStore.SplitPath(path), null)
            });
        }
    }

    public class Query : Java.Lang.Object
    {
        internal readonly FirebaseApp App;
        internal readonly string Url;
        internal readonly string[] Path;
        readonly string _orderBy;
        readonly JToken _start;
        readonly JToken _end;

        internal Query(FirebaseApp app, string url, string[] path, string orderBy = null, JToken start = null, JToken end = null)
        {
            App = app;
            Url = url;
            Path = path;
            _orderBy = orderBy;
            _start = start;
            _end = end;
        }

        bool IsQuery => _orderBy != null || _start != null || _end != null;

        internal string Spec =>
            Url + "/" + string.Join("/", Path) + "|" + _orderBy + "|" + _start?.ToString(Formatting.None) + "|" + _end?.ToString(Formatting.None);

        public Query OrderByChild(string path) => new Query(App, Url, Path, path, _start, _end);

        public Query StartAt(double value) => new Query(App, Url, Path, _orderBy, new JValue(value), _end);

        public Query EndAt(double value) => new Query(App, Url, Path, _orderBy, _start, new JValue(value));

        /// <summary>
        /// Here EqualTo overwrites any bounds set earlier. The library throws when equalTo is
        /// combined with startAt or endAt, or when a bound is set twice.
        /// </summary>
        public Query EqualTo(double value) => StartAt(value).EndAt(value);

        public IValueEventListener AddValueEventListener(IValueEventListener listener)
        {
            CloudStore.Attach(this, listener, false);
            return listener;
        }

        public void AddListenerForSingleValueEvent(IValueEventListener listener)
        {
            CloudStore.Attach(this, listener, true);
        }

        public void RemoveEventListener(IValueEventListener listener)
        {
            CloudStore.Detach(this, listener);
        }

        /// <summary>
        /// The data this query selects from the tree (a copy): the node itself, or for a query the children whose
        /// ordering child lies within the bounds, in that order (null when none).
        /// </summary>
        internal JToken Evaluate(JToken root)
        {
            JToken node = CloudStore.NodeAt(root, Path);
            if (!IsQuery)
            {
                return node?.DeepClone();
            }
            if (!(node is JObject children))
            {
                return null;
            }
            string[] orderPath = CloudStore.SplitPath(_orderBy);
            var selected = new JObject();
            foreach (JProperty child in children.Properties()
                .Select(p => new { Property = p, Order = CloudStore.NodeAt(p.Value, orderPath) })
                .Where(c => (_start == null || CloudStore.CompareValues(c.Order, _start) >= 0)
                    && (_end == null || CloudStore.CompareValues(c.Order, _end) <= 0))
                .OrderBy(c => c.Order, Comparer<JToken>.Create(CloudStore.CompareValues))
                .ThenBy(c => c.Property.Name, CloudStore.KeyOrder)
                .Select(c => c.Property))
            {
                selected[child.Name] = child.Value.DeepClone();
            }
            return selected.Count == 0 ? null : selected;
        }

        internal DataSnapshot Snapshot(JToken value) =>
            new DataSnapshot(Path.Length == 0 ? null : Path[Path.Length - 1], value, IsQuery);
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseApp app, string url, string[] path) : base(app, url, path)
        {
        }

        public DatabaseReference Child(string pathString) =>
            new DatabaseReference(App, Url, Path.Concat(CloudStore.SplitPath(pathString)).ToArray());

        public Task SetValue(Java.Lang.Object value) => Write(new[] { Entry(Path, value) });

        public Task RemoveValue() => Write(new[] { Entry(Path, null) });

        /// <summary>Writes each value at its (relative, '/'-separated) path, leaving the other children as they are.</summary>
        public Task UpdateChildren(IDictionary<string, Java.Lang.Object> update) =>
            Write(update.Select(u => Entry(Path.Concat(CloudStore.SplitPath(u.Key)).ToArray(), u.Value)).ToList());

        public SystemTask UpdateChildrenAsync(IDictionary<string, Java.Lang.Object> update) => AsAsync(UpdateChildren(update));

        static KeyValuePair<string[], JToken> Entry(string[] path, Java.Lang.Object value) =>
            new KeyValuePair<string[], JToken>(path, CloudStore.ToJson(value));

        Task Write(IList<KeyValuePair<string[], JToken>> writes)
        {
            CloudStore.Write(Url, writes);
            // The returned Task has already succeeded when Write returns. The library's Task
            // completes only once the server has acknowledged the write.
            var completion = new TaskCompletionSource();
            completion.SetResult(null);
            return completion.Task;
        }

        static SystemTask AsAsync(Task task)
        {
            var completion = new System.Threading.Tasks.TaskCompletionSource<bool>();
            task.AddOnCompleteListener(new CompleteListener(completion));
            return completion.Task;
        }

        sealed class CompleteListener : Java.Lang.Object, IOnCompleteListener
        {
            readonly System.Threading.Tasks.TaskCompletionSource<bool> _completion;

            public CompleteListener(System.Threading.Tasks.TaskCompletionSource<bool> completion)
            {
                _completion = completion;
            }

            public void OnComplete(Task task)
            {
                if (task.IsSuccessful)
                {
                    _completion.SetResult(true);
                }
                else
                {
                    _completion.SetException(task.Exception);
                }
            }
        }
    }

    public class DataSnapshot : Java.Lang.Object
    {
        readonly JToken _value;
        readonly bool _queryOrder;

        internal DataSnapshot(string key, JToken value, bool queryOrder)
        {
            Key = key;
            _value = value;
            _queryOrder = queryOrder;
        }

        public string Key { get; }

        public bool Exists() => _value != null;

        /// <summary>Java.Lang.String, Long, Double or Boolean for a leaf, a Java.Util.HashMap for a node, null when absent.</summary>
        public Java.Lang.Object Value => CloudStore.ToJava(_value);

        /// <summary>
        /// This stub ignores the argument, so the value never carries priorities. In the library,
        /// useExportFormat true adds .priority entries to the returned value.
        /// </summary>
        public Java.Lang.Object GetValue(bool useExportFormat) => Value;

        public bool HasChildren => _value is JObject obj && obj.Count > 0;

        public DataSnapshot Child(string path)
        {
            string[] segments = CloudStore.SplitPath(path);
            return new DataSnapshot(segments.Length == 0 ? Key : segments[segments.Length - 1], CloudStore.NodeAt(_value, segments), false);
        }

        /// <summary>The children as DataSnapshots: in key order, or in the query's order for a query result.</summary>
        public Java.Lang.IIterable Children
        {
            get
            {
                IEnumerable<JProperty> children = (_value as JObject)?.Properties() ?? Enumerable.Empty<JProperty>();
                if (!_queryOrder)
                {
                    children = children.OrderBy(p => p.Name, CloudStore.KeyOrder);
                }
                return new SnapshotIterable(children.Select(p => new DataSnapshot(p.Name, p.Value, false)).ToList());
            }
        }

        sealed class SnapshotIterable : Java.Lang.Object, Java.Lang.IIterable
        {
            readonly List<DataSnapshot> _children;

            public SnapshotIterable(List<DataSnapshot> children)
            {
                _children = children;
            }

            public Java.Util.IIterator Iterator() => new SnapshotIterator(_children);

            public System.Collections.IEnumerator GetEnumerator() => _children.GetEnumerator();
        }

        sealed class SnapshotIterator : Java.Lang.Object, Java.Util.IIterator
        {
            readonly List<DataSnapshot> _children;
            int _next;

            public SnapshotIterator(List<DataSnapshot> children)
            {
                _children = children;
            }

            public bool HasNext => _next < _children.Count;

            public Java.Lang.Object Next() => _children[_next++];
        }
    }
}
