/*
 * Reports one access to the auth server's cnt endpoint with the escaped version, and stores the
 * returned count string and an error code.
 */
using System;
using System.Net;

namespace NetworkAuth
{
    /// <summary>
    /// Counts an access for a fixed-address licence (GET cnt?version=, reply jsonCnt).
    /// </summary>
    class Cnt : IDisposable
    {
        public readonly int e_NETWORK = 0x0001;
        public readonly int e_SERVER = 0x0002;
        public readonly int e_NONE = 0x0000;

        public string m_cnt { get; set; } // アクセス数
        public int m_error { get; set; } // 処理発生したエラーステータス

        public Cnt()
        {
            m_cnt = "";
            m_error = e_NONE;
        }

        public HttpStatusCode http_get(string version)
        {
            // Escaping keeps spaces or ampersands in the version from breaking the query. The
            // setting must end with the path separator, because cnt is appended directly.
            HttpWebRequest request = WebRequest.CreateHttp(AppLint01.Properties.Settings.Default.AuthServerUrl + "cnt?version=" + Uri.EscapeDataString(version));
            HttpStatusCode code = Ipv4.read(() => request.GetResponse(), out jsonCnt reply);
            // Same mapping as Asid: status 0 gives e_NETWORK and a status without a reply gives
            // e_SERVER; m_cnt is empty unless a reply arrived.
            m_error = code == 0 ? e_NETWORK : reply == null ? e_SERVER : e_NONE;
            m_cnt = reply?.cnt ?? "";
            return code;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                disposedValue = true;
            }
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
