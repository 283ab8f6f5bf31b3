/*
 * Exposes Swagger Petstore user operations as workflow activities. Each operation pairs a request
 * class with an activity. The request class holds the call's parameters as InArguments and
 * registers them as runtime arguments in CacheMetadata. The activity fixes the default endpoint in
 * its constructor; its CreateSwaggerClient wraps the base class's HttpClient in a
 * SwaggerPetstore.Client whose BaseUrl is the endpoint. Its InvokeClientMethodAsync reads the
 * argument values from the context and forwards them to the matching client method. Operations
 * with a result use the three-type base, so the result reaches Response; the others use the
 * two-type base.
 */
using System.Activities;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using UiPath.WebClient.Activities.Generator;
using UiPath.WebClient.Activities.Generator.Code;
using UiPath.WebClient.Activities.Generator.Swagger;
using System.Threading.Tasks;
using System.Threading;
using System.Net;



namespace UiPath.WebClient.ClientNamespace
{
	/// <summary>
	/// Designer metadata: Category groups the activity, and DisplayName and Description label it.
	/// </summary>
	[Category("SwaggerPetstore.User")]
	[DisplayName("CreateUsersWithArrayInput")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Creates list of users with given input array")]
	public class CreateUsersWithArrayInputActivity : BaseSwaggerActivity<ClientCreateUsersWithArrayInputRequest, SwaggerPetstore.Client>
	{
		/// <summary>
		/// Passing null as the client makes each execution build its client through
		/// CreateSwaggerClient, so the configured headers, credentials and timeout apply.
		/// </summary>
		public CreateUsersWithArrayInputActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		/// <summary>
		/// baseUrl is the run-time Endpoint value, which may differ from the constructor default.
		/// The client wraps the base class's HttpClient and lives for one execution only.
		/// </summary>
		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		internal override  System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientCreateUsersWithArrayInputRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			// Cancellation is checked only before the call starts; the token is not passed to the
			// client method.
			ct.ThrowIfCancellationRequested();
			// If the request is null or Body is unset, null is passed to the client instead of
			// throwing here.
			return client.CreateUsersWithArrayInputAsync(request?.Body?.Get(context));
        }


	}
	/// <summary>
	/// ExpandableObjectConverter lets the property grid expand Request to show and edit its
	/// argument properties.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientCreateUsersWithListInputRequest:IRequest
    {
		public InArgument<System.Collections.Generic.IEnumerable<SwaggerPetstore.User>> Body { get; set; }

		/// <summary>
		/// Only a set Body is bound. The RuntimeArgument is marked required, but an unset Body adds
		/// no argument and raises no validation error.
		/// </summary>
		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		    if (Body != null)
            {
                // The name arg0 is positional and must differ from any other name this request
                // registers.
                var argument = new RuntimeArgument("arg0", typeof(System.Collections.Generic.IEnumerable<SwaggerPetstore.User>), ArgumentDirection.In, true);
                metadata.Bind(this.Body, argument);
                metadata.AddArgument(argument);
            }
        }
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("CreateUsersWithListInput")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Creates list of users with given input array")]
	public class CreateUsersWithListInputActivity : BaseSwaggerActivity<ClientCreateUsersWithListInputRequest, SwaggerPetstore.Client>
	{
		/// <summary>
		/// Same fixed default endpoint as the other activities in this file; users can override it
		/// through Endpoint.
		/// </summary>
		public CreateUsersWithListInputActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// The void base is used, so the call's completion is all the activity reports.
		/// </summary>
		internal override  System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientCreateUsersWithListInputRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			// A null request or an unset Body reaches CreateUsersWithListInputAsync as null.
			return client.CreateUsersWithListInputAsync(request?.Body?.Get(context));
        }


	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientLoginUserRequest:IRequest
    {
		public InArgument<string> Username { get; set; }

		public InArgument<string> Password { get; set; }

		/// <summary>
		/// Each parameter that is set gets its own name, arg0 then arg1, so both can be bound to
		/// the same metadata.
		/// </summary>
		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		    if (Username != null)
            {
                var argument = new RuntimeArgument("arg0", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Username, argument);
                metadata.AddArgument(argument);
            }

		    if (Password != null)
            {
                var argument = new RuntimeArgument("arg1", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Password, argument);
                metadata.AddArgument(argument);
            }
        }
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("LoginUser")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Logs user into the system")]
	public class LoginUserActivity : BaseSwaggerActivity<ClientLoginUserRequest, string, SwaggerPetstore.Client>
	{
		/// <summary>
		/// Derives from the three-type base, so the call's result is written to Response.
		/// </summary>
		public LoginUserActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// Returns Task&lt;string&gt;; the base class writes that string to Response once the call
		/// completes.
		/// </summary>
		internal override  System.Threading.Tasks.Task<string> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientLoginUserRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			// Both values are read from the context before the call, and either is null when its
			// argument is unset.
			return client.LoginUserAsync(request?.Username?.Get(context), request?.Password?.Get(context));
        }


	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientLogoutUserRequest:IRequest
    {
		
		/// <summary>
		/// There are no parameters, so nothing is registered; the method still exists because
		/// IRequest requires it.
		/// </summary>
		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		}
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("LogoutUser")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Logs out current logged in user session")]
	public class LogoutUserActivity : BaseSwaggerActivity<ClientLogoutUserRequest, SwaggerPetstore.Client>
	{
		public LogoutUserActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// The request object is not read, because the operation takes no input.
		/// </summary>
		internal override  System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientLogoutUserRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			return client.LogoutUserAsync();
        }


	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientGetUserByNameRequest:IRequest
    {
		public InArgument<string> Username { get; set; }

		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		    // An unset Username is not bound, and null is then passed to GetUserByNameAsync.
		    if (Username != null)
            {
                var argument = new RuntimeArgument("arg0", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Username, argument);
                metadata.AddArgument(argument);
            }
        }
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("GetUserByName")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Get user by user name")]
	public class GetUserByNameActivity : BaseSwaggerActivity<ClientGetUserByNameRequest, SwaggerPetstore.User, SwaggerPetstore.Client>
	{
		public GetUserByNameActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// The User returned by the client becomes the activity's Response.
		/// </summary>
		internal override  System.Threading.Tasks.Task<SwaggerPetstore.User> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientGetUserByNameRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			return client.GetUserByNameAsync(request?.Username?.Get(context));
        }


	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientUpdateUserRequest:IRequest
    {
		public InArgument<string> Username { get; set; }

		public InArgument<SwaggerPetstore.User> Body { get; set; }

		/// <summary>
		/// Username binds as arg0 and Body as arg1, the same order in which UpdateUserAsync
		/// receives them.
		/// </summary>
		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		    if (Username != null)
            {
                var argument = new RuntimeArgument("arg0", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Username, argument);
                metadata.AddArgument(argument);
            }

		    if (Body != null)
            {
                var argument = new RuntimeArgument("arg1", typeof(SwaggerPetstore.User), ArgumentDirection.In, true);
                metadata.Bind(this.Body, argument);
                metadata.AddArgument(argument);
            }
        }
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("UpdateUser")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Updated user")]
	public class UpdateUserActivity : BaseSwaggerActivity<ClientUpdateUserRequest, SwaggerPetstore.Client>
	{
		public UpdateUserActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// Completes without a result, so the base class's completion delegate writes nothing.
		/// </summary>
		internal override  System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientUpdateUserRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			// Each value falls back to null independently, so a name can be sent with a null body
			// or the other way round.
			return client.UpdateUserAsync(request?.Username?.Get(context), request?.Body?.Get(context));
        }


	}
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ClientDeleteUserRequest:IRequest
    {
		public InArgument<string> Username { get; set; }

		public void CacheMetadata(CodeActivityMetadata metadata)
        {
		    // As in the other request classes, only a set Username becomes a runtime argument.
		    if (Username != null)
            {
                var argument = new RuntimeArgument("arg0", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Username, argument);
                metadata.AddArgument(argument);
            }
        }
    }

	[Category("SwaggerPetstore.User")]
	[DisplayName("DeleteUser")]
	[HelpKeyword("https://help.example/docs/loading-web-services-in-libraries")]
	[Description("Delete user")]
	public class DeleteUserActivity : BaseSwaggerActivity<ClientDeleteUserRequest, SwaggerPetstore.Client>
	{
		public DeleteUserActivity()
	:base("https://petstore.swagger.io/v2", null)
        {
        }

		internal override  SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, HttpClient httpClient)
		{
			return new SwaggerPetstore.Client(httpClient){BaseUrl = baseUrl};
		}
		/// <summary>
		/// The cancellation check comes before the call, and any exception from the delete is
		/// wrapped by the base class in InvalidOperationException.
		/// </summary>
		internal override  System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientDeleteUserRequest request, AsyncCodeActivityContext context, CancellationToken ct)
        {
			ct.ThrowIfCancellationRequested();
			// The username is read from the context at call time, so each execution can target a
			// different user.
			return client.DeleteUserAsync(request?.Username?.Get(context));
        }


	}
}
