// Stands in for the customers SOAP web service (IDravofenCustomers, RPC/encoded) that the app's proxy
// Droid/it/patente/customers/Reference.cs calls: answers LoginCustomerMD5 and LoginCustomerMulti from the users file.
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ServicesStandIn
{
    public static class CustomersService
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string ServiceNs = "urn:WDravofenCustomers-IDravofenCustomers";
        const string TypesNs = "urn:@:WDravofenCustomers";

        public static Reply Answer(string body, List<User> users)
        {
            var document = new XmlDocument();
            document.LoadXml(body);
            var ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("soap", SoapNs);
            XmlElement call = (XmlElement)document.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
            if (call == null || call.NamespaceURI != ServiceNs)
            {
                return Fault("no call of " + ServiceNs + " in the request");
            }
            string user = Argument(call, "user");
            string pwd = Argument(call, "pwd");
            switch (call.LocalName)
            {
                case "LoginCustomerMD5":
                {
                    // pwd is the MD5 of the password, lowercase or uppercase hex.
                    User found = users.Find(u => u.Name == user && string.Equals(Md5Hex(u.Password), pwd, StringComparison.OrdinalIgnoreCase));
                    return Response(call.LocalName, "<return xsi:type=\"xsd:unsignedInt\">" + (found == null ? 0 : found.IDCustomer) + "</return>");
                }
                case "LoginCustomerMulti":
                {
                    User found = users.Find(u => u.Name == user && u.Password == pwd);
                    return Response(call.LocalName,
                        "<return xsi:type=\"NS2:CredentialIDs\" xmlns:NS2=\"" + TypesNs + "\">"
                        + "<IDCustomer xsi:type=\"xsd:unsignedInt\">" + (found == null ? 0 : found.IDCustomer) + "</IDCustomer>"
                        + "<IDMulti xsi:type=\"xsd:string\">" + SecurityElement.Escape(found == null ? "" : found.IDMulti) + "</IDMulti>"
                        + "</return>");
                }
                default:
                    return Fault(call.LocalName + " is not served by the stand-in");
            }
        }

        static string Argument(XmlElement call, string name)
        {
            foreach (XmlNode child in call.ChildNodes)
            {
                if (child.LocalName == name)
                {
                    return child.InnerText;
                }
            }
            return null;
        }

        static string Md5Hex(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                var hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"" + SoapNs + "\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\""
                + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\">"
                + "<SOAP-ENV:Body SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" + body + "</SOAP-ENV:Body>"
                + "</SOAP-ENV:Envelope>";
        }

        static Reply Response(string method, string parts)
        {
            return new Reply(200, "text/xml; charset=utf-8",
                Envelope("<NS1:" + method + "Response xmlns:NS1=\"" + ServiceNs + "\">" + parts + "</NS1:" + method + "Response>"));
        }

        static Reply Fault(string text)
        {
            return new Reply(500, "text/xml; charset=utf-8",
                Envelope("<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>" + SecurityElement.Escape(text) + "</faultstring></SOAP-ENV:Fault>"));
        }
    }
}
