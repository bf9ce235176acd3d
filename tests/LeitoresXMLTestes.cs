/*
 * Checks the XML readers in editor.Utils and Mascaras.Utils against one small document. The index
 * picks which matching node is read. A missing path gives back the default passed in, or null for
 * the byte vector reader. Text that cannot be converted, like "sim" read as a bool or an int,
 * throws FormatException.
 */
using System;
using System.Xml;
using Xunit;

namespace Testes
{
    public class LeitoresXMLTestes
    {
        static XmlDocument Documento()
        {
            XmlDocument doc = new XmlDocument();
            // The two v nodes are indices 0 and 1, and the Mascaras double reader is expected to
            // return 1.5 for "1,5".
            doc.LoadXml("<r><v>10</v><v>1,5</v><b>sim</b></r>");
            return doc;
        }

        [Fact]
        public void Editor_le_pelo_indice_usa_o_padrao_sem_o_no_e_falha_na_conversao()
        {
            XmlDocument doc = Documento();
            Assert.Equal("1,5", editor.Utils.XMLextraiString(doc, "r/v", 1, "x"));
            Assert.Equal((short)10, editor.Utils.XMLextraiInt(doc, "r/v", 0, 7));
            Assert.Equal((short)7, editor.Utils.XMLextraiInt(doc, "r/nao", 0, 7));
            Assert.Throws<FormatException>(() => editor.Utils.XMLextraiBool(doc, "r/b", 0, false));
        }

        [Fact]
        public void Mascaras_le_pelo_indice_usa_o_padrao_sem_o_no_e_falha_na_conversao()
        {
            XmlDocument doc = Documento();
            Assert.Equal(1.5, Mascaras.Utils.XMLextraiDouble(doc, "r/v", 1, 0));
            Assert.Equal((byte)10, Mascaras.Utils.XMLextraiByte(doc, "r/v", 0, 3));
            Assert.Null(Mascaras.Utils.XMLextraiVetByte(doc, "r/nao", 0));
            Assert.Equal("x", Mascaras.Utils.XMLextraiString(doc, "r/nao", 0, "x"));
            Assert.Throws<FormatException>(() => Mascaras.Utils.XMLextraiInt(doc, "r/b", 0, 0));
        }
    }
}
