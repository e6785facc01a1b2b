using System.Runtime.CompilerServices;

// The tests reach the workflows' own pieces (shared-memory reader, error-code rules).
[assembly: InternalsVisibleTo("Obtato.Invoice.Proxy.Tests")]
