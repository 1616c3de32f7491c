// Stand-in for the two outside services TorvoDor talks to, which can't be had here: the sign-in
// service's frontend API (email-code sign-in) and the assistant backend (its WebSocket). It is not
// either real service; it serves 127.0.0.1 only.
// Start: dotnet run --project stubs/TorvoDor.Stubs -- --port 5280 --emails interviewer@example.com
using TorvoDor.Stubs;

var port = 5280;
var emails = new List<string>();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--emails") emails.AddRange(args[i + 1].Split(',', StringSplitOptions.RemoveEmptyEntries));
}

await using var server = await StubServer.StartAsync(port, emails);
Console.WriteLine($"TorvoDor stand-in listening on {server.BaseUrl}");
await server.WaitForShutdownAsync();
