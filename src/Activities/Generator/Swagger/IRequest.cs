using System.Activities;

namespace UiPath.WebClient.Activities.Generator.Swagger
{
	/// <summary>
	/// The inputs of one client operation; the activity's CacheMetadata hands its metadata on so
	/// that the request registers its own arguments.
	/// </summary>
	public interface IRequest
	{
		void CacheMetadata(CodeActivityMetadata metadata);
	}
}
