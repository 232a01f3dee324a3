// Stand-in for the Addressables package (UnityEngine.AddressableAssets and
// UnityEngine.ResourceManagement): the members that the game calls, over a catalogue of content
// that the host fills.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        public Scene Scene;
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>A running or finished operation; a default handle counts as done.</summary>
    internal class AsyncOperation
    {
        public bool done = true;
        public float percent = 1f;
        public object result;
        public event Action<AsyncOperation> finished;

        public void Finish()
        {
            done = true;
            percent = 1f;
            if (finished != null) finished(this);
        }

        public void OnFinish(Action<AsyncOperation> action)
        {
            if (done) action(this);
            else finished += action;
        }
    }

    public struct AsyncOperationHandle
    {
        internal AsyncOperation op;
        internal AsyncOperationHandle(AsyncOperation op) { this.op = op; }
        public bool IsDone { get { return op == null || op.done; } }
        public float PercentComplete { get { return op == null ? 1f : op.percent; } }
        /// <summary>Called when the operation finishes, or at once if it has.</summary>
        public event Action<AsyncOperationHandle> Completed
        {
            add { AsyncOperationHandle self = this; if (op == null) value(self); else op.OnFinish(o => value(self)); }
            // Removing a handler does nothing in this stub, unlike Addressables, where removing a
            // Completed handler stops it from being called.
            remove { }
        }
    }

    public struct AsyncOperationHandle<T>
    {
        internal AsyncOperation op;
        internal AsyncOperationHandle(AsyncOperation op) { this.op = op; }
        public bool IsDone { get { return op == null || op.done; } }
        public float PercentComplete { get { return op == null ? 1f : op.percent; } }
        public T Result { get { return op != null && op.result is T r ? r : default(T); } }
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { AsyncOperationHandle<T> self = this; if (op == null) value(self); else op.OnFinish(o => value(self)); }
            remove { }
        }
        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<T> h) { return new AsyncOperationHandle(h.op); }
    }
}

namespace UnityEngine.AddressableAssets
{
    using System.Collections.Generic;
    using UnityEngine.ResourceManagement.AsyncOperations;
    using UnityEngine.ResourceManagement.ResourceProviders;

    public class AssetReference
    {
        public string RuntimeKey;
        public AssetReference(string key) { RuntimeKey = key; }
    }

    public class AssetLabelReference
    {
        public string labelString;
    }

    /// <summary>The content that the host ships: keys with their download size, labels, scenes and prefabs.</summary>
    public static class Catalogue
    {
        internal class Entry
        {
            public long size;
            public bool downloaded;
            public string scene;
            public GameObject prefab;
        }

        internal static readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
        internal static readonly Dictionary<string, List<string>> labels = new Dictionary<string, List<string>>();

        /// <summary>Fraction of a download that arrives each frame.</summary>
        internal const float DownloadPerFrame = 0.1f;

        public static void AddKey(string key, long size, params string[] keyLabels)
        {
            entries[key] = new Entry { size = size, downloaded = size == 0 };
            foreach (string label in keyLabels)
            {
                if (!labels.ContainsKey(label)) labels[label] = new List<string>();
                labels[label].Add(key);
            }
        }

        public static void AddScene(string key, long size, string sceneName, params string[] keyLabels)
        {
            AddKey(key, size, keyLabels);
            entries[key].scene = sceneName;
        }

        public static void AddPrefab(string key, GameObject prefab)
        {
            AddKey(key, 0);
            entries[key].prefab = prefab;
        }

        public static void Clear()
        {
            entries.Clear();
            labels.Clear();
        }

        /// <summary>The entries that a key, a label or a reference names; null for an unknown one.</summary>
        internal static List<Entry> Resolve(object key)
        {
            string name = key is AssetReference reference ? reference.RuntimeKey
                : key is AssetLabelReference label ? label.labelString : key as string;
            if (name != null && entries.ContainsKey(name)) return new List<Entry> { entries[name] };
            if (name != null && labels.ContainsKey(name)) return labels[name].ConvertAll(k => entries[k]);
            Debug.LogError("Addressables: no content under the key '" + name + "'.");
            return null;
        }
    }

    public static class Addressables
    {
        static AsyncOperation Done(object result)
        {
            return new AsyncOperation { result = result };
        }

        public static AsyncOperationHandle<long> GetDownloadSizeAsync(object key)
        {
            List<Catalogue.Entry> found = Catalogue.Resolve(key);
            long size = 0;
            if (found != null)
                foreach (Catalogue.Entry e in found)
                    if (!e.downloaded) size += e.size;
            return new AsyncOperationHandle<long>(Done(size));
        }

        /// <summary>Downloads what the key names over several frames; then it counts as downloaded.</summary>
        public static AsyncOperationHandle DownloadDependenciesAsync(object key, bool autoReleaseHandle = false)
        {
            // autoReleaseHandle is ignored in this stub. Addressables releases the handle by
            // itself after completion when it is true.
            List<Catalogue.Entry> found = Catalogue.Resolve(key);
            AsyncOperation op = new AsyncOperation { done = false, percent = 0f };
            if (found == null) { op.Finish(); return new AsyncOperationHandle(op); }
            Action tick = null;
            tick = () =>
            {
                op.percent = Math.Min(1f, op.percent + Catalogue.DownloadPerFrame);
                if (op.percent < 1f) return;
                Host.Tick -= tick;
                foreach (Catalogue.Entry e in found) e.downloaded = true;
                op.Finish();
            };
            Host.Tick += tick;
            return new AsyncOperationHandle(op);
        }

        /// <summary>Loads the scene under the key through the scene manager.</summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode, bool activateOnLoad, int priority)
        {
            // loadMode, activateOnLoad and priority are ignored in this stub. Addressables uses
            // them for additive loads, deferred activation and load order.
            List<Catalogue.Entry> found = Catalogue.Resolve(key);
            AsyncOperation op = new AsyncOperation { done = false, percent = 0f };
            if (found == null || found[0].scene == null) { op.Finish(); return new AsyncOperationHandle<SceneInstance>(op); }
            Host.RequestLoad(found[0].scene, () =>
            {
                op.result = new SceneInstance { Scene = SceneManager.GetActiveScene() };
                op.Finish();
            });
            return new AsyncOperationHandle<SceneInstance>(op);
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            List<Catalogue.Entry> found = Catalogue.Resolve(key);
            return new AsyncOperationHandle<T>(Done(found != null ? found[0].prefab : null));
        }

        /// <summary>A new instance of the prefab under the key, in the active scene.</summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent, bool instantiateInWorldSpace, bool trackHandle)
        {
            // parent, instantiateInWorldSpace and trackHandle are ignored in this stub, so the
            // instance is never parented, unlike in Addressables.
            List<Catalogue.Entry> found = Catalogue.Resolve(key);
            GameObject prefab = found != null ? found[0].prefab : null;
            return new AsyncOperationHandle<GameObject>(Done(prefab != null ? Object.Instantiate(prefab) : null));
        }

        /// <summary>Lets go of what the operation holds; the handle then has no result.</summary>
        public static void Release(AsyncOperationHandle handle)
        {
            // This stub only clears the result. Addressables instead lowers the handle's reference
            // count and unloads the content when it reaches zero.
            if (handle.op != null) handle.op.result = null;
        }
    }
}
