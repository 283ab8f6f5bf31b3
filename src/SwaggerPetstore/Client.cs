/*
 * Turns each Petstore operation into one HTTP request relative to BaseUrl. Ids go into the path
 * through Id, names through Uri.EscapeDataString, lists through Query, and bodies are sent as
 * JSON, form or multipart content. Every call ends in SendAsync, which returns the response text.
 * Operations that have a result pass that text through ReadAsync, which deserializes it with the
 * same settings used for writing. BaseUrl must be set before the first call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace SwaggerPetstore
{
	/// <summary>
	/// Typed client of the Petstore API v2. It sends over the HttpClient it is handed and never
	/// disposes it; a status outside 2xx throws an HttpRequestException with the status and body.
	/// </summary>
	public class Client
	{
		/// <summary>
		/// Properties are written in camelCase and enum values as camelCase strings, so
		/// PetStatus.Available is sent as "available"; null properties are left out of the JSON.
		/// </summary>
		private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
		{
			ContractResolver = new CamelCasePropertyNamesContractResolver(),
			Converters = { new StringEnumConverter(new CamelCaseNamingStrategy()) },
			NullValueHandling = NullValueHandling.Ignore
		};

		private readonly HttpClient _httpClient;

		public Client(HttpClient httpClient)
		{
			_httpClient = httpClient;
		}

		public string BaseUrl { get; set; }

		public Task AddPetAsync(Pet body) => SendAsync(HttpMethod.Post, "pet", Json(body));

		public Task UpdatePetAsync(Pet body) => SendAsync(HttpMethod.Put, "pet", Json(body));

		/// <summary>
		/// Each status is lowercased and sent as its own pair, so { Available, Sold } gives
		/// pet/findByStatus?status=available&amp;status=sold; a null list gives a bare trailing ?.
		/// </summary>
		public Task<ICollection<Pet>> FindPetsByStatusAsync(IEnumerable<Anonymous> status) =>
			ReadAsync<ICollection<Pet>>(HttpMethod.Get, "pet/findByStatus" + Query(status?.Select(s => Pair("status", s.ToString().ToLowerInvariant()))));

		public Task<ICollection<Pet>> FindPetsByTagsAsync(IEnumerable<string> tags) =>
			ReadAsync<ICollection<Pet>>(HttpMethod.Get, "pet/findByTags" + Query(tags?.Select(t => Pair("tags", t))));

		public Task<Pet> GetPetByIdAsync(long petId) => ReadAsync<Pet>(HttpMethod.Get, "pet/" + Id(petId));

		/// <summary>
		/// Only non-null fields go into the form, so with both null the body is empty.
		/// </summary>
		public Task UpdatePetWithFormAsync(long petId, string name, string status) =>
			SendAsync(HttpMethod.Post, "pet/" + Id(petId), new FormUrlEncodedContent(new[] { Pair("name", name), Pair("status", status) }.Where(p => p.Value != null)));

		/// <summary>
		/// The key travels as an api_key header, which is added only when the key is not null.
		/// </summary>
		public Task DeletePetAsync(string api_key, long petId) => SendAsync(HttpMethod.Delete, "pet/" + Id(petId), apiKey: api_key);

		public Task<ApiResponse> UploadFileAsync(long petId, string additionalMetadata, FileParameter file)
		{
			var content = new MultipartFormDataContent();
			// Each part is added only when its value is given, so a call with neither sends an
			// empty multipart body.
			if (additionalMetadata != null)
				content.Add(new StringContent(additionalMetadata), "\"additionalMetadata\"");
			if (file != null)
			{
				var part = new StreamContent(file.Data);
				if (file.ContentType != null)
					part.Headers.ContentType = MediaTypeHeaderValue.Parse(file.ContentType);
				// Names are passed with their quotes already on, and a missing file name is sent
				// as file.
				content.Add(part, "\"file\"", "\"" + (file.FileName ?? "file") + "\"");
			}
			return ReadAsync<ApiResponse>(HttpMethod.Post, "pet/" + Id(petId) + "/uploadImage", content);
		}

		public Task<IDictionary<string, int>> GetInventoryAsync() => ReadAsync<IDictionary<string, int>>(HttpMethod.Get, "store/inventory");

		public Task<Order> PlaceOrderAsync(Order body) => ReadAsync<Order>(HttpMethod.Post, "store/order", Json(body));

		public Task<Order> GetOrderByIdAsync(long orderId) => ReadAsync<Order>(HttpMethod.Get, "store/order/" + Id(orderId));

		public Task DeleteOrderAsync(long orderId) => SendAsync(HttpMethod.Delete, "store/order/" + Id(orderId));

		public Task CreateUserAsync(User body) => SendAsync(HttpMethod.Post, "user", Json(body));

		public Task CreateUsersWithArrayInputAsync(IEnumerable<User> body) => SendAsync(HttpMethod.Post, "user/createWithArray", Json(body));

		public Task CreateUsersWithListInputAsync(IEnumerable<User> body) => SendAsync(HttpMethod.Post, "user/createWithList", Json(body));

		public Task<string> LoginUserAsync(string username, string password) =>
			ReadAsync<string>(HttpMethod.Get, "user/login" + Query(new[] { Pair("username", username), Pair("password", password) }));

		public Task LogoutUserAsync() => SendAsync(HttpMethod.Get, "user/logout");

		/// <summary>
		/// The user name is escaped as a single path segment, so "a b" becomes a%20b and a slash
		/// cannot add a segment.
		/// </summary>
		public Task<User> GetUserByNameAsync(string username) => ReadAsync<User>(HttpMethod.Get, "user/" + Uri.EscapeDataString(username));

		public Task UpdateUserAsync(string username, User body) => SendAsync(HttpMethod.Put, "user/" + Uri.EscapeDataString(username), Json(body));

		public Task DeleteUserAsync(string username) => SendAsync(HttpMethod.Delete, "user/" + Uri.EscapeDataString(username));

		private static KeyValuePair<string, string> Pair(string name, string value) => new KeyValuePair<string, string>(name, value);

		/// <summary>
		/// Invariant culture keeps the digits, including a negative sign, free of the machine's
		/// culture settings.
		/// </summary>
		private static string Id(long id) => id.ToString(CultureInfo.InvariantCulture);

		/// <summary>Repeats a name once per value and leaves null values out.</summary>
		private static string Query(IEnumerable<KeyValuePair<string, string>> values) =>
			"?" + string.Join("&", (values ?? Enumerable.Empty<KeyValuePair<string, string>>())
				.Where(p => p.Value != null).Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));

		private static HttpContent Json(object body) =>
			new StringContent(JsonConvert.SerializeObject(body, _settings), Encoding.UTF8, "application/json");

		/// <summary>
		/// The response text is parsed as JSON of type T; for LoginUserAsync the body is a JSON
		/// string, so the quoted text becomes a plain string.
		/// </summary>
		private async Task<T> ReadAsync<T>(HttpMethod method, string path, HttpContent content = null) =>
			JsonConvert.DeserializeObject<T>(await SendAsync(method, path, content).ConfigureAwait(false), _settings);

		private async Task<string> SendAsync(HttpMethod method, string path, HttpContent content = null, string apiKey = null)
		{
			// A trailing slash on BaseUrl is trimmed, so both base/v2 and base/v2/ give
			// base/v2/pet; a null BaseUrl fails here.
			using (var request = new HttpRequestMessage(method, BaseUrl.TrimEnd('/') + "/" + path) { Content = content })
			{
				if (apiKey != null)
					request.Headers.TryAddWithoutValidation("api_key", apiKey);
				using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
				{
					// The body is read before the status check so that a failure message can carry
					// it.
					var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					// For example, a 404 whose body is Pet not found throws with the text (404):
					// Pet not found.
					if (!response.IsSuccessStatusCode)
						throw new HttpRequestException($"The HTTP status code of the response was not expected ({(int)response.StatusCode}): {text}");
					return text;
				}
			}
		}
	}
}
