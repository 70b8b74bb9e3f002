/*
 * Carves one byte array into fixed slots of BufferSize bytes and hands them out as ArraySegment
 * views. Get first reuses a slot from a stack of recycled offsets, then takes the next unused slot
 * from a moving index, and otherwise allocates a standalone array. Requests larger than a slot
 * also get a standalone array. Recycle returns a slot only when the array is the pool's own, so
 * standalone arrays are left to the garbage collector. SetBuffer and RecycleBuffer wrap Get and
 * Recycle for a SocketAsyncEventArgs, so they are meant to be called in pairs on the same args
 * object.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;

namespace Dravinex.Threads
{
    /// <summary>
    /// 缓存池，当不需要重复大量创建对象的时候，请使用此对象池
    /// </summary>
    public class BufferPool : IDisposable
    {
        #region 属性
        /// <summary>
        /// 定义一个缓冲区大小
        /// </summary>
        public int BufferSize { get; private set; }
        #endregion

        #region 成员变量
        /// <summary>
        /// 整个缓冲区
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// 释放下标列表
        /// </summary>
        private ConcurrentStack<int> freeIndexPool;
        /// <summary>
        /// 当前缓冲区的下标记录位置
        /// </summary>
        private volatile int currentIndex;
        /// <summary>
        /// The read lock lets many callers see that the array is full without waiting on each
        /// other; the write lock makes checking and advancing currentIndex a single step.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim currentIndexLocker = new System.Threading.ReaderWriterLockSlim();
        #endregion

        #region IDisposable
        /// <summary>
        /// 释放标识
        /// </summary>
        private bool disposed;
        #endregion

        #region Constructs
        /// <summary>
        /// 构造一个
        /// </summary>
        /// <param name="bufferSize">缓冲区大小</param>
        /// <param name="bufferCount">缓冲区单元数量</param>
        public BufferPool(int bufferSize, int bufferCount)
        {
            this.BufferSize = bufferSize;
            // For example, 1024 and 4 give 4096 bytes, with slots starting at 0, 1024, 2048 and
            // 3072.
            this.buffer = new byte[bufferSize * bufferCount];
            // Starts empty and fills only through Recycle, so the first Get calls take fresh slots
            // from currentIndex.
            this.freeIndexPool = new ConcurrentStack<int>();
        }
        ~BufferPool()
        {
            this.Dispose(false);
        }
        #endregion

        #region Get & Recycle 方法
        /// <summary>
        /// 从缓存池获取一个缓存
        /// </summary>
        /// <param name="expectSize">预期要获取的缓存大小</param>
        /// <returns>返回获取的缓存信息，如果缓存池已经不再有可用缓存，则会返回一个由程序直接管理的托管缓存</returns>
        public ArraySegment<byte> Get(int expectSize)
        {
            if (expectSize <= 0)
            {
                throw new ArgumentOutOfRangeException("expectSize", "必须大于0");
            }
            if (expectSize > this.BufferSize)
            {
                // The array is sized to the request exactly, and Recycle ignores it because it is
                // not the pool's array.
                var buffer = new byte[expectSize];
                return new ArraySegment<byte>(buffer, 0, buffer.Length);
            }
            // A recycled offset is always a slot start, and expectSize is at most BufferSize here,
            // so the segment stays inside that slot.
            if (this.freeIndexPool.TryPop(out int offset))
            {
                return new ArraySegment<byte>(this.buffer, offset, expectSize);
            }
            this.currentIndexLocker.EnterReadLock();
            try
            {
                // Full once currentIndex passes the last slot start: with 4096 bytes and 1024-byte
                // slots the limit is 3072, and after four slots currentIndex is 4096.
                if (this.buffer.Length - this.BufferSize < this.currentIndex)
                {
                    var larrayBuffer = new byte[expectSize];
                    return new ArraySegment<byte>(larrayBuffer, 0, larrayBuffer.Length);
                }
            }
            finally
            {
                this.currentIndexLocker.ExitReadLock();
            }
            this.currentIndexLocker.EnterWriteLock();
            try
            {
                // Checked again because another thread may have advanced currentIndex between
                // releasing the read lock and taking the write lock.
                if (this.buffer.Length - this.BufferSize >= this.currentIndex)
                {
                    var arrayBuffer = new ArraySegment<byte>(this.buffer, this.currentIndex, expectSize);
                    // Advances by a whole slot even when fewer bytes were requested, so every slot
                    // start stays a multiple of BufferSize.
                    this.currentIndex += this.BufferSize;
                    return arrayBuffer;
                }
                var larrayBuffer2 = new byte[expectSize];
                return new ArraySegment<byte>(larrayBuffer2, 0, larrayBuffer2.Length);
            }
            finally
            {
                this.currentIndexLocker.ExitWriteLock();
            }
        }

        /// <summary>
        /// 回收一个缓存
        /// </summary>
        /// <param name="buffer">回收的缓冲区</param>
        /// <param name="offset">回收缓冲区的下标</param>
        public void Recycle(byte[] buffer, int offset)
        {
            if (buffer == this.buffer)
            {
                // Integer division rounds down to the slot start, so offset 1500 with 1024-byte
                // slots pushes 1024.
                var index = offset / this.BufferSize * this.BufferSize;
                this.freeIndexPool.Push(index);
            }
        }
        #endregion

        #region SocketAsyncEventArgs 扩展方法
        /// <summary>
        /// 为 SocketAsyncEventArgs 设置缓冲区
        /// </summary>
        /// <param name="saea">要设置的目标SocketAsyncEventArgs对象</param>
        /// <param name="expectSize">预期要获取的缓存大小</param>
        public void SetBuffer(SocketAsyncEventArgs saea, int expectSize)
        {
            var arrayBuffer = this.Get(expectSize);
            saea.SetBuffer(arrayBuffer.Array, arrayBuffer.Offset, arrayBuffer.Count);
        }

        /// <summary>
        /// 回收 SocketAsyncEventArgs 的缓冲区
        /// </summary>
        /// <param name="saea">要回收的目标SocketAsyncEventArgs对象</param>
        public void RecycleBuffer(SocketAsyncEventArgs saea)
        {
            // Uses the args' current offset to find the slot, then clears the buffer so the args
            // no longer refer to the pool's array.
            this.Recycle(saea.Buffer, saea.Offset);
            saea.SetBuffer(null, 0, 0);
        }
        #endregion

        #region IDisposable Members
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
            // Only the lock is released here; the finalizer skips it because the lock may already
            // have been finalized.
            if (disposing && this.currentIndexLocker != null)
            {
                this.currentIndexLocker.Dispose();
                this.currentIndexLocker = null;
            }
            this.disposed = true;
        }
        #endregion
    }
}
