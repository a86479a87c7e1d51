using Sage.SMB.API;
using System;
using System.IO;


/// <summary>
/// Each instance owns one IMBXML, reused by every ProcessXML call; ProcessXMLFile ignores it and
/// builds its own.
/// </summary>
public class Sage100Lib
{
    private IMBXML iXML = null;
    private int result = 0;

    public Sage100Lib()
    {
        iXML = new IMBXML();
        Console.WriteLine("Instance::Sage.SMB.API.IMBXML");
    }

    static void Main(string[] args)
    {
       var xml = @"<api:MBXML xmlns:api=""http://sagemasterbuilder.com/api""><MBXMLSessionRq><Company>Sample Company</Company><User>tornenix</User></MBXMLSessionRq><MBXMLMsgsRq messageSetID=""1"" onError=""continueOnError""><SQLRunRq requestID=""1""><SQL>Select ObjectId, FirstName, MiddleName, LastName, workersCompCodeRef, paygroupref, regularPayAmount, OvertimePayAmount, PremiumPayAmount, ssn, nocertifiedreporting, email, positionref, Addr1, City, State, PostalCode, phone, mobile, userdefined1  From Employee where employeestatus = 1 or employeestatus = 6 </SQL></SQLRunRq></MBXMLMsgsRq></api:MBXML>";
        var drivePath = "WORKSTATION-PC\\SAGE100CON";
        var password = "password";

        Console.WriteLine("Start!");
        
        

        Sage100Lib tornenixLib = new Sage100Lib();
        var tornenixresponse = tornenixLib.ProcessXML(xml, drivePath, password);
        Console.WriteLine(tornenixresponse);


    }



    /// <summary>
    /// Takes the xml from a call to Sage100.ProcessXML <xml>XMl Request</xml>
    /// </summary>
    /// <param name="xml">The xml request to be executed </param>
    /// <param name="dataDrive"> This is the name of the data drive name in Sage100</param>
    /// <param name="password"> This is the default password to access the sage 100 data </param>
    /// <returns> A string of xml response data </returns>
    public string ProcessXML(string xml, string dataDrive, string password)
    {

        string returnString = "";
        Console.WriteLine("-ProcessXML");
        try
        {
            // The result field carries over between calls; if IntializeAPI throws, it keeps its
            // earlier value and that value decides the block below.
            result = iXML.IntializeAPI();

            if (result == 0)
            {
                
                Console.WriteLine("Initialized");
            }
            else
            {
                
                Console.WriteLine("Sage 100 Contractor API failed to initialize. ");
                if (result == 5002)
                {
                    Console.WriteLine("The API version does not match the Sage 100 Contractor exe version.");
                }
            }
        }
        catch (Exception excep)
        {
            Console.WriteLine(excep.Message + "--" + excep.Source);
            
        }

        if (result == 0)
        {
            Console.WriteLine("Init");
            // With a null dataDrive no source is set and requests are not enabled, yet the request
            // below is still submitted.
            if (dataDrive != null)
            {
                
                iXML.SetDataDrive(dataDrive);
                iXML.SetDataSource(dataDrive);
                iXML.EnableRequests();
            }
            // A null xml or password submits nothing, so the caller gets "".
            if (xml != null && password != null)
            {
                returnString = iXML.submitXML(xml, password);

            }
            
            // Requests are disabled after every call, so each call on this reused instance must
            // enable them again.
            iXML.DisableRequests();
        }
        return returnString;

    }

    /// <summary>
    /// Takes the xml from a xml file and submits it to Sage 100
    /// </summary>
    /// <param name="path">The path to the file</param>
    /// <param name="dataDrive"> This is the name of the data drive name in Sage100</param>
    /// <param name="password"> This is the default password to access the sage 100 data </param>
    /// <returns> A string of xml response data </returns>
    public string ProcessXMLFile(string path, string dataDrive, string password)
    {
        string returnString = "";
        // A fresh local instance shadows the field, so this method never touches the field's API
        // state or result.
        IMBXML iXML = new IMBXML();

        int result = iXML.IntializeAPI();
        if (result == 0)
        {
            if (dataDrive != null)
            {

                iXML.SetDataDrive(dataDrive);
            }
            // Unlike ProcessXML, requests are enabled even for a null dataDrive, and only
            // SetDataDrive is called.
            iXML.EnableRequests();
            
            if (path != null && password != null)
            {
                using (StreamReader streamReader = new StreamReader(path))
                {
                    string xml = streamReader.ReadToEnd();
                    returnString = iXML.submitXML(xml, password);
                }
            }
            
            
        }

        return returnString;
    }
}
