/*
 * Uploads a file for a pet with an optional descriptive string, and returns the client's response
 * object as the activity's result. The request carries three optional inputs: the pet's numeric
 * id, the string and a file parameter. Each is declared with the runtime only when set. Execution
 * evaluates them from the context, substitutes defaults for missing ones, and passes them to the
 * client in declaration order.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientUploadFileRequest : IRequest {

        public InArgument<long> PetId { get; set; }


        public InArgument<string> AdditionalMetadata { get; set; }


        public InArgument<SwaggerPetstore.FileParameter> File { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (PetId != null) {
                // The id is declared as arg0, so it stays first here just as it does in the client
                // call below.
                var rtaPetId = new RuntimeArgument("arg0", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.PetId, rtaPetId);
                metadata.AddArgument(rtaPetId);
            }
            if (AdditionalMetadata != null) {
                var rtaAdditionalMetadata = new RuntimeArgument("arg1", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.AdditionalMetadata, rtaAdditionalMetadata);
                metadata.AddArgument(rtaAdditionalMetadata);
            }
            if (File != null) {
                // The file input is declared with its generated parameter type. A set File becomes
                // a required runtime argument like the other inputs.
                var rtaFile = new RuntimeArgument("arg2", typeof(SwaggerPetstore.FileParameter), ArgumentDirection.In, true);
                metadata.Bind(this.File, rtaFile);
                metadata.AddArgument(rtaFile);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">uploads an image</para>
    /// <para data-language="en">uploads an image</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("UploadFile")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("uploads an image")]
    public class UploadFileActivity: BaseSwaggerActivity<ClientUploadFileRequest, SwaggerPetstore.ApiResponse, SwaggerPetstore.Client> {
        public UploadFileActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<SwaggerPetstore.ApiResponse> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientUploadFileRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // With PetId bound to 9 and the other inputs unset, the client receives (9, null,
            // null). With no request, it receives (0, null, null).
            return client.UploadFileAsync(request?.PetId?.Get(context) ?? default(long), request?.AdditionalMetadata?.Get(context) ?? default(string), request?.File?.Get(context) ?? default(SwaggerPetstore.FileParameter));
        }
    }
}
