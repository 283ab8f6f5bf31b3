/*
 * Fetches inventory counts from the generated client, with no inputs at all. The request class is
 * empty apart from a CacheMetadata method that does nothing. The activity's result is a dictionary
 * from string keys to int counts, carried by the middle type argument of the base class.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientGetInventoryRequest : IRequest {

        /// <summary>
        /// The request has no properties, so no runtime arguments are declared.
        /// </summary>
        public void CacheMetadata(CodeActivityMetadata metadata) {
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Returns pet inventories by status</para>
    /// <para data-language="en">Returns pet inventories by status</para>
    /// </summary>
    [Category("SwaggerPetstore.Store")]
    [DisplayName("GetInventory")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Returns pet inventories by status")]
    public class GetInventoryActivity: BaseSwaggerActivity<ClientGetInventoryRequest, IDictionary<string, int>, SwaggerPetstore.Client> {
        public GetInventoryActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<IDictionary<string, int>> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientGetInventoryRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // Neither the request nor the context is read. The only work before the call is the
            // cancellation check.
            return client.GetInventoryAsync();
        }
    }
}
