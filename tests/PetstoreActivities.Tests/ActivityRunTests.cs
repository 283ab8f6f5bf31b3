/*
 * xUnit tests of the web client activities. Two of them build clients through
 * HttpClientUtil.CreateSwaggerClient and check the Authorization header, extra headers, timeout
 * and client certificates that it sets up. The other two run a GetInventoryActivity through
 * WorkflowInvoker. They check that a missing Request stops the workflow before it runs, and that a
 * failed call comes back wrapped in an InvalidOperationException.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using UiPath.WebClient.Activities.Generator.Swagger;
using UiPath.WebClient.ClientNamespace;
using Xunit;

namespace PetstoreActivities.Tests
{
    public class ActivityRunTests
    {
        /// <summary>
        /// Binding to port 0 lets the system choose a free loopback port; the listener is stopped
        /// at once, so nothing answers there and a request to it fails to connect.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The last argument is the timeout in milliseconds, which the first test reads back as
        /// client.Timeout.
        /// </summary>
        private static HttpClient Create(Authentication authentication, WebRequestHandler handler, Dictionary<string, string> headers = null) =>
            new HttpClientUtil().CreateSwaggerClient(null, headers, authentication, handler, 1500);

        [Fact]
        public void AuthenticationFollowsItsOrderAndHeadersAndTimeoutAreSet()
        {
            // With all four credentials set, Basic wins. The following calls take credentials away
            // one at a time: OAuth2 comes next when the password is missing, then the bearer
            // token, and there is no Authorization header when nothing is set.
            var client = Create(new Authentication { Username = "a", Password = "b", OAuth2Token = "o", BearerToken = "t" }, new WebRequestHandler(),
                new Dictionary<string, string> { ["X-Trace"] = "42" });
            Assert.Equal("Basic YTpi", client.DefaultRequestHeaders.Authorization.ToString());
            Assert.Equal(new[] { "42" }, client.DefaultRequestHeaders.GetValues("X-Trace"));
            Assert.Equal(TimeSpan.FromMilliseconds(1500), client.Timeout);

            Assert.Equal("OAuth o", Create(new Authentication { Username = "a", OAuth2Token = "o", BearerToken = "t" }, new WebRequestHandler())
                .DefaultRequestHeaders.Authorization.ToString());
            Assert.Equal("Bearer t", Create(new Authentication { Password = "b", BearerToken = "t" }, new WebRequestHandler())
                .DefaultRequestHeaders.Authorization.ToString());
            Assert.Null(Create(new Authentication(), new WebRequestHandler()).DefaultRequestHeaders.Authorization);
        }

        [Fact]
        public void ClientCertificateIsAttachedOnlyWithoutOtherAuthentication()
        {
            // A self-signed certificate, CN=petstore-test, in DER form.
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, Convert.FromBase64String(
                "MIIBiDCCAS2gAwIBAgIUKXXe2ct50kkguChcfKfF6C9FAxgwCgYIKoZIzj0EAwIwGDEWMBQGA1UEAwwNcGV0c3RvcmUtdGVzdDAgFw0yNjEyMTMxOTE0MzZaGA8yMTI2MTExOTE5MTQzNlowGDEWMBQGA1UEAwwNcGV0c3RvcmUtdGVzdDBZMBMGByqGSM49AgEGCCqGSM49AwEHA0IABN0QIRlZ/YyujECyanLJMjkUPRqXf8oUYuDuoHG5AoWZPlk+8Iv2w5TYAMRbWiwKfEczOJjJYqrtk5NPbFeTXMSjUzBRMB0GA1UdDgQWBBRT2OpzbbNqXyln5p1Dnd5uY9GnYDAfBgNVHSMEGDAWgBRT2OpzbbNqXyln5p1Dnd5uY9GnYDAPBgNVHRMBAf8EBTADAQH/MAoGCCqGSM49BAMCA0kAMEYCIQDU4t2tY/t9MeRNM4+ygTAaUBq/mVdwmafTXB9fngBZ3QIhANKMTROkXr4Pi0asj19V14WmRVohVemPVAhUdnKXBUtD"));

            // When a bearer token is also set, the certificate is not attached to the handler.
            var withToken = new WebRequestHandler();
            Create(new Authentication { ClientCertificate = path, BearerToken = "t" }, withToken);
            Assert.Empty(withToken.ClientCertificates);

            var alone = new WebRequestHandler();
            // Given alone, a file path loads that file's certificate into the handler.
            Create(new Authentication { ClientCertificate = path }, alone);
            Assert.Equal("CN=petstore-test", ((X509Certificate)Assert.Single(alone.ClientCertificates)).Subject);

            // A subject name is looked up in the personal store, where client certificates live.
            var store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadWrite);
            var certificate = new X509Certificate2(path);
            // X509Store(StoreName.My) opens the current user's personal store; the certificate
            // stays there only for this test and is removed in finally.
            store.Add(certificate);
            try
            {
                var byName = new WebRequestHandler();
                Create(new Authentication { ClientCertificate = "petstore-test" }, byName);
                Assert.Equal("CN=petstore-test", ((X509Certificate)Assert.Single(byName.ClientCertificates)).Subject);
            }
            finally
            {
                store.Remove(certificate);
                store.Close();
            }
        }

        [Fact]
        public void ActivityWithoutRequestIsRefusedBeforeItRuns()
        {
            // The missing request is reported as a validation error, so Invoke throws before
            // BeginExecute and no request is sent.
            var error = Assert.Throws<InvalidWorkflowException>(() => WorkflowInvoker.Invoke(new GetInventoryActivity { Request = null }));
            Assert.Contains("The property Request is not set.", error.Message);
        }

        [Fact]
        public void FailingCallComesOutAsClientMethodError()
        {
            // Nothing listens on the free port, so the connection fails, and the
            // HttpRequestException that HttpClient throws comes out as the inner exception.
            var error = Assert.Throws<InvalidOperationException>(() => WorkflowInvoker.Invoke(
                new GetInventoryActivity { Endpoint = $"http://127.0.0.1:{FreePort()}/v2" }));
            Assert.Equal("Could not invoke client method.", error.Message);
            Assert.IsType<HttpRequestException>(error.InnerException);
        }
    }
}
