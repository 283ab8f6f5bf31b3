/*
 * Holds the credential strings read from the activity's arguments, so that HttpClientUtil can
 * choose which one to apply.
 */
namespace UiPath.WebClient.Activities.Generator.Swagger
{
	class Authentication
	{
	    public string ClientCertificate { get; set; }

        public string CertificatePassword { get; set; }

        public string Username { get; set; }

	    public string Password { get; set; }

	    public string OAuth2Token { get; set; }

	    public string BearerToken { get; set; }
	}
}
