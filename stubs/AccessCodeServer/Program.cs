// Stand-in for the access-code (licence) server: listens on 127.0.0.1 at the port given as the first argument
// and refuses every request (do_register_code, do_validate_code, anything) with {"success": false, "message": ...}.
using System;
using System.Net;
using System.Text;

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
listener.Start();
Console.WriteLine("Access-code server stand-in on http://127.0.0.1:" + args[0] + "/ (refuses every code)");
byte[] reply = Encoding.UTF8.GetBytes("{\"success\": false, \"message\": \"Access code not accepted\"}");
while (true)
{
	HttpListenerContext context = listener.GetContext();
	Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl + " -> refused");
	context.Response.ContentType = "application/json";
	context.Response.ContentLength64 = reply.Length;
	context.Response.OutputStream.Write(reply, 0, reply.Length);
	context.Response.Close();
}
