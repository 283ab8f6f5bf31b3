/*
 * Wraps the generated client's create-user call as a workflow activity. Its single user input is
 * declared in CacheMetadata and evaluated from the activity context at run time. After a
 * cancellation check, the activity hands the value to the client and returns the client's Task as
 * is, with no result value.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientCreateUserRequest : IRequest {

        public InArgument<SwaggerPetstore.User> Body { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Body != null) {
                var rtaBody = new RuntimeArgument("arg0", typeof(SwaggerPetstore.User), ArgumentDirection.In, true);
                // Binding links the Body property to this runtime argument, which is what lets
                // Body.Get(context) read the evaluated value later. When Body is null there is
                // nothing to bind, so the whole block is skipped.
                metadata.Bind(this.Body, rtaBody);
                metadata.AddArgument(rtaBody);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Create user</para>
    /// <para data-language="en">Create user</para>
    /// </summary>
    [Category("SwaggerPetstore.User")]
    [DisplayName("CreateUser")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Create user")]
    public class CreateUserActivity: BaseSwaggerActivity<ClientCreateUserRequest, SwaggerPetstore.Client> {
        public CreateUserActivity() : base("https://petstore.swagger.io/v2") {}


        /// <summary>
        /// The HttpClient comes from the caller and is neither created nor disposed here. BaseUrl
        /// is assigned through the object initializer, after the constructor has run.
        /// </summary>
        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientCreateUserRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            // If the token is already cancelled at this point, an OperationCanceledException is
            // thrown before any client method is called. The token is not passed on to the client
            // call.
            ct.ThrowIfCancellationRequested();
            return client.CreateUserAsync(request?.Body?.Get(context) ?? default(SwaggerPetstore.User));
        }
    }
}
