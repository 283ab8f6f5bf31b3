/*
 * Retrieves one purchase order by its numeric id and returns it as the activity's result. The id
 * is an optional long input. It is declared with the runtime when set and read from the context at
 * execution, becoming 0 when absent. The client's Task<Order> is returned directly, so completion
 * and any exception come from that task.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientGetOrderByIdRequest : IRequest {

        public InArgument<long> OrderId { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            // Only a set OrderId is declared. Get on an undeclared argument is never reached,
            // because the invocation short-circuits on null.
            if (OrderId != null) {
                var rtaOrderId = new RuntimeArgument("arg0", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.OrderId, rtaOrderId);
                metadata.AddArgument(rtaOrderId);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Find purchase order by ID</para>
    /// <para data-language="en">Find purchase order by ID</para>
    /// </summary>
    [Category("SwaggerPetstore.Store")]
    [DisplayName("GetOrderById")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Find purchase order by ID")]
    public class GetOrderByIdActivity: BaseSwaggerActivity<ClientGetOrderByIdRequest, SwaggerPetstore.Order, SwaggerPetstore.Client> {
        public GetOrderByIdActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<SwaggerPetstore.Order> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientGetOrderByIdRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // An unset OrderId makes the chain null, so ?? substitutes 0 and the client is asked
            // for order 0.
            return client.GetOrderByIdAsync(request?.OrderId?.Get(context) ?? default(long));
        }
    }
}
