using System;
using System.IO;
using System.Text;
using Obtato.YmCommon.BizLogic.Client;
using Xunit;

namespace YmCommon.Tests
{
    public class ComIDFileTests
    {
        [Fact]
        public void SavesAnEncrypted1024ByteFileAndOpensItBack()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "YmCommon.Tests", Guid.NewGuid().ToString("N"))).FullName;
            Assert.Null(ComIDFile.Open(dir));

            new ComIDFile(dir) { ComID = new ComID(new DateTime(2026, 4, 1), 0x12345) }.Save();

            byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "Com.dat"));
            Assert.Equal(1024, bytes.Length);
            Assert.DoesNotContain("com_id", Encoding.UTF8.GetString(bytes));

            ComIDFile opened = ComIDFile.Open(dir);
            Assert.Equal(new DateTime(2026, 4, 1), opened.ComID.Date);
            Assert.Equal(0x12345u, opened.ComID.Number);
            Assert.Equal("12345", opened.ComID.NumberToString());
        }
    }
}
