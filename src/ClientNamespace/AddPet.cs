/*
 * Exposes the add-pet operation of the generated client as a workflow activity that takes a pet
 * object as input. The request class declares its one input to the workflow runtime in
 * CacheMetadata. When the activity runs, it builds a client around the supplied HttpClient and
 * base address, reads the pet from the activity context and passes it to the client method. The
 * returned Task carries no result value.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientAddPetRequest : IRequest {

        public InArgument<SwaggerPetstore.Pet> Body { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Body != null) {
                // The name arg0 only has to be unique among this request's runtime arguments, and
                // the final true marks the argument as required.
                var rtaBody = new RuntimeArgument("arg0", typeof(SwaggerPetstore.Pet), ArgumentDirection.In, true);
                metadata.Bind(this.Body, rtaBody);
                metadata.AddArgument(rtaBody);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Add a new pet to the store</para>
    /// <para data-language="en">Add a new pet to the store</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("AddPet")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Add a new pet to the store")]
    public class AddPetActivity: BaseSwaggerActivity<ClientAddPetRequest, SwaggerPetstore.Client> {
        public AddPetActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientAddPetRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // If either the request or Body is null, the chain yields null, and default(Pet) is
            // also null, so the client method receives null.
            return client.AddPetAsync(request?.Body?.Get(context) ?? default(SwaggerPetstore.Pet));
        }
    }
}
