// A stand-in for the product's web service (IProductService), which cannot be had here. It answers
// the SOAP 1.1 calls of ProductServiceClient (basicHttpBinding) on http://127.0.0.1:8733/ and
// always refuses: no copy is ever activated, no serial is ever authorised. Any other request gets
// a plain answer, so a connection check succeeds.
using System.Net;
using System.Text;

var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:8733/");
listener.Start();
Console.WriteLine("ProductService stand-in listening on http://127.0.0.1:8733/");

while (true)
{
    var context = listener.GetContext();
    var action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
    var operation = action.StartsWith("http://tempuri.org/IProductService/") ? action.Substring(35) : "";
    string result;
    switch (operation)
    {
        case "IsConfirmCodeAvailable":
            result = "false";
            break;
        case "ActivateProduct":
        case "IsUpdateAvailable":
            // Default.ControlEvents.cs's CheckForUpdates shows the unlicensed message on exactly this answer.
            result = "unauthorized";
            break;
        default:
            result = null;
            break;
    }

    string body;
    if (result != null)
    {
        context.Response.ContentType = "text/xml; charset=utf-8";
        body = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
               "<" + operation + "Response xmlns=\"http://tempuri.org/\"><" + operation + "Result>" + result +
               "</" + operation + "Result></" + operation + "Response></s:Body></s:Envelope>";
    }
    else
    {
        context.Response.ContentType = "text/plain";
        body = "ProductService stand-in: every request is refused.";
    }

    var bytes = Encoding.UTF8.GetBytes(body);
    context.Response.ContentLength64 = bytes.Length;
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
