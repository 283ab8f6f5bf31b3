/*
 * Runs each Petstore workflow activity end to end against one in-process stub server and checks
 * each effect by reading it back through other activities. A class fixture starts the server on a
 * port from FreePort, and all tests in the class share it. Pet ids and usernames therefore differ
 * from test to test, so one test's data does not disturb another's assertions. Each test builds an
 * activity pointed at the fixture's URL, runs it through WorkflowInvoker and reads its "Response"
 * output. The shared Run helper and the add and get helpers carry the repeated calls, and failed
 * calls show up as InvalidOperationException.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PetstoreStub;
using SwaggerPetstore;
using UiPath.WebClient.ClientNamespace;
using Xunit;

namespace PetstoreActivities.Tests
{
    /// <summary>
    /// xUnit builds one instance for the test class, hands it to the class's constructor and
    /// disposes it after the class's last test, so the server lives across all tests in the class.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            // Activities get the base URL with no trailing slash, while the server is given the
            // same base with a slash appended.
            Url = $"http://127.0.0.1:{ActivityRunTests.FreePort()}/v2";
            Server = new PetstoreServer(Url + "/");
        }

        public string Url { get; }

        private PetstoreServer Server { get; }

        /// <summary>
        /// Disposes the server when xUnit tears the fixture down.
        /// </summary>
        public void Dispose() => Server.Dispose();
    }

    public class PetstoreActivityTests : IClassFixture<ServerFixture>
    {
        private readonly string _url;

        public PetstoreActivityTests(ServerFixture server)
        {
            _url = server.Url;
        }

        /// <summary>
        /// WorkflowInvoker.Invoke returns the activity's output arguments by name. TryGetValue
        /// leaves response null when there is no "Response" output, so callers that ignore the
        /// result get null instead of an exception.
        /// </summary>
        private static object Run(Activity activity)
        {
            WorkflowInvoker.Invoke(activity).TryGetValue("Response", out var response);
            return response;
        }

        /// <summary>
        /// Sends an empty PhotoUrls list and turns each tag string into a Tag with only a Name. The
        /// activity's result is discarded; callers confirm the add through GetPet.
        /// </summary>
        private void AddPet(long id, string name, PetStatus status, params string[] tags) =>
            Run(new AddPetActivity
            {
                Endpoint = _url,
                Request = new ClientAddPetRequest
                {
                    Body = new Pet { Id = id, Name = name, Status = status, PhotoUrls = new List<string>(), Tags = tags.Select(t => new Tag { Name = t }).ToList() }
                }
            });

        private Pet GetPet(long id) => (Pet)Run(new GetPetByIdActivity { Endpoint = _url, Request = new ClientGetPetByIdRequest { PetId = id } });

        private User GetUser(string username) =>
            (User)Run(new GetUserByNameActivity { Endpoint = _url, Request = new ClientGetUserByNameRequest { Username = username } });

        [Fact]
        public void AddPetThenGetPetByIdGivesItBack()
        {
            AddPet(101, "Rex", PetStatus.Pending, "dog");
            var pet = GetPet(101);
            Assert.Equal("Rex", pet.Name);
            Assert.Equal(PetStatus.Pending, pet.Status);
            Assert.Equal("dog", pet.Tags.Single().Name);
        }

        [Fact]
        public void UpdatePetAndUpdatePetWithFormChangeThePet()
        {
            AddPet(102, "Tom", PetStatus.Available);
            Run(new UpdatePetActivity
            {
                Endpoint = _url,
                Request = new ClientUpdatePetRequest { Body = new Pet { Id = 102, Name = "Thomas", Status = PetStatus.Pending, PhotoUrls = new List<string>() } }
            });
            Assert.Equal("Thomas", GetPet(102).Name);

            // Status goes as the plain string "sold" and comes back as PetStatus.Sold. The
            // ampersand in the name checks that the form value arrives whole.
            Run(new UpdatePetWithFormActivity { Endpoint = _url, Request = new ClientUpdatePetWithFormRequest { PetId = 102, Name = "Tom & Jerry", Status = "sold" } });
            var pet = GetPet(102);
            Assert.Equal("Tom & Jerry", pet.Name);
            Assert.Equal(PetStatus.Sold, pet.Status);
        }

        [Fact]
        public void FindPetsByStatusAndByTagsReturnOnlyMatchingPets()
        {
            AddPet(103, "Nemo", PetStatus.Sold, "fish", "orange");
            AddPet(104, "Dory", PetStatus.Pending, "fish");
            AddPet(105, "Polly", PetStatus.Sold, "bird");

            // Other tests may also add sold pets to the shared server, so this checks that both
            // expected ids are present and that every result is sold, not an exact set.
            var sold = (ICollection<Pet>)Run(new FindPetsByStatusActivity
            {
                Endpoint = _url,
                Request = new ClientFindPetsByStatusRequest { Status = new[] { Anonymous.Sold } }
            });
            Assert.Contains(sold, p => p.Id == 103);
            Assert.Contains(sold, p => p.Id == 105);
            Assert.All(sold, p => Assert.Equal(PetStatus.Sold, p.Status));

            var tagged = (ICollection<Pet>)Run(new FindPetsByTagsActivity
            {
                Endpoint = _url,
                Request = new ClientFindPetsByTagsRequest { Tags = new[] { "orange", "bird" } }
            });
            // Matching any listed tag gives 103 (orange) and 105 (bird) and leaves out 104, which
            // has only "fish". The ids are sorted because the server's return order is not part of
            // the check.
            Assert.Equal(new long[] { 103, 105 }, tagged.Select(p => p.Id).OrderBy(id => id));
        }

        [Fact]
        public void UploadFileMessageNamesMetadataFileAndByteCount()
        {
            AddPet(106, "Snap", PetStatus.Available);
            var response = (ApiResponse)Run(new UploadFileActivity
            {
                Endpoint = _url,
                Request = new ClientUploadFileRequest
                {
                    PetId = 106,
                    AdditionalMetadata = "front view",
                    File = new FileParameter(new MemoryStream(new byte[] { 0, 13, 10, 255, 7 }), "snap.png", "image/png")
                }
            });
            Assert.Contains("front view", response.Message);
            Assert.Contains("snap.png, 5 bytes", response.Message);
        }

        [Fact]
        public void GetInventoryCountsPetsByStatus()
        {
            // Each call runs the activity again, so before and after are separate snapshots.
            Func<IDictionary<string, int>> inventory = () => (IDictionary<string, int>)Run(new GetInventoryActivity { Endpoint = _url });
            var before = inventory();
            AddPet(107, "Ada", PetStatus.Pending);
            AddPet(108, "Bob", PetStatus.Pending);
            var after = inventory();
            // "pending" may be absent when no pet is pending, so it counts as 0. If before holds 1
            // pending, after must show 3. This relies on xUnit running one class's tests one at a
            // time.
            Assert.Equal((before.TryGetValue("pending", out var pending) ? pending : 0) + 2, after["pending"]);
        }

        [Fact]
        public void PlaceOrderThenGetOrderByIdGivesItBack()
        {
            var placed = (Order)Run(new PlaceOrderActivity
            {
                Endpoint = _url,
                Request = new ClientPlaceOrderRequest { Body = new Order { PetId = 101, Quantity = 3, Status = OrderStatus.Approved } }
            });
            // The request leaves Id unset at 0, so a nonzero Id shows the server assigned one.
            Assert.NotEqual(0, placed.Id);

            var order = (Order)Run(new GetOrderByIdActivity { Endpoint = _url, Request = new ClientGetOrderByIdRequest { OrderId = placed.Id } });
            Assert.Equal(3, order.Quantity);
            Assert.Equal(OrderStatus.Approved, order.Status);
        }

        [Fact]
        public void DeletesMakeTheNextGetFail()
        {
            AddPet(109, "Gone", PetStatus.Available);
            Run(new DeletePetActivity { Endpoint = _url, Request = new ClientDeletePetRequest { Api_key = "key", PetId = 109 } });
            // The activity wraps the failed call in InvalidOperationException, and the HTTP status
            // shows up in the inner exception's message.
            Assert.Contains("404", Assert.Throws<InvalidOperationException>(() => GetPet(109)).InnerException.Message);

            var order = (Order)Run(new PlaceOrderActivity { Endpoint = _url, Request = new ClientPlaceOrderRequest { Body = new Order { PetId = 1, Quantity = 1 } } });
            Run(new DeleteOrderActivity { Endpoint = _url, Request = new ClientDeleteOrderRequest { OrderId = order.Id } });
            // The same wrapped failure is expected once the order has been deleted.
            Assert.Throws<InvalidOperationException>(() => Run(new GetOrderByIdActivity { Endpoint = _url, Request = new ClientGetOrderByIdRequest { OrderId = order.Id } }));

            Run(new CreateUserActivity { Endpoint = _url, Request = new ClientCreateUserRequest { Body = new User { Username = "leaving" } } });
            Run(new DeleteUserActivity { Endpoint = _url, Request = new ClientDeleteUserRequest { Username = "leaving" } });
            // After the delete, the lookup by username must fail the same way.
            Assert.Throws<InvalidOperationException>(() => GetUser("leaving"));
        }

        [Fact]
        public void CreateUserAndUpdateUserChangeWhatGetUserByNameGives()
        {
            Run(new CreateUserActivity { Endpoint = _url, Request = new ClientCreateUserRequest { Body = new User { Username = "ann", FirstName = "Ann", UserStatus = 1 } } });
            // The create call's result is not used; success is checked by reading the user back by
            // name.
            Assert.Equal("Ann", GetUser("ann").FirstName);

            // The username appears both in the request and in the body. The read-back below shows
            // the changed fields replaced the stored ones.
            Run(new UpdateUserActivity
            {
                Endpoint = _url,
                Request = new ClientUpdateUserRequest { Username = "ann", Body = new User { Username = "ann", FirstName = "Anna", Email = "anna@example.org" } }
            });
            var user = GetUser("ann");
            Assert.Equal("Anna", user.FirstName);
            Assert.Equal("anna@example.org", user.Email);
        }

        [Fact]
        public void BulkUserCreationsMakeEachUserRetrievable()
        {
            Run(new CreateUsersWithArrayInputActivity
            {
                Endpoint = _url,
                Request = new ClientCreateUsersWithArrayInputRequest { Body = new[] { new User { Username = "a1", LastName = "One" }, new User { Username = "a2", LastName = "Two" } } }
            });
            Run(new CreateUsersWithListInputActivity
            {
                Endpoint = _url,
                Request = new ClientCreateUsersWithListInputRequest { Body = new List<User> { new User { Username = "l1", LastName = "Three" } } }
            });
            // Names are looked up in order, so the last names must match one for one: both array
            // users first, then the list user.
            Assert.Equal(new[] { "One", "Two", "Three" }, new[] { "a1", "a2", "l1" }.Select(name => GetUser(name).LastName));
        }

        [Fact]
        public void LoginUserChecksThePasswordAndLogoutUserAnswers()
        {
            // The & and ? in the password check that it reaches the server whole, since login
            // succeeds only on an exact match.
            Run(new CreateUserActivity { Endpoint = _url, Request = new ClientCreateUserRequest { Body = new User { Username = "bo", Password = "s3cret&?" } } });
            Func<string, string> login = password => (string)Run(new LoginUserActivity
            {
                Endpoint = _url,
                Request = new ClientLoginUserRequest { Username = "bo", Password = password }
            });

            Assert.StartsWith("logged in user session:", login("s3cret&?"));
            var wrong = Assert.Throws<InvalidOperationException>(() => login("guess"));
            // A wrong password comes back as the activity's generic failure message rather than as
            // a result.
            Assert.Equal("Could not invoke client method.", wrong.Message);

            // Logout's response is not checked; the test only needs the call to finish without
            // throwing.
            Run(new LogoutUserActivity { Endpoint = _url });
        }
    }
}
