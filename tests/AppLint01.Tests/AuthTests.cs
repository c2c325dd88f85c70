/*
 * Checks how the licence check reports failure. With nothing listening at the configured address,
 * DoAuth gives a network error. With a local listener answering 500, it gives a server error. A
 * fixed-address policy whose effective date has passed makes nAuth.exec return the time-over code.
 */
using System;
using System.Net;
using System.Threading;
using AppLint01.SpLint;
using NetworkAuth;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>
    /// ライセンス認証: 認証サービスはここに無いので、どのボタンの認証も拒否される。
    /// </summary>
    public class AuthTests
    {
        [Fact]
        public void DoAuth_NothingListening_IsNetworkError()
        {
            SpAuth auth = new SpAuth();
            Assert.False(auth.DoAuth("jAppLint", "1.3.0.9"));
            Assert.Equal(SpAuth.e_NETWORK, auth.m_error);
            Assert.Equal("ネットワークのエラー", auth.m_errorMessage);
        }

        [Fact]
        public void DoAuth_ServerAnswersError_IsServerError()
        {
            HttpListener listener = new HttpListener();
            // Listening on the configured AuthServerUrl makes DoAuth's request arrive here;
            // HttpListener accepts the prefix only if it ends in a slash.
            listener.Prefixes.Add(Properties.Settings.Default.AuthServerUrl);
            listener.Start();
            try {
                // The thread is a background thread, so it cannot keep the test process alive
                // after the test.
                new Thread(() => {
                    try {
                        // Every request gets 500 with no body, however often the client retries;
                        // the loop ends only when Stop makes GetContext throw.
                        while (true) {
                            HttpListenerContext context = listener.GetContext();
                            context.Response.StatusCode = 500;
                            context.Response.Close();
                        }
                    } catch (Exception) {
                        // Stop で GetContext が終わる
                    }
                }) { IsBackground = true }.Start();

                SpAuth auth = new SpAuth();
                Assert.False(auth.DoAuth("jAppLint", "1.3.0.9"));
                Assert.Equal(SpAuth.e_SERVER, auth.m_error);
                Assert.Equal("サーバのエラー", auth.m_errorMessage);
            } finally {
                // Stopping in finally frees the address even when an assertion fails, and ends the
                // answering thread.
                listener.Stop();
            }
        }

        [Fact]
        public void Exec_ExpiredFixedAddress_IsTimeOverWithoutServer()
        {
            using (nAuth auth = new nAuth())
            using (Ipv4 ipv4 = new Ipv4 { m_policy = "ipv4", m_EffectiveDate = DateTime.Now.AddDays(-1) }) {
                Assert.Equal(auth.e_TIMEOVER, auth.exec("jAppLint", "1.3.0.9", ipv4));
            }
        }
    }
}
