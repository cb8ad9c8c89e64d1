using System;
using System.Collections.Generic;
using System.Threading;

namespace LorveZo.Tool.Common
{
    public class ThreadSafeCache<T>
    {
        protected ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim();
        protected Dictionary<string, T> innerCache = new Dictionary<string, T>();

        public void Add(string key, T val)
        {
            cacheLock.EnterWriteLock();
            try
            {
                innerCache[key] = val;
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }
        public T Get(string key)
        {
            cacheLock.EnterReadLock();
            try
            {
                T retval;
                innerCache.TryGetValue(key, out retval);
                return retval;
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }
        public void Delete(string key)
        {
            cacheLock.EnterWriteLock();
            try
            {
                innerCache.Remove(key);
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }
        
        public void Purge()
        {
            cacheLock.EnterWriteLock();
            try
            {
                innerCache.Clear();
            }
            finally
            {
                cacheLock.ExitWriteLock();
            }
        }
        
        public bool Exist(string key)
        {
            cacheLock.EnterReadLock();
            try
            {
                return innerCache.ContainsKey(key);
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }
        
        public int Size()
        {
            cacheLock.EnterReadLock();
            try
            {
                return innerCache.Count;
            }
            finally
            {
                cacheLock.ExitReadLock();
            }
        }
        
    }
    
    public class CacheHelper
    {
        private static readonly ThreadSafeCache<Object> _instance = new ThreadSafeCache<Object>();

        private CacheHelper() { }
        
        public static ThreadSafeCache<Object> Instance
        {
            get { return _instance; }
        }  
    }
}
