/*
 * Checks that two Sage100Lib builds, one reached through the InterOp extern alias and one
 * referenced directly, answer a two-request SQL batch. The batch is passed either as text or as
 * the path of a temporary file. AssertAnswered parses each response and needs one SQLRunRs per
 * request ID, each with status 0. Further tests expect an empty string for a null password and a
 * nonzero status for a null data drive. The last test runs the InterOp assembly's entry point
 * while it captures console output.
 */
extern alias InterOp;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class Sage100LibTests
{
    /// <summary>
    /// One message set holding two SQLRunRq requests with IDs 1 and 2, which AssertAnswered expects
    /// back in that order.
    /// </summary>
    private const string Request = "<api:MBXML xmlns:api=\"http://sagemasterbuilder.com/api\"><MBXMLMsgsRq messageSetID=\"1\"><SQLRunRq requestID=\"1\"><SQL>Select ObjectId From Employee</SQL></SQLRunRq><SQLRunRq requestID=\"2\"><SQL>Select ObjectId From Job</SQL></SQLRunRq></MBXMLMsgsRq></api:MBXML>";
    private const string DataDrive = "WORKSTATION-PC\\SAGE100CON";

    private static string RequestFile()
    {
        // GetTempFileName creates an empty file and returns its path, and the request text is then
        // written over it.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, Request);
        return path;
    }

    private static void AssertAnswered(string response)
    {
        // Element takes only the first MBXMLMsgsRs, so any later message set in a response goes
        // unchecked.
        var answers = XElement.Parse(response).Element("MBXMLMsgsRs").Elements("SQLRunRs");
        // Assert.Equal on sequences compares order as well as values, so reordered answers fail.
        Assert.Equal(new[] { "1", "2" }, answers.Select(a => (string)a.Attribute("requestID")));
        Assert.All(answers, a => Assert.Equal("0", (string)a.Attribute("statusCode")));
    }

    [Fact]
    public void InterOpProcessXMLAnswersEachRequest()
    {
        AssertAnswered(new InterOp::Sage100Lib().ProcessXML(Request, DataDrive, "password"));
    }

    [Fact]
    public void InterOpProcessXMLFileAnswersEachRequest()
    {
        AssertAnswered(new InterOp::Sage100Lib().ProcessXMLFile(RequestFile(), DataDrive, "password"));
    }

    [Fact]
    public void LibraryProcessXMLAnswersEachRequest()
    {
        AssertAnswered(new Sage100Lib().ProcessXML(Request, DataDrive, "password"));
    }

    [Fact]
    public void LibraryProcessXMLFileAnswersEachRequest()
    {
        AssertAnswered(new Sage100Lib().ProcessXMLFile(RequestFile(), DataDrive, "password"));
    }

    [Fact]
    public void MissingPasswordOrDataDriveIsNotAnswered()
    {
        Assert.Equal("", new InterOp::Sage100Lib().ProcessXML(Request, DataDrive, null));
        Assert.Equal("", new InterOp::Sage100Lib().ProcessXMLFile(RequestFile(), DataDrive, null));
        Assert.Equal("", new Sage100Lib().ProcessXML(Request, DataDrive, null));
        Assert.Equal("", new Sage100Lib().ProcessXMLFile(RequestFile(), DataDrive, null));
        // Unlike the null-password cases, this one parses the response, so a missing data drive
        // must still yield XML. Only its first SQLRunRs is examined.
        XElement answer = XElement.Parse(new InterOp::Sage100Lib().ProcessXML(Request, null, "password")).Descendants("SQLRunRs").First();
        Assert.NotEqual("0", (string)answer.Attribute("statusCode"));
    }

    [Fact]
    public void MainPrintsTheResponseToTheEmployeeQuery()
    {
        // Console.Out is saved so it can be restored once the entry point has written to the
        // StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        typeof(InterOp::Sage100Lib).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        Console.SetOut(console);
        string printed = output.ToString();
        // Any text printed before the first "<api:MBXML" is skipped. Single requires exactly one
        // SQLRunRs in what follows.
        XElement answer = XElement.Parse(printed.Substring(printed.IndexOf("<api:MBXML"))).Descendants("SQLRunRs").Single();
        Assert.Equal("1", (string)answer.Attribute("requestID"));
        Assert.Equal("0", (string)answer.Attribute("statusCode"));
    }
}
