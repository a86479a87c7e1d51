/*
 * Sends XML request text, given directly or read from a file, to one shared API object and returns
 * its reply. Each call first enables requests on that object once per instance, and submits only
 * if startup initialization returned 0. It returns an empty string otherwise, or on null input.
 */
using Sage.SMB.API;

public class Sage100Lib
{
    private static IMBXML iXML = new IMBXML();
    /// <summary>
    /// Runs once, on first use of the class, so every instance shares this object and this status.
    /// </summary>
    private static int result = iXML.IntializeAPI();
    /// <summary>
    /// This flag is per instance, so each new instance enables the shared object again.
    /// </summary>
    private bool enabled = false;

    public string ProcessXML(string xml, string dataDrive, string password)
    {
        string outputXML = "";
        this.enableRequests(dataDrive);
        if (result == 0)
        {
            if (xml != null && password != null)
            {
                outputXML = iXML.submitXML(xml, password);
            }
        }
        return outputXML;
    }

    public string ProcessXMLFile(string path, string dataDrive, string password)
    {
        string outputXML = "";
        this.enableRequests(dataDrive);

        if (result == 0)
        {
            if (path != null && password != null)
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(path);
                string xml = sr.ReadToEnd();
                outputXML = iXML.submitXML(xml, password);
            }
        }
        return outputXML;
    }

    private void enableRequests(string dataDrive)
    {
        if (!this.enabled)
        {
            // Only the first call on an instance applies dataDrive, and later values are ignored.
            if (dataDrive != null)
            {
                iXML.SetDataSource(dataDrive);
            }
            iXML.EnableRequests();
            this.enabled = true;
        }
    }

}
