using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("YmStartupProxy.Tests")]
