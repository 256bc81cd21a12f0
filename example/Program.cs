// A short caller of the library: logs in to the EMS web service named in App.config, then creates,
// reads, changes, lists and deletes a customer.
// Usage: Example <userName> <password> <customerName>
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EMS;
using FlexLM_Message;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: Example <userName> <password> <customerName>");
            return 2;
        }

        HTTPSession.proxySettings.TryLoad();
        try
        {
            var form = new Dictionary<string, string> { { "userName", args[0] }, { "password", args[1] } };
            var login = new HTTPSession("login", form, null, "POST", false);
            login.processRequest();
            EMSToken token = login.token;
            Console.WriteLine("Logged in as " + args[0]);

            var created = new customer
            {
                name = args[2],
                description = "Created by the example",
                addresses = new addresses { address = new[] { new address { type = addressType.billing, street = "1 Main St", city = "Springfield", country = "US" } } },
                defaultContact = new defaultContact { emailId = "contact@example.test", firstName = "Jo", lastName = "Doe" },
            };
            int id = (int)new HTTPSession("customers", Xml(created), token, "PUT", false).processRequest();
            Console.WriteLine("Created customer " + id);

            var document = (XmlDocument)new HTTPSession("customers/" + id, new Dictionary<string, string>(), token, "GET", false).processRequest();
            var customer = (customer)new XmlSerializer(typeof(customer)).Deserialize(new XmlNodeReader(document));
            Console.WriteLine("Read back: " + customer.name + ", " + customer.description + ", " + customer.addresses.address[0].city + ", " + customer.defaultContact.emailId);

            customer.description = "Changed by the example";
            object changed = new HTTPSession("customers/" + id, Xml(customer), token, "POST", false).processRequest(true);
            Console.WriteLine("Changed description: " + changed);

            var list = (XmlDocument)new HTTPSession("customers", new Dictionary<string, string>(), token, "GET", false).processRequest();
            Console.WriteLine("Customers: " + list.OuterXml);

            object deleted = new HTTPSession("customers/" + id, null, token, "DELETE", false).processRequest();
            Console.WriteLine("Deleted customer " + id + ": " + deleted);
            return 0;
        }
        catch (EMSException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }

    private static Dictionary<string, string> Xml(customer customer)
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(customer)).Serialize(writer, customer);
        return new Dictionary<string, string> { { "XML", writer.ToString() } };
    }
}
