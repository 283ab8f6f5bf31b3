/*
 * Defines two abstract bases for workflow activities that call a generated web-service client: one
 * writes the call's result to the Response output, and the other has no result. At run time both
 * read the endpoint, timeout, headers and credential arguments and pass them to HttpClientUtil,
 * which builds a configured HttpClient. The subclass then builds its proxy client over that
 * HttpClient and invokes one client method with the Request object. At design time the Request
 * object registers its own arguments during metadata caching, so a subclass only supplies a
 * request type and the two abstract methods. A failure in either stage is rethrown wrapped in
 * InvalidOperationException.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualBasic.Activities;
using UiPath.WebClient.Activities.Generator.Code;
using System.ComponentModel.Design;
using System.Net;


namespace UiPath.WebClient.Activities.Generator.Swagger
{
	/// <summary>
	/// Base for operations that return a value: TResponse is what InvokeClientMethodAsync yields
	/// and what Response receives. TRequest needs a parameterless constructor because the
	/// constructor creates the default Request.
	/// </summary>
	public abstract class BaseSwaggerActivity<TRequest, TResponse, TClient> : AsyncTaskCodeActivity where TRequest : class, IRequest, new() where TClient: class
    {
	    /// <summary>
	    /// Client supplied at construction. When it is non-null it is used on every execution
	    /// instead of CreateSwaggerClient, so it never receives the HttpClient built from this
	    /// activity's headers, credentials and timeout.
	    /// </summary>
	    private TClient _proxyClient;

	    /// <summary>
	    /// 30 * 1000 ms is 30 seconds. It serves both as the initial TimeoutMS value and as the
	    /// designer's DefaultValue.
	    /// </summary>
	    private const int _defaultTimeout = 30 * 1000;

        /// <summary>
        /// The subclass performs the single service call here. It receives the context so it can
        /// read the values of the Request's arguments.
        /// </summary>
        internal abstract Task<TResponse> InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

		/// <summary>
		/// Called on each execution unless a client was injected. The HttpClient passed in is
		/// already configured, and ExecuteAsync disposes it when the call ends.
		/// </summary>
		internal abstract TClient CreateSwaggerClient(string BaseUri, HttpClient httpClient);

        /// <summary>
        /// A plain property rather than an argument, so one request object serves every execution
        /// of this activity instance. Its own InArguments carry the per-run values.
        /// </summary>
        [Category("Client")]
        [RequiredArgument]
        public TRequest Request { get; set; }

        [Category("Client")]
        public OutArgument<TResponse> Response { get; set; }

        [Category("Server")]
		[RequiredArgument]
		public InArgument<string> Endpoint { get; set; }

        [Category("Client Certificate Authentication")]
        [OverloadGroup("Certificate")]
        public InArgument<string> ClientCertificate { get; set; }

		[Category("Client Certificate Authentication")]
		[OverloadGroup("Certificate")]
		public InArgument<string> ClientCertificatePassword { get; set; }

        [Category("Simple Authentication")]
        [OverloadGroup("Simple Authentication")]
        public InArgument<string> Username { get; set; }

        [Category("Simple Authentication")]
        [OverloadGroup("Simple Authentication")]
        public InArgument<string> Password { get; set; }

        [Category("OAuth2")]
        [OverloadGroup("OAuth2")]
        public InArgument<string> OAuth2Token { get; set; }

        [Category("OAuth2")]
        [OverloadGroup("OAuth2")]
        public InArgument<string> BearerToken { get; set; }

        /// <summary>
        /// Extra headers added to every request sent by the built HttpClient. A null dictionary
        /// adds none.
        /// </summary>
        public InArgument<Dictionary<string, string>> Headers { get; set; }

		[DisplayName("Timeout (milliseconds)")]
		[Category("Common")]
        [DefaultValue(_defaultTimeout)]
		public InArgument<int> TimeoutMS { get; set; } = _defaultTimeout;
        
        
        internal BaseSwaggerActivity(string endpoint, TClient clientProxy = null)
        {
			Request = new TRequest();
			Endpoint = new InArgument<string>(new VisualBasicValue<string>("\"" + endpoint + "\""));
	        _proxyClient = clientProxy;
        }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            // The base call runs first so that this activity's own arguments are registered.
            // Request's arguments sit inside a plain object that this registration does not reach,
            // so Request binds them itself; without that step their values could not be read from
            // the context.
            base.CacheMetadata(metadata);
            if (Request != null)
            {
                Request.CacheMetadata(metadata);
            }
            else
            {
                // A null Request is reported as a design-time validation error instead of failing
                // at run time.
                metadata.AddValidationError("The property Request is not set.");
            }
        }

      
        protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken ct)
        {
	        // Every argument value is read from the context up front, before any await.
	        var endpoint = Endpoint.Get(context);
	        var timeoutMS = TimeoutMS.Get(context);
	        var headers = Headers.Get(context);
             // All credentials are read here; HttpClientUtil decides which of them applies.
             var authentication = new Authentication()
             {
                 ClientCertificate = ClientCertificate.Get(context),
                 CertificatePassword = ClientCertificatePassword.Get(context),
                 Username = Username.Get(context),
                 Password = Password.Get(context),
                 OAuth2Token = OAuth2Token.Get(context),
                 BearerToken = BearerToken.Get(context)
             };

            var httpClientUtil = new HttpClientUtil();

            // The handler and the HttpClient both stay alive until the awaited call completes and
            // are disposed when ExecuteAsync leaves, so a proxy client built over them must not be
            // kept past this execution.
            using (var requestHandler = new WebRequestHandler())
            {
                using (var httpClient =  httpClientUtil.CreateSwaggerClient(endpoint, headers, authentication, requestHandler, timeoutMS))
                {
                     TClient proxyClient;
                     try
                     {
                        proxyClient = _proxyClient ?? CreateSwaggerClient(endpoint, httpClient);
                     }
                     catch (Exception e)
                     {
                      // The original exception is kept as InnerException.
                      throw new InvalidOperationException("Could not create web client.", e); 
                     }
                
                     TResponse response; 
                     try
                     {
                        // Any exception from the call ends up in the catch below and leaves as
                        // InvalidOperationException, including a cancellation raised by the
                        // subclass.
                        response = await InvokeClientMethodAsync(proxyClient, Request, context, ct);
                        // The result is captured and written through the context handed to the
                        // returned delegate, rather than being set inside this async method.
                        return asyncContext =>
                        {
                            Response.Set(asyncContext, response);
                        };
                     }
                     catch (Exception e)
                     {
                      throw new InvalidOperationException("Could not invoke client method.", e); 
                     }
                }
            }
        }
	}

	/// <summary>
	/// Same flow as the class above, for operations without a result: there is no Response, and the
	/// returned delegate does nothing.
	/// </summary>
	public abstract class BaseSwaggerActivity<TRequest, TClient> : AsyncTaskCodeActivity where TRequest : class, IRequest, new() where TClient : class
	{
		private TClient _proxyClient;

        private const int _defaultTimeout = 30 * 1000;

    internal abstract Task InvokeClientMethodAsync(TClient client, TRequest request, AsyncCodeActivityContext context, CancellationToken ct);

		internal abstract TClient CreateSwaggerClient(string BaseUri, HttpClient httpClient);

        [Category("Client")]
        [RequiredArgument]
        public TRequest Request { get; set; }

        [Category("Server")]
		[RequiredArgument]
		public InArgument<string> Endpoint { get; set; }

        [Category("Client Certificate Authentication")]
        [OverloadGroup("Certificate")]
        public InArgument<string> ClientCertificate { get; set; }

		[Category("Client Certificate Authentication")]
		[OverloadGroup("Certificate")]
		public InArgument<string> ClientCertificatePassword { get; set; }

        [Category("Simple Authentication")]
        [OverloadGroup("Simple Authentication")]
        public InArgument<string> Username { get; set; }

        [Category("Simple Authentication")]
        [OverloadGroup("Simple Authentication")]
        public InArgument<string> Password { get; set; }

        [Category("OAuth2")]
        [OverloadGroup("OAuth2")]
        public InArgument<string> OAuth2Token { get; set; }

        [Category("OAuth2")]
        [OverloadGroup("OAuth2")]
        public InArgument<string> BearerToken { get; set; }

        public InArgument<Dictionary<string, string>> Headers { get; set; }

		[DisplayName("Timeout (milisenconds)")]
		[Category("Common")]
        [DefaultValue(_defaultTimeout)]
		public InArgument<int> TimeoutMS { get; set; } = _defaultTimeout;

		
		internal BaseSwaggerActivity(string endpoint, TClient clientProxy = null)
		{
			Request = new TRequest();
			Endpoint = new InArgument<string>(new VisualBasicValue<string>("\"" + endpoint + "\""));
			_proxyClient = clientProxy;
		}

		protected override void CacheMetadata(CodeActivityMetadata metadata)
		{
			base.CacheMetadata(metadata);
			if (Request != null)
			{
				Request.CacheMetadata(metadata);
			}
			else
			{
				metadata.AddValidationError("The property Request is not set.");
			}
		}

        
		protected override async Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken ct)
        {
	        var endpoint = Endpoint.Get(context);
	        var timeoutMS = TimeoutMS.Get(context);
	        var headers = Headers.Get(context);
            var authentication = new Authentication()
            {
                ClientCertificate = ClientCertificate.Get(context),
                CertificatePassword = ClientCertificatePassword.Get(context),
                Username = Username.Get(context),
                Password = Password.Get(context),
                OAuth2Token = OAuth2Token.Get(context),
                BearerToken = BearerToken.Get(context)
            };

            var httpClientUtil = new HttpClientUtil();

            using (var requestHandler = new WebRequestHandler())
            {
                using (var httpClient =  httpClientUtil.CreateSwaggerClient(endpoint, headers, authentication, requestHandler, timeoutMS))
                {
                    TClient proxyClient;
                    try
                    {
                       // As in the class above, a client injected through the constructor bypasses
                       // the configured HttpClient.
                       proxyClient = _proxyClient ?? CreateSwaggerClient(endpoint, httpClient);
                    }
                    catch (Exception e)
                    {
                     throw new InvalidOperationException("Could not create web client.", e); 
                    }
                
                    try
                    {
                        await InvokeClientMethodAsync(proxyClient, Request, context, ct);
                        // An empty completion delegate, because there is nothing to write back.
                        return asyncContext =>
                        {
                        };
                    }
                    catch (Exception e)
                    {
                     throw new InvalidOperationException("Could not invoke client method.", e); 
                    }
                }
            }
		    
       }
	}
}
