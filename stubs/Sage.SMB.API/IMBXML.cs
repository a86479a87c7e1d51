// Stand-in for Sage 100 Contractor's API (Sage.SMB.API.IMBXML), which ships only with that program.
// It answers each request of an MBXML document with an empty response: it holds no company data and checks no password.
using System.Linq;
using System.Xml.Linq;

namespace Sage.SMB.API
{
    public class IMBXML
    {
        private string dataSource = null;
        private bool requestsEnabled = false;

        public int IntializeAPI()
        {
            return 0;
        }

        public void SetDataDrive(string dataDrive)
        {
            dataSource = dataDrive;
        }

        public void SetDataSource(string source)
        {
            dataSource = source;
        }

        public void EnableRequests()
        {
            requestsEnabled = true;
        }

        public void DisableRequests()
        {
            requestsEnabled = false;
        }

        public string submitXML(string xml, string password)
        {
            XElement request = XElement.Parse(xml);
            string missing = !requestsEnabled ? "Requests are not enabled." : dataSource == null ? "No data source is set." : null;
            XElement response = new XElement(request.Name, request.Attributes().Where(a => a.IsNamespaceDeclaration));
            foreach (XElement messages in request.Elements("MBXMLMsgsRq"))
            {
                XElement answers = new XElement("MBXMLMsgsRs", messages.Attribute("messageSetID"));
                foreach (XElement rq in messages.Elements().Where(e => e.Name.LocalName.EndsWith("Rq")))
                {
                    XElement rs = new XElement(rq.Name.LocalName.Substring(0, rq.Name.LocalName.Length - 2) + "Rs", rq.Attribute("requestID"));
                    rs.SetAttributeValue("statusCode", missing == null ? 0 : 1);
                    rs.SetAttributeValue("statusMessage", missing);
                    answers.Add(rs);
                }
                response.Add(answers);
            }
            return response.ToString();
        }
    }
}
