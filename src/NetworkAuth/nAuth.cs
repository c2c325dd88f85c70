/*
 * Decides whether the application may run by querying the helpers Asid, Cnt and Ipv4 and reducing
 * the outcome to m_error. That value is e_NONE, e_TIMEOVER for a passed expiry, or an error copied
 * from a helper. exec checks a supplied "ipv4" record and counts through Cnt, and otherwise posts
 * name and version through Asid, fetching the existing record on an HTTP 409 Conflict. status
 * reads the Ipv4 record and falls back to an Asid lookup for other policies.
 */
using System;

namespace NetworkAuth
{
    class nAuth : IDisposable
    {
        /// <summary>
        /// Readonly instance fields rather than constants, so a helper's own e_NONE is read through
        /// the helper instance; this class stores one code at a time and never combines them.
        /// </summary>
        public readonly int e_NETWORK = 0x0001;
        public readonly int e_SERVER = 0x0002;
        public readonly int e_TIMEOVER = 0x0004;
        public readonly int e_NONE = 0x0000;

        public string m_appName
        {
            get;
            set;
        } // アプリケーション名

        public string m_version
        {
            get;
            set;
        } // バージョン名

        public string m_rex { get; set; } // AuthenticationID 認証レックス
        public string m_id { get; set; } // AuthenticationID 認証ID 
        public string m_policy { get; set; } // AuthenticationPolicy レックスは 'ipv4' 固定アドレスは 'sid'
        public string m_name { get; set; } // 事業所名文字列　(00000000-0000-0000-0000-000000000000)と表示
        public DateTime m_EffectiveDate { get; set; } // 固定アドレスの有効期限
        public DateTime m_now { get; set; } // 現在時刻をstartに覚書
        public int m_error { get; set; } // 処理発生したエラーステータス  0 以上ならOK
        /// <summary>
        /// Copied from Cnt on the "ipv4" path of exec; other paths leave it unchanged.
        /// </summary>
        public string m_cnt {  get; set; }

        public nAuth()
        {
            m_name = "";
            m_appName = "";
            m_version = "";
            m_rex = "";
            m_id = "";
            m_policy = "";
            m_error = e_NONE;
            // Captured once and never refreshed, so every expiry check on this instance compares
            // against its creation time.
            m_now = DateTime.Now;
            m_cnt = "";
        }
        /// <summary>
        /// Returns the value it stores in m_error. Example: an Ipv4 with policy "ipv4" and an
        /// expiry before m_now returns e_TIMEOVER (4) without contacting Cnt.
        /// </summary>
        public int exec(string szAppName, string szVersion, Ipv4 ipv4 = null)
        {
            m_appName = szAppName;
            m_version = szVersion;

            m_error = e_NONE;
            // A null ipv4 or an empty policy selects the "sid" path; m_id, m_rex and the expiry
            // keep earlier values until a successful Asid call replaces them.
            if (ipv4 != null && ipv4.m_policy.Length > 0) {
                m_name = ipv4.m_name;
                m_policy = ipv4.m_policy;
                m_id = ipv4.m_id;
                m_rex = ipv4.m_rex;
                m_EffectiveDate = ipv4.m_EffectiveDate;
            } else {
                m_name = "";
                m_policy = "sid";
            }
            System.Net.HttpStatusCode httpStatusCode;
            if ( m_policy == "ipv4" ) {
                if (m_EffectiveDate < m_now) {
                    m_error = e_TIMEOVER;
                    return m_error;
                }
                using ( Cnt cnt = new Cnt()) {
                    // The counter's error and access count are kept. Its status code is not read.
                    httpStatusCode = cnt.http_get(m_version);
                    m_error = cnt.m_error;
                    m_cnt = cnt.m_cnt;
                    return m_error;
                }
            } else {
                // On success the returned id, rex and expiry are copied and checked against m_now,
                // so a successful but expired record still yields e_TIMEOVER.
                using (Asid asid = new Asid()) {
                    httpStatusCode = asid.http_post(m_appName, m_version);
                    if (asid.m_error == asid.e_NONE) {
                        m_rex = asid.m_rex;
                        m_id = asid.m_id;
                        m_EffectiveDate = asid.m_EffectiveDate;
                        if (m_EffectiveDate < m_now) {
                            m_error = e_TIMEOVER;
                        }
                    } else {
                        // After a 409 Conflict, a new Asid's GET supplies the record instead; any
                        // other failure keeps the POST's error.
                        if ( httpStatusCode == System.Net.HttpStatusCode.Conflict) {
                            using ( Asid asi = new Asid()) {
                                httpStatusCode = asi.http_get();
                                if (asi.m_error != e_NONE) {
                                    m_error = asi.m_error;
                                    return m_error;
                                }
                                m_rex = asi.m_rex;
                                m_id = asi.m_id;
                                m_EffectiveDate = asi.m_EffectiveDate;
                                if (m_EffectiveDate < m_now) {
                                    m_error = e_TIMEOVER;
                                }
                            }
                        } else {
                            m_error = asid.m_error;
                        }
                    }
                    return m_error;
                }
            }
        }

        /// <summary>
        /// Takes no Ipv4 argument, posts nothing, and leaves m_cnt, m_appName and m_version
        /// untouched.
        /// </summary>
        public int status()
        {
            m_error = e_NONE;
            using (Ipv4 ipv4 = new Ipv4()) {
                ipv4.http_get();
                if (ipv4.m_error != ipv4.e_NONE) {
                    m_error = ipv4.m_error;
                    return m_error;
                }
                m_name = ipv4.m_name;
                m_policy = ipv4.m_policy;
                if ( m_policy == "ipv4") {
                    m_id = ipv4.m_id;
                    m_rex = ipv4.m_rex;
                    m_EffectiveDate = ipv4.m_EffectiveDate;
                    if ( m_EffectiveDate < m_now) {
                        m_error = e_TIMEOVER;
                    }
                } else {
                    using ( Asid asid = new Asid()) {
                        asid.http_get();
                        if ( asid.m_error != e_NONE) {
                            m_error = asid.m_error;
                            return m_error;
                        }
                        m_rex = asid.m_rex;
                        m_id = asid.m_id;
                        m_EffectiveDate = asid.m_EffectiveDate;
                        if ( m_EffectiveDate < m_now) {
                            m_error = e_TIMEOVER;
                        }
                    }
                }
            }
            return m_error;
        }
        #region IDisposable Support
        /// <summary>
        /// nAuth owns no resources; the helpers it creates are disposed by the using blocks in exec
        /// and status.
        /// </summary>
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
