/*
 * Sends every request to one site address while setting the Host header to a tenant subdomain, and
 * keeps one cookie container per instance. It follows redirects itself, so Path holds the final
 * path, and SubmitAsync adds a page's anti-forgery token before posting.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SOMSight.Tests
{
    /// <summary>
    /// Drives the running site (started by run.sh) as a browser does: one cookie jar, a tenant host,
    /// redirects followed on the same host
    /// </summary>
    public class SiteClient
    {
        /// <summary>
        /// Base address taken from SOMSIGHT_URL and shared by all instances; only its port is
        /// reused in the Host header.
        /// </summary>
        private static readonly string site = Environment.GetEnvironmentVariable("SOMSIGHT_URL") ?? "http://127.0.0.1:8080";
        private readonly HttpClient client;
        private readonly string host;

        public SiteClient(string pTenant = "www")
        {
            // For tenant acme and a site on port 8080, the Host is acme.localhost:8080.
            host = pTenant + ".localhost:" + new Uri(site).Port;
            // Automatic redirects are off, so SendAsync can keep the tenant Host on every hop and
            // record the path.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>
        /// The path of the last page reached
        /// </summary>
        public string Path { get; private set; }

        public Task<string> GetAsync(string pPath)
        {
            return SendAsync(HttpMethod.Get, pPath, null);
        }

        public Task<string> PostAsync(string pPath, Dictionary<string, string> pForm)
        {
            return SendAsync(HttpMethod.Post, pPath, new FormUrlEncodedContent(pForm));
        }

        public Task<string> PostAsync(string pPath, HttpContent pContent)
        {
            return SendAsync(HttpMethod.Post, pPath, pContent);
        }

        /// <summary>
        /// The body of a file download
        /// </summary>
        public async Task<byte[]> GetBytesAsync(string pPath)
        {
            // Redirects are not followed here, so a redirect or error response yields its own body
            // bytes.
            var _request = new HttpRequestMessage(HttpMethod.Get, site + pPath);
            _request.Headers.Host = host;
            return await (await client.SendAsync(_request)).Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// Posts a form of the page at pPath with its anti-forgery token
        /// </summary>
        public async Task<string> SubmitAsync(string pPath, string pAction, Dictionary<string, string> pForm)
        {
            var _page = await GetAsync(pPath);
            // The token is written into the caller's dictionary; a page without one gives an empty
            // token.
            pForm["__RequestVerificationToken"] = Regex.Match(_page, "name=\"__RequestVerificationToken\"[^>]*value=\"([^\"]+)\"").Groups[1].Value;
            return await PostAsync(pAction, pForm);
        }

        public Task<string> SignInAsync(string pEmail, string pPassword)
        {
            return SubmitAsync("/Account/Login", "/Account/Login", new Dictionary<string, string> { { "Email", pEmail }, { "Password", pPassword } });
        }

        private async Task<string> SendAsync(HttpMethod pMethod, string pPath, HttpContent pContent)
        {
            // At most ten responses are followed before throwing.
            for (int _hop = 0; _hop < 10; _hop++)
            {
                var _request = new HttpRequestMessage(pMethod, site + pPath) { Content = pContent };
                _request.Headers.Host = host;
                var _response = await client.SendAsync(_request);
                Path = pPath;
                // Any status outside 300 to 399, errors included, ends the loop with its body.
                if ((int)_response.StatusCode < 300 || (int)_response.StatusCode >= 400)
                    return await _response.Content.ReadAsStringAsync();

                var _location = _response.Headers.Location;
                // An absolute Location keeps only its path and query, so the next hop still goes
                // to the site address with the tenant Host.
                pPath = _location.IsAbsoluteUri ? _location.PathAndQuery : _location.OriginalString;
                // The next hop is a GET without a body, as a browser sends after a redirected
                // post.
                pMethod = HttpMethod.Get;
                pContent = null;
            }
            throw new InvalidOperationException("too many redirects");
        }
    }
}
