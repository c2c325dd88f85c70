/*
 * Calls the auth server's asid endpoint: POST registers appName and version as JSON, and GET reads
 * the record. Both pass a response callback to Ipv4.read, then go through fill, which sets
 * m_error, rex, id and expiry from the returned status and reply.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace NetworkAuth
{
    /// <summary>
    /// The site record (reply jsonAsid): http_post registers appName/version (POST asid, body
    /// jsonAsid; 409 Conflict when already registered) and http_get reads it (GET asid).
    /// </summary>
    class Asid : IDisposable
    {
        /// <summary>
        /// These are the error codes kept in m_error; fill sets exactly one of them per call.
        /// </summary>
        public readonly int e_NETWORK = 0x0001;
        public readonly int e_SERVER = 0x0002;
        public readonly int e_NONE = 0x0000;

        public string m_rex { get; set; } // 認証レックス
        public string m_id { get; set; } // 認証ID
        public DateTime m_EffectiveDate { get; set; } // 有効期限
        public int m_error { get; set; } // 処理発生したエラーステータス

        public Asid()
        {
            m_rex = "";
            m_id = "";
            m_error = e_NONE;
        }

        public HttpStatusCode http_post(string appName, string version)
        {
            // The setting is joined to "asid" directly, so it must end with the path separator.
            HttpWebRequest request = WebRequest.CreateHttp(AppLint01.Properties.Settings.Default.AuthServerUrl + "asid");
            request.Method = "POST";
            request.ContentType = "application/json";
            // The JSON body is built before the callback, so only the write and the response
            // happen inside it.
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new jsonAsid { appName = appName, version = version }));
            HttpStatusCode code = Ipv4.read(() => {
                using (Stream stream = request.GetRequestStream()) {
                    stream.Write(body, 0, body.Length);
                }
                return request.GetResponse();
            }, out jsonAsid reply);
            return fill(code, reply);
        }

        public HttpStatusCode http_get()
        {
            HttpWebRequest request = WebRequest.CreateHttp(AppLint01.Properties.Settings.Default.AuthServerUrl + "asid");
            HttpStatusCode code = Ipv4.read(() => request.GetResponse(), out jsonAsid reply);
            return fill(code, reply);
        }

        private HttpStatusCode fill(HttpStatusCode code, jsonAsid reply)
        {
            // A status of 0 gives e_NETWORK, a status with no reply gives e_SERVER, and anything
            // else gives e_NONE. Every field is reset on each call, so a failed call never leaves
            // earlier values.
            m_error = code == 0 ? e_NETWORK : reply == null ? e_SERVER : e_NONE;
            m_rex = reply?.rex ?? "";
            m_id = reply?.id ?? "";
            m_EffectiveDate = reply?.EffectiveDate ?? default(DateTime);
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
