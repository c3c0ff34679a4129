// Stand-in for the game's share-text server (TwitterBtn posts the best score, "point", and shares
// the reply). A small local HTTP program: it answers every POST with a text built from the posted
// score. The game reaches it as its HTTP proxy (HTTP_PROXY=http://localhost:PORT), so any address
// the game posts to comes here.
using System;
using System.IO;
using System.Net;
using System.Text;

/// <summary>Share-text server: dotnet run --project stubs/ShareServer -- [PORT] (8081 when none).</summary>
public static class ShareServer
{
	public static void Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : "8081";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://+:" + port + "/");
		listener.Start();
		Console.WriteLine("share server on port " + port);
		while (true) {
			HttpListenerContext context = listener.GetContext();
			string form;
			using (StreamReader reader = new StreamReader(context.Request.InputStream)) {
				form = reader.ReadToEnd();
			}
			string point = "";
			foreach (string field in form.Split('&')) {
				if (field.StartsWith("point=")) {
					point = WebUtility.UrlDecode(field.Substring(6));
				}
			}
			string text = "ステージ" + point + "までクリアした！";
			Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + " " + form + " -> " + text);
			byte[] reply = Encoding.UTF8.GetBytes(text);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}
}
