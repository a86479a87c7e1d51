/*
 * Sends one request file through Sage100Lib twice, first by its path and then as its text, and
 * prints both responses.
 */
using System;
using System.IO;

public class Example
{
    // Example <request.xml> <dataDrive> <password>
    static void Main(string[] args)
    {
        Sage100Lib sage100Lib = new Sage100Lib();
        Console.WriteLine(sage100Lib.ProcessXMLFile(args[0], args[1], args[2]));
        Console.WriteLine(sage100Lib.ProcessXML(File.ReadAllText(args[0]), args[1], args[2]));
    }
}
