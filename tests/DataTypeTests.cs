using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using EMS;
using Xunit;

public class DataTypeTests
{
    private static string Write<T>(T value)
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(T)).Serialize(writer, value);
        return writer.ToString();
    }

    [Fact]
    public void CustomerKeepsItsFieldsThroughXml()
    {
        var written = new customer
        {
            name = "Acme",
            description = "A customer",
            addresses = new addresses
            {
                address = new[]
                {
                    new address { type = addressType.billing, street = "1 Main St", city = "Springfield", country = "US", zip = "12345" },
                    new address { type = addressType.shipping, street = "2 Dock Rd", city = "Shelbyville", country = "US" },
                },
            },
            defaultContact = new defaultContact { emailId = "jo@acme.test", firstName = "Jo", lastName = "Doe" },
        };

        var read = (customer)new XmlSerializer(typeof(customer)).Deserialize(new StringReader(Write(written)));

        Assert.Equal("Acme", read.name);
        Assert.Equal("A customer", read.description);
        Assert.Equal(written.type, read.type);
        Assert.Equal(new[] { addressType.billing, addressType.shipping }, Array.ConvertAll(read.addresses.address, a => a.type));
        Assert.Equal("1 Main St", read.addresses.address[0].street);
        Assert.Equal("Shelbyville", read.addresses.address[1].city);
        Assert.Equal("12345", read.addresses.address[0].zip);
        Assert.Equal("jo@acme.test", read.defaultContact.emailId);
        Assert.Equal("Doe", read.defaultContact.lastName);
    }

    [Fact]
    public void EntitlementItemWritesItsProductIdAndDates()
    {
        var item = new entitlementItem
        {
            startDate = new DateTime(2026, 1, 2),
            startDateSpecified = true,
            endDate = new DateTime(2027, 3, 4),
            endDateSpecified = true,
        };
        item.itemProduct[0] = new itemProduct("42");

        var document = new XmlDocument();
        document.LoadXml(Write(item));

        Assert.Equal("42", document.SelectSingleNode("/entitlementItem/itemProduct/productId").InnerText);
        Assert.Equal("2026-01-02", document.SelectSingleNode("/entitlementItem/startDate").InnerText);
        Assert.Equal("2027-03-04", document.SelectSingleNode("/entitlementItem/endDate").InnerText);
    }
}
