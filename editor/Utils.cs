/*
 * Reads typed values from an XmlDocument by XPath and returns the caller's default when the path
 * matches nothing; the five methods share the same check, index and convert steps and differ only
 * in the conversion.
 */
using System;

namespace editor
{
    static class Utils
    {
        /// <summary>
        /// The default applies only when no node matches; a matching node whose text does not parse
        /// throws, e.g. "40000" overflows a short.
        /// </summary>
        public static short XMLextraiInt(System.Xml.XmlDocument doc, string node, int index, short vdefault)
        {
            // Only tests that at least one match exists; index then picks among all matches, so it
            // must be below their count.
            if (doc.SelectSingleNode(node) != null)
            {
                return System.Convert.ToInt16(doc.SelectNodes(node)[index].InnerText);
            }
            else
            {
                return vdefault;
            }
        }
        public static double XMLextraiDouble(System.Xml.XmlDocument doc, string node, int index, double vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
            {
                // Parsing uses the current culture, so the decimal separator follows that setting.
                return System.Convert.ToDouble(doc.SelectNodes(node)[index].InnerText);
            }
            else
            {
                return vdefault;
            }
        }

        public static string XMLextraiString(System.Xml.XmlDocument doc, string node, int index, string vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
            {
                return doc.SelectNodes(node)[index].InnerText;
            }
            else
            {
                return vdefault;
            }
        }

        public static bool XMLextraiBool(System.Xml.XmlDocument doc, string node, int index, bool vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
            {
                // Accepts "True" or "False" in any case; "1" throws.
                return System.Convert.ToBoolean(doc.SelectNodes(node)[index].InnerText);
            }
            else
            {
                return vdefault;
            }
        }

        public static byte XMLextraiByte(System.Xml.XmlDocument doc, string node, int index, byte vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
            {
                // Text must be a whole number from 0 to 255.
                return System.Convert.ToByte(doc.SelectNodes(node)[index].InnerText);
            }
            else
            {
                return vdefault;
            }
        }

    }
}
