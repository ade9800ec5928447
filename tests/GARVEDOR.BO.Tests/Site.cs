/*
 * Opens HTTP sessions against the running site for the tests. Each Site has its own HttpClient and
 * cookie container, so the session cookie set at login is kept for all later requests of that
 * instance, and two Site objects stay separate users. Get and Post keep the final response in
 * Last, and Open also fails the test on an error status or a server error page.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace GARVEDOR.BO.Tests
{
    /// <summary>실행 중인 사이트(./run.sh test 가 시작)에 HTTP 로 접속한다. 계정의 비밀번호는 모두 admin1234.</summary>
    public class Site
    {
        /// <summary>
        /// GARVEDOR_URL overrides the address; with it unset, the local address on port 8080 is
        /// used.
        /// </summary>
        public static readonly string Url = Environment.GetEnvironmentVariable("GARVEDOR_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient client;
        public HttpResponseMessage Last;
        public HttpClient Client { get { return client; } }

        public Site(string userid = null)
        {
            // Redirects are followed, so Last is the response at the end of the chain, such as the
            // page named by returnurl after login.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(Url) };
            // With a user id the constructor signs in at once; with none the client stays signed
            // out.
            if (userid != null) Post("/account/login", "userid", userid, "pwd", "admin1234");
        }

        public string Get(string path)
        {
            // Blocks on .Result, so each call finishes before the next one starts.
            Last = client.GetAsync(path).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        public string Post(string path, params string[] kv)
        {
            var form = new List<KeyValuePair<string, string>>();
            // kv holds key, value pairs in turn, e.g. ("userid","admin","pwd","x"); an odd count
            // makes kv[i + 1] throw. Repeated keys are all sent.
            for (int i = 0; i < kv.Length; i += 2) form.Add(new KeyValuePair<string, string>(kv[i], kv[i + 1]));
            Last = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            return Last.Content.ReadAsStringAsync().Result;
        }

        public static void Has(string html, params string[] ts) { foreach (var t in ts) Assert.Contains(t, html); }

        /// <summary>화면이 오류 없이 열렸는지 확인하고 본문을 돌려준다.</summary>
        public string Open(string path)
        {
            var html = Get(path);
            // The message holds the path, the status code and the body for finding the failure.
            Assert.True(Last.IsSuccessStatusCode, path + " " + (int)Last.StatusCode + "\n" + html);
            Assert.DoesNotContain("Server Error", html);
            return html;
        }
    }
}
