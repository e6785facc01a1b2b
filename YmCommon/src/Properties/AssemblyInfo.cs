using System.Runtime.CompilerServices;

// The part's tests reach its internal classes.
[assembly: InternalsVisibleTo("YmCommon.Tests")]
