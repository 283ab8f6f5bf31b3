/*
 * Finds pets by a sequence of tag strings through the generated client and yields a collection of
 * pets as the activity's result. The request declares the tag sequence with the runtime only when
 * it is set. At run time the sequence is evaluated from the context and handed to the client
 * unchanged.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.Threading.Tasks;
	using UiPath.WebClient.Activities.Generator.Swagger;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientFindPetsByTagsRequest : IRequest {

        public InArgument<IEnumerable<string>> Tags { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            // When Tags is null, no argument is declared, and Tags?.Get below then yields null.
            if (Tags != null) {
                var rtaTags = new RuntimeArgument("arg0", typeof(IEnumerable<string>), ArgumentDirection.In, true);
                metadata.Bind(this.Tags, rtaTags);
                metadata.AddArgument(rtaTags);
            }
        }
    }

    
    /// <summary>
    /// <para data-language="sl">Finds Pets by tags</para>
    /// <para data-language="en">Finds Pets by tags</para>
    /// </summary>
    [Category("SwaggerPetstore.Pet")]
    [DisplayName("FindPetsByTags")]
    [System.ComponentModel.Design.HelpKeyword("https://studio.uipath.com/docs/loading-web-services-in-libraries")]
    [Description("Finds Pets by tags")]
    public class FindPetsByTagsActivity: BaseSwaggerActivity<ClientFindPetsByTagsRequest, ICollection<SwaggerPetstore.Pet>, SwaggerPetstore.Client> {
        public FindPetsByTagsActivity() : base("https://petstore.swagger.io/v2") {}


        internal override SwaggerPetstore.Client CreateSwaggerClient(string baseUrl, System.Net.Http.HttpClient httpClient) { 
            return new SwaggerPetstore.Client(httpClient) {
                BaseUrl = baseUrl,
            };
        }

        internal override System.Threading.Tasks.Task<ICollection<SwaggerPetstore.Pet>> InvokeClientMethodAsync(SwaggerPetstore.Client client, ClientFindPetsByTagsRequest request, AsyncCodeActivityContext context, CancellationToken ct) {
            ct.ThrowIfCancellationRequested();
            // With Tags bound to a two-element list, that same list object is passed on. With Tags
            // unset, the client receives null.
            return client.FindPetsByTagsAsync(request?.Tags?.Get(context) ?? default(IEnumerable<string>));
        }
    }
}
