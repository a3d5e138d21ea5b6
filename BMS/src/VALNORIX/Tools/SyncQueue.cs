/*
 * Wraps a Queue behind one private lock so that producers and consumers on different threads can
 * share it. Dequeue is a try-style take that does not throw on an empty queue. forEach visits
 * items oldest first while holding the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNORIX.Tools
{
    class SyncQueue<T>
    {
        Queue<T> que;
        object lckObj;
        public SyncQueue()
        {
            lckObj = new object();
            que = new Queue<T>();
        }
        public SyncQueue(int capacity)
        {
            lckObj = new object();
            que = new Queue<T>(capacity);
        }
        public int Count {
            get { 
                lock(lckObj) {
                    return que.Count;
                }
            }
        }
        public int Enqueue(T t)
        {
            int ret = 0;
            lock (lckObj)
            {
                que.Enqueue(t);
                ret = que.Count;
            }
            return ret;
        }
        /// <summary>
        /// On an empty queue, returns false and leaves t as default(T), so callers must check the
        /// result rather than t.
        /// </summary>
        public bool Dequeue( out T t)
        {
            bool ret =  false;
            t = default(T);
            lock (lckObj) {
                if (que.Any())
                {
                    t = que.Dequeue();
                    ret = true;
                }
            }
            return ret;
        }
        public void Clear()
        {
            lock (lckObj) {
                que.Clear();
            }
        }
        public void forEach(Action<T> action)
        {
            lock (lckObj)
            {
                if (!que.Any()) return;
                // The action must not enqueue or dequeue: the same thread can re-enter the lock,
                // and changing the queue mid-loop makes the enumeration throw.
                foreach (var t in que)
                {
                    action(t);
                }
            }
        }
    }
}
