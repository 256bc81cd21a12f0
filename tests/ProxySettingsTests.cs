using System;
using System.IO;
using System.Net;
using System.Reflection;
using Xunit;

public class ProxySettingsTests
{
    [Fact]
    public void SettingsFileBesideTheEntryAssemblyTurnsTheProxyOn()
    {
        string file = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "proxy_settings.xml");
        var settings = new ProxySettings();
        try
        {
            File.WriteAllText(file, "<proxySettings><proxyState>enable</proxyState><host>proxy.test</host><port>3128</port>"
                + "<userName>jo</userName><password>pw</password></proxySettings>");
            settings.TryLoad();
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/ems/");
            settings.InitWebProxy(request);

            var proxy = Assert.IsType<WebProxy>(request.Proxy);
            Assert.Equal(new Uri("http://proxy.test:3128/"), proxy.Address);
            var credential = Assert.IsType<NetworkCredential>(proxy.Credentials);
            Assert.Equal("jo", credential.UserName);
            Assert.Equal("pw", credential.Password);

            File.WriteAllText(file, "<proxySettings><proxyState>enable</proxyState>");
            settings.TryLoad();
            request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/ems/");
            settings.InitWebProxy(request);

            Assert.IsNotType<WebProxy>(request.Proxy);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
