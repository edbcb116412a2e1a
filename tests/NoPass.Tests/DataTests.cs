/*
 * The four xUnit facts check separate parts of the program. An Account written as JSON must read
 * back as a URLUserNameInfo with its url, username and password bytes. ComPacket must pull a tag
 * and a value out of a notification frame. The MainFunction singleton must load its email
 * templates, each with a matching image. Util must read a language from an ini file and apply it
 * to the UI culture. The language test changes the thread's culture and writes to disk, so its
 * finally block restores the culture and deletes the temporary folder.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using NoPass.Com;
using NoPass.Data;
using NoPass.Forms;
using NoPass.Utils;
using Xunit;

namespace NoPass.Tests
{
    public class DataTests
    {
        [Fact]
        public void AccountLineInUserDataReadsBackAsUrlUserNameInfo()
        {
            string line = JsonConvert<Account>.ObjectToJson(new Account("rec", "bob", new byte[] { 1, 2, 3 }));
            URLUserNameInfo info = JsonConvert<URLUserNameInfo>.JsonToObject(line);
            Assert.Equal("rec", info.url);
            Assert.Equal("bob", info.username);
            Assert.Equal(new byte[] { 1, 2, 3 }, info.password);
        }

        [Fact]
        public void DeviceDataFrameGivesTag23AndItsValue()
        {
            // The frame has the shape StandIn.SendData sends for a three-byte part: 0x0B is 8 + 3,
            // 0x05 is 2 + 3, then handle 0x0012, then the payload F1 01 20, which GetVal must
            // return whole.
            ComPacket packet = new ComPacket(new byte[] { 0x04, 0xFF, 0x0B, 0x1B, 0x05, 0x00, 0x00, 0x00, 0x05, 0x12, 0x00, 0xF1, 0x01, 0x20 });
            Assert.Equal(0x23, packet.GetTag());
            Assert.Equal(new byte[] { 0xF1, 0x01, 0x20 }, packet.GetVal());
        }

        [Fact]
        public void MainWindowLoadsItsTemplatesAndImageLists()
        {
            MainFunction main = MainFunction.Instance();
            Assert.NotEmpty(main.emails);
            Assert.All(main.emails, item => Assert.True(main.webImg.Images.ContainsKey(item.picname + ".png")));
            Assert.Equal(113, main.webImg.Images.Count);
            Assert.NotNull(Important.Instance());
        }

        [Fact]
        public void LanguageIniSetsTheUiCulture()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Language.ini"), "[Language]\nLanguage=ja\n");
            CultureInfo before = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Util.IniReadValues("Language", "Language", dir + @"\Language.ini");
                Assert.StartsWith("ja", Util.Language);
                Assert.Equal("ja", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = before;
                Directory.Delete(dir, true);
            }
        }
    }
}
