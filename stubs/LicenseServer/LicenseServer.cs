// Stands in for the vendor's licence server, the web service behind ElmelioLicenseWebService, which
// can't be had. It listens on this machine only and answers the SOAP call ClientLicenseRequest, always
// with a refusal (Success false and a message); it issues no licence. The client keeps the service URL
// that the code names: a proxy setting that points at this listener carries the call here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseServerStandIn
{
    public sealed class LicenseServer : IDisposable
    {
        private const string ServiceNamespace = "http://www.vendor.example/Elmelio/Dts/LicenseService";

        private readonly TcpListener _listener;

        /// <summary>
        /// Starts listening on a free port of the loopback address.
        /// </summary>
        public LicenseServer()
        {
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The address to give the client as its proxy.
        /// </summary>
        public Uri ProxyAddress
        {
            get { return new Uri("http://" + _listener.LocalEndpoint + "/"); }
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Reads one HTTP request (a proxy request carries the service URL in its request line) and
        /// answers ClientLicenseRequest with a refusal, anything else with a SOAP fault.
        /// </summary>
        private static void Answer(NetworkStream stream)
        {
            ReadLine(stream);
            int contentLength = 0;
            string soapAction = "";
            bool expectContinue = false;
            for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                    continue;
                string name = line.Substring(0, colon).Trim().ToLowerInvariant();
                string value = line.Substring(colon + 1).Trim();
                if (name == "content-length")
                    contentLength = int.Parse(value);
                else if (name == "soapaction")
                    soapAction = value.Trim('"');
                else if (name == "expect" && value.ToLowerInvariant() == "100-continue")
                    expectContinue = true;
            }
            if (expectContinue)
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");

            byte[] body = new byte[contentLength];
            for (int read = 0; read < contentLength; )
            {
                int n = stream.Read(body, read, contentLength - read);
                if (n == 0)
                    throw new IOException("Request body cut short.");
                read += n;
            }

            string status = "200 OK";
            string content;
            if (soapAction == ServiceNamespace + "/ClientLicenseRequest")
            {
                content = "<ClientLicenseRequestResponse xmlns=\"" + ServiceNamespace + "\"><serviceMessage>"
                    + "<MessageSet>true</MessageSet><Message>" + SecurityElement.Escape(Refusal(body)) + "</Message>"
                    + "<Success>false</Success></serviceMessage></ClientLicenseRequestResponse>";
            }
            else
            {
                status = "500 Internal Server Error";
                content = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                    + SecurityElement.Escape("This stand-in serves only ClientLicenseRequest, not '" + soapAction + "'.") + "</faultstring></soap:Fault>";
            }
            byte[] answer = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + content + "</soap:Body></soap:Envelope>");
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(answer, 0, answer.Length);
        }

        /// <summary>
        /// The refusal, naming the serial number and product of the request when it can be read.
        /// </summary>
        private static string Refusal(byte[] body)
        {
            try
            {
                XmlDocument envelope = new XmlDocument();
                envelope.LoadXml(Encoding.UTF8.GetString(body));
                XmlNode encoded = envelope.GetElementsByTagName("licenseRequest", ServiceNamespace)[0];
                XmlDocument request = new XmlDocument();
                request.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(encoded.InnerText)));
                return "Serial number " + request.DocumentElement["SerialNumber"].InnerText + " is not registered for "
                    + request.DocumentElement["Product"].InnerText + ". This licence server is a stand-in and issues no licences.";
            }
            catch (Exception)
            {
                return "The licence request could not be read. This licence server is a stand-in and issues no licences.";
            }
        }

        private static string ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0)
                    throw new IOException("Connection closed.");
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }

        private static void Write(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
