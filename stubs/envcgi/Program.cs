// Stand-in for the local web server's /cgi-bin/env.cgi, the upload target of ShareScreenshot:
// answers every request under http://localhost:80/cgi-bin/ with that request's CGI variables.
using System;
using System.IO;
using System.Net;
using System.Text;

// Reports only these four variables, CONTENT_LENGTH being counted from the body read to its end,
// and prints one console line per request, which the upload test reads.
var listener = new HttpListener();
listener.Prefixes.Add("http://localhost:80/cgi-bin/");
listener.Start();
Console.WriteLine("envcgi listening on http://localhost:80/cgi-bin/");
while (true)
{
	var context = listener.GetContext();
	var request = context.Request;
	long length = 0;
	using (var body = request.InputStream) length = CountBytes(body);
	string query = request.Url.Query.TrimStart('?');
	string answer = "REQUEST_METHOD=" + request.HttpMethod + "\nQUERY_STRING=" + query +
		"\nCONTENT_TYPE=" + request.ContentType + "\nCONTENT_LENGTH=" + length + "\n";
	byte[] bytes = Encoding.UTF8.GetBytes(answer);
	context.Response.StatusCode = 200;
	context.Response.ContentType = "text/plain";
	context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	context.Response.Close();
	Console.WriteLine(request.HttpMethod + " " + request.Url + " " + length + " bytes");
}

static long CountBytes(Stream body)
{
	var buffer = new byte[8192];
	long total = 0;
	int n;
	while ((n = body.Read(buffer, 0, buffer.Length)) > 0) total += n;
	return total;
}
