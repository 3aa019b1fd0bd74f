// Stand-in for the Discord desktop program, which the real DiscordRichPresence package talks to over
// a local socket. It listens on discord-ipc-0 in a folder of its own and points XDG_RUNTIME_DIR there
// (where the package looks for Discord on Linux), answers the client's handshake with a READY
// dispatch, reads each frame the client sends, and keeps and prints the activity of each
// SET_ACTIVITY. It stops when disposed or when the program ends.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public sealed class DiscordDesktop : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("discord-").FullName;
    private readonly Socket listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);

    /// <summary>
    /// The activity of the last SET_ACTIVITY received; null before one comes.
    /// </summary>
    public volatile JsonNode activity;

    public DiscordDesktop()
    {
        Environment.SetEnvironmentVariable("XDG_RUNTIME_DIR", folder);
        listener.Bind(new UnixDomainSocketEndPoint(Path.Combine(folder, "discord-ipc-0")));
        listener.Listen(1);
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (true)
        {
            Socket client;
            try
            {
                client = listener.Accept();
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                return; // Disposed: the stand-in stops.
            }
            try
            {
                using var stream = new NetworkStream(client, true);
                Converse(stream);
            }
            catch (IOException)
            {
                // The client hung up; wait for the next one.
            }
        }
    }

    private void Converse(Stream stream)
    {
        var header = new byte[8];
        while (stream.ReadAtLeast(header, 8, false) == 8)
        {
            int opcode = BinaryPrimitives.ReadInt32LittleEndian(header);
            var payload = new byte[BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4))];
            stream.ReadExactly(payload);
            JsonNode message = JsonNode.Parse(payload);
            if (opcode == 0)
            {
                Send(stream, 1, new JsonObject { ["cmd"] = "DISPATCH", ["evt"] = "READY", ["data"] = new JsonObject { ["v"] = 1, ["config"] = new JsonObject(), ["user"] = new JsonObject { ["id"] = "1", ["username"] = "player" } } });
            }
            else if (opcode == 3)
            {
                Send(stream, 4, message);
            }
            else if ((string)message["cmd"] == "SET_ACTIVITY")
            {
                activity = message["args"]["activity"];
                Console.WriteLine("Discord: presence " + activity?.ToJsonString());
                Send(stream, 1, new JsonObject { ["cmd"] = "SET_ACTIVITY", ["data"] = activity?.DeepClone(), ["nonce"] = message["nonce"]?.DeepClone() });
            }
        }
    }

    /// <summary>
    /// One frame in one write: the client reads a frame whole.
    /// </summary>
    private static void Send(Stream stream, int opcode, JsonNode message)
    {
        byte[] payload = Encoding.UTF8.GetBytes(message.ToJsonString());
        var frame = new byte[8 + payload.Length];
        BinaryPrimitives.WriteInt32LittleEndian(frame, opcode);
        BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), payload.Length);
        payload.CopyTo(frame, 8);
        stream.Write(frame);
    }

    public void Dispose()
    {
        listener.Dispose();
        Directory.Delete(folder, true);
    }
}
