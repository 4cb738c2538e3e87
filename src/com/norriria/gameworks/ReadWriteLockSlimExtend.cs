using System;
using System.Threading;

/// <summary>
/// 最好理解,treat writelock as busines logic only
/// Use Data CASE:
/// 1. Read
/// 2. Write
/// 3. ReadAndMayWrite
/// Write can be only exist in iternal application, not in UI
/// </summary>

namespace com.norriria.gameworks
{
    /// <summary>
    /// read 基本可以从任何地方触发，锁尽量加在读层，不要让 writerlock 在读层出现。
    /// </summary>
    public static class ReadWriteLockSlimExtend
    {
        /// <summary>
        /// Nesting a second read on the same thread throws unless the lock was created with
        /// recursion support.
        /// </summary>
        public static void PerformUsingReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            // The lock is taken before the try, so the finally releases only a lock that is held,
            // even when action throws; the generic forms return action's value after release.
            readerWriterLockSlim.EnterReadLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }

        public static T PerformUsingReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterReadLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitReadLock();
            }
        }


        /// <summary>
        /// Writer这一个子层必须在读 或 读后面
        /// </summary>
        /// <param name="readerWriterLockSlim"></param>
        /// <param name="action"></param>
        public static void PerformUsingWriteLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            // Throws if this thread already holds a read lock on it; use the upgradeable form
            // to read and then write.
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }

        public static T PerformUsingWriteLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterWriteLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitWriteLock();
            }
        }

        /// <summary>
        /// UPGRADE 必须写在有READ的层，然后直接出现一次锁写即会升级成write 和降级write的操作。
        /// </summary>
        /// <param name="readerWriterLockSlim"></param>
        /// <param name="action"></param>
        public static void PerformUsingUpgradeableReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action)
        {
            // Only one thread at a time may hold this mode, and a write lock taken on the same
            // lock inside action is an upgrade.
            readerWriterLockSlim.EnterUpgradeableReadLock();
            try
            {
                action();
            }
            finally
            {
                readerWriterLockSlim.ExitUpgradeableReadLock();
            }
        }

        public static T PerformUsingUpgradeableReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action)
        {
            readerWriterLockSlim.EnterUpgradeableReadLock();
            try
            {
                return action();
            }
            finally
            {
                readerWriterLockSlim.ExitUpgradeableReadLock();
            }
        }
    }
}
