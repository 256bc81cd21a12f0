using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using EMS;
using EmsStub;
using FlexLM_Message;
using Xunit;

/// <summary>Runs the EMS stand-in on a free port of 127.0.0.1 for the tests of one class.</summary>
public sealed class StandIn : IDisposable
{
    public const string UserName = "admin";
    public const string Password = "secret";
    public readonly string BaseAddress = "http://127.0.0.1:" + FreePort() + "/ems/";
    private readonly EmsServer server;

    public StandIn()
    {
        server = new EmsServer(BaseAddress, UserName, Password);
        server.Start();
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose()
    {
        server.Stop();
    }
}

/// <summary>
/// Answers the first request sent to a free port of 127.0.0.1 with one fixed reply, for answers the
/// stand-in does not give, and keeps that request's method and target.
/// </summary>
public sealed class OneReply
{
    public readonly string Address = "http://127.0.0.1:" + StandIn.FreePort() + "/ems/";
    private readonly Task<string> request;

    public OneReply(HttpStatusCode status, string header, string value, string body)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(Address);
        listener.Start();
        request = Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            context.Request.InputStream.CopyTo(Stream.Null);
            context.Response.StatusCode = (int)status;
            if (header != null)
            {
                context.Response.Headers[header] = value;
            }
            context.Response.Close(Encoding.UTF8.GetBytes(body), false);
            listener.Close();
            return context.Request.HttpMethod + " " + context.Request.RawUrl;
        });
    }

    public string Request => request.Result;
}

public class HTTPSessionTests : IClassFixture<StandIn>
{
    private readonly StandIn standIn;

    public HTTPSessionTests(StandIn standIn)
    {
        this.standIn = standIn;
        Settings("false", standIn.BaseAddress, null);
    }

    /// <summary>
    /// Under dotnet test the running program is the test host, so AppSettings reads the test
    /// host's own config file: this writes the settings there.
    /// </summary>
    private static void Settings(string useSSL, string httpPath, string httpsPath)
    {
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        KeyValueConfigurationCollection settings = config.AppSettings.Settings;
        settings.Clear();
        settings.Add("useSSL", useSSL);
        settings.Add("httpPath", httpPath);
        if (httpsPath != null)
        {
            settings.Add("httpsPath", httpsPath);
        }
        config.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");
    }

    private static HTTPSession LoginSession(string password)
    {
        var form = new Dictionary<string, string> { { "userName", StandIn.UserName }, { "password", password } };
        return new HTTPSession("login", form, null, "POST", false);
    }

    private static EMSToken Login()
    {
        HTTPSession session = LoginSession(StandIn.Password);
        session.processRequest();
        return session.token;
    }

    private static object Send(string uri, Dictionary<string, string> parameters, EMSToken token, string method, bool useSSL = false, bool allow204 = false)
    {
        return new HTTPSession(uri, parameters, token, method, useSSL).processRequest(allow204);
    }

    private static Dictionary<string, string> Xml(customer customer)
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(customer)).Serialize(writer, customer);
        return new Dictionary<string, string> { { "XML", writer.ToString() } };
    }

    private static customer Read(object response)
    {
        return (customer)new XmlSerializer(typeof(customer)).Deserialize(new XmlNodeReader((XmlDocument)response));
    }

    private static customer NewCustomer(string name)
    {
        return new customer
        {
            name = name,
            description = "first",
            addresses = new addresses { address = new[] { new address { type = addressType.billing, city = "Springfield" } } },
            defaultContact = new defaultContact { emailId = "jo@" + name + ".test" },
        };
    }

    private static Dictionary<string, string> None()
    {
        return new Dictionary<string, string>();
    }

    [Fact]
    public void ConstructorRefusesOtherMethods()
    {
        foreach (string method in new[] { "get", "PATCH" })
        {
            var refused = Assert.Throws<Exception>(() => new HTTPSession("customers", None(), null, method, false));
            Assert.Equal("Invalid HttpMethod. Valid values are GET, POST, PUT or DELETE", refused.Message);
        }
    }

    [Fact]
    public void LoginLeavesATokenAndAWrongPasswordIsRefused()
    {
        HTTPSession session = LoginSession(StandIn.Password);

        Assert.IsType<XmlDocument>(session.processRequest());
        Assert.False(string.IsNullOrEmpty(session.token.SessionId));
        Assert.NotNull(session.token.cookieContainer);

        var refused = Assert.Throws<EMSException>(() => LoginSession("wrong").processRequest());
        Assert.Equal("<error>Wrong user name or password</error>", refused.Message);

        var otherCookie = new OneReply(HttpStatusCode.OK, "Set-Cookie", "route=a; Path=/", "<ok/>");
        Settings("false", otherCookie.Address, null);
        HTTPSession noSession = LoginSession(StandIn.Password);
        Assert.IsType<XmlDocument>(noSession.processRequest());
        Assert.Null(noSession.token);
    }

    [Fact]
    public void CreatedCustomerIsReadBackAndFilteredInItsCollection()
    {
        EMSToken token = Login();
        string name = "c" + Guid.NewGuid().ToString("N");

        int id = Assert.IsType<int>(Send("customers", Xml(NewCustomer(name)), token, "PUT"));
        Send("customers", Xml(NewCustomer(name + "-other")), token, "PUT");
        object response = Send("customers/" + id, None(), token, "GET");

        Assert.Same(HTTPSession.xmlResponse, response);
        customer read = Read(response);
        Assert.Equal(name, read.name);
        Assert.Equal("Springfield", read.addresses.address[0].city);
        Assert.Equal("jo@" + name + ".test", read.defaultContact.emailId);

        var listed = (XmlDocument)Send("customers", new Dictionary<string, string> { { "name", name } }, token, "GET");
        XmlNodeList names = listed.SelectNodes("/customers/customer/name");
        Assert.Single(names);
        Assert.Equal(name, names[0].InnerText);

        var createdAt = new OneReply(HttpStatusCode.Created, "Location", standIn.BaseAddress + "customers/40000", "");
        Settings("false", createdAt.Address, null);
        Assert.Equal(40000, Send("customers", Xml(NewCustomer(name)), token, "PUT"));
    }

    [Fact]
    public void ChangedCustomerIsStored()
    {
        EMSToken token = Login();
        customer customer = NewCustomer("changed");
        int id = (int)Send("customers", Xml(customer), token, "PUT");

        customer.description = "second";
        Assert.Equal(true, Send("customers/" + id, Xml(customer), token, "POST", allow204: true));

        Assert.Equal("second", Read(Send("customers/" + id, None(), token, "GET")).description);
    }

    [Fact]
    public void DeletedCustomerIsGone()
    {
        EMSToken token = Login();
        int id = (int)Send("customers", Xml(NewCustomer("deleted")), token, "PUT");

        Assert.Equal(true, Send("customers/" + id, null, token, "DELETE"));

        var missing = Assert.Throws<EMSException>(() => Send("customers/" + id, None(), token, "GET"));
        Assert.Contains("customers/" + id, missing.Message);

        var proxy = new OneReply(HttpStatusCode.NoContent, null, null, "");
        HTTPSession.proxySettings = new ProxySettings { stateValue = true };
        HTTPSession.proxySettings.InitHost(proxy.Address, null);
        try
        {
            Assert.Equal(true, Send("customers/" + id, null, token, "DELETE"));
        }
        finally
        {
            HTTPSession.proxySettings = new ProxySettings();
        }
        Assert.Equal("DELETE " + standIn.BaseAddress + "customers/" + id + "?", proxy.Request);
    }

    [Fact]
    public void RequestsWithoutSessionOrServerThrowEMSException()
    {
        var refused = Assert.Throws<EMSException>(() => Send("customers", None(), null, "GET"));
        Assert.StartsWith("<error>No session", refused.Message);

        Settings("false", "http://127.0.0.1:" + StandIn.FreePort() + "/ems/", null);
        var unreachable = Assert.Throws<EMSException>(() => Send("customers", None(), null, "GET"));
        Assert.Contains("Connection refused", unreachable.Message);
    }

    [Fact]
    public void UseSSLPicksHttpsPathOnlyWhenSetInBoth()
    {
        EMSToken token = Login();
        string secure = standIn.BaseAddress + "secure/";
        string plain = standIn.BaseAddress + "plain/";

        Settings("true", plain, secure);
        int id = (int)Send("customers", Xml(NewCustomer("secure")), token, "PUT", useSSL: true);
        Assert.Equal("secure", Read(Send("customers/" + id, None(), token, "GET", useSSL: true)).name);
        var notPlain = Assert.Throws<EMSException>(() => Send("customers/" + id, None(), token, "GET", useSSL: false));
        Assert.Contains("plain/customers/" + id, notPlain.Message);

        Settings("false", plain, secure);
        var notSecure = Assert.Throws<EMSException>(() => Send("customers/" + id, None(), token, "GET", useSSL: true));
        Assert.Contains("plain/customers/" + id, notSecure.Message);
    }
}
