// Does the workflow host's part: creates activities, sets their arguments, runs them and prints
// what came back. Usage: Example.exe ENDPOINT [PET_NAME]
using System;
using System.Activities;
using System.Collections.Generic;
using SwaggerPetstore;
using UiPath.WebClient.ClientNamespace;

public static class Program
{
    public static void Main(string[] args)
    {
        // The endpoint argument is required; without it this line throws before any activity runs.
        var endpoint = args[0];
        // Random.Next excludes its upper bound, so the id lies from 1 to int.MaxValue - 1; the
        // status is Available so that the FindPetsByStatus query below can list this pet.
        var pet = new Pet { Id = new Random().Next(1, int.MaxValue), Name = args.Length > 1 ? args[1] : "doggie", PhotoUrls = new List<string>(), Status = PetStatus.Available };

        WorkflowInvoker.Invoke(new AddPetActivity { Endpoint = endpoint, Request = new ClientAddPetRequest { Body = pet } });
        Console.WriteLine($"Added pet {pet.Id} named {pet.Name}");

        // Invoke returns the out-arguments by name, and Response holds the deserialized pet.
        var found = (Pet)WorkflowInvoker.Invoke(new GetPetByIdActivity { Endpoint = endpoint, Request = new ClientGetPetByIdRequest { PetId = pet.Id } })["Response"];
        Console.WriteLine($"GetPetById {pet.Id}: {found.Name} ({found.Status})");

        // Anonymous.Available is sent as the query status=available.
        var available = (ICollection<Pet>)WorkflowInvoker.Invoke(new FindPetsByStatusActivity
        {
            Endpoint = endpoint,
            Request = new ClientFindPetsByStatusRequest { Status = new[] { Anonymous.Available } }
        })["Response"];
        Console.WriteLine($"FindPetsByStatus available: {available.Count} pet(s)");
        foreach (var each in available)
            Console.WriteLine($"  {each.Id} {each.Name}");
    }
}
