using System;
using System.IO;
using Microsoft.Win32;
using Obtato.YmActivateProxy;
using Obtato.YmActivateProxy.Managed;
using Xunit;

public class ExpTests
{
    [Fact]
    public void Exp()
    {
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "ymsp-exp"));
        using (var k = Registry.LocalMachine.CreateSubKey("Software\\Obtato\\Modules\\100"))
        {
            k.SetValue("StartupPath", AppDomain.CurrentDomain.BaseDirectory);
            k.SetValue("Name", "manager");
        }
        try { StartupProxy.InitializeStartupProxy("/tmp/none.exe"); }
        catch (Exception e) { Assert.Fail(e.ToString()); }
    }
}
