/*
 * Reads typed values out of an XmlDocument by XPath. Each helper first checks that the path
 * matches at least one node. If it does, it converts the inner text of the match at the given
 * index; if not, it returns the caller's default.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Mascaras {
    static class Utils {
        /// <summary>
        /// The default applies only when the path matches nothing. With three matches, index 0 to 2
        /// reads a node, and text outside -32768..32767 makes Convert throw.
        /// </summary>
        public static short XMLextraiInt(XmlDocument doc, string node, int index, short vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToInt16(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }

        public static ushort XMLextraiUInt(XmlDocument doc, string node, int index, ushort vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToUInt16(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }

        //nao existe o Convert.ToUint
        public static uint XMLextraiUInt32(XmlDocument doc, string node, int index, uint vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToUInt32(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }

        public static double XMLextraiDouble(XmlDocument doc, string node, int index, double vdefault) {
            // A new NumberFormatInfo with a comma decimal separator parses "3,5" as 3.5 whatever
            // the machine's culture.
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ",";
            return (doc.SelectSingleNode(node) != null) ? Convert.ToDouble(doc.SelectNodes(node)[index].InnerText, numberFormatInfo) : vdefault;
        }

        public static string XMLextraiString(XmlDocument doc, string node, int index, string vdefault) {
            return (doc.SelectSingleNode(node) != null) ? doc.SelectNodes(node)[index].InnerText : vdefault;
        }

        /// <summary>
        /// Returns null rather than a default when nothing matches, and ASCII encoding turns any
        /// non-ASCII character into '?'.
        /// </summary>
        public static byte[] XMLextraiVetByte(XmlDocument doc, string node, int index) {
            return (doc.SelectSingleNode(node) != null) ? Encoding.ASCII.GetBytes(doc.SelectNodes(node)[index].InnerText) : null;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any letter case, but not "1" or "0".
        /// </summary>
        public static bool XMLextraiBool(XmlDocument doc, string node, int index, bool vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToBoolean(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }

        public static byte XMLextraiByte(XmlDocument doc, string node, int index, byte vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToByte(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }
        
        /// <summary>
        /// Text outside -128..127 makes Convert throw.
        /// </summary>
        public static sbyte XMLextraiSByte(XmlDocument doc, string node, int index, sbyte vdefault) {
            return (doc.SelectSingleNode(node) != null) ? Convert.ToSByte(doc.SelectNodes(node)[index].InnerText) : vdefault;
        }
    }

}
