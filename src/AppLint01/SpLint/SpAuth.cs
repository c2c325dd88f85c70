/*
 * Runs a network authentication step behind a progress dialog and keeps the values it returns. The
 * dialog's worker starts a request with myIpv4.http_get_async and polls it every 100 ms. Once the
 * request completes, the worker deserializes the reply, runs myAuth.exec with the stored
 * application name and version, and copies the identity, expiry and error fields into this object.
 * DoAuth returns true only when the worker finishes with e_NONE.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AppLint01.SpLint
{
    /// ====================================
    /// class SpAuth
    /// システム認証情報の管理
    /// 
    internal class SpAuth:IDisposable
    {
        /// <summary>
        /// Error codes are distinct bits; the worker reports e_NETWORK both for a timeout and for
        /// any failed authentication.
        /// </summary>
        public const int e_NONE = 0;
        public const int e_NETWORK = 1;
        public const int e_SERVER = 2;
        public const int e_TIMEOVER = 4;
        //
        private bool disposedValue;
        private IAsyncResult res;
        public string m_appName
        {
            get;
            set;
        }
        public string m_version {
            get;
            set;
        }
        public string m_rex
        {
            get;
            set;
        }
        public string m_id
        {
            get;
            set;
        }
        public string m_policy
        {
            get;
            set;
        }
        public string m_name
        {
            get;
            set;
        }
        public string m_cnt
        {
            get;
            set;
        }

        public DateTime m_EffectiveDate
        {
            get;
            set;
        }
        public DateTime m_now
        {
            get;
            set;
        }
        int _m_error
        {
            get;
            set;
        }
        public string m_errorMessage { get; set; }
        /// <summary>
        /// Setting the code also sets m_errorMessage for the four known codes; any other value
        /// leaves the previous message unchanged.
        /// </summary>
        public int m_error
        {
            get { return _m_error; }
            set
            {
                _m_error = value;
                switch (_m_error)
                {
                    case e_NONE:
                        m_errorMessage = string.Empty;
                        break;
                    case e_NETWORK:
                        m_errorMessage = "ネットワークのエラー";
                        break;
                    case e_SERVER:
                        m_errorMessage = "サーバのエラー";
                        break;
                    case e_TIMEOVER:
                        m_errorMessage = "認証サーバのタイムオーバ";
                        break;
                    default:
                        break;
                }

            }
        }
        /// <summary>
        /// Created with this object and released only by Dispose.
        /// </summary>
        NetworkAuth.Ipv4 myIpv4 = new NetworkAuth.Ipv4();
        NetworkAuth.nAuth myAuth = new NetworkAuth.nAuth();
        public SpAuth()
        {

            m_name = string.Empty;
            m_appName = string.Empty;
            m_version = string.Empty;
            m_rex = string.Empty;
            m_id = string.Empty;
            m_policy = string.Empty;
            m_error = e_NONE;
            m_now = DateTime.Now;
            m_errorMessage = string.Empty;
            m_cnt = string.Empty;
        }
        /// <summary>
        /// Stores the name and version the worker passes to exec, clears the error, then shows the
        /// dialog. Returns false on Cancel, on Abort, or when the worker result is nonzero.
        /// </summary>
        public bool DoAuth(string szAppName,string szVersion)
        {
            bool result = true;
            m_appName= szAppName;
            m_version = szVersion;
            m_error = e_NONE;
            // 進捗状況ダイアログを作成
            ProgressForm dlg = new ProgressForm("ネットワーク認証", ProgressDialog_Support_DoAuth, 16);
            DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.Cancel)
            {
                // キャンセルされた
                _ = MessageBox.Show("キャンセルされました");
                result = false;
            }
            else if (ret == DialogResult.Abort)
            {
                // エラー発生
                Exception ex = dlg.Error;
                _ = MessageBox.Show(
                   "エラー: " + ex.Message);
                result = false;
            }
            else if (ret == DialogResult.OK)
            {
                // 正常終了
                if ((int)dlg.Result == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                    
            }
            dlg.Dispose();
            return result;

        }

        [Obsolete]
        private void ProgressDialog_Support_DoAuth(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;

            long startTimeTicks = DateTime.Now.Ticks;

            // The request starts once, before the loop; the loop only polls IsCompleted.
            IAsyncResult res = myIpv4.http_get_async(3 * 10000);
            //
            long time1 = DateTime.Now.Ticks;
            while (true)
            {
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                long time2 = DateTime.Now.Ticks;
                // Ticks divided by 10000 give milliseconds. For example, 7500 ms gives the status
                // "7.500秒" and 7500*100/30000 = 25 percent.
                long current = (time2 - time1) / 10000;
                double currentS = current / 1000.0;
                long progressPercentage = current * 100 / (3 * 10000);
                worker.ReportProgress((int)progressPercentage, string.Format("{0:F3}秒 終了しました", currentS));
                // 3*10000*10000 ticks equals 30 seconds, matching the 30000 ms the percentage runs
                // to, so the bar reaches 100 just as the timeout fires.
                if ((time2 - time1) > 3 * 10000 * 10000)
                {//３秒越えました
                    // On timeout only e.Result carries e_NETWORK; m_error keeps the e_NONE that
                    // DoAuth set.
                    e.Result = e_NETWORK;
                    return;
                }
                if (res.IsCompleted)
                {
                    System.Threading.Thread.Sleep(100);

                    myIpv4.deserialize();
                    m_name = myIpv4.m_name;
                    m_policy = myIpv4.m_policy;
                    myAuth.exec(m_appName, m_version, myIpv4);
                    m_id = myAuth.m_id;
                    // Assigning through the m_error property also refreshes m_errorMessage.
                    m_error = myAuth.m_error;
                    m_rex = myAuth.m_rex;
                    m_EffectiveDate = myAuth.m_EffectiveDate;
                    m_cnt= myAuth.m_cnt;
                    //

                    if (m_error == e_NONE)
                    {
                        e.Result = e_NONE;//抜ける
                        return;
                    }
                    else
                    {
                        // Any nonzero auth error is reduced to e_NETWORK for the dialog, while
                        // m_error keeps the code that exec returned.
                        e.Result = e_NETWORK;//抜ける
                        return;
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(100); //待つ
                }
            }
        }

        /// <summary>
        /// Releases the two NetworkAuth helpers on the first call only.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    myIpv4.Dispose();
                    myAuth.Dispose();
                }
                disposedValue = true;
            }
        }

        // 'Dispose' を実行するコードを変更しないでください
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

    }
}
