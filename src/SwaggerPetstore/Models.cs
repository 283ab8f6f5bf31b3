/*
 * Plain data classes that the Client writes to and reads from JSON; FileParameter is the only one
 * with code, a constructor that stores a stream with an optional name and content type.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SwaggerPetstore
{
	// The models of the Petstore API v2. The client writes them in camelCase and their enums as
	// lowercase words.

	public class Pet
	{
		/// <summary>
		/// Because it is a long, Id is always written, as 0 when unset, since only null values are
		/// left out.
		/// </summary>
		public long Id { get; set; }

		public Category Category { get; set; }

		public string Name { get; set; }

		public ICollection<string> PhotoUrls { get; set; }

		public ICollection<Tag> Tags { get; set; }

		/// <summary>
		/// Nullable so that an unset status is left out of the JSON rather than sent as available,
		/// the enum's default value.
		/// </summary>
		public PetStatus? Status { get; set; }
	}

	public enum PetStatus { Available, Pending, Sold }

	public class Category
	{
		public long Id { get; set; }

		public string Name { get; set; }
	}

	public class Tag
	{
		public long Id { get; set; }

		public string Name { get; set; }
	}

	public class Order
	{
		public long Id { get; set; }

		public long PetId { get; set; }

		public int Quantity { get; set; }

		public DateTimeOffset? ShipDate { get; set; }

		public OrderStatus? Status { get; set; }

		public bool Complete { get; set; }
	}

	public enum OrderStatus { Placed, Approved, Delivered }

	public class User
	{
		public long Id { get; set; }

		public string Username { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Email { get; set; }

		public string Password { get; set; }

		public string Phone { get; set; }

		public int UserStatus { get; set; }
	}

	public class ApiResponse
	{
		public int Code { get; set; }

		public string Type { get; set; }

		public string Message { get; set; }
	}

	/// <summary>The values of findByStatus, sent as their lowercase words.</summary>
	public enum Anonymous { Available, Pending, Sold }

	/// <summary>The file of UploadFile.</summary>
	public class FileParameter
	{
		/// <summary>
		/// The stream is stored as given and read only when UploadFileAsync sends it; with a null
		/// name or content type the client sends the name file and sets no content type of its own.
		/// </summary>
		public FileParameter(Stream data, string fileName = null, string contentType = null)
		{
			Data = data;
			FileName = fileName;
			ContentType = contentType;
		}

		public Stream Data { get; }

		public string FileName { get; }

		public string ContentType { get; }
	}
}
