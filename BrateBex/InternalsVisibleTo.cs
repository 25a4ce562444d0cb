// The tests (tests/Tests.csproj) drive the library's internal sockets and packets.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
