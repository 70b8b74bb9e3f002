/*
 * Reuses objects of T through a concurrent first-in, first-out queue and calls the factory only
 * when the queue is empty. If disposeObject is true, each factory-made object that implements
 * IDisposable is recorded. Disposing the pool then disposes every recorded object, including
 * objects that are still handed out. Recycle accepts any object, not only ones that came from Get.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Dravinex.Threads
{
    /// <summary>
    /// 对象池
    /// </summary>
    /// <typeparam name="T">池中对象的类型</typeparam>
    public class ObjectPool<T> : IDisposable
    {
        private readonly ConcurrentQueue<T> freeObjects = new ConcurrentQueue<T>();
        private readonly Func<T> objectFactory;
        private List<IDisposable> disposeObjects;
        private bool disposed;

        /// <summary>
        /// 构造一个对象池
        /// </summary>
        /// <param name="disposeObject">是否自动释放对象</param>
        /// <param name="objectFactory">对象创建的工厂方法</param>
        public ObjectPool(bool disposeObject, Func<T> objectFactory)
        {
            this.objectFactory = objectFactory;

            // When this is false the list stays null, which turns off tracking in both Get and
            // Dispose.
            if (disposeObject)
            {
                this.disposeObjects = new List<IDisposable>();
            }
        }

        /// <summary>
        /// 在对象池中获取一个新对象。
        /// 若对象池中没有空闲对象，则新建一个对象。
        /// </summary>
        /// <returns>池中对象的类型</returns>
        public T Get()
        {
            // Objects taken from the queue are not added to the list again, so each one is
            // recorded only once.
            if (!this.freeObjects.TryDequeue(out T obj))
            {
                obj = this.objectFactory();
                if (this.disposeObjects != null && obj is IDisposable)
                {
                    // Get may run on several threads at once; the list is not thread-safe.
                    lock (this.disposeObjects)
                    {
                        this.disposeObjects.Add((IDisposable)obj);
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// 回收对象
        /// </summary>
        /// <param name="obj">池中对象的类型</param>
        public void Recycle(T obj)
        {
            // Duplicates are not checked, so if the same object is enqueued twice, two Get calls
            // can return it.
            this.freeObjects.Enqueue(obj);
        }

        /// <summary>
        /// 释放使用的资源
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // The finalizer passes false and skips this loop, since the recorded objects may
            // already have been finalized.
            if (disposing)
            {
                if (this.disposeObjects != null)
                {
                    foreach (var disposeObject in this.disposeObjects)
                    {
                        disposeObject.Dispose();
                    }
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ObjectPool()
        {
            this.Dispose(false);
        }
    }
}
