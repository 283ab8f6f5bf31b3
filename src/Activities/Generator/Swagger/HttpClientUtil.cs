/*
 * Builds the HttpClient the activities use. It applies the timeout and custom headers, then
 * exactly one authentication method chosen in a fixed order, with a client certificate from a file
 * or the certificate store as the last choice.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Text;

namespace UiPath.WebClient.Activities.Generator.Swagger
{
	class HttpClientUtil
	{
		public HttpClient CreateSwaggerClient(string endpoint, Dictionary<string, string> headers, 
            Authentication authentication, WebRequestHandler requestHandler, int timeoutMS)
		{
			// HttpClient rejects a zero timeout, and any negative one other than -1 ms (infinite),
			// with ArgumentOutOfRangeException.
			var client = new HttpClient(requestHandler)
			{
				Timeout = TimeSpan.FromMilliseconds(timeoutMS)
			};

            if (headers != null)
			{
				foreach (var header in headers)
				{
					client.DefaultRequestHeaders.Add(header.Key, header.Value);
				}
			}
            // Order of choice: Basic needs both username and password non-empty, then the OAuth2
            // token, then the bearer token. For example, a username with an empty password skips
            // Basic and goes on to check OAuth2Token.
            if ((!string.IsNullOrEmpty(authentication.Username)) && (!string.IsNullOrEmpty(authentication.Password)))
            {
                var authenticationString = $@"{authentication.Username}:{authentication.Password}";
                // The Basic value is the base64 of the ASCII bytes of user:password. For example,
                // user a with password b gives a:b, which encodes to YTpi.
                var base64EncodedAuthenticationString = Convert.ToBase64String(Encoding.ASCII.GetBytes(authenticationString));

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64EncodedAuthenticationString);
            }
            else if (!string.IsNullOrEmpty(authentication.OAuth2Token))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("OAuth", authentication.OAuth2Token);
            }
            else if (!string.IsNullOrEmpty(authentication.BearerToken))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", authentication.BearerToken);
            }
            else
            {
                // The certificate is attached to the handler only when no header-based scheme was
                // chosen.
                SetClientCertificate(requestHandler, authentication.ClientCertificate, authentication.CertificatePassword);
            }

			return client;
		}

		private void SetClientCertificate(WebRequestHandler requestHandler, string clientCertificate, string clientCertificatePassword)
		{
			// An empty or whitespace value means no certificate is attached.
			if (string.IsNullOrWhiteSpace(clientCertificate))
				return;

			// A path to an existing file is loaded directly; any other value is treated as a
			// subject name to search for.
			if (File.Exists(clientCertificate))
			{
				if (String.IsNullOrWhiteSpace(clientCertificatePassword))
				{
					requestHandler.ClientCertificates.Add(new X509Certificate2(clientCertificate));
				}
				else
				{
					requestHandler.ClientCertificates.Add(new X509Certificate2(clientCertificate, clientCertificatePassword));
				}
			}
			else
			{
				// StoreName.My in the current user's store. The search passes validOnly false, so
				// expired or untrusted certificates can also match. The first match is used, and
				// no match leaves the handler without a certificate.
				var store = new X509Store(StoreName.My);
				store.Open(OpenFlags.ReadOnly);

				var certs = store.Certificates.Find(X509FindType.FindBySubjectName, clientCertificate, false);
				if (certs.Count > 0)
				{
					requestHandler.ClientCertificates.Add(certs[0]);
				}

				store.Close();
			}
		}
	}
}
