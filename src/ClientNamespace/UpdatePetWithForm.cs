/*
 * Updates a pet from three separate values: a numeric id and two optional strings. CacheMetadata
 * declares each set value under a positional name, arg0 to arg2, in property order. Execution
 * reads all three from the activity context, replaces each missing value with its type's default,
 * and passes them to the client in the same order. The call returns a Task with no result value.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientUpdatePetWithFormRequest : IRequest {

        public InArgument<long> PetId { get; set; }


        public InArgument<string> Name { get; set; }


        public InArgument<string> Status { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (PetId != null) {
                // Names follow declaration order: PetId is arg0, Name is arg1 and Status is arg2.
                // Because each block stands alone, leaving one property unset does not shift the
                // names of the others.
                var rtaPetId = new RuntimeArgument("arg0", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.PetId, rtaPetId);
                metadata.AddArgument(rtaPetId);
            }
            if (Name != null) {
                var rtaName = new RuntimeArgument("arg1", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Name, rtaName);
                metadata.AddArgument(rtaName);
            }
            if (Status != null) {
                var rtaStatus = new RuntimeArgument("arg2", typeof(string), ArgumentDirection.In, true);
                metadata.Bind(this.Status, rtaStatus);
                metadata.AddArgument(rtaStatus);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Updates a pet in the store with form data</para>
    /// <para data-language="en">Updates a pet in the store with form data</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("UpdatePetWithForm")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Updates a pet in the store with form data")]
    public class UpdatePetWithFormActivity: BaseSwaggerActivity<ClientUpdatePetWithFormRequest, SwaggerPetstore.Client> {
        public UpdatePetWithFormActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientUpdatePetWithFormRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // Each value falls back on its own. With PetId bound to 3 and only Status set to
            // "sold", the call receives (3, null, "sold"); with nothing set, it receives (0, null,
            // null).
            return client.UpdatePetWithFormAsync(request?.PetId?.Get(context) ?? default(long), request?.Name?.Get(context) ?? default(string), request?.Status?.Get(context) ?? default(string));
        }
    }
}
