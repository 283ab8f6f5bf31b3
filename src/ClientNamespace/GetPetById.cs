/*
 * Looks up one pet by its numeric id and returns it as the activity's result. The request declares
 * the optional long id with the runtime only when it is set. Execution builds the client, checks
 * cancellation, reads the id (0 if unset) and returns the client's Task<Pet> unchanged.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientGetPetByIdRequest : IRequest {

        public InArgument<long> PetId { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            // Skipping a null PetId keeps an unused input from being declared as a required
            // argument.
            if (PetId != null) {
                var rtaPetId = new RuntimeArgument("arg0", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.PetId, rtaPetId);
                metadata.AddArgument(rtaPetId);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Find pet by ID</para>
    /// <para data-language="en">Find pet by ID</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("GetPetById")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Find pet by ID")]
    public class GetPetByIdActivity: BaseSwaggerActivity<ClientGetPetByIdRequest, SwaggerPetstore.Pet, SwaggerPetstore.Client> {
        public GetPetByIdActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<SwaggerPetstore.Pet> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientGetPetByIdRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // If PetId evaluates to 15, then 15 is sent. If PetId or the request is null,
            // default(long) makes it 0.
            return client.GetPetByIdAsync(request?.PetId?.Get(context) ?? default(long));
        }
    }
}
