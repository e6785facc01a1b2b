// A minimal message-center plug-in (IPlugin) and the few lines that load and run it as the
// message center would: find the IPlugin types in a plug-in assembly, create each, hand it the
// notification source (Subscribe), start it (Run), notify it of the common info (OnNext with a
// PapCommonInfo), complete and Dispose.
// Usage: MessageCenterPluginExample.exe [plugin.dll]   (default: the plug-in in this exe)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Obtato.MessageCenter.Plugin;

/// <summary>The plug-in: reports what it is told while the user is logged in.</summary>
public class SamplePlugin : IPlugin
{
    private IDisposable _subscription;

    public string PluginName { get { return "SamplePlugin"; } }
    public string Version { get { return "1.0.0"; } }
    public string Description { get { return "Reports login state and access token changes."; } }
    public Uri Uri { get { return new Uri("http://127.0.0.1/sample"); } }
    public string SideBarTitle { get { return "Sample"; } }

    public void Subscribe(IObservable<object> provider)
    {
        _subscription = provider.Subscribe(this);
    }

    public void Run()
    {
        Console.WriteLine("{0} {1}: running", PluginName, Version);
    }

    public void OnNext(object value)
    {
        var info = value as PapCommonInfo;
        if (info == null) return;
        Console.WriteLine(info.Login
            ? "  logged in, token " + (string.IsNullOrEmpty(info.AccessToken) ? "(none)" : info.AccessToken)
            : "  logged out");
    }

    public void OnError(Exception error) { Console.WriteLine("  error: " + error.Message); }

    public void OnCompleted() { Console.WriteLine("  notifications completed"); }

    public void Dispose()
    {
        if (_subscription != null) _subscription.Dispose();
        Console.WriteLine("{0}: disposed", PluginName);
    }
}

/// <summary>The message center's side: the notification source its plug-ins subscribe to.</summary>
class Notifier : IObservable<object>
{
    private readonly List<IObserver<object>> _observers = new List<IObserver<object>>();

    public IDisposable Subscribe(IObserver<object> observer)
    {
        _observers.Add(observer);
        return new Unsubscriber(() => _observers.Remove(observer));
    }

    public void Notify(object value) { foreach (var o in _observers.ToList()) o.OnNext(value); }

    public void Complete() { foreach (var o in _observers.ToList()) o.OnCompleted(); }

    private sealed class Unsubscriber : IDisposable
    {
        private Action _dispose;
        public Unsubscriber(Action dispose) { _dispose = dispose; }
        public void Dispose() { if (_dispose != null) { _dispose(); _dispose = null; } }
    }
}

static class Program
{
    static int Main(string[] args)
    {
        var assembly = args.Length > 0 ? Assembly.LoadFrom(args[0]) : Assembly.GetExecutingAssembly();
        var plugins = assembly.GetTypes()
                              .Where(t => typeof(IPlugin).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                              .Select(t => (IPlugin)Activator.CreateInstance(t))
                              .ToList();

        var notifier = new Notifier();
        foreach (var plugin in plugins)
        {
            Console.WriteLine("loaded {0} ({1}): {2}", plugin.PluginName, plugin.SideBarTitle, plugin.Description);
            plugin.Subscribe(notifier);
            plugin.Run();
        }

        notifier.Notify(new PapCommonInfo(true, "token-123"));
        notifier.Notify(new PapCommonInfo(false, null));
        notifier.Complete();

        foreach (var plugin in plugins) plugin.Dispose();
        return plugins.Count > 0 ? 0 : 1;
    }
}
