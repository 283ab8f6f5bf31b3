/*
 * Holds a sequence of users as one workflow input. In CacheMetadata it registers that input with
 * the runtime as the required argument arg0, but only when Body has been set; a null Body
 * registers nothing.
 */
namespace UiPath.WebClient.ClientNamespace {
	using System.Activities;
	using System.Collections.Generic;
	using System.ComponentModel;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientCreateUsersWithArrayInputRequest : UiPath.WebClient.Activities.Generator.Swagger.IRequest {

        public InArgument<IEnumerable<SwaggerPetstore.User>> Body { get; set; }

        public void CacheMetadata(CodeActivityMetadata metadata) {
            if (Body != null) {
                var rtaBody = new RuntimeArgument("arg0", typeof(IEnumerable<SwaggerPetstore.User>), ArgumentDirection.In, true);
                metadata.Bind(this.Body, rtaBody);
                metadata.AddArgument(rtaBody);
            }
        }
    }
}
