/*
 * Finds pets by a sequence of status values through the generated client and returns a collection
 * of pets. The three-type-argument base class carries that collection as the activity's result
 * type. CacheMetadata declares the status sequence when it is set, and execution reads it from the
 * context and forwards it after a cancellation check.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientFindPetsByStatusRequest : IRequest {

        public InArgument<IEnumerable<SwaggerPetstore.Anonymous>> Status { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Status != null) {
                var rtaStatus = new RuntimeArgument("arg0", typeof(IEnumerable<SwaggerPetstore.Anonymous>), ArgumentDirection.In, true);
                metadata.Bind(this.Status, rtaStatus);
                metadata.AddArgument(rtaStatus);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Finds Pets by status</para>
    /// <para data-language="en">Finds Pets by status</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("FindPetsByStatus")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Finds Pets by status")]
    public class FindPetsByStatusActivity: BaseSwaggerActivity<ClientFindPetsByStatusRequest, ICollection<SwaggerPetstore.Pet>, SwaggerPetstore.Client> {
        public FindPetsByStatusActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        /// <summary>
        /// The Task&lt;ICollection&lt;Pet&gt;&gt; returned here must match the middle type argument
        /// given to the base class, or this override would not compile.
        /// </summary>
        internal override System.Threading.Tasks.Task<ICollection<SwaggerPetstore.Pet>> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientFindPetsByStatusRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // An unset Status, or a null request, passes a null sequence rather than an empty one,
            // because default of an interface type is null.
            return client.FindPetsByStatusAsync(request?.Status?.Get(context) ?? default(IEnumerable<SwaggerPetstore.Anonymous>));
        }
    }
}
