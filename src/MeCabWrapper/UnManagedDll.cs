using System;
using System.Runtime.InteropServices;

namespace MeCabWrapper
{
    /// <summary>
    /// Loads a native library from a file and hands out its exports as delegates. Windows loads it
    /// with kernel32, other systems (Mono on Linux) with libdl.
    /// </summary>
    internal class UnManagedDll : IDisposable
    {
        private static class NativeMethods
        {
            [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
            internal static extern IntPtr LoadLibrary(string lpFileName);
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true)]
            internal static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
            [DllImport("kernel32")]
            internal static extern bool FreeLibrary(IntPtr hModule);
            [DllImport("libdl.so.2")]
            internal static extern IntPtr dlopen(string filename, int flags);
            [DllImport("libdl.so.2")]
            internal static extern IntPtr dlsym(IntPtr handle, string symbol);
            [DllImport("libdl.so.2")]
            internal static extern int dlclose(IntPtr handle);
        }
        private const int RTLD_NOW = 2;
        private static readonly bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        private IntPtr m_module;

        public UnManagedDll(string path)
        {
            // dlopen gets this system's separator, since the callers build Windows paths.
            m_module = isWindows ? NativeMethods.LoadLibrary(path) : NativeMethods.dlopen(path.Replace('\\', '/'), RTLD_NOW);
            if (m_module == IntPtr.Zero) {
                throw new DllNotFoundException(path);
            }
        }

        public T GetProcDelegate<T>(string name)
        {
            IntPtr proc = isWindows ? NativeMethods.GetProcAddress(m_module, name) : NativeMethods.dlsym(m_module, name);
            if (proc == IntPtr.Zero) {
                throw new EntryPointNotFoundException(name);
            }
            return Marshal.GetDelegateForFunctionPointer<T>(proc);
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                // The finalizer also runs after a failed load, which leaves nothing to free.
                if (m_module != IntPtr.Zero) {
                    if (isWindows) {
                        NativeMethods.FreeLibrary(m_module);
                    } else {
                        NativeMethods.dlclose(m_module);
                    }
                }
                m_module = IntPtr.Zero;
                disposedValue = true;
            }
        }

        ~UnManagedDll()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
