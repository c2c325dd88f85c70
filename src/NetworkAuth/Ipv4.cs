using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace NetworkAuth
{
    /// <summary>
    /// Asks the service which policy applies to this address (GET ipv4, reply jsonIpv4). SpAuth
    /// starts it with http_get_async and reads it with deserialize; nAuth.status uses http_get.
    /// </summary>
    class Ipv4 : IDisposable
    {
        public readonly int e_NETWORK = 0x0001;
        public readonly int e_SERVER = 0x0002;
        public readonly int e_NONE = 0x0000;

        public string m_name { get; set; } // 事業所名
        public string m_policy { get; set; } // 'ipv4' か 'sid'。読めなかったときは ""
        public string m_id { get; set; } // 認証ID
        public string m_rex { get; set; } // 認証レックス
        public DateTime m_EffectiveDate { get; set; } // 固定アドレスの有効期限
        public int m_error { get; set; } // 処理発生したエラーステータス

        private HttpWebRequest m_request;
        private IAsyncResult m_result;

        public Ipv4()
        {
            m_name = "";
            m_policy = "";
            m_id = "";
            m_rex = "";
            m_error = e_NONE;
        }

        /// <summary>
        /// Starts the lookup; timeout (ms) goes to the request. deserialize reads the reply once the
        /// result is completed.
        /// </summary>
        public IAsyncResult http_get_async(int timeout)
        {
            m_request = WebRequest.CreateHttp(AppLint01.Properties.Settings.Default.AuthServerUrl + "ipv4");
            m_request.Timeout = timeout;
            m_result = m_request.BeginGetResponse(null, null);
            return m_result;
        }

        public void deserialize()
        {
            HttpStatusCode code = read(() => m_request.EndGetResponse(m_result), out jsonIpv4 reply);
            fill(code, reply);
        }

        public HttpStatusCode http_get()
        {
            HttpWebRequest request = WebRequest.CreateHttp(AppLint01.Properties.Settings.Default.AuthServerUrl + "ipv4");
            HttpStatusCode code = read(() => request.GetResponse(), out jsonIpv4 reply);
            return fill(code, reply);
        }

        private HttpStatusCode fill(HttpStatusCode code, jsonIpv4 reply)
        {
            m_error = code == 0 ? e_NETWORK : reply == null ? e_SERVER : e_NONE;
            m_name = reply?.name ?? "";
            m_policy = reply?.policy ?? "";
            m_id = reply?.id ?? "";
            m_rex = reply?.rex ?? "";
            m_EffectiveDate = reply?.EffectiveDate ?? default(DateTime);
            return code;
        }

        /// <summary>
        /// Sends a request and reads its JSON reply (Asid and Cnt use it too). A failed connection or
        /// a timeout returns 0; an error status, or a body that is not a T, leaves reply null.
        /// </summary>
        internal static HttpStatusCode read<T>(Func<WebResponse> send, out T reply) where T : class
        {
            reply = null;
            try {
                using (HttpWebResponse res = (HttpWebResponse)send())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8)) {
                    try {
                        reply = JsonConvert.DeserializeObject<T>(sr.ReadToEnd());
                    } catch (JsonException) {
                    }
                    return res.StatusCode;
                }
            } catch (WebException ex) {
                if (!(ex.Response is HttpWebResponse res)) {
                    return 0;
                }
                using (res) {
                    return res.StatusCode;
                }
            }
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                if (disposing && m_request != null) {
                    m_request.Abort(); // 読まれずに残った要求を閉じる
                }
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
