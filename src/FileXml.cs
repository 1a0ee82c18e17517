/*
 * Keeps a level save file in XML: a root with 25 pass entries that each carry a name and a best
 * time, a max element holding the highest level reached, and an audio element holding a canPlay
 * flag. Every call builds the path from folder and file name, loads a fresh document from disk,
 * reads or changes one node and, for writes, saves the whole document back. The two writers create
 * the default file first when none exists. The readers instead return false with default out
 * values. The static xmldoc and filepath fields are overwritten by whichever call ran last.
 */
using System.Xml;
using System.IO;
using UnityEngine;

public class FileXml
{
    public static XmlDocument xmldoc;
    public static XmlNode xmlnode;
    public static XmlElement xmlelem;
    public static string filepath;

    /// <summary>
    /// Builds the default document and saves it to the path: pass names "1" to "25" with empty
    /// times, maxPass "0" and canPlay "1".
    /// </summary>
    public static void CreatXml(string folderpath, string filename)
    {
        filepath = folderpath + "/" + filename;
        xmldoc = new XmlDocument();
        XmlDeclaration dec = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmldoc.AppendChild(dec);
        XmlElement root = xmldoc.CreateElement("yellow");
        xmldoc.AppendChild(root);

        XmlElement passes = xmldoc.CreateElement("passes");
        root.AppendChild(passes);
        // Runs for i = 1 to 25, so 25 pass elements are created.
        for (int i = 1; i < 26; i++)
        {
            XmlElement pass = xmldoc.CreateElement("pass");
            pass.SetAttribute("name", i.ToString());
            pass.SetAttribute("time", string.Empty);
            passes.AppendChild(pass);
        }
        XmlElement max = xmldoc.CreateElement("max");
        max.SetAttribute("maxPass", "0");
        root.AppendChild(max);
        XmlElement audio = xmldoc.CreateElement("audio");
        audio.SetAttribute("canPlay", "1");
        root.AppendChild(audio);
        xmldoc.Save(filepath);

    }

    /// <summary>
    /// Writes the xml: stores the level time if it is a new best and raises the highest level reached.
    /// </summary>
    /// <param name="folderpath">Folderpath.</param>
    /// <param name="filename">Filename.</param>
    /// <param name="time">Time.</param>
    /// <param name="count">Count.</param>
	public static void WriteXml(string folderpath, string filename, string time, int count)
    {
        filepath = folderpath + "/" + filename;
        if (!File.Exists(filepath))
            CreatXml(folderpath, filename);
        xmldoc = new XmlDocument();
        xmldoc.Load(filepath);
        // The count is spliced into the XPath as a bare number, so only a count from 1 to 25
        // matches a pass element.
        XmlNode xn = xmldoc.SelectSingleNode("/yellow/passes/pass[@name=" + count + "]");
        // An empty time means no record exists yet, so any time is stored.
        if (xn.Attributes["time"].Value == string.Empty)
        {
            xn.Attributes["time"].Value = time;

        }
        else
        {
            // Times are compared as integers, and a lower time is better: with "42" stored, a new
            // "37" replaces it and "50" leaves it.
            if (int.Parse(xn.Attributes["time"].Value) > int.Parse(time))
            {
                xn.Attributes["time"].Value = time;

            }
        }
        XmlNode xmlN = xmldoc.SelectSingleNode("/yellow/max");
        // With maxPass 3, a count of 5 raises it to "5", while a count of 2 leaves it at 3.
        if (int.Parse(xmlN.Attributes["maxPass"].Value) <= count)
        {
            xmlN.Attributes["maxPass"].Value = count.ToString();
           
        }
        xmldoc.Save(filepath);
    }
    /// <summary>
    /// Stores the sound setting as "1" or "0" in the audio element.
    /// </summary>
    public static void WriteXml(string folderpath, string filename, bool canplay)
    {
        filepath = folderpath + "/" + filename;
        if (!File.Exists(filepath))
            CreatXml(folderpath, filename);
        xmldoc = new XmlDocument();
        xmldoc.Load(filepath);
        XmlNode xn = xmldoc.SelectSingleNode("/yellow/audio");
        if (canplay)
            xn.Attributes["canPlay"].Value = "1";
        else
            xn.Attributes["canPlay"].Value = "0";
        xmldoc.Save(filepath);
    }
    /// <summary>
    /// With no file, this returns false, max 0 and canplay true. Any stored value other than 0
    /// reads as sound on.
    /// </summary>
    public static bool ReadXml(string folderpath, string filename, out int max, out bool canplay)
    {
        filepath = folderpath + "/" + filename;
        if (!File.Exists(filepath))
        {
            max = 0;
            canplay = true;
            return false;
        }
        xmldoc = new XmlDocument();
        xmldoc.Load(filepath);
        XmlNode xn = xmldoc.SelectSingleNode("/yellow/max");
        max = int.Parse(xn.Attributes["maxPass"].Value);
        XmlNode xn_audio = xmldoc.SelectSingleNode("/yellow/audio");
        int canPlayValue = int.Parse(xn_audio.Attributes["canPlay"].Value);
        if (canPlayValue == 0)
            canplay = false;
        else
            canplay = true;
        return true;
    }
    /// <summary>
    /// Gives the stored time string for one level, which is empty if the level was never won.
    /// </summary>
    public static bool ReadXml(string folderpath, string filename, int count, out string time)
    {
        filepath = folderpath + "/" + filename;
        if (!File.Exists(filepath))
        {
            time = string.Empty;
            return false;
        }
        xmldoc = new XmlDocument();
        xmldoc.Load(filepath);
        XmlNode xmlN = xmldoc.SelectSingleNode("/yellow/passes/pass[@name=" + count + "]");
        time = xmlN.Attributes["time"].Value;
        return true;
    }
}
