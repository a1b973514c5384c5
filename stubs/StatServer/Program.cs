/*
 * Stand-in for the statistics server (the monitor behind <server>/stat), which can't be had here.
 * dotnet StatServer.dll <port> <secret> <statuses file>
 * Listens on 127.0.0.1:<port>. /stat becomes a websocket only when the request's cf-access-token
 * equals <secret> (else 401); it then sends every ServerStatus of the file (one protobuf-JSON
 * message a line) as one binary frame each, once a second, over and over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Pin.ViewModel;

namespace StatServer
{
    static class Program
    {
        static async Task Main(string[] args)
        {
            string secret = args[1];
            List<byte[]> statuses = File.ReadLines(args[2]).Where(line => line.Trim().Length > 0)
                .Select(line => JsonParser.Default.Parse<ServerStatus>(line).ToByteArray()).ToList();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{int.Parse(args[0])}/");
            listener.Start();
            Console.WriteLine($"listening on 127.0.0.1:{args[0]}, {statuses.Count} statuses");
            while (true)
            {
                _ = Serve(await listener.GetContextAsync(), secret, statuses);
            }
        }

        static async Task Serve(HttpListenerContext context, string secret, List<byte[]> statuses)
        {
            if (context.Request.Url.AbsolutePath != "/stat" || !context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            if (context.Request.Headers["cf-access-token"] != secret)
            {
                context.Response.StatusCode = 401;
                context.Response.Close();
                return;
            }
            WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
            try
            {
                while (socket.State == WebSocketState.Open)
                {
                    foreach (byte[] status in statuses)
                    {
                        await socket.SendAsync(status, WebSocketMessageType.Binary, true, CancellationToken.None);
                    }
                    await Task.Delay(1000);
                }
            }
            catch (WebSocketException)
            {
            }
        }
    }
}
