// Replacement for the game's ad content server: a tiny HTTP/1.1 responder on the loopback address
// that answers GETs (plain or proxied, with an absolute URI) with the file at the URI's path under
// the content folder. Usage: ContentServer [port, default 8765] [content folder, default stubs/content].
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
string root = Path.TrimEndingDirectorySeparator(Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "../../../../content")));
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("Content server on port " + port + " serving " + root);
while(true)
{
	TcpClient client = listener.AcceptTcpClient();
	_ = Task.Run(() => Serve(client, root));
}

static void Serve(TcpClient client, string root)
{
	using(client)
	using(NetworkStream stream = client.GetStream())
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string requestLine = reader.ReadLine();
		while(!string.IsNullOrEmpty(reader.ReadLine())) { }
		string[] parts = (requestLine ?? "").Split(' ');
		int status = 400;
		byte[] body = Array.Empty<byte>();
		if(parts.Length == 3 && parts[0] == "GET")
		{
			string path = parts[1].StartsWith("/") ? parts[1] : new Uri(parts[1]).AbsolutePath;
			string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
			status = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file) ? 200 : 404;
			if(status == 200) body = File.ReadAllBytes(file);
		}
		Console.WriteLine(requestLine + " -> " + status);
		string type = status == 200 && requestLine.Contains(".xml") ? "text/xml" : status == 200 ? "image/png" : "text/plain";
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request") +
			"\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
	}
}
