/*
 * Wraps a List so that every operation runs under one private lock, which lets several threads
 * add, remove and read it. ToArray returns a snapshot that can be walked outside the lock. forEach
 * runs the action inside the lock, so a slow action blocks all other callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNORIX.Tools
{
    class SyncList<T>
    {
        List<T> list;
        object lckObj;
        public SyncList()
        {
            list = new List<T>();
            lckObj = new object();
        }
        public SyncList(int capacity)
        {
            list = new List<T>(capacity);
            lckObj = new object();
        }
        public int Count
        {
            get {
                lock (lckObj) {
                    return list.Count;
                }
            }
        }
        public int Add(T t)
        {
            int n = 0;
            lock (lckObj)
            {
                list.Add(t);
                n = list.Count;
            }
            return n;
        }
        public bool Remove(T t)
        {
            bool ret = false;
            lock (lckObj)
            {
                ret = list.Remove(t);
            }
            return ret;
        }
        public void Clear()
        {
            lock (lckObj)
            {
                list.Clear();
            }
        }
        public T[] ToArray()
        {
            lock (lckObj) {
                return list.ToArray();
            }
        }
        public void forEach(Action<T> action)
        {
            lock (lckObj)
            {
                if (list.Count == 0) return;
                // The action must not add to or remove from this list: the same thread can
                // re-enter the lock, and changing the list mid-loop makes the enumeration throw.
                foreach (var t in list)
                {
                    action(t);
                }
            }
        }
    }
}
