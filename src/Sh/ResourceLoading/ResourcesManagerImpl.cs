/*
 * Front end for resources. It holds the versioned file loader, icons and the asset bundle
 * collection, and turns raw file bytes into strings, byte arrays or textures. GetBuiltin and
 * GetLocal read bytes and convert them right away. GetAsync returns a LoadAndGetResourceRequest
 * driven by a private delegate that calls back into this class to preload, read locally and delete
 * broken resources. Because the delegate is built with asyncLocalGet true, local reads go through
 * GetLocalAsync. That method streams audio clips through WWW and wraps every other result in a
 * ReadyRequest.
 */
using System.Text;

using Sh.ResourceLoading.AssetBundles;
using Sh.ResourceLoading.LoaderFromServer;
using Sh.ResourceLoading.Requests;
using Sh.ResourceLoading.Icons;
using Sh.Utils.Log;

using UnityEngine;

namespace Sh.ResourceLoading 
{
    public class ResourcesManagerImpl : IResourcesManager
    {
        private readonly ResourceLoader _loader;
        private readonly ResourcesIcons _icons;
        private readonly ILoadAndGetResourceRequestDelegate _asyncLoadAndGetResourceRequestDelegate;
        private readonly AssetBundlesCollection _assetBundlesCollection;
        
        public IAssetBundlesCollection AssetBundles { get { return _assetBundlesCollection; } }

        public ResourcesManagerImpl(ResourcesVersions resourcesVersions)
        {
            _loader = new ResourceLoader(resourcesVersions);
            _icons = new ResourcesIconsImpl();
            // true sends the delegate's local reads through GetLocalAsync, which is the only path
            // that can produce AudioClip.
            _asyncLoadAndGetResourceRequestDelegate = new LoadAndGetResourceRequestDelegate(this, true);
            _assetBundlesCollection = new AssetBundlesCollection();
        }
        

        public void Delete(string name)
        {
            _loader.Delete(name);
        }

        public T GetBuiltin<T>(string name) where T : class
        {          
            byte[] bytes = _loader.GetBuiltin(name);
            // A missing built-in resource yields null without logging, unlike GetLocal.
            if (bytes == null)
            {
                return null;
            }
            
            return GetFromBytes<T>(bytes, name);
        }
        
        public IResourcesRequest<FakeRequestResult> PreloadAsync(string name)
        {            
            return _loader.LoadAsync(name);
        }

        public ResourcesIcons Icons { get { return _icons; }}
        
        public T GetLocal<T>(string name) where T : class
        {
            // The version table is checked first. A file with no entry logs an error and yields
            // null instead of being read.
            if (!_loader.ContainsFile(name))
            {
                Logger.Error("GetLocal " + name + " no version");
                return null;        
            }
            byte[] bytes = _loader.GetFileData(name);
            return GetFromBytes<T>(bytes, name);
        }

        public IResourcesRequest<T> GetAsync<T>(string name) where T : class
        {
            return new LoadAndGetResourceRequest<T>(name, _asyncLoadAndGetResourceRequestDelegate);
        }

        public long GetServerVersion(string name)
        {
            return _loader.GetServerVersion(name);
        }

        public bool ContainsVersionedFile(string name)
        {
            return _loader.ContainsFile(name);
        }

        public void ResetMaxSimultaneousLoadingsCount()
        {
            _loader.ResetMaxSimultaneousLoadingsCount();
        }

        private IResourcesRequest<T> GetLocalAsync<T>(string name) where T : class
        {
            if (!_loader.ContainsFile(name))
            {
                Logger.Error("GetLocalAsync no file " + name);
                // Wrapping null reports Failed rather than FailedBrokenResource, so a missing file
                // is not retried.
                return new ReadyRequest<T>(null);
            }

            // specific case
            if (typeof(T) == typeof(AudioClip))
            {
                return new GetAudioClipResourceRequest(name, _loader.GetFileAsWWW(name)) as IResourcesRequest<T>;
            }
            else
            {
                // Conversion happens right away on the caller's frame. An unsupported T gives null
                // and therefore a Failed request.
                return new ReadyRequest<T>(GetFromBytes<T>(_loader.GetFileData(name), name));
            }
        }

        /// <summary>
        /// Supports string (decoded as UTF-8), byte[] (the same array, not a copy) and Texture2D.
        /// Any other type, AudioClip included, logs an error and returns null.
        /// </summary>
        private static T GetFromBytes<T>(byte[] bytes, string name) where T : class
        {
            if (typeof(T) == typeof(string))
            {
                return Encoding.UTF8.GetString(bytes) as T;
            }
            if (typeof(T) == typeof(byte[]))
            {
                return bytes as T;
            }
            if (typeof(T) == typeof(Texture2D))
            {
                // The zero-size texture is resized by LoadImage to the decoded image's dimensions.
                // LoadImage's success flag is not checked.
                Texture2D tex = new Texture2D(0, 0);
                tex.LoadImage(bytes);
                return tex as T;
            }
            Logger.Error("ResourcesInterpreter.GetLocal " + name + " unknown type " + typeof(T).Name);
            return null;
        }

        /// <summary>
        /// Connects LoadAndGetResourceRequest to this manager. Each call goes to the matching
        /// public or private method of _impl.
        /// </summary>
        private class LoadAndGetResourceRequestDelegate : ILoadAndGetResourceRequestDelegate
        {
            private readonly ResourcesManagerImpl _impl;
            private readonly bool _asyncLocalGet;

            public LoadAndGetResourceRequestDelegate(ResourcesManagerImpl impl, bool asyncLocalGet)
            {
                _impl = impl;
                _asyncLocalGet = asyncLocalGet;
            }

            public void DeleteResource(string name)
            {
                _impl.Delete(name);
            }

            public IResourcesRequest<FakeRequestResult> CreatePreloadRequest(string name)
            {
                return _impl.PreloadAsync(name);
            }

            public IResourcesRequest<T> CreateLocalRequest<T>(string name) where T : class
            {
                if (_asyncLocalGet)
                {
                    return _impl.GetLocalAsync<T>(name);   
                }
                
                // With asyncLocalGet false, the value is read right away and wrapped, and a null
                // result becomes a Failed request.
                var result = _impl.GetLocal<T>(name);
                if (result == null)
                {
                    Logger.Error("LoadAndGetResourceRequestDelegate.CreateLocalRequest no result for local get");
                }

                return new ReadyRequest<T>(result);
            }
        }
        
    }
}
