using System.IO;
using IniFile;
using Xunit;

namespace vxboot.tests
{
    public class cIniFileTests
    {
        [Fact]
        public void MissingFileSectionOrKeyGivesTheDefault()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            cIniFile config = new cIniFile(path);

            Assert.Equal("none", config.ReadValue("options", "port", "none"));
            File.WriteAllLines(path, new[] { "[options]", "port=COM3" });
            Assert.Equal("none", config.ReadValue("imagefiles", "port", "none"));
            Assert.Equal("none", config.ReadValue("options", "high_speed", "none"));
            Assert.Equal("COM3", config.ReadValue("OPTIONS", "Port", "none"));
            File.Delete(path);
        }

        [Fact]
        public void WriteCreatesOrReplacesOnlyItsKey()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            cIniFile config = new cIniFile(path);

            config.WriteValue("options", "port", "COM1");
            Assert.Equal(new[] { "[options]", "port=COM1" }, File.ReadAllLines(path));

            File.WriteAllLines(path, new[] { "; settings", "[options]", "port=COM1", "", "[general_info]", "version=1.2" });
            config.WriteValue("Options", "port", "COM2");
            config.WriteValue("options", "high_speed", "False");
            config.WriteValue("imagefiles", "boot", "boot.hex");
            Assert.Equal(new[] { "; settings", "[options]", "port=COM2", "high_speed=False", "", "[general_info]", "version=1.2", "[imagefiles]", "boot=boot.hex" },
                File.ReadAllLines(path));
            Assert.Equal("COM2", config.ReadValue("options", "port", null));
            File.Delete(path);
        }
    }
}
