using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NoPass.Tests")]
