/*
 * Deletes a pet through the generated client, using two optional inputs: a string key and the
 * pet's numeric id. CacheMetadata registers each input that is set under a positional name.
 * Execution reads both from the activity context and passes them to the client, key first and id
 * second. Each input falls back to its default on its own.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientDeletePetRequest : IRequest {

        public InArgument<string> Api_key { get; set; }


        public InArgument<long> PetId { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Api_key != null) {
                // The names arg0 and arg1 follow the order of the properties. If an input is
                // added, it needs a name not already used in this request.
                var rtaApi_key = new RuntimeArgument("arg0", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Api_key, rtaApi_key);
                metadata.AddArgument(rtaApi_key);
            }
            if (PetId != null) {
                var rtaPetId = new RuntimeArgument("arg1", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.PetId, rtaPetId);
                metadata.AddArgument(rtaPetId);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Deletes a pet</para>
    /// <para data-language="en">Deletes a pet</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("DeletePet")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Deletes a pet")]
    public class DeletePetActivity: BaseSwaggerActivity<ClientDeletePetRequest, SwaggerPetstore.Client> {
        public DeletePetActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientDeletePetRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // The two fallbacks are independent. With only PetId bound to 7, the call receives
            // (null, 7); with neither input set, it receives (null, 0).
            return client.DeletePetAsync(request?.Api_key?.Get(context) ?? default(string), request?.PetId?.Get(context) ?? default(long));
        }
    }
}
