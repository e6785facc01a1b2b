/*
 * Tests the encrypted file base used for the company ID file. One test saves a ComID to Com.dat
 * and checks that the file is 1024 bytes with no readable element name. It then reads the date and
 * number back. The other test round-trips texts of many lengths through a minimal CryptFile
 * subclass, covering content sizes around the 1024-byte minimum.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Obtato.YmCommon.BizLogic.Client;
using Obtato.YmCommon.BizLogic.IO;
using Xunit;

namespace YmCommon.Tests
{
    public class ComIDFileTests
    {
        [Fact]
        public void SavesAnEncrypted1024ByteFileAndOpensItBack()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "YmCommon.Tests", Guid.NewGuid().ToString("N"))).FullName;
            // Open returns null when the folder has no Com.dat.
            Assert.Null(ComIDFile.Open(dir));

            new ComIDFile(dir) { ComID = new ComID(new DateTime(2026, 4, 1), 0x12345) }.Save();

            byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "Com.dat"));
            Assert.Equal(1024, bytes.Length);
            // The XML element name must not appear in the saved bytes, which shows the content is
            // stored encrypted.
            Assert.DoesNotContain("com_id", Encoding.UTF8.GetString(bytes));

            ComIDFile opened = ComIDFile.Open(dir);
            Assert.Equal(new DateTime(2026, 4, 1), opened.ComID.Date);
            Assert.Equal(0x12345u, opened.ComID.Number);
            // NumberToString writes the number in hexadecimal, so 0x12345 gives "12345".
            Assert.Equal("12345", opened.ComID.NumberToString());
        }

        internal class TextFile : CryptFile
        {
            /// <summary>
            /// 1024 is the minimum size passed to the base class; the first test shows a small
            /// ComID file saved at exactly that size.
            /// </summary>
            public TextFile() : base(1024) { }

            public string Text { get; set; }

            protected override void Serialize(XmlWriter writer) { writer.WriteElementString("t", Text); }

            protected override void Deserialize(XmlReader reader) { Text = reader.ReadString(); }

            public static void Save(string path, string text) { SaveFile(path, new TextFile { Text = text }, new byte[32], new byte[16]); }

            /// <summary>
            /// The predicate tells OpenFile which XML node holds the content. Deserialize then
            /// reads the text of that element.
            /// </summary>
            public static string Open(string path) { return OpenFile<TextFile>(path, r => r.NodeType == XmlNodeType.Element && r.LocalName == "t", new byte[32], new byte[16]).Text; }
        }

        [Fact]
        public void OpensEverySavedTextAroundTheMinimumSize()
        {
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "YmCommon.Tests", Guid.NewGuid().ToString("N"))).FullName, "t.dat");

            // The lengths span more than one cipher block around 1024 bytes, so one of them
            // encrypts to exactly the minimum size.
            for (int length = 940; length < 1000; length++)
            {
                string text = new string('a', length);
                TextFile.Save(path, text);
                Assert.Equal(text, TextFile.Open(path));
            }
        }
    }
}
