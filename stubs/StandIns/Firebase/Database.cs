// Stand-in for Firebase Realtime Database (a server, not rebuilt): a real tree of values kept in
// firebase-database.json in the data folder, so a run can be seeded by editing it. Snapshots are
// computed from that tree; a file that can't be read cancels the read, as a refused one would.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Firebase.Database
{
    public class FirebaseDatabase : Java.Lang.Object
    {
        static readonly object fileLock = new();

        FirebaseDatabase()
        {
        }

        public static FirebaseDatabase GetInstance(FirebaseApp? app) =>
            app != null ? new FirebaseDatabase() : throw new InvalidOperationException("Default FirebaseApp is not initialized");

        public DatabaseReference GetReference(string path) => new(path.Split('/', StringSplitOptions.RemoveEmptyEntries));

        static string FilePath => Path.Combine(Android.Device.DataFolder, "firebase-database.json");

        internal static JsonObject Read()
        {
            lock (fileLock)
            {
                return File.Exists(FilePath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(FilePath))! : new JsonObject();
            }
        }

        internal static void Change(Action<JsonObject> change)
        {
            lock (fileLock)
            {
                var tree = Read();
                change(tree);
                File.WriteAllText(FilePath, tree.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
        }
    }

    public class DatabaseReference : Java.Lang.Object
    {
        readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        public DatabaseReference Child(string pathString) => new(path.Concat(pathString.Split('/', StringSplitOptions.RemoveEmptyEntries)).ToArray());

        public Task SetValueAsync(object? value)
        {
            FirebaseDatabase.Change(tree =>
            {
                JsonObject node = tree;
                foreach (string key in path[..^1])
                {
                    node = node[key] as JsonObject ?? (JsonObject)(node[key] = new JsonObject());
                }
                // Every non-null value is stored as its ToString text, so numbers, booleans and
                // maps all become strings, unlike Firebase, which stores them typed.
                node[path[^1]] = value == null ? null : JsonValue.Create(value.ToString());
            });
            // The task completes at once, after the file is written, whereas Firebase's completes
            // when the server confirms the write.
            return Task.CompletedTask;
        }

        public Task RemoveValueAsync()
        {
            FirebaseDatabase.Change(tree => (Find(tree, path[..^1]) as JsonObject)?.Remove(path[^1]));
            return Task.CompletedTask;
        }

        public void AddListenerForSingleValueEvent(IValueEventListener listener)
        {
            Android.Device.Post(() =>
            {
                JsonNode? node;
                try
                {
                    node = Find(FirebaseDatabase.Read(), path);
                }
                catch (Exception e)
                {
                    listener.OnCancelled(new DatabaseError(e.Message));
                    return;
                }
                listener.OnDataChange(new DataSnapshot(path.Length > 0 ? path[^1] : null, node?.DeepClone()));
            });
        }

        static JsonNode? Find(JsonNode? node, IEnumerable<string> keys)
        {
            foreach (string key in keys)
            {
                node = (node as JsonObject)?[key];
            }
            return node;
        }
    }

    public interface IValueEventListener
    {
        void OnCancelled(DatabaseError error);
        void OnDataChange(DataSnapshot snapshot);
    }

    public class DatabaseError : Java.Lang.Object
    {
        internal DatabaseError(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public class DataSnapshot : Java.Lang.Object
    {
        readonly JsonNode? node;

        internal DataSnapshot(string? key, JsonNode? node)
        {
            Key = key;
            this.node = node;
        }

        public string? Key { get; }

        /// <summary>A leaf's value as text, or null where nothing is stored.</summary>
        public object? Value => node is JsonValue ? node.ToString() : node?.ToJsonString();

        public bool Exists() => node != null;

        /// <summary>
        /// useExportFormat is ignored here; in Firebase, true also returns priorities.
        /// </summary>
        public object? GetValue(bool useExportFormat) => Value;

        public Children Children => new(node as JsonObject);
    }

    public class Children : Java.Lang.Object
    {
        readonly JsonObject? node;

        internal Children(JsonObject? node)
        {
            this.node = node;
        }

        public IEnumerable<DataSnapshot> ToEnumerable() =>
            node?.Select(pair => new DataSnapshot(pair.Key, pair.Value)) ?? Enumerable.Empty<DataSnapshot>();
    }
}
