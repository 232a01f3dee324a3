// Stand-in for the Addressables package (UnityEngine.AddressableAssets and
// UnityEngine.ResourceManagement): the members that the game calls. Until the host fills a
// catalogue every operation comes back done and empty.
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
    public class AsyncOperation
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
        public AsyncOperationHandle(AsyncOperation op) { this.op = op; }
        public bool IsDone { get { return op == null || op.done; } }
        public float PercentComplete { get { return op == null ? 1f : op.percent; } }
        /// <summary>Called when the operation finishes, or at once if it has.</summary>
        public event Action<AsyncOperationHandle> Completed
        {
            add { AsyncOperationHandle self = this; if (op == null) value(self); else op.OnFinish(o => value(self)); }
            remove { }
        }
    }

    public struct AsyncOperationHandle<T>
    {
        internal AsyncOperation op;
        public AsyncOperationHandle(AsyncOperation op) { this.op = op; }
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

    public static class Addressables
    {
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(object key) { return default(AsyncOperationHandle<long>); }
        public static AsyncOperationHandle DownloadDependenciesAsync(object key, bool autoReleaseHandle = false) { return default(AsyncOperationHandle); }
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode, bool activateOnLoad, int priority) { return default(AsyncOperationHandle<SceneInstance>); }
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) { return default(AsyncOperationHandle<T>); }
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent, bool instantiateInWorldSpace, bool trackHandle) { return default(AsyncOperationHandle<GameObject>); }
    }
}
