/*
 * Deletes a purchase order by its numeric id through the generated client. The id is an optional
 * long workflow input. It is registered with the runtime only when set, and when the activity
 * executes it is read from the context and converted to 0 if absent. The client call returns a
 * bare Task.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientDeleteOrderRequest : IRequest {

        public InArgument<long> OrderId { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            // An unset OrderId adds no runtime argument. The invocation below must therefore
            // tolerate a null OrderId, which it does with the null-conditional chain.
            if (OrderId != null) {
                var rtaOrderId = new RuntimeArgument("arg0", typeof(long), ArgumentDirection.In, true);
                metadata.Bind(this.OrderId, rtaOrderId);
                metadata.AddArgument(rtaOrderId);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Delete purchase order by ID</para>
    /// <para data-language="en">Delete purchase order by ID</para>
    /// </summary>
    [Category("SwaggerPetstore.Store")]
    [DisplayName("DeleteOrder")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Delete purchase order by ID")]
    public class DeleteOrderActivity: BaseSwaggerActivity<ClientDeleteOrderRequest, SwaggerPetstore.Client> {
        public DeleteOrderActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientDeleteOrderRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // OrderId?.Get(context) has type long?. An unset OrderId gives null, which ?? turns
            // into 0; an OrderId evaluating to 42 passes 42 to the client.
            return client.DeleteOrderAsync(request?.OrderId?.Get(context) ?? default(long));
        }
    }
}
