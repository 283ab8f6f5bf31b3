/*
 * Places an order by sending a workflow-supplied order object to the generated client, and returns
 * the client's order as the activity's result. The order input is declared in CacheMetadata when
 * set. At execution it is read from the context, with null passed when absent, and forwarded after
 * a cancellation check.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientPlaceOrderRequest : IRequest {

        public InArgument<SwaggerPetstore.Order> Body { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Body != null) {
                // The type given here must match the InArgument's type argument, Order, for the
                // binding to line up.
                var rtaBody = new RuntimeArgument("arg0", typeof(SwaggerPetstore.Order), ArgumentDirection.In, true);
                metadata.Bind(this.Body, rtaBody);
                metadata.AddArgument(rtaBody);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Place an order for a pet</para>
    /// <para data-language="en">Place an order for a pet</para>
    /// </summary>
    [Category("SwaggerPetstore.Store")]
    [DisplayName("PlaceOrder")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Place an order for a pet")]
    public class PlaceOrderActivity: BaseSwaggerActivity<ClientPlaceOrderRequest, SwaggerPetstore.Order, SwaggerPetstore.Client> {
        public PlaceOrderActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<SwaggerPetstore.Order> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientPlaceOrderRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // default(Order) is null, so an unset Body sends null rather than an empty order
            // object.
            return client.PlaceOrderAsync(request?.Body?.Get(context) ?? default(SwaggerPetstore.Order));
        }
    }
}
